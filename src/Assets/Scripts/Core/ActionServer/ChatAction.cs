using System;

/// <summary>
/// Action sends a chat message to all clients to display in chat
/// </summary>
[Serializable]
public class ChatAction : Action
{
    //Team
    private TeamNumber fromTeam;
    private string message;

    public ChatAction(TeamNumber team, string message)
    {
        // The team number is sent, and the team is resolved on the receiving side.
        fromTeam = team;
        this.message = message;
    }

    public override void ProcessAction()
    {
        //Get actual team name
        ChatDisplay.AddMessage(ActionInterface.GameManager.Instance.TeamFromNumber(fromTeam), message);
    }
}
