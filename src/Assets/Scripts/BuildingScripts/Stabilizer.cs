/*
 * A building that resets the resistance of its team's hexes within four steps. On construction it
 * gathers them breadth-first, nearest first. Each later 30 of stock sets one owned hex to 1 and
 * removes it from the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stabilizer : Building
{
	private const int HEX_LOWER_RADIUS = 4;
	private const float BUILDING_COST = 100.0f;
	private const float HEX_LOWER_COST = 30.0f;

	private float stockpile;

	private List<HexComponent> withinRange;
	
	public Stabilizer()
	{
		
	}
	
	public override void OnPlaced()
	{
		obj.name = "Stabilizer [" + hex.x + ", " + hex.y + "]";
		obj.transform.eulerAngles = new Vector3(0, 0, 0);
		obj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + 0.35f, obj.transform.position.z);
	}
	
	public override void OnConstructed()
	{
		stockpile = 0;
		withinRange = new List<HexComponent>();
		
		withinRange.AddRange(hex.Neighbors);
		
		// Passes 1 to 3 each expand only the hexes present when the pass began, adding one ring
		// per pass; Contains prevents duplicates.
		for (int i = 1; i < HEX_LOWER_RADIUS; i++)
		{
			for (int j = 0, count = withinRange.Count; j < count; j++)
			{
				HexComponent h = withinRange[j];
				
				foreach (HexComponent hex in h.Neighbors)
				{
					if (!withinRange.Contains(hex))
					{
						withinRange.Add(hex);
					}
				}
			}
		}
	}
	
	public override void OnReceiveResources (float amount)
	{
		stockpile += amount;
		
		// Each hex is handled once: 70 in stock sets two hexes and leaves 10. With the list empty,
		// stock just builds up.
		while (stockpile > HEX_LOWER_COST && withinRange.Count > 0)
		{
			HexComponent hex = withinRange[0];
			withinRange.RemoveAt(0);
			
			// A hex held by the other team is dropped without spending.
			if (hex.Owner != team)
			{
				continue;
			}
			
			// This assigns 1 instead of subtracting, so a hex below 1 is raised to 1.
			hex.Resistance = 1f;
			stockpile -= HEX_LOWER_COST;
		}
	}
	
	protected override GameObject GetModelPrefab()
	{
		return Resources.Load("Models/Stabilizer") as GameObject;
	}
    protected override void SetYourOwnColors(bool constructed)
    {
        if (constructed)
        {
            Renderer[] rend = obj.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < rend.Length; i++)
            {
                rend[i].material = materials[i];
            }
        }
        else
        {
            Renderer[] rend = obj.GetComponentsInChildren<Renderer>();
            foreach (Renderer r in rend)
            {
                r.material = Resources.Load("Materials/AndromedaSystem/Hologram3") as Material;
            }
        }

		// The model must have at least two renderers.
		Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
		renderers[0].material.color = team.UnitColor;
		renderers[1].material.color = team.BuildingColor;
    }

	protected override float GetConstructionCost()
	{
		return BUILDING_COST;
	}
}
