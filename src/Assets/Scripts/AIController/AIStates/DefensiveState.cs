/*
 * An AI state that, on each decision turn, takes a random owned empty hex and fortifies around it
 * by queuing a Hill. If no neighbor of that hex has a circuit, it first lays a circuit toward it.
 * After the minimum number of turns it chooses the next state with the same ratio bands and odds
 * as the aggressive state, so the two stay in step only if both are edited together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class DefensiveState : AiState 
{
	private int turnsTakenInState;
	private HexComponent firstAggregatorHex;
	private List<AIAction> actionList;
	private int minimumTurns;

	public DefensiveState(AIPlayerController overlord, int minimumTurns)
	{
		MATT = overlord;
		this.minimumTurns = minimumTurns;
		stateTime = 0.0f;
		actionTime = 0.0f;
		timeThreshhold = Time.time + 5;
		rand = new System.Random(System.DateTime.Now.Millisecond);
		turnsTakenInState = 0;
		Debug.Log("Entered defensive state");
	}


	private void TryFortifyLowestResistenceHex(HexComponent lowest)
	{
		// With a circuit next door, the Hill goes beside that circuit hex; otherwise a new circuit
		// is routed toward the hex first.
		bool neighborHasCircuit = MATT.HasNeighborCircuit(lowest);
		if (neighborHasCircuit)
		{
			HexComponent[] hexNeighbors = lowest.Neighbors;
			HexComponent neighborHexWithCircuit = null;
			// There is no break, so the last neighbor with a circuit, in Neighbors order, is the
			// one used.
			foreach (HexComponent neighbor in hexNeighbors)
			{
				if (neighbor.Circuit != null)
				{
					neighborHexWithCircuit = neighbor;
				}
			}
			List<HexComponent> buildableNeighbors = MATT.BuildableNeighborHexes(neighborHexWithCircuit);
			BuildInNeighbors(buildableNeighbors);
			Debug.Log("1");
		}
		else
		{
			List<HexComponent> buildableNeighbors = MATT.BuildableNeighborHexes(lowest);
			if (buildableNeighbors == null)
			{
				return;
			}
			HexComponent targetNeighbor = buildableNeighbors[0];
			HexComponent closestCircuit = MATT.ClosestCircuitHexToHex(targetNeighbor);
			List<HexComponent> nextBuildPath = AIStateHelper.NewCircuitPath(closestCircuit, targetNeighbor, MATT);
			// NewCircuitPath always holds its start, so a count below 2 means the search reached
			// nothing. The loop then tries the next buildable neighbor until a real path appears
			// or the list runs out, and the last attempt is queued either way.
			for (int i = 1; nextBuildPath.Count < 2 && i < buildableNeighbors.Count; i++)
			{
				targetNeighbor = buildableNeighbors[i];
				closestCircuit = MATT.ClosestCircuitHexToHex(targetNeighbor);
				nextBuildPath = AIStateHelper.NewCircuitPath(closestCircuit, targetNeighbor, MATT);

			}
			actionList.Add(new AIBuildCircuitAction(nextBuildPath));
			// The last hex of the path is where the new circuit ends, and the Hill is queued on a
			// buildable neighbor of it.
			HexComponent newCircuitEnd = nextBuildPath[nextBuildPath.Count - 1];
			buildableNeighbors = MATT.BuildableNeighborHexes(newCircuitEnd);
			if (buildableNeighbors != null)
			{
				BuildInNeighbors(buildableNeighbors);
			}
			Debug.Log("2");
		}
	}
	private void BuildInNeighbors(List<HexComponent> buildableNeighbors)
	{
		if (buildableNeighbors != null)
		{
			int count = buildableNeighbors.Count;
			if (count >= 1)
			{
				// Only the first buildable neighbor is used, and only when the list is non-null
				// and non-empty.
				actionList.Add(new AIBuildAction(BuildingType.Hill, buildableNeighbors[0]));
			}
		}
	}
	public override List<AIAction> Act()
	{
		actionTime += Time.deltaTime;
		actionList = new List<AIAction>();
		if (actionTime > MATT.DecisionTime)
		{
			actionTime = 0;
			HexComponent lowestResistenceHex = MATT.RandomOwnedEmptyHex();
			TryFortifyLowestResistenceHex(lowestResistenceHex);
			turnsTakenInState++;
		}
		DetermineNextState();
		return actionList;
	}

	private void DetermineNextState()
	{
		if (turnsTakenInState >= minimumTurns)
		{
			float ratio = MATT.RatioOpponentToFriendlyTerritory();
			if (ratio >= 2)		
			{
				MATT.AiState = new ExpansionState(MATT, 10);
			}
			else if (ratio >= 1.5f)
			{
				int randPick = rand.Next(0, 100);
				if (randPick <= 75)
				{
					MATT.AiState = new ExpansionState(MATT, 7);
				}
				else if (randPick > 75 && randPick <= 90)
				{
					MATT.aiState = new DefensiveState(MATT, 5);
				}
				else
				{
					MATT.aiState = new AgressiveState(MATT, 5);
				}
			}
			else if (ratio >= 1.25f)
			{
				int randPick = rand.Next(0, 100);
				if (randPick <= 50)
				{
					MATT.AiState = new ExpansionState(MATT, 7);
				}
				else if (randPick > 50 && randPick <= 80)
				{
					MATT.aiState = new DefensiveState(MATT, 6);
				}
				else
				{
					MATT.aiState = new AgressiveState(MATT, 5);
				}
			}
			else if (ratio >= .9f)
			{
				int randPick = rand.Next(0, 100);
				if (randPick <= 25)
				{
					MATT.AiState = new ExpansionState(MATT, 7);
				}
				else if (randPick > 25 && randPick <= 75)
				{
					MATT.aiState = new DefensiveState(MATT, 7);
				}
				else
				{
					MATT.aiState = new AgressiveState(MATT, 5);
				}
			}
			else
			{
				MATT.aiState = new DefensiveState(MATT, 5);
			}
		}
	}
}
