using System;

/// <summary>
/// Action to destroy a building
/// </summary>
[Serializable]
public class DestroyBuildAction : Action
{
    private HexCoord hexCoord;

    public DestroyBuildAction(Building building)
    {
        hexCoord = new HexCoord(building.HexComponent);
    }
    public override void ProcessAction()
    {
        HexComponent hexLoc = HexGridController.Instance[hexCoord.x, hexCoord.y];
        // The building is read again at processing time. Nothing happens if it is gone or is a
        // MainBase.
        Building building = hexLoc.Building;
        //Remove building if it's not a main base
        if (building != null && !(building is MainBase))
        {
            ActionInterface.GameManager.Instance.DestroyBuilding(hexCoord.ToHexComponent());
        }
    }
}
