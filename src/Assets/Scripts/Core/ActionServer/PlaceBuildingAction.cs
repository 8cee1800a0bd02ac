/*
 * Serializable request to place a building, carrying the team, the building type and grid x, y as
 * plain values. Processing resolves the hex through HexGridController and then calls PlaceBuilding
 * on the game manager.
 */
using System;

/// <summary>
/// Action sent to place a building
/// </summary>
[Serializable]
public class PlaceBuildingAction : Action
{
    public BuildingType buildingType;
    public TeamNumber team;
    public int x;
    public int y;


    public PlaceBuildingAction(TeamNumber team, BuildingType type, int x, int y)
    {
        this.team = team;
        this.buildingType = type;
        this.x = x;
        this.y = y;
    }

    public override void ProcessAction()
    {
        ActionInterface.GameManager.Instance.PlaceBuilding(team, buildingType, HexGridController.Instance[x, y]);
    }

    /// <summary>
    /// Fixed weight per building type, from Hill at 1 up to Factory at 7; any unlisted type gives
    /// 0.
    /// </summary>
    public int GetAggressionNumber()
    {
        switch (buildingType)
        {
            case BuildingType.Hill:
                return 1;
            case BuildingType.Stabilizer:
                return 3;
            case BuildingType.Battery:
                return 2;
            case BuildingType.Aggregator:
                return 5;
            case BuildingType.Factory:
                return 7;
            default:
                return 0;
        }
    }
}
