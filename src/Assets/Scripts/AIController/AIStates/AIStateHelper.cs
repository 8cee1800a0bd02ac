/*
 * Static helpers the AI states use to queue building actions next to a hex and to plan circuit
 * paths with PathfindingAStar for the AI's team.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIStateHelper {

	public AIStateHelper()
	{

	}

	/// <summary>
	/// Queues at most number builds, one for each neighbor that is empty and owned by team, taken
	/// in the order Neighbors gives.
	/// </summary>
	public static void CreateNeighboringBuildings(List<AIAction> actionList, HexComponent hex, BuildingType buildingType, Team team, int number)
	{
		HexComponent[] neighbors = hex.Neighbors;
		int count = 0;
		foreach (HexComponent neighbor in neighbors)
		{
			if (neighbor.Building == null && neighbor.Circuit == null && neighbor.Owner == team && count < number)
			{
				actionList.Add(new AIBuildAction(buildingType, neighbor));
				count++;
			}
		}
	}
	public static List<HexComponent> ShortestCircuitToOpponentTerritory(AIPlayerController MATT)
	{
		List<HexComponent> nextBuildPath = null;
		// Repeats the same controller queries until a non-null path comes back.
		while (nextBuildPath == null)
		{
			nextBuildPath = NewCircuitPath(MATT.ClosestCircuitToOpponent(), MATT.ClosestHexToOpponent(), MATT);
		}
		return nextBuildPath;
	}
	public static List<HexComponent> NewCircuitPath(HexComponent start, HexComponent end, AIPlayerController MATT)
	{
		List<HexComponent> newPath = PathfindingAStar.AStarSearch(start, end, MATT.Team);
		// Adding start and then reversing makes start, the hex the path grows from, index 0, and
		// puts the search result in reverse order after it.
		newPath.Add(start);
		newPath.Reverse();
		return newPath;
	}
}
