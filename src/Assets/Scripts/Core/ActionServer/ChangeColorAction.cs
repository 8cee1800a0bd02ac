using System;
using UnityEngine;

/// <summary>
/// Action to change the color of a slot
/// Slot is send, not team number, because team is initially blank
/// </summary>
[Serializable]
public class ChangeColorAction : Action
{
    private int slot;
    private SerializableColor color;

    public ChangeColorAction(int slot, Color color)
    {
        this.slot = slot;
        // Stored as a SerializableColor so the color travels with the serialized action, then
        // converted back when processed.
        this.color = new SerializableColor(color);
    }

    public override void ProcessAction()
    {
        HostGameManager.Instance.SetTeamColor(slot, color.ToColor());
    }
}
