/*
 * Keeps its own list of the hexes that have no owner when PopulateNeutralHexes runs, with
 * duplicates removed. Each game frame passes the frame rate only to hexes on that list that are
 * still unowned.
 */
using System.Collections.Generic;
using System.Linq;

// the hexes no team owns; teams advance their own
public static class NeutralGrid
{
	static List<HexComponent> hexes = new List<HexComponent>();

	public static void PopulateNeutralHexes(List<HexComponent> available)
	{
		hexes = available.Where(hex => hex.Owner == null).Distinct().ToList();
	}

	public static void GameFrameTurn(int gameFramesPerSecond)
	{
		foreach (HexComponent hex in hexes)
		{
			if (hex.Owner == null) hex.GameFrameTurn(gameFramesPerSecond);
		}
	}
}
