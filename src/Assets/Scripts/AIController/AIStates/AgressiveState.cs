/*
 * An AI state that queues a Factory each time the decision timer runs out. The Factory goes on the
 * first buildable neighbor of a random empty hex beside a circuit. After a minimum number of such
 * turns, it picks the next state at random, weighted by the ratio of opponent to friendly
 * territory.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class AgressiveState: AiState 
{
	private int turnsTakenInState;
	private HexComponent firstAggregatorHex;
	private List<AIAction> actionList;
	private int minimumTurns;

	public AgressiveState(AIPlayerController overlord, int minimumTurns)
	{
		MATT = overlord;
		this.minimumTurns = minimumTurns;
		stateTime = 0.0f;
		actionTime = 0.0f;
		timeThreshhold = Time.time + 5;
		// Seeded from the current millisecond, so states created in the same millisecond draw the
		// same sequence.
		rand = new System.Random(System.DateTime.Now.Millisecond);
		turnsTakenInState = 0;
		Debug.Log("Entered aggressive state");
	}


	private void TryAttack(HexComponent random)
	{
		List<HexComponent> buildableNeighbors = MATT.BuildableNeighborHexes(random);
		BuildInNeighbors(buildableNeighbors);
	}

	private void BuildInNeighbors(List<HexComponent> buildableNeighbors)
	{
		if(buildableNeighbors != null)
		{
			int count = buildableNeighbors.Count;
			if (count >= 1)
			{
				actionList.Add(new AIBuildAction(BuildingType.Factory, buildableNeighbors[0]));
			}
		}
	}


	public override List<AIAction> Act()
	{
		actionTime += Time.deltaTime;
		// A fresh list on each call, so frames where the timer has not run out return no actions.
		actionList = new List<AIAction>();
		if(actionTime > MATT.DecisionTime)
		{
			actionTime = 0;
			HexComponent randomCircuitHex = MATT.RandomEmptyHexNeighboringCircuit();
			TryAttack(randomCircuitHex);
			turnsTakenInState++;
		}
		// Checked every frame, not only on decision turns, but it can only switch states once the
		// turn count is reached.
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
				// Next(0, 100) gives 0 to 99. Picks 0 to 75 (76 values) choose Expansion, 76 to 90
				// (15) choose Defensive, and 91 to 99 (9) choose a new Aggressive state. A ratio
				// of 1.6 lands in this band.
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
