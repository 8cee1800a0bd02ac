using UnityEngine;

// consumes resources.
public interface ResourceDrain
{
    // receives resources consumed. 
    void ReceiveResources(int amount);
}
