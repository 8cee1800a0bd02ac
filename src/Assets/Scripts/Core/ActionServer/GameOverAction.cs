using System;
using UnityEngine;

/// <summary>
/// ACtion used by the master to declare the game over
/// </summary>
[Serializable]
public class GameOverAction : Action
{
    private SerializableColor loser;
    /// <summary>
    /// The losing team is identified by its color.
    /// </summary>
    public GameOverAction(Color loser)
    {
        this.loser = new SerializableColor(loser);
    }

    public override void ProcessAction()
    {
        ActionInterface.GameManager.Instance.DeclareLoser(loser.ToColor());
    }
}
