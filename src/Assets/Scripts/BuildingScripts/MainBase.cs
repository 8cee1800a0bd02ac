/*
 * Each team's starting building. It is built straight from its hex, not through
 * NewBuildingForType. Its construction cost is 0, so no delivery is held back for construction.
 * Deliveries are pooled and paid out as 35-energy packets, which start on its hex as team units.
 * Losing it makes its team the loser.
 */
using ActionInterface;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MainBase : Building, ResourceSource
{
	private float pooledResources;
	
	/// <summary>
	/// Links itself to the hex and takes the hex's owner as its team, so the hex must be captured
	/// first.
	/// </summary>
	public MainBase(HexComponent hex)
	{
		this.hex = hex;
		team = hex.Owner;
		hex.Resistance = 15f;
		hex.Building = this;
	}

	public override void OnPlaced()
	{
		obj.name = "Main Base";
		obj.transform.eulerAngles = new Vector3(0, 30, 0);
		obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y, obj.transform.position.z);
	}

	public override void OnReceiveResources(float amount)
	{
		pooledResources += amount;

		// Pays out in steps of 35 while the pool is strictly above 35: a pool of 80 makes two
		// packets and keeps 10, and a pool of exactly 35 stays.
		while (pooledResources > 35)
		{
			pooledResources -= 35;
			CreatePacket();
		}
	}

	private void CreatePacket()
	{
		Packet packet = new Packet(hex);
		packet.Team = team;
		packet.Energy = 35;
		team.AddUnit(packet);
	}
	
	public override void OnDestroy()
	{
		GameManager.Instance.DestroyBuilding(hex);
		GameManager.Instance.DeclareLoser(team.TeamColor);
		Debug.Log("Main base lost");
	}

	public int ProvideResources()
	{
		return 1;
	}
	
	protected override GameObject GetModelPrefab()
	{
		return Resources.Load("Models/mainbase") as GameObject;
	}
    protected override void SetYourOwnColors(bool constructed)
    {
        if (constructed)
        {
			Renderer[] rend = obj.GetComponentsInChildren<Renderer>();
			for(int i = 0; i < rend.Length; i++)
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

		// The model needs at least six renderers, one for each colour slot.
		Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
		renderers[0].material.color = team.TeamColor;
		renderers[1].material.color = team.UnitColor;
		renderers[2].material.color = team.CircuitColor;
		renderers[3].material.color = team.BuildingColor;
		renderers[4].material.color = team.BuildingColor;
		renderers[5].material.color = team.BuildingColor;
    }

	protected override float GetConstructionCost()
	{
		return 0;
	}
}
