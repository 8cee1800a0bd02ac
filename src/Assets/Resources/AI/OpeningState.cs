using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opening state where the AI places its first aggregators
/// </summary>
class OpeningState : AiState
{

    /// <summary>
    /// Counts aggregators queued so far. Five of them move the AI to ExpansionState.
    /// </summary>
    private int buildOrder;
    private HexComponent firstAggregatorHex;
    private HexComponent endOfCircuitHex;

    /// <summary>
    /// The constructor for the opening state
    /// </summary>
    /// <param name="overlord"></param> This is the instance of the controller
    public OpeningState(AIPlayerController overlord)
    {
        MATT = overlord;
        stateTime = 0;
        actionTime = 0;
        timeThreshhold = Time.time + 5.0f;
        rand = new System.Random(System.DateTime.Now.Millisecond);
        buildOrder = 0;
        Debug.Log("Entered opening state");
    }

    /// <summary>
    /// This is the logic that will determine what abilities the AI will use and what to do
    /// </summary>
    public override List<AIAction> Act()
    {
        actionTime += Time.deltaTime;

        List<AIAction> actionList = new List<AIAction>();

        // Uses a fixed 5-second interval, whatever the difficulty's DecisionTime.
        if (actionTime > 5)
        {
            actionTime = 0;
            HexComponent aggregatorLocation = MATT.RandomEmptyHexNeighboringCircuit();
            // Draws again while the pick is (23,10) or (7,10), so this state never places an
            // aggregator on those two hexes.
            while(aggregatorLocation != null && ((aggregatorLocation.x == 23 && aggregatorLocation.y == 10) || (aggregatorLocation.x == 7 && aggregatorLocation.y == 10)))
            {
                aggregatorLocation = MATT.RandomEmptyHexNeighboringCircuit();
            }
            if (aggregatorLocation != null)
            {
                actionList.Add(new AIBuildAction(BuildingType.Aggregator, aggregatorLocation));
                // Counts only when a location was found, so turns with no candidate don't advance
                // the opening.
                buildOrder++;
            }
            DetermineNextState();
        }
        return actionList;
    }

    private void DetermineNextState()
    {
        if (buildOrder >= 5)
        {
            // Expansion must run 30 decision ticks before it may switch state again.
            MATT.AiState = new ExpansionState(MATT, 30);
        }
    }
}
