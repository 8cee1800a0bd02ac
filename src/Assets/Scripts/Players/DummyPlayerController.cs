using ActionInterface;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DummyPlayerController : TeamController
{
	public DummyPlayerController()
	{
		
	}
	
	public override void RunLogic(bool paused)
	{
	}
}
