using System;
using UnityEngine;

/// <summary>
/// Action for when nothing happens
/// </summary>
[Serializable]
public class NoAction : Action
{

    /// <summary>
    /// Processing this action has no effect.
    /// </summary>
    public NoAction() { }

    public override void ProcessAction()
    {
        //Does nothing
    }

}
