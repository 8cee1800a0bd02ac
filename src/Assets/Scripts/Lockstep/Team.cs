/*
 * Holds one side's state in the lockstep game: its colours, its controller, its buildings, units
 * and owned hexes, and a ResourceManager that its resource sources and drains are registered with.
 * Each game frame, GameFrameTurn advances the units, then the owned hexes, then the resource
 * manager; UpdateController separately lets the controller run its logic. Buildings and hexes
 * enter and leave the resource system through the Register/Deregister and Add/Remove methods,
 * which keep the hex list, the building list and the manager's sources and drains in step. Colours
 * are stored as serializable sets and converted to Unity colours on each read.
 */
using UnityEngine;
using System.Collections.Generic;
using ActionInterface;

public class Team
{
    /// <summary>
    /// Given to each team's ResourceManager when the team is built.
    /// </summary>
    const int DISPERSAL_RATE = 10;

    public SerializableColor SerializedColor
    {
        get
        {
            return this.teamColor.main;
        }
    }

    public SerializableColor SerializedBuildingColor
    {
        get
        {
            return this.teamColor.buildings;
        }
    }

    public SerializableColor SerializedUnitColor
    {
        get
        {
            return this.teamColor.units;
        }
    }

    public SerializableColor SerializedCircuitColor
    {
        get
        {
            return this.teamColor.circuits;
        }
    }

    private ColorSet teamColor;
    private TeamController controller;

    public Team(ColorSet color, TeamController controller, TeamNumber number)
    {
        this.teamColor = color;
        this.number = number;
        this.controller = controller;
        // Setting the controller's Team links it back to this team and, through the TeamController
        // setter, calls its OnTeamSet hook; at that moment the lists and the resource manager
        // below are not yet created, so an override that reads them sees null.
        controller.Team = this;
        this.buildings = new List<Building>();
        this.units = new List<Unit>();
        this.hexes = new List<HexComponent>();
        this.resManager = new ResourceManager(DISPERSAL_RATE);
    }

    public int ResourceRate
    {
        get
        {
            return this.resManager.ResourceRate;
        }
    }

    public int ResourceStockpile
    {
        get
        {
            return this.resManager.ResourceStockpile;
        }
    }

    public Color TeamColor
    {
        get
        {
            // Converted from the serialized form on every read, so each access builds a new Color.
            return this.SerializedColor.ToColor();
        }
    }

    public Color BuildingColor
    {
        get
        {
            return this.SerializedBuildingColor.ToColor();
        }
    }

    public Color CircuitColor
    {
        get
        {
            return this.SerializedCircuitColor.ToColor();
        }
    }

    public Color UnitColor
    {
        get
        {
            return this.SerializedUnitColor.ToColor();
        }
    }

    private List<Building> buildings;
    private List<Unit> units;
    private List<HexComponent> hexes;
    private ResourceManager resManager;
    private string name;
    private Team opponent;
    private TeamNumber number;

    /// <summary>
    /// Returns the live list, not a copy; it grows with each HexComponent passed to
    /// RegisterResourceSource and shrinks with DeregisterResourceSource, and TimeDisplay counts it
    /// for the end-of-game score.
    /// </summary>
    public List<HexComponent> OwnedHexes
    {
        get
        {
            return this.hexes;
        }
    }

    public void GameFrameTurn(int gameFramesPerSecond)
    {
        //Perform updates for units
        //Over a copy: a unit that finishes leaves the team
        foreach (var unit in this.units.ToArray())
        {
            unit.GameFrameTurn(gameFramesPerSecond);
        }
        // Owned hexes are walked over the live list, after all units have moved and before the
        // resource manager updates.
        foreach (HexComponent hex in this.OwnedHexes)
            hex.GameFrameTurn(gameFramesPerSecond);

        //Update circuit indicators
        this.resManager.Update();
    }

    public void UpdateController(bool paused)
    {
        this.controller.RunLogic(paused);
    }

    //Since hexes are ResourceSources AND ResourceDrains, make calls
    //here from HexComponent for those areas that don't have building affects
    public void RegisterResourceSource(ResourceSource source)
    {
        //Add a hex to HexList
        if(source is HexComponent) this.hexes.Add(source as HexComponent);

        // Every source, hex or not, goes to the resource manager; only hexes are also kept in the
        // owned-hex list.
        this.resManager.AddSource(source);
    }

    public void DeregisterResourceSource(ResourceSource source)
    {
        //Remove a hex from HexList
        if(source is HexComponent) this.hexes.Remove(source as HexComponent);

        this.resManager.RemoveSource(source);
    }

    public void RegisterResourceDrain(ResourceDrain drain)
    {
        this.resManager.AddDrain(drain);
    }

    public void DeregisterResourceDrain(ResourceDrain drain)
    {
        this.resManager.RemoveDrain(drain);
    }

    public void AddBuilding(Building building)
    {
        this.buildings.Add(building);
        //All instances of Building are instances of ResourceDrain
        this.RegisterResourceDrain(building);
        if(building is ResourceSource)
            this.RegisterResourceSource(building as ResourceSource);
        // Placed() is called only after the building is in the list and registered as a drain, and
        // also as a source when it implements ResourceSource.
        building.Placed();
    }

    public void AddUnit(Unit unit)
    {
        this.units.Add(unit);
    }

    public void RemoveUnit(Unit unit)
    {
        this.units.Remove(unit);
    }

    public void RemoveBuilding(Building building)
    {
        this.buildings.Remove(building);
        //All instances of Building are instances of ResourceDrain
        this.DeregisterResourceDrain(building);
        if(building is ResourceSource)
            this.DeregisterResourceSource(building as ResourceSource);
        // Destroy() comes last, after the building has left the list and the resource manager.
        building.Destroy();
    }

    //Properties
    public TeamController TeamController
    {
        get { return this.controller; }
    }

    /// <summary>
    /// Set from outside; this class only stores it.
    /// </summary>
    public Team Opponent
    {
        get { return opponent; }
        set { opponent = value; }
    }

    public int HexCount
    {
        get { return this.hexes.Count; }
    }

    public int BuildingCount
    {
        get { return this.buildings.Count; }
    }

    public string Name
    {
        get { return this.name; }
        set { this.name = value; }
    }

    public TeamNumber Number
    {
        get { return this.number; }
    }
}
