using UnityEngine;

// What the set-up scenes hand to GameScene
public static class GameSetup
{
    public static ColorSet Player1Set;
    public static ColorSet Player2Set;
    public static TeamController leftTeamController;
    public static TeamController rightTeamController;

    //Game to join, chosen in the main menu's host list
    public static HostData connectingTo;
}
