/*
 * A building that raises the resistance of its team's hexes nearby. On construction it gathers
 * hexes up to four steps out, in breadth-first order. tierList holds each hex's ring number in
 * step with that order. Each later 30 of stock raises the front hex by 20, moving outward only
 * after that hex reaches its ring's cap.
 */
using UnityEngine;
using System.Collections.Generic;

public class Hill : Building
{
	private const int HEX_RAISE_RADIUS = 4;
	private const float BUILDING_COST = 100.0f;
	private const float HEX_RAISE_COST = 30.0f;

	private float stockpile;

	private List<HexComponent> withinRange;
	private List<int> tierList;
	
	public Hill()
	{
		
	}
	
	public override void OnPlaced()
	{
		obj.name = "Hill [" + hex.x + ", " + hex.y + "]";
		obj.transform.eulerAngles = new Vector3(0, 0, 0);
		obj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + 0.45f, obj.transform.position.z);
	}

	public override void OnConstructed()
	{
		stockpile = 0;
		withinRange = new List<HexComponent>();
		tierList = new List<int>();
		
		withinRange.AddRange(hex.Neighbors);

		foreach (HexComponent h in withinRange)
		{
			tierList.Add(1);
		}
		
		// A pass expands only the hexes gathered before it, because count is fixed at the start,
		// so pass i adds ring i+1. Contains keeps each hex in the list once.
		for (int i = 1; i < HEX_RAISE_RADIUS; i++)
		{
			for (int j = 0, count = withinRange.Count; j < count; j++)
			{
				HexComponent h = withinRange[j];

				foreach (HexComponent hex in h.Neighbors)
				{
					if (!withinRange.Contains(hex))
					{
						withinRange.Add(hex);
						tierList.Add(i + 1);
					}
				}
			}
		}
	}
	
	public override void OnReceiveResources (float amount)
	{
		stockpile += amount;

		// The test is strictly above 30. Leftover stock carries over, and once the list is empty
		// the stockpile only grows.
		while (stockpile > HEX_RAISE_COST && withinRange.Count > 0)
		{
			HexComponent hex = withinRange[0];
			withinRange.RemoveAt(0);
			int tier = tierList[0];
			tierList.RemoveAt(0);
			
			// A hex no longer owned by the team is dropped for good and costs nothing.
			if (hex.Owner != team)
			{
				continue;
			}
			
			hex.Resistance += 20f;
			
			// The cap is 100 minus 20 per ring. A ring-1 hex at 15 goes to 35, 55, 75 and 95, and
			// is dropped once it is no longer below 80. A ring-4 hex (cap 20) is raised only once
			// from any non-negative value.
			if (hex.Resistance < GetConstructionCost() - (tier * 20.0f))
			{
				withinRange.Insert(0, hex);
				tierList.Insert(0, tier);
			}

			stockpile -= HEX_RAISE_COST;
		}
	}
	
	protected override GameObject GetModelPrefab()
	{
		return Resources.Load("Models/Hill") as GameObject;
	}
    protected override void SetYourOwnColors(bool constructed)
    {
        if (constructed)
        {
			Renderer[] rend = obj.GetComponentsInChildren<Renderer>();
			for (int i = 0; i < rend.Length; i++)
			{
				rend[i].material = materials[i];
				rend[i].material.SetFloat("_Mode", 1f);
			}
        }
        else
        {
			foreach (Renderer rdr in obj.GetComponentsInChildren<Renderer>())
			{
				rdr.material = Resources.Load("Materials/AndromedaSystem/Hologram3") as Material;
			}
        }

		Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
		// The model must have at least two renderers.
		renderers[0].material.color = team.BuildingColor;
		renderers[1].material.color = team.UnitColor;
    }

	protected override float GetConstructionCost()
	{
		return BUILDING_COST;
	}
}
