using System;

/// <summary>
/// Action to pass chat messages through the lobby
/// </summary>
[Serializable]
public class LobbyChatAction : Action
{
    private string from;
    private string message;

    public LobbyChatAction(string fromTeam, string message)
    {
        // Unlike ChatAction, the sender is sent as a plain name string.
        from = fromTeam;
        this.message = message;
    }

    public override void ProcessAction()
    {
        LobbyChatDisplay.AddMessage(from, message);
    }
}
