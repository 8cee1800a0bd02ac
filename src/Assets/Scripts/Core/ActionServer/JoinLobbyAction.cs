/*
 * Carries only a player name, which processing passes to JoinLobby on the HostGameManager
 * instance.
 */
using System;

[Serializable]
public class JoinLobbyAction : Action
{
    string playerName;

    public JoinLobbyAction(string playerName)
    {
        this.playerName = playerName;
    }

    public override void ProcessAction()
    {
        HostGameManager.Instance.JoinLobby(playerName);
    }
}
