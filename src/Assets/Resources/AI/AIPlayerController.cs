/*
 * Drives a computer-controlled team. Each RunLogic call asks the current AiState for a list of
 * actions and executes each one against this controller, after a one-time setup on the first call
 * that reads GameSettings. States replace themselves by assigning a successor to this controller,
 * so it only ever holds the current state. The other public methods are board queries over
 * Team.OwnedHexes and the opponent's hexes for choosing where to build, most of them returning
 * null when nothing qualifies. Build and BuildCircuit are thin wrappers around the inherited
 * placement calls. The random-pick helpers use rand, which exists only after the first RunLogic
 * call.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// The main controller for the AI player
/// </summary>
public class AIPlayerController : TeamController
{

    /// <summary>
    /// Seconds a state waits between decisions. ExpansionState compares its accumulated
    /// Time.deltaTime against this value, so a smaller value gives a faster AI.
    /// </summary>
    public float DecisionTime { get; set; }
    public float BeginningStateTime { get; private set; }

    public AiState aiState;
    /// <summary>
    /// The property and the field expose the same reference. States swap the current state by
    /// assigning either one, and the next RunLogic call uses the new state.
    /// </summary>
    public AiState AiState
    {
        get { return aiState; }
        set { aiState = value; }
    }
    public AiState State;

    public AIDifficulty aiDifficulty;
    public AIType aiType;

    /// <summary>
    /// Seeded in RunLogic from the current millisecond, so only 1000 seeds are possible. It is null
    /// until the first RunLogic call, and every Random* helper below depends on it.
    /// </summary>
    public System.Random rand;
    private bool initialized;
    /// <summary>
    /// This is mostly an initialization class and calls the logic controller
    /// </summary>
    public override void RunLogic(bool paused)
    {
        // Setup runs on the first call only, so changing GameSettings afterwards has no effect on
        // this controller.
        if (!initialized)
        {
            aiDifficulty = GameSettings.aiDifficulty;
            aiType = GameSettings.aiType;
            SetDifficulty();
            aiState = new OpeningState(this);
            initialized = true;
            rand = new System.Random(DateTime.Now.Millisecond);
        }
        // The state may install a successor while acting. The actions it returned still run now,
        // and the successor acts from the next call.
        List<AIAction> resultsList = aiState.Act();
        foreach (AIAction o in resultsList)
        {
            o.Execute(this);
        }
    }
    private void SetDifficulty()
    {
        // Difficulty sets the decision interval: Easy 3 s, Medium 2 s, Hard 1 s. Any other value
        // falls back to Easy's 3 s.
        switch (aiDifficulty)
        {
            case AIDifficulty.Easy:
                DecisionTime = 3f;
                break;
            case AIDifficulty.Medium:
                DecisionTime = 2f;
                break;
            case AIDifficulty.Hard:
                DecisionTime = 1f;
                break;
            default:
                DecisionTime = 3f;
                break;
        }
    }

    /// <summary>
    /// Public entry point that forwards unchanged to the inherited PlaceBuilding.
    /// </summary>
    public void Build(BuildingType buildingType, HexComponent hex)
    {
        PlaceBuilding(buildingType, hex);
    }

    /// <summary>
    /// Compares every own hex with every opponent hex, one distance check per pair, and keeps the
    /// own hex without a circuit that is closest to any opponent hex. Returns null when no pair
    /// lies within 500000 units, which includes the case where either side owns nothing.
    /// </summary>
    public HexComponent ClosestHexToOpponent()
    {
        List<HexComponent> mySide = Team.OwnedHexes;
        List<HexComponent> theirSide = Team.Opponent.OwnedHexes;
        float min = 500000;
        HexComponent closestHex = null;
        foreach (HexComponent i in mySide)
        {
            foreach (HexComponent j in theirSide)
            {
                float distance = Vector3.Distance(i.gameObject.transform.position, j.gameObject.transform.position);
                if (distance < min && i.Circuit == null)
                {
                    min = distance;
                    closestHex = i;
                }
            }
        }
        return closestHex;
    }

    /// <summary>
    /// Returns the own circuit hex with the smallest y. The strict comparison keeps the earliest
    /// hex in OwnedHexes order on ties, and null means the team has no circuit hexes. The North,
    /// East and West versions below differ only in axis and direction.
    /// </summary>
    public HexComponent FurthestSouthCircuit()
    {
        List<HexComponent> mySide = Team.OwnedHexes;
        HexComponent furthestSouth = null;
        foreach (HexComponent i in mySide)
        {
            if ((furthestSouth == null || i.y < furthestSouth.y) && i.Circuit != null)
            {
                furthestSouth = i;
            }
        }
        return furthestSouth;
    }

    public HexComponent FurthestNorthCircuit()
    {
        List<HexComponent> mySide = Team.OwnedHexes;
        HexComponent furthestNorth = null;
        foreach (HexComponent i in mySide)
        {
            if ((furthestNorth == null || i.y > furthestNorth.y) && i.Circuit != null)
            {
                furthestNorth = i;
            }
        }
        return furthestNorth;
    }

    public HexComponent FurthestEastCircuit()
    {
        List<HexComponent> mySide = Team.OwnedHexes;
        HexComponent furthestEast = null;
        foreach (HexComponent i in mySide)
        {
            if ((furthestEast == null || i.x > furthestEast.x) && i.Circuit != null)
            {
                furthestEast = i;
            }
        }
        return furthestEast;
    }

    public HexComponent FurthestWestCircuit()
    {
        List<HexComponent> mySide = Team.OwnedHexes;
        HexComponent furthestWest = null;
        foreach (HexComponent i in mySide)
        {
            if ((furthestWest == null || i.x < furthestWest.x) && i.Circuit != null)
            {
                furthestWest = i;
            }
        }
        return furthestWest;
    }

    /// <summary>
    /// Picks the own hex with the smallest x that has no circuit and no building and touches a
    /// circuit. HasNeighborCircuit ignores who owns that circuit, so an opponent's circuit also
    /// counts. The East, North and South versions differ only in axis and direction, and all return
    /// null when nothing qualifies.
    /// </summary>
    public HexComponent FurthestWestHexNeighboringCircuit()
    {
        List<HexComponent> mySide = Team.OwnedHexes;
        HexComponent furthestWest = null;
        foreach (HexComponent i in mySide)
        {
            if ((furthestWest == null || i.x < furthestWest.x) && i.Circuit == null && i.Building == null && HasNeighborCircuit(i))
            {
                furthestWest = i;
            }
        }
        return furthestWest;
    }

    public HexComponent FurthestEastHexNeighboringCircuit()
    {
        List<HexComponent> mySide = Team.OwnedHexes;
        HexComponent furthestEast = null;
        foreach (HexComponent i in mySide)
        {
            if ((furthestEast == null || i.x > furthestEast.x) && i.Circuit == null && i.Building == null && HasNeighborCircuit(i))
            {
                furthestEast = i;
            }
        }
        return furthestEast;
    }

    public HexComponent FurthestNorthHexNeighboringCircuit()
    {
        List<HexComponent> mySide = Team.OwnedHexes;
        HexComponent furthestNorth = null;
        foreach (HexComponent i in mySide)
        {
            if ((furthestNorth == null || i.y > furthestNorth.y) && i.Circuit == null && i.Building == null && HasNeighborCircuit(i))
            {
                furthestNorth = i;
            }
        }
        return furthestNorth;
    }

    public HexComponent FurthestSouthHexNeighboringCircuit()
    {
        List<HexComponent> mySide = Team.OwnedHexes;
        HexComponent furthestSouth = null;
        foreach (HexComponent i in mySide)
        {
            if ((furthestSouth == null || i.y < furthestSouth.y) && i.Circuit == null && i.Building == null && HasNeighborCircuit(i))
            {
                furthestSouth = i;
            }
        }
        return furthestSouth;
    }

    /// <summary>
    /// Collects the neighbors of hex that have no circuit, no building and the same owner as hex.
    /// Returns null rather than an empty list when none qualify, and ExpansionState relies on that
    /// null to fall back to laying a new circuit.
    /// </summary>
    public List<HexComponent> BuildableNeighborHexes(HexComponent hex)
    {
        List<HexComponent> buildable = new List<HexComponent>();
        HexComponent[] neighbors = hex.Neighbors;
        foreach (HexComponent h in neighbors)
        {
            if (h.Circuit == null && h.Building == null && h.Owner == hex.Owner)
            {
                buildable.Add(h);
            }
        }
        if(buildable.Count > 0)
        {
            return buildable;
        }
        return null;
    }

    /// <summary>
    /// Among the opponent hexes that border at least one of this team's hexes, returns the one
    /// nearest to hex. Returns null if none lies within 50000 units.
    /// </summary>
    public HexComponent ClosestOpponentHexToHex(HexComponent hex)
    {
        List<HexComponent> opponentHexes = Team.Opponent.OwnedHexes;
        HexComponent closestHex = null;
        float closestDistance = 50000;
        foreach (HexComponent h in opponentHexes)
        {
            HexComponent[] neighbors = h.Neighbors;
            bool needsToBuildCloser = false;
            foreach(HexComponent i in neighbors)
            {
                if(i.Owner == Team)
                {
                    needsToBuildCloser = true;
                }
            }
            if (needsToBuildCloser && Vector3.Distance(h.transform.position, hex.transform.position) < closestDistance)
            {
                closestHex = h;
                closestDistance = Vector3.Distance(h.transform.position, hex.transform.position);
            }
        }
        return closestHex;
    }

    /// <summary>
    /// First finds the opponent hex nearest to hex that has at least one neighbor this team does
    /// not own. It then replaces that hex with the last of its neighbors, in Neighbors order, that
    /// this team owns. If no such neighbor exists, the opponent hex itself is returned.
    /// </summary>
    public HexComponent ClosestUnownedHexToHex(HexComponent hex)
    {
        List<HexComponent> opponentHexes = Team.Opponent.OwnedHexes;
        HexComponent hexIWantToBuildTowards = null;
        float closestDistance = 50000;
        foreach (HexComponent i in opponentHexes)
        {
            HexComponent[] n = i.Neighbors;
            foreach (HexComponent j in n)
            {
                if(j.Owner != Team && Vector3.Distance(i.transform.position, hex.transform.position) < closestDistance)
                {
                    hexIWantToBuildTowards = i;
                    closestDistance = Vector3.Distance(i.transform.position, hex.transform.position);
                }
            }
        }
        HexComponent[] neighborsOfTarget = hexIWantToBuildTowards.Neighbors;
        foreach (HexComponent k in neighborsOfTarget)
        {
            if(k.Owner == Team)
            {
                hexIWantToBuildTowards = k;
            }
        }
        return hexIWantToBuildTowards;
    }

    /// <summary>
    /// Returns one of the team's own border hexes. Each owned hex is added once for every neighbor
    /// the team does not own, so hexes with more foreign neighbors are likelier picks. Example: hex
    /// A with three foreign neighbors and hex B with one give a four-entry list, and A is picked
    /// three times in four.
    /// </summary>
    public HexComponent RandomUnownedNeighboringHex()
    {
        List<HexComponent> owned = Team.OwnedHexes;
        List<HexComponent> unowned = new List<HexComponent>();
        foreach (HexComponent i in owned)
        {
            HexComponent[] neighbors = i.Neighbors;
            foreach(HexComponent j in neighbors)
            {
                if (j.Owner != team)
                {
                    unowned.Add(i);
                }
            }
        }
        int randomIndex = rand.Next(0, unowned.Count);
        return unowned[randomIndex];
    }

    /// <summary>
    /// Returns the own circuit hex nearest to hex by world position, or null if no team circuit
    /// lies within 50000 units. ExpansionState uses the result as the start of a new circuit path.
    /// </summary>
    public HexComponent ClosestCircuitHexToHex(HexComponent hex)
    {
        List<HexComponent> owned = Team.OwnedHexes;
        float closestDistance = 50000;
        HexComponent hexChosen = null;
        foreach (HexComponent i in owned)
        {
            float distChecker = Vector3.Distance(hex.transform.position, i.transform.position);
            if (distChecker < closestDistance && i.Circuit != null)
            {

                closestDistance = distChecker;
                hexChosen = i;

            }
        }
        return hexChosen;
    }

    /// <summary>
    /// Candidates are own hexes with no building and no circuit that touch a circuit of this same
    /// team; unlike HasNeighborCircuit, this check includes the circuit's owner. Returns null
    /// without touching rand when there are no candidates.
    /// </summary>
    public HexComponent RandomEmptyHexNeighboringCircuit()
    {
        List<HexComponent> owned = Team.OwnedHexes;
        List<HexComponent> mightBuildable = new List<HexComponent>();
        foreach (HexComponent i in owned)
        {
            HexComponent[] neighbors = i.Neighbors;
            bool hasCircuitNeighbor = false;
            foreach(HexComponent j in neighbors)
            {
                if(j.Circuit != null && j.Owner == team)
                {
                    hasCircuitNeighbor = true;
                }
            }
            if (hasCircuitNeighbor && i.Building == null && i.Circuit == null)
            {
                mightBuildable.Add(i);
            }
        }
        if(mightBuildable.Count == 0)
        {
            return null;
        }
        int randomIndex = rand.Next(0, mightBuildable.Count);
        return mightBuildable[randomIndex];
    }

    /// <summary>
    /// Uniform random pick among own hexes with neither a building nor a circuit, or null when
    /// there are none.
    /// </summary>
    public HexComponent RandomOwnedEmptyHex()
    {
        List<HexComponent> owned = Team.OwnedHexes;
        List<HexComponent> mightBuildable = new List<HexComponent>();
        foreach (HexComponent i in owned)
        {
            if (i.Building == null && i.Circuit == null)
            {
                mightBuildable.Add(i);
            }
        }
        if (mightBuildable.Count == 0)
        {
            return null;
        }
        int randomIndex = rand.Next(0, mightBuildable.Count);
        return mightBuildable[randomIndex];
    }

    /// <summary>
    /// Lists own circuit hexes that border the opponent, each once per opponent neighbor, so hexes
    /// with longer opposing borders are picked more often. Returns null when no circuit touches
    /// opponent land.
    /// </summary>
    public HexComponent RandomCircuitNeighboringOpponent()
    {
        List<HexComponent> owned = Team.OwnedHexes;
        List<HexComponent> ownedCircuits = new List<HexComponent>();
        List<HexComponent> opponentHexes = Team.Opponent.OwnedHexes;
        foreach (HexComponent i in owned)
        {
            if (i.Circuit != null)
            {
                ownedCircuits.Add(i);
            }
        }
        List<HexComponent> possibilities = new List<HexComponent>();
        foreach (HexComponent i in ownedCircuits)
        {
            HexComponent[] neighbors = i.Neighbors;
            foreach (HexComponent neighbor in neighbors)
            {
                if (neighbor.Owner == team.Opponent)
                {
                    possibilities.Add(i);
                }
            }
        }
        if (possibilities.Count > 0)
        {
            int randomIndex = rand.Next(0, possibilities.Count);
            return possibilities[randomIndex];
        }
        return null;
    }

    /// <summary>
    /// Returns true as soon as any neighbor carries a circuit of any team, and false for a hex with
    /// no neighbors.
    /// </summary>
    public bool HasNeighborCircuit(HexComponent h)
    {
        HexComponent[] n = h.Neighbors;
        foreach (HexComponent i in n)
        {
            if(i.Circuit != null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the own hex without a circuit that has the lowest Resistance. Buildings are not
    /// checked and ties keep the earliest hex. Returns null if nothing qualifies or every
    /// resistance is 5000000 or more.
    /// </summary>
    public HexComponent HexWithLowestResistence()
    {
        List<HexComponent> owned = Team.OwnedHexes;
        float lowestResistance = 5000000;
        HexComponent hexChosen = null;
        foreach (HexComponent i in owned)
        {
            float resistance = i.Resistance;
            if (resistance < lowestResistance && i.Circuit == null)
            {
                hexChosen = i;
                lowestResistance = resistance;
            }
        }
        return hexChosen;
    }

    /// <summary>
    /// Same pairwise scan as ClosestHexToOpponent, except that only own hexes carrying a circuit
    /// are considered.
    /// </summary>
    public HexComponent ClosestCircuitToOpponent()
    {
        List<HexComponent> mySide = Team.OwnedHexes;
        List<HexComponent> theirSide = Team.Opponent.OwnedHexes;
        float min = 500000;
        HexComponent closestHex = null;
        foreach (HexComponent i in mySide)
        {
            foreach (HexComponent j in theirSide)
            {
                if (i.Circuit != null)
                {
                    float distance = Vector3.Distance(i.gameObject.transform.position, j.gameObject.transform.position);
                    if (distance < min)
                    {
                        min = distance;
                        closestHex = i;
                    }
                }
            }
        }
        return closestHex;
    }

    /// <summary>
    /// Divides the opponent's hex count by this team's as floats, so 30 opponent hexes and 20 own
    /// hexes give 1.5. With no own hexes the float division gives infinity, or NaN if neither side
    /// owns anything, instead of throwing.
    /// </summary>
    public float RatioOpponentToFriendlyTerritory()
    {
        List<HexComponent> friendlyHexes = Team.OwnedHexes;
        List<HexComponent> opponentHexes = Team.Opponent.OwnedHexes;
        float ratio = (float)opponentHexes.Count / friendlyHexes.Count;
        return ratio;
    }

    /// <summary>
    /// Same float division on building counts. A friendly count of zero gives infinity or NaN, not
    /// an exception.
    /// </summary>
    public float RatioOpponentBuildingsToFriendlyBuildings()
    {
        int numFriendly = team.BuildingCount;
        int numEnemy = team.Opponent.BuildingCount;
        return ((float)numEnemy / numFriendly);
    }

    /// <summary>
    /// Forwards the path unchanged to the inherited PlaceCircuit.
    /// </summary>
    public void BuildCircuit(List<HexComponent> hexes)
    {
        PlaceCircuit(hexes);
    }

    public float RatioFriendlyToEnemyBuildings()
    {
        return 1;
    }

    /// <summary>
    /// Called with the assigned team and renames it to a fixed label.
    /// </summary>
    protected override void OnTeamSet(Team team)
    {
        team.Name = "AI Player";
    }
}
