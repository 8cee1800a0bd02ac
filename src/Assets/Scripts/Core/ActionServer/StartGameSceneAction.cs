/*
 * Data-free serializable action; processing it calls StartGameScene on the HostGameManager
 * instance.
 */
using System;

[Serializable]
public class StartGameSceneAction : Action

{
    public StartGameSceneAction() { }

    public override void ProcessAction()
    {
        HostGameManager.Instance.StartGameScene();
    }
}
