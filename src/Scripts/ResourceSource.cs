using UnityEngine;

// produces resources.
public interface ResourceSource
{
    // returns resources produced
    int ProvideResources();
}
