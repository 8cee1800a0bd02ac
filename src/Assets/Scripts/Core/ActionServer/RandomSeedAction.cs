using System;

/// <summary>
/// Action sed by the host that sends a seed for teh
/// Unity's Random.value function
/// Forces all clients to have the same RNG
/// but then hides it, because it must be completely
/// deterministic
/// DON"T USE UNITY'S RNG
/// </summary>
[Serializable]
public class RandomSeedAction : Action
{
    int seed;

    public RandomSeedAction(int seed)
    {
        this.seed = seed;
    }

    /// <summary>
    /// Every client seeds with the same value, so their random sequences stay in step only while
    /// all of them make the same draws.
    /// </summary>
    public override void ProcessAction()
    {
        ActionInterface.GameManager.Instance.SeedRNG(seed);
    }
}
