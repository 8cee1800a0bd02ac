using UnityEngine;

// teams. we only have two teams
[System.Serializable]
public enum TeamNumber
{
    /// <summary>
    /// LeftTeam is 0, the default value, so an unset field reads as LeftTeam.
    /// </summary>
    LeftTeam,
    RightTeam,
}
