/*
 * Holds four palette colors, each wrapped as SerializableColor so the whole set can be serialized.
 */
using System;
using UnityEngine;

// struct for passing around color palette data
[Serializable]
public struct ColorSet
{
    public SerializableColor main;
    public SerializableColor buildings;
    public SerializableColor circuits;
    public SerializableColor units;

    /// <summary>
    /// Arguments map in order to main, buildings, circuits and units.
    /// </summary>
    public ColorSet (Color c1, Color c2, Color c3, Color c4)
    {
        main = new SerializableColor(c1);
        buildings = new SerializableColor(c2);
        circuits = new SerializableColor(c3);
        units = new SerializableColor(c4);
    }
}
