using System;
using System.Collections.Generic;

/// <summary>
/// Action to build a circuit along a path
/// </summary>
[Serializable]
public class PlaceCircuitAction : Action
{

    private TeamNumber team;
    //Normally hexComponents are unserailizable because they are MonoBehaviours
    //This is a subvitue class that just hold the important information
    private List<HexCoord> hexCoords;

    public PlaceCircuitAction(TeamNumber t, List<HexComponent> hexes)
    {
        team = t;
        //Map hex components into hex cords
        hexCoords = new List<HexCoord>();
        // Hex order is kept, so the path arrives in the same order it was given.
        foreach (HexComponent h in hexes)
        {
            hexCoords.Add(new HexCoord(h.x, h.y));
        }
    }
    public override void ProcessAction()
    {
        List<HexComponent> hexes = new List<HexComponent>();
        //Map back to hex components
        foreach (HexCoord h in hexCoords)
        {
            hexes.Add(HexGridController.Instance[h.x, h.y]);
        }
        ActionInterface.GameManager.Instance.PlaceCircuit(team, hexes);
    }

    public int GetAggressionNumber()
    {
        // A circuit counts as 6, between an Aggregator (5) and a Factory (7).
        return 6;
    }
}
