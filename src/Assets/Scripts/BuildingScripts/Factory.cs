/*
 * A building that turns resources into units. Once built, it takes the first neighbouring circuit
 * hex as its spawn point and produces Spikers. Each delivery then builds as many units of
 * ProductionType as the stockpile can pay for.
 */
using UnityEngine;

public class Factory : Building
{
	private const float BUILDING_COST = 200.0f;

	private float stockpile;

	private HexComponent spawnLocation;
	public UnitType ProductionType {get; set;}
	
	public Factory()
	{
		
	}
	
	public override void OnPlaced()
	{
		obj.name = "Factory [" + hex.x + ", " + hex.y + "]";
		obj.transform.eulerAngles = new Vector3(90, 0, 0);
		obj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + 0.65f, obj.transform.position.z);
    }

	public override void OnConstructed()
	{
		ProductionType = UnitType.Spiker;
		
		// Stays null if no neighbour has a CircuitComponent; it is fixed until the next
		// construction.
		spawnLocation = null;
		foreach (HexComponent hex in hex.Neighbors)
		{
			if (hex.GetComponent<CircuitComponent>() != null)
			{
				spawnLocation = hex;
				break;
			}
		}
	}

	public override void OnReceiveResources (float amount)
	{
		stockpile += amount;
		
		// The test is strictly greater, so a stockpile equal to the cost waits: with a cost of 50,
		// a stockpile of 120 makes two units and keeps 20.
		while (stockpile > UnitLookup.CostFor(ProductionType))
		{
			Unit unit = UnitLookup.NewInstanceFor(ProductionType, spawnLocation);
			unit.Team = team;
			team.AddUnit(unit);
			stockpile -= UnitLookup.CostFor(ProductionType);
		}
	}
	
	protected override GameObject GetModelPrefab()
	{
		return Resources.Load("Models/Factory") as GameObject;
	}
    protected override void SetYourOwnColors(bool constructed)
    {
        if (constructed)
        {
            // materials[0] is the first renderer from GetComponentsInChildren, as saved by
            // Building.GetMaterials.
            obj.GetComponent<Renderer>().material = materials[0];
        }
        else
        {
            obj.GetComponent<Renderer>().material = Resources.Load("Materials/AndromedaSystem/Hologram3") as Material;
        }

        obj.GetComponent<Renderer>().material.color = team.BuildingColor;
    }

	protected override float GetConstructionCost()
	{
		return BUILDING_COST;
	}
}
