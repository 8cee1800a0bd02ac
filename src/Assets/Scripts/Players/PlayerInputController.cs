/*
 * Turns the local player's tile clicks and keys into game actions and display updates. OnTeamSet
 * hands the team this controller was given to the resource, chat and command-card displays. Select
 * is static, so every instance shares the one selected hex that tile clicks set. RunLogic reads
 * the keys each time it is called. Escape is read before the pause test, so it can both pause and
 * resume, while the circuit, reset and delete keys do nothing while paused.
 */
using System.Collections.Generic;
using ActionInterface;
using UnityEngine;

// The local player: mouse selection, the command card's buildings and the keys
public class PlayerInputController : TeamController
{
	private static HexComponent selected;
	private GameObject playerCamera;

	protected override void OnTeamSet(Team team)
	{
		team.Name = GameSettings.localPlayerName;
		ResourceDisplay.DisplayTeam = team;
		ChatDisplay.SetLocalTeam(team);
		CommandCard.team = team.Number;
	}

	public void SetPlayerCamera(GameObject camera)
	{
		playerCamera = camera;
	}

	//A tile was clicked
	public static void Select(HexComponent hex)
	{
		selected = hex;
		PlayerDisplay.Update(hex, CommandCard.OpenCircuit.Count > 0);
	}

	public void TryPlaceBuilding(BuildingType type, HexComponent hex)
	{
		// The checks run in this order, so a hex that breaks several rules shows only the first
		// error.
		if (hex.Building != null || hex.GetComponent<CircuitComponent>() != null)
			ErrorIndicator.DisplayError(ErrorIndicator.BUILDING_HEX_NOT_EMPTY);
		else if (hex.Owner != team)
			ErrorIndicator.DisplayError(ErrorIndicator.BUILDING_HEX_NOT_OWNED);
		else if (!hex.HasAdjacentCircuitHex())
			ErrorIndicator.DisplayError(ErrorIndicator.BUILDING_HEX_NO_CIRCUITS);
		else
			PlaceBuilding(type, hex);
	}

	public override void RunLogic(bool paused)
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (paused) UnpauseGame();
			else PauseGame();
		}
		if (paused) return;

		if (Input.GetKeyDown(GameSettings.circuitKey))
		{
			List<HexComponent> circuit = CommandCard.OpenCircuit;
			if (circuit.Count < 2)
				ErrorIndicator.DisplayError(ErrorIndicator.CIRCUIT_LENGTH);
			else if (circuit[0].Owner != team)
				ErrorIndicator.DisplayError(ErrorIndicator.CIRCUIT_START_OWNER);
			else
				PlaceCircuit(circuit);
			// This runs after either outcome, so a rejected circuit is discarded too and has to be
			// drawn again.
			CommandCard.ClearCircuit();
		}
		if (Input.GetKeyDown(GameSettings.resetKey))
		{
			CommandCard.ClearCircuit();
		}
		if (Input.GetKeyDown(GameSettings.deleteKey) && selected != null && selected.Owner == team)
		{
			if (selected.Building != null)
			{
				if (!(selected.Building is MainBase))
					LockStepManager.Instance.AddAction(new DestroyBuildAction(selected.Building));
			}
			else if (selected.GetComponent<CircuitComponent>() != null)
				LockStepManager.Instance.AddAction(new DestroyCircuitAction(team.Number, selected));
		}
	}
}
