/*
 * Base for the AI states: holds the controller, the random source and the timers each state drives
 * in Act, plus helpers that pick a random owned hex.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class AiState {

	protected AIPlayerController MATT;
	protected System.Random rand;
	protected float stateTime;
	protected float actionTime;
	protected float timeThreshhold;


	public abstract List<AIAction> Act();

	protected HexComponent RandomCircuitHex()
	{
		List<HexComponent> ownedHexes = MATT.Team.OwnedHexes;
		List<HexComponent> usableHexes = new List<HexComponent>();
		foreach (HexComponent hex in ownedHexes)
		{
			if (hex.Circuit != null)
			{
				usableHexes.Add(hex);
			}
		}
		// A uniform pick among owned hexes with a circuit; with none, Next(0, 0) returns 0 and the
		// lookup throws.
		int randIndex = rand.Next(0, usableHexes.Count);
		return usableHexes[randIndex];
	}
	protected HexComponent RandomOwnedHex()
	{
		List<HexComponent> ownedHexes = MATT.Team.OwnedHexes;
		List<HexComponent> usableHexes = new List<HexComponent>();
		foreach(HexComponent hex in ownedHexes)
		{
			// Only owned hexes with neither a circuit nor a building count, and the same
			// empty-list rule applies.
			if (hex.Circuit == null && hex.Building == null)
			{
				usableHexes.Add(hex);
			}
		}
		int randIndex = rand.Next(0, usableHexes.Count);
		return usableHexes[randIndex];
	}
}
