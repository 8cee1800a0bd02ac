using System;
using UnityEngine;

/// <summary>
/// Forces the circuit to be destroyed starting at the location and running inward
/// </summary>
[Serializable]
public class DestroyCircuitAction : Action
{
    TeamNumber team;
    HexCoord hexCoord; //place to be destroyed

    public DestroyCircuitAction(TeamNumber team, HexComponent hex)
    {
        this.team = team;
        // Only the coordinates are kept; the hex is looked up on the grid again when processed.
        hexCoord = new HexCoord(hex.x, hex.y);
    }

    public override void ProcessAction()
    {
        ActionInterface.GameManager.Instance.DestroyCircuit(team, HexGridController.Instance[hexCoord.x, hexCoord.y]);
    }
}
