/*
 * A building that strengthens the hexes next to it in its own column, using the Hill model.
 * WALL_LENGTH is 2, so only offset 1 is used and the targets are the hexes at y+1 and y-1 with the
 * same x. Each target is handled once: a raise costs 30 and adds 10 minus 2 per tier, which is 8
 * at tier 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class Wall : Building
{
	private const int WALL_LENGTH = 2;
	private const float BUILDING_COST = 100.0f;
	private const float WALL_COST = 30.0f;

	private float stockpile;

	private List<HexComponent> withinRange;
	private List<int> tierList;
	
	public Wall()
	{
		
	}
	
	public override void OnPlaced()
	{
		
		obj.name = "Wall [" + hex.x + ", " + hex.y + "]";
		obj.transform.eulerAngles = new Vector3(0, 0, 0);
		obj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + 0.45f, obj.transform.position.z);
	}
	
	public override void OnConstructed()
	{
		stockpile = 0;
		withinRange = new List<HexComponent>();
		tierList = new List<int>();
		
		// Offsets run from 1 to WALL_LENGTH-1. Rows outside 0 to height-1 are skipped, so a wall
		// on the edge row has only one target.
		for (int i = 1; i < WALL_LENGTH; i++)
		{
			foreach (int y in new int[] { hex.y + i, hex.y - i })
			{
				if (y >= 0 && y < HexGridController.Instance.height)
				{
					withinRange.Add(HexGridController.Instance[hex.x, y]);
					tierList.Add(i);
				}
			}
		}
	}
	
	public override void OnReceiveResources (float amount)
	{
		stockpile += amount;		

		while (stockpile > WALL_COST && withinRange.Count > 0)
		{
			HexComponent hex = withinRange[0];
			withinRange.RemoveAt(0);
			int tier = tierList[0];
			tierList.RemoveAt(0);
			
			// A target the team no longer owns is dropped without cost.
			if (hex.Owner != team)
			{
				continue;
			}
			
			// Unlike Hill, a target is never put back, so each one gets a single raise.
			hex.Resistance += 10.0f - (tier * 2.0f);
			stockpile -= WALL_COST;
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
            }

            Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
            renderers[0].material.color = team.BuildingColor;
            renderers[1].material.color = team.UnitColor;
        }
        else
        {
            Renderer[] rend = obj.GetComponentsInChildren<Renderer>();
            foreach (Renderer r in rend)
            {
                r.material = Resources.Load("Materials/AndromedaSystem/Hologram3") as Material;
            }
            Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
            // During construction the hologram is tinted with the team colours at half alpha.
            renderers[0].material.color = new Color(team.BuildingColor.r, team.BuildingColor.g, team.BuildingColor.b, 0.5f);
            renderers[1].material.color = new Color(team.UnitColor.r, team.UnitColor.g, team.UnitColor.b, 0.5f);
        }
    }

	protected override float GetConstructionCost()
	{
		return BUILDING_COST;
	}
}
