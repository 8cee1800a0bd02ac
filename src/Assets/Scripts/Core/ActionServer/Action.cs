using System;

//Base class of all serializable actions
[Serializable]
public abstract class Action
{
    /// <summary>
    /// Runs on each side that receives the action. Fields must be serializable, which is why hexes
    /// and colors are stored as HexCoord and SerializableColor.
    /// </summary>
    public abstract void ProcessAction();
    public int NetworkAverage { get; set; }
    public int RuntimeAverage { get; set; }
}
