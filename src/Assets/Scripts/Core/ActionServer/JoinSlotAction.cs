using System;

/// <summary>
/// Used to tell the master to move a player to a new slot
/// </summary>
[Serializable]
public class JoinSlotAction : Action
{
    private int slot;
    private string name;
    private bool isPlayer;

    /// <summary>
    /// The private fields are serialized with the action and are all the receiver gets.
    /// </summary>
    public JoinSlotAction(int slot, string name)
    {
        this.slot = slot;
        this.name = name;
    }

    public override void ProcessAction()
    {
        HostGameManager.Instance.JoinSlot(slot, name);
    }
}
