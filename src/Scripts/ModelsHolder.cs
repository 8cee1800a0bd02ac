/*
 * Exposes unit prefabs through a static instance that Awake sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModelsHolder : MonoBehaviour
{
    /// <summary>
    /// Holds whichever instance ran Awake last.
    /// </summary>
    public static ModelsHolder instance;
    // prefabs for units, and structures.
    public GameObject Spiker;
    public GameObject Bomber;
    public GameObject Packet;
    void Awake() { instance = this; }
}
