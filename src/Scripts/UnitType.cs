using UnityEngine;

// these define identifiers that are used in certain elements in the battle scene, e.x., circuit validation.
public enum UnitType
{
    /// <summary>
    /// Packet is 0, so an unset UnitType field reads as Packet.
    /// </summary>
    Packet,
    Spiker,
    Bomber,
    Trojan,
    Spy,
    Logger,
    Engineer
}
