using UnityEngine;
using System;
using System.Collections.Generic;

// shortest paths between hexes
public static class PathfindingAStar
{
	//Over the team's own hexes with no building and no circuit (the end may hold a circuit);
	//listed from end back to, not including, start; empty when there is none
	public static List<HexComponent> AStarSearch(HexComponent start, HexComponent end, Team team)
	{
		return AStarSearch(start, end, hex => hex.Owner == team && hex.Building == null && (hex.Circuit == null || hex == end));
	}

	//Over the hexes that can be passed, listed the same way
	public static List<HexComponent> AStarSearch(HexComponent start, HexComponent end, Predicate<HexComponent> passable)
	{
		Dictionary<HexComponent, int> cost = new Dictionary<HexComponent, int>();
		Dictionary<HexComponent, HexComponent> cameFrom = new Dictionary<HexComponent, HexComponent>();
		List<HexComponent> open = new List<HexComponent>();
		cost[start] = 0;
		open.Add(start);

		while (open.Count > 0)
		{
			HexComponent current = open[0];
			foreach (HexComponent hex in open)
			{
				if (cost[hex] + Estimate(hex, end) < cost[current] + Estimate(current, end)) current = hex;
			}
			open.Remove(current);
			if (current == end) break;

			foreach (HexComponent neighbor in current.Neighbors)
			{
				if (neighbor == start || !passable(neighbor)) continue;
				if (cost.ContainsKey(neighbor) && cost[neighbor] <= cost[current] + 1) continue;
				cost[neighbor] = cost[current] + 1;
				cameFrom[neighbor] = current;
				if (!open.Contains(neighbor)) open.Add(neighbor);
			}
		}

		List<HexComponent> path = new List<HexComponent>();
		for (HexComponent hex = end; cameFrom.ContainsKey(hex); hex = cameFrom[hex])
		{
			path.Add(hex);
		}
		return path;
	}

	//Steps are √3 apart, so this never overestimates the steps left
	static float Estimate(HexComponent from, HexComponent to)
	{
		return Vector3.Distance(from.transform.position, to.transform.position) / Mathf.Sqrt(3);
	}
}
