using UnityEngine;

// this is an interface that all things that operate with the game frame will use, done for single time updates
public interface IHasGameFrame
{
    // anything that uses gameFrame has to have the following methods
    void GameFrameTurn(int gameFramesPerSecond);
    // getter declarations:
    bool Finished {get;}
}
