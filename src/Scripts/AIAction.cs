using UnityEngine;

// interface for adding more AI actions to the list
public interface AIAction
{
    // executes on behalf of MATT
    void Execute(AIPlayerController MATT);
}
