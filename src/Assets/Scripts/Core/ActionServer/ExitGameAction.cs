/*
 * Data-free serializable action; processing it calls ExitGame on the game manager instance.
 */
using System;

[Serializable]
public class ExitGameAction : Action

{
    public ExitGameAction() { }

    public override void ProcessAction()
    {
        ActionInterface.GameManager.Instance.ExitGame();
    }
}
