/*
 * Data-free serializable action; processing it calls UnpauseGame on the game manager instance.
 */
using System;

[Serializable]
public class UnpauseAction : Action

{
    public UnpauseAction() { }

    public override void ProcessAction()
    {
        ActionInterface.GameManager.Instance.UnpauseGame();
    }
}
