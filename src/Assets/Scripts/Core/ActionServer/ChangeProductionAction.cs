using System;
using UnityEngine;

/// <summary>
/// Action creates some changes the production for one factory
/// </summary>
[Serializable]
public class ChangeProductionAction : Action
{
    private HexCoord coord;
    private UnitType production;

    /// <param name="factory">The factory being changed</param>
    /// <param name="newProduction">It's new production set point</param>
    public ChangeProductionAction(Factory factory, UnitType newProduction)
    {
        // Only the coordinates are stored. The building is looked up on the grid again when the
        // action is processed.
        coord = new HexCoord(factory.HexComponent);
        this.production = newProduction;
    }

    public override void ProcessAction()
    {
        HexComponent hex = HexGridController.Instance[coord.x, coord.y];
        Building building = hex.Building;
        // If that hex no longer holds a Factory, the change is dropped.
        if (building is Factory)
        {
            Debug.Log("changed production");
            (building as Factory).ProductionType = production;
        }
    }
}
