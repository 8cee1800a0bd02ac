using System;

/// <summary>
/// Action tells the game to mark fog and give production
/// </summary>
[Serializable]
public class BeginGameAction : Action

{
    /// <summary>
    /// Carries no data; processing only calls BeginGame.
    /// </summary>
    public BeginGameAction() { }

    public override void ProcessAction()
    {
        ActionInterface.GameManager.Instance.BeginGame();
    }
}
