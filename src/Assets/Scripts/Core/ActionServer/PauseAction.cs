using System;

/// <summary>
/// Action to pause the game
/// </summary>
[Serializable]
public class PauseAction : Action

{
    /// <summary>
    /// Carries no data; processing only calls PauseGame.
    /// </summary>
    public PauseAction() { }

    public override void ProcessAction()
    {
        ActionInterface.GameManager.Instance.PauseGame();
    }
}
