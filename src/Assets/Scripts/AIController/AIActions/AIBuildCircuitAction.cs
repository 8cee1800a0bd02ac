/*
 * Wraps a path of hexes so that Execute later hands it to the AI controller's BuildCircuit.
 */
using System.Collections.Generic;

public class AIBuildCircuitAction : AIAction 
{
	private List<HexComponent> circuitPath;

	public AIBuildCircuitAction(List<HexComponent> circuitPath)
	{
		this.circuitPath = circuitPath; 
	}


	public void Execute (AIPlayerController MATT)
	{
		MATT.BuildCircuit(circuitPath);
	}
}
