/*
 * Data-free serializable action; processing it calls DrawGame on the game manager instance.
 */
using System;

[Serializable]
public class DrawGameAction : Action
{
    public DrawGameAction() { }

    public override void ProcessAction()
    {
        ActionInterface.GameManager.Instance.DrawGame();
    }
}
