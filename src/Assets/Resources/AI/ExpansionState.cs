/*
 * Runs the AI's expansion phase. Every DecisionTime seconds it picks an own circuit hex that
 * borders the opponent and queues buildings on the free hexes around it. When no such hex or no
 * free neighbor exists, it falls back to queuing a new circuit toward opponent land or toward
 * neutral land. Actions are only queued into actionList and run by the controller after Act
 * returns, so lookups within one tick do not see that tick's own builds. After minimumTurns
 * decisions it replaces itself on the controller with an Expansion, Defensive or AgressiveState,
 * chosen from the territory ratio and a random roll.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Expansion state where the AI builds circuits and buildings to take more territory
/// </summary>
class ExpansionState : AiState
{

    /// <summary>
    /// Counts decision ticks, not frames, and is compared with minimumTurns.
    /// </summary>
    private int turnsTakenInState;
    /// <summary>
    /// Counts failed lookups over this state's whole life. Once it passes 10, no fallback circuit
    /// is queued and such a tick adds nothing.
    /// </summary>
    private int maxSearch;
    private HexComponent firstAggregatorHex;
    private int minimumTurns;
    /// <summary>
    /// Rebuilt at the start of every Act. The helper methods append to it, so they only make sense
    /// during Act.
    /// </summary>
    private List<AIAction> actionList;

    /// <summary>
    /// The constructor for the expansion state
    /// </summary>
    /// <param name="overlord"></param> This is the instance of the controller
    /// 
    public ExpansionState(AIPlayerController overlord, int minimumTurns)
    {
        MATT = overlord;
        // Successors created in DetermineNextState pass between 5 and 10 here.
        this.minimumTurns = minimumTurns;
        stateTime = 0;
        actionTime = 0;
        timeThreshhold = Time.time + 5.0f;
        rand = new System.Random(System.DateTime.Now.Millisecond);
        turnsTakenInState = 0;
        maxSearch = 0;
        Debug.Log("Entered expansion state");
    }

    private void TryExpandNearOpponent(HexComponent hex)
    {
        // A null hex means no own circuit borders the opponent, which leads to queuing a new
        // circuit toward opponent land.
        if(hex != null)
        {
            List<HexComponent> buildableNeighbors = MATT.BuildableNeighborHexes(hex);
            BuildInNeighboringHexes(buildableNeighbors);
        }
        else
        {
            if(maxSearch <= 10)
            {
                BuildNewCircuitTowardsOpponentTerritory();
            }
            maxSearch++;
        }
    }

    private void BuildInNeighboringHexes(List<HexComponent> buildableNeighbors)
    {
        if (buildableNeighbors != null)
        {
            // Math.Min caps the count at 3, so extra neighbors are ignored, and neighbors are used
            // in their list order. For example, two free hexes get an Aggregator on the first and
            // a Factory on the second. A count of 0 cannot reach this switch because
            // BuildableNeighborHexes returns null instead.
            switch (Math.Min(buildableNeighbors.Count, 3))
            {
                case 1:
                    actionList.Add(new AIBuildAction(BuildingType.Aggregator, buildableNeighbors[0]));
                    break;
                case 2:
                    actionList.Add(new AIBuildAction(BuildingType.Aggregator, buildableNeighbors[0]));
                    actionList.Add(new AIBuildAction(BuildingType.Factory, buildableNeighbors[1]));
                    break;
                case 3:
                    actionList.Add(new AIBuildAction(BuildingType.Aggregator, buildableNeighbors[0]));
                    actionList.Add(new AIBuildAction(BuildingType.Factory, buildableNeighbors[1]));
                    actionList.Add(new AIBuildAction(BuildingType.Hill, buildableNeighbors[2]));
                    break;
                default:
                    break;
            }
        }
        else
        {
            if (maxSearch <= 10)
            {
                BuildNewCircuitTowardsNeutralTerritory();
            }
            maxSearch++;
        }
    }

    private void BuildNewCircuitTowardsOpponentTerritory()
    {
        // The last hex of the path becomes the new anchor, so the helper must return at least one
        // hex. Its neighbors are checked against the board before the queued circuit has been
        // placed.
        List<HexComponent> circuitPath = AIStateHelper.ShortestCircuitToOpponentTerritory(MATT);
        actionList.Add(new AIBuildCircuitAction(circuitPath));
        HexComponent hex = circuitPath[circuitPath.Count - 1];
        List<HexComponent> buildableNeighbors = MATT.BuildableNeighborHexes(hex);
        BuildInNeighboringHexes(buildableNeighbors);
    }

    private void BuildNewCircuitTowardsNeutralTerritory()
    {
        // The target is an own hex with foreign neighbors, and the path starts at the team circuit
        // hex nearest to it.
        HexComponent target = MATT.RandomUnownedNeighboringHex();
        HexComponent start = MATT.ClosestCircuitHexToHex(target);
        List<HexComponent> circuitPath = AIStateHelper.NewCircuitPath(start, target, MATT);
        actionList.Add(new AIBuildCircuitAction(circuitPath));
        HexComponent hex = circuitPath[circuitPath.Count - 1];
        List<HexComponent> buildableNeighbors = MATT.BuildableNeighborHexes(hex);
        BuildInNeighboringHexes(buildableNeighbors);
    }

    public override List<AIAction> Act()
    {
        // Time accumulates across frames. With Medium's DecisionTime of 2, the decision fires on
        // the first frame after 2 s, and the reset to 0 drops any overshoot.
        actionTime += Time.deltaTime;

        actionList = new List<AIAction>();

        if (actionTime > MATT.DecisionTime)
        {
            actionTime = 0;
            HexComponent hexToBuildNear = MATT.RandomCircuitNeighboringOpponent();
            TryExpandNearOpponent(hexToBuildNear);
            turnsTakenInState++;
        }

        // Checked every frame, not only on decision ticks, so the switch happens on the same frame
        // as the last required decision.
        DetermineNextState();
        return actionList;
    }

    private void DetermineNextState()
    {
        // A higher ratio means the opponent holds more land. rand.Next(0, 100) yields 0 to 99, so
        // in the 1.5 band Expansion gets 76 of 100 rolls, Defensive 15 and Agressive 9; in the
        // 1.25 band they get 51, 30 and 19; in the 0.9 band 26, 50 and 24.
        if (turnsTakenInState >= minimumTurns)
        {
            float ratio = MATT.RatioOpponentToFriendlyTerritory();
            // A ratio of 2 or more, including infinity when this team owns nothing, always stays
            // in expansion. A NaN ratio fails every comparison and lands in the final
            // DefensiveState branch.
            if (ratio >= 2f)
            {
                MATT.AiState = new ExpansionState(MATT, 10);
            }
            else if (ratio >= 1.5f)
            {
                int agressionNumber = rand.Next(0, 100);
                if(agressionNumber <= 75)
                {
                    MATT.AiState = new ExpansionState(MATT, 7);
                }
                else if(agressionNumber > 75 && agressionNumber <= 90)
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
                int agressionNumber = rand.Next(0, 100);
                if (agressionNumber <= 50)
                {
                    MATT.AiState = new ExpansionState(MATT, 7);
                }
                else if (agressionNumber > 50 && agressionNumber <= 80)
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
                int agressionNumber = rand.Next(0, 100);
                if (agressionNumber <= 25)
                {
                    MATT.AiState = new ExpansionState(MATT, 7);
                }
                else if (agressionNumber > 25 && agressionNumber <= 75)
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
