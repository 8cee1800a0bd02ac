using UnityEngine;

// identifiers for building types.
[System.Serializable]
public enum BuildingType
{
    /// <summary>
    /// Unity stores enums by index, so reordering or inserting entries changes saved values.
    /// </summary>
    MainBase,
    Aggregator,
    Battery,
    Stabilizer,
    Factory,
    DemoBuilding,
    Hill,
    Wall
}
