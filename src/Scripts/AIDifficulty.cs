/*
 * Difficulty levels and AI types, each numbered upward from 1.
 */
using UnityEngine;
using System;

[System.Serializable]
public enum AIDifficulty
{
    Easy = 1,
    /// <summary>
    /// Medium becomes 2 and Hard 3.
    /// </summary>
    Medium,
    Hard
}

// two AI types currently
[System.Serializable]
public enum AIType
{
    Agressive = 1,
    Defensive,
}
