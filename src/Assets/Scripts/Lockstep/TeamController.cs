/*
 * Base for whatever drives a team: subclasses implement RunLogic, which Team.UpdateController
 * calls, and they act by queuing lockstep actions through the helpers here rather than changing
 * game state directly. The Team setter is called from the Team constructor and forwards to
 * OnTeamSet.
 */
using System.Collections.Generic;
using ActionInterface;
using UnityEngine;

public abstract class TeamController
{
    protected Team team;

    public Team Team
    {
        get { return this.team; }
        set
        {
            this.team = value;
            //Give derived class a chance to react
            this.OnTeamSet(value);
        }
    }

    public abstract void RunLogic(bool paused);

    protected void PlaceBuilding(BuildingType type, HexComponent hex)
    {
        // Main bases cannot be requested this way; the request is logged as an error and nothing
        // is queued.
        if (type == BuildingType.MainBase)
        {
            Debug.LogError("Somebody just tried to place a main base...?");
            return;
        }

        // The action carries the team number, building type and hex coordinates rather than the
        // hex object.
        var action = new PlaceBuildingAction(
            this.team.Number,
            type,
            hex.x,
            hex.y);
        LockStepManager.Instance.AddAction(action);
    }

    protected void PlaceCircuit(List<HexComponent> hexes)
    {
        var action = new PlaceCircuitAction(this.team.Number, hexes);
        LockStepManager.Instance.AddAction(action);
    }

    protected void PauseGame()
    {
        LockStepManager.Instance.AddAction(new PauseAction());
    }

    protected void UnpauseGame()
    {
        LockStepManager.Instance.AddAction(new UnpauseAction());
    }

    //Some implimenting classes might care
    protected virtual void OnTeamSet(Team team)
    {
    }
}
