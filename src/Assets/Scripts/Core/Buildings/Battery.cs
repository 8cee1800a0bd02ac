using UnityEngine;

/// <summary>
/// Battery adds every amount it receives to its stockpile, and nothing in this class spends or caps
/// it.
/// </summary>
public class Battery : Building
{
    /// <summary>
    /// Cost in resources to build the building
    /// </summary>
    const float BUILDING_COST = 100;

    //Amount of stockpiled resources
    float stockpile;

    public override void OnPlaced()
    {
        obj.name = "Battery";
        //Adjust rotation
        obj.transform.eulerAngles = new Vector3(0, 0, 0);
        // Raised 1.5 units so the cube sits above the hex.
        obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + 1.5f, obj.transform.position.z);
    }

    public override void OnConstructed()
    {
        //Reset to start fresh (this is called when it's done building)
        stockpile = 0;
    }

    public override void OnReceiveResources(float amount)
    {
        //Stock resources up to the cost limit
        stockpile += amount;
    }

    protected override GameObject GetModelPrefab()
    {
        // A plain cube is built at runtime instead of loading a model.
        return GameObject.CreatePrimitive(PrimitiveType.Cube);
    }

    protected override float GetConstructionCost()
    {
        return BUILDING_COST;
    }

    /// <summary>
    /// Empty, so this class never changes the building's colors.
    /// </summary>
    protected override void SetYourOwnColors(bool constructed)
    {
    }
}
