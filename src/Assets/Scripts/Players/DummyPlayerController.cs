using ActionInterface;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Stands in for the other player: it runs no local logic and only carries the lobby name onto its
/// team.
/// </summary>
public class DummyPlayerController : TeamController
{
	//The other player's name, from the lobby
	public string Name;

	public DummyPlayerController()
	{
		
	}
	
	public override void RunLogic(bool paused)
	{
	}

	protected override void OnTeamSet(Team team)
	{
		team.Name = Name;
	}
}
