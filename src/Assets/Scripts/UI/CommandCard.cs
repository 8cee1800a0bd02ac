/*
 * Drives the context-sensitive button panel for the selected hex and for the circuit the player is
 * building. Update, called with the newly selected hex, stores it in a static field, picks a UI
 * state from what is on or next to the hex, shows the matching button set and, while a circuit is
 * open, redraws its preview. Button handlers either queue lockstep actions, hand building
 * placement to the local team's PlayerInputController, or edit the static openCircuit list and
 * recolour tiles. openCircuit and preview are shared static state: their tiles carry temporary
 * cyan, green or red colours until ClearCircuit, RemoveCircuitComponent or the next preview
 * restores their owner's colour.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using ActionInterface;

public class CommandCard : MonoBehaviour
{
    private static CommandCard instance;
    /// <summary>
    /// Last hex passed to Update; the handlers act on it, and most check it for null first.
    /// </summary>
    static HexComponent hex;
    /// <summary>
    /// Set from outside; identifies the local team for circuit destruction and building placement.
    /// </summary>
    public static TeamNumber team;

    //Sets of buttons; only one set is active at a time
    public GameObject DisabledSet;
    public GameObject CircuitAdjacentSet;
    public GameObject ModifyCircuitSet;
    public GameObject ModifyBuildingSet;
    public GameObject ModifyBaseSet;

    //Buttons
    public Button buildAgg;
    public Button buildFactory;
    public Button buildWall;
    public Button buildBattery;
    public Button buildHill;
    public Button buildStabilizer;
    public Button addCircuitComp;
    public Button removeCircuitComp;
    public Button deleteCircuitNode;
    public Button startCircuit;
    public Button startCircuitFromBase;
    public Button destroyBuilding;
    public Button destroyCircuit;
    public Button produceBomber;
    public Button produceSpiker;
    public Button producePacket;
    public GameObject ProductionOptions;
    public GameObject NoProductionOptions;
    
    /// <summary>
    /// Maps each UI state to its button set; CircuitBuilder reuses the CircuitAdjacent set, so
    /// building a circuit shows the same buttons as standing next to one.
    /// </summary>
    private Dictionary<UIState, GameObject> UISet;
    private GameObject current;

    /// <summary>
    /// Hexes of the circuit being built, in path order; while it is non-empty the card is in
    /// circuit-building mode, which overrides every other state.
    /// </summary>
    private static List<HexComponent> openCircuit;
    /// <summary>
    /// The path last drawn from the circuit's end to the selected hex, kept so its tiles can be
    /// recoloured on the next redraw.
    /// </summary>
    private static List<HexComponent> preview;

    private bool hasProductionOptions;

    //UI States
    private enum UIState
    {
        Disabled,
        CircuitAdjacent,
        ModifyCircuit,
        ModifyBuilding,
        ModifyBase,
        CircuitBuilder
    };

    //Set up buttons
    void Awake()
    {
        instance = this;

        this.UISet = new Dictionary<UIState, GameObject>();
        this.UISet.Add(UIState.Disabled, this.DisabledSet);
        this.UISet.Add(UIState.ModifyBase, this.ModifyBaseSet);
        this.UISet.Add(UIState.ModifyBuilding, this.ModifyBuildingSet);
        this.UISet.Add(UIState.ModifyCircuit, this.ModifyCircuitSet);
        this.UISet.Add(UIState.CircuitAdjacent, this.CircuitAdjacentSet);
        this.UISet.Add(UIState.CircuitBuilder, this.CircuitAdjacentSet);

        this.current = this.UISet[UIState.Disabled];
        
        this.buildAgg.onClick.AddListener(() => createBuilding(BuildingType.Aggregator));
        this.buildWall.onClick.AddListener(() => createBuilding(BuildingType.Wall));
        this.buildBattery.onClick.AddListener(() => createBuilding(BuildingType.Battery));
        this.buildHill.onClick.AddListener(() => createBuilding(BuildingType.Hill));
        this.buildStabilizer.onClick.AddListener(() => createBuilding(BuildingType.Stabilizer));
        this.buildFactory.onClick.AddListener(() => createBuilding(BuildingType.Factory));
        this.produceBomber.onClick.AddListener(() => changeProductionType(UnitType.Bomber));
        this.producePacket.onClick.AddListener(() => changeProductionType(UnitType.Packet));
        this.produceSpiker.onClick.AddListener(() => changeProductionType(UnitType.Spiker));
        this.destroyBuilding.onClick.AddListener(DestroyBuilding);
        this.destroyCircuit.onClick.AddListener(DestroyCircuit);
        this.addCircuitComp.onClick.AddListener(AddCircuitComponent);
        this.removeCircuitComp.onClick.AddListener(RemoveCircuitComponent);
        this.deleteCircuitNode.onClick.AddListener(DeleteCircuit); 
        this.startCircuit.onClick.AddListener(StartCircuit);
        // Both start buttons share one handler.
        this.startCircuitFromBase.onClick.AddListener(StartCircuit);
        //Hexes should be null until passed in by HexGridController
        hex = null;

        openCircuit = new List<HexComponent>();
        preview = new List<HexComponent>();
    }

    private void DestroyBuilding()
    {
        if(hex.Building != null)
        {
            LockStepManager.Instance.AddAction(
                new DestroyBuildAction(hex.Building)
                );
        }
    }

    private void DestroyCircuit()
    {
        // Queued with the static team number and the selected hex; the action itself decides what
        // to remove.
        LockStepManager.Instance.AddAction(
                new DestroyCircuitAction(team, hex)
            );
    }

    //Determine what buttons display
    public static void Update(HexComponent selectedHex, bool inCircuitMode)
    {
        hex = selectedHex;
        var card = instance;
        // instance must have been set by Awake before this static Update is called.
        UIState state = card.DetermineUIState(hex);
        Debug.Log(state.ToString());
        card.ActivateButtonSet(state);
        if(state == UIState.CircuitBuilder) card.RenderPreview();
    }

    /// <summary>
    /// Checks in priority order: an open circuit, a building (the main base is told apart only by
    /// its GameObject name), a circuit component on the hex, a circuit next to the hex, and
    /// otherwise disabled.
    /// </summary>
    private UIState DetermineUIState(HexComponent hex)
    {
        UIState state;

        //Creating circuit
        if(openCircuit.Count > 0)
        {
            state = UIState.CircuitBuilder;
        }
        //Building exists here
        else if(hex.Building != null)
        {
            if(hex.Building.GameObject.name == "Main Base")
                state = UIState.ModifyBase;
            else
                state = UIState.ModifyBuilding;
        }
        //Circuit exists here
        else if(hex.GetComponent<CircuitComponent>() != null)
        {
            state = UIState.ModifyCircuit;
        }
        //No building or circuit here, so we check neighbors
        else if(hex.HasAdjacentCircuitHex())
        {
            state = UIState.CircuitAdjacent;
        }
        else
        {
            state = UIState.Disabled;
        }

        //Return new state
        return state;
    }

    private void ActivateButtonSet(UIState state)
    {
        //Activate new set (starting with disabled)
        var newBtnSet = this.UISet[state];
        // The old set is hidden before the new one is shown, so when both are the same object it
        // ends up active.
        this.current.SetActive(false);
        newBtnSet.SetActive(true);

        //Only display the following if its a factory
        //or show production options button if not:
        if(state == UIState.ModifyBuilding && hex.Building is Factory)
        {
            // Production buttons appear only for a factory in ModifyBuilding; every other state
            // shows the no-production placeholder instead.
            this.ProductionOptions.SetActive(true);
            this.NoProductionOptions.SetActive(false);
        }
        else
        {
            this.NoProductionOptions.SetActive(true);
            this.ProductionOptions.SetActive(false);
        }

        //Remember the new set as the current one
        this.current = newBtnSet;
    }

    //Building creation
    private void createBuilding(BuildingType type)
    {
        //do the local thing
        if(hex != null)
        {
            //create and queue ActionCommand for lockstep
            var controller = GameManager.Instance.TeamFromNumber(team).TeamController as PlayerInputController;
            // The local team's controller is taken as a PlayerInputController and given the
            // building type and selected hex.
            controller.TryPlaceBuilding(type, hex);
        }
    }

    //Sort of building creation (changing building type: factory)
    private void changeProductionType(UnitType type)
    {
        //do the local thing (duplicate check)
        if(hex != null && hex.Building is Factory)
        {
            // The factory and unit type are queued as a lockstep action rather than applied here.
            var action = new ChangeProductionAction(hex.Building as Factory, type);
            LockStepManager.Instance.AddAction(action);
        } 
    }

    //Circuit creation
    private void StartCircuit()
    {
        //JUST ADD FIRST and draw from THAT one...
        if(hex != null)
        {
            // Only the first node is added here; later nodes come from AddCircuitComponent, which
            // paths from the last one.
            openCircuit.Add(hex);
        }
    }
    private void AddCircuitComponent()
    {
        // Selecting a hex that is already in the circuit does nothing.
        if(hex != null && !openCircuit.Contains(hex))
        {
            BuildCircuitPath();
        }
    }

    private void RemoveCircuitComponent()
    {
        if(hex != null && openCircuit.Contains(hex))
        {
            // Cuts the circuit at the selected hex, dropping it and everything after: with
            // [A,B,C,D] and C selected, index is 2, C and D get their owner's colour (or neutral)
            // back and the circuit becomes [A,B]; selecting the first hex empties the list and
            // leaves circuit-building mode.
            int index = openCircuit.IndexOf(hex);
            foreach(var tile in openCircuit.GetRange(index, openCircuit.Count - index))
            {
                tile.TileColor = tile.Owner != null ? tile.Owner.TeamColor : HexComponent.NEUTRAL_COLOR;
            }
            openCircuit = openCircuit.GetRange(0, index);
        }
    }

    private void DeleteCircuit()
    {
        if(hex != null)
        {
            ClearCircuit();
        }
    }

    //The open circuit, for the circuit key
    public static List<HexComponent> OpenCircuit
    {
        get { return openCircuit; }
    }

    //Drop the open circuit and give its tiles their owner's colour back
    public static void ClearCircuit()
    {
        // Preview tiles and circuit tiles are recoloured together; a tile in both is simply reset
        // twice.
        preview.AddRange(openCircuit);
        foreach(var tile in preview)
        {
            tile.TileColor = tile.Owner != null ? tile.Owner.TeamColor : HexComponent.NEUTRAL_COLOR;
        }
        // New lists are assigned rather than cleared, so a list obtained earlier from OpenCircuit
        // keeps its old hexes.
        openCircuit = new List<HexComponent>();
        preview = new List<HexComponent>();
    }

    private void BuildCircuitPath()
    {
        // Paths from the circuit's current end to the selected hex, using the selected hex's
        // owner; the circuit must be non-empty, which holds once StartCircuit has run.
        var first = openCircuit[openCircuit.Count-1];
        var newPath = HexGridController.Instance.GetCircuitPath(
            first, 
            hex,
            hex.Owner);
        foreach(var tile in newPath)
        {
            //Color the hexes
            tile.TileColor = Color.cyan;
        }
        //Remove the first hex since it's already added
        //Using the IEnumerable<T> signature of AddRange()
        newPath.RemoveAt(0);
        // With circuit [A,B] and a returned path [B,E,F], tiles B, E and F turn cyan and the
        // circuit becomes [A,B,E,F].
        openCircuit.AddRange(newPath);
    }

    private void RenderPreview()
    {
        // Runs only in CircuitBuilder state, so the circuit holds at least one hex.
        var first = openCircuit[openCircuit.Count-1];

        //Set all hexes to their team color
        foreach(var tile in preview)
        {
            // Resets the last preview first, since its tiles may not lie on the new path.
            tile.TileColor = tile.Owner != null ? tile.Owner.TeamColor : HexComponent.NEUTRAL_COLOR;
        }

        foreach(var tile in openCircuit)
        {
            // Circuit tiles owned by the selected hex's owner show cyan, all others red.
            if(tile.Owner == hex.Owner)
            {
                tile.TileColor = Color.cyan;
            }
            else
            {
                tile.TileColor = Color.red;
            }
        }

        if(hex != null && first != hex)
        {
            // When the selected hex is the circuit's end, no new path is drawn and preview keeps
            // its old tiles, already reset above.
            preview = HexGridController.Instance.GetCircuitPath(
                first, 
                hex,
                hex.Owner);
            foreach(var tile in preview)
            {
                //Color the hexes
                if(tile.Owner == hex.Owner)
                {
                    // Green marks the proposed extension over tiles owned by the selected hex's
                    // owner; red marks tiles owned by anyone else.
                    tile.TileColor = Color.green;
                }
                else
                {
                    tile.TileColor = Color.red;
                }
            }
        }
    }
}
