/*
 * Base class for the buildings here. A building gets a team and a hex, then Placed spawns its
 * model and starts construction. ReceiveResources first fills construction progress, then passes
 * each later delivery to the subclass's OnReceiveResources. Subclasses supply the cost, prefab and
 * tinting, and hook placement, completion and removal. The hex and the building point at each
 * other, and Destroy clears that link before removing the model.
 */
using ActionInterface;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public abstract class Building : ResourceDrain
{
	protected Team team;
	protected GameObject obj;
	protected HexComponent hex;
	
	private bool underConstruction = false;
	private float constructionProgress = 0;
	protected Material[] materials;

	/// <summary>
	/// Team and HexComponent must be set first: the model goes to the hex's position, and the
	/// subclass hooks read both.
	/// </summary>
	public void Placed()
	{
		obj = GameObject.Instantiate(GetModelPrefab());
		// Materials are saved before SetYourOwnColors(false) swaps in the hologram, so the
		// finished look can restore them by index.
		GetMaterials();
		SetYourOwnColors(false);
		obj.transform.position = new Vector3(hex.transform.position.x, hex.transform.position.y, hex.transform.position.z);
		underConstruction = true;
		constructionProgress = 0;
		OnPlaced();
	}

	public void ReceiveResources(int amount)
	{
		// When the hex has no adjacent circuit hex, the building is torn down through GameManager
		// and this delivery is lost.
		if (!hex.HasAdjacentCircuitHex())
		{
			GameManager.Instance.DestroyBuilding(hex);
			return;
		}
		
		if (underConstruction)
		{
			constructionProgress += amount;
			SetYourOwnColors(false);
			
			// Overflow carries on to the building: with cost 100, progress 90 and a delivery of
			// 25, progress is 115, so construction ends and OnReceiveResources gets 15.
			// OnConstructed runs first, so the lists it builds exist before any spending.
			if (constructionProgress > GetConstructionCost())
			{
				underConstruction = false;
				OnConstructed();
				OnReceiveResources(constructionProgress - GetConstructionCost());
			}
			else if (constructionProgress == GetConstructionCost())
			{
				underConstruction = false;
				OnConstructed();
			}
			
			return;
		}
		
		// The constructed colours first appear on the first delivery after construction ends, and
		// are reapplied on every later one.
		SetYourOwnColors(true);
		OnReceiveResources(amount);
	}

	public virtual void OnPlaced() {}
	public abstract void OnReceiveResources(float amount);
	public virtual void OnConstructed() {}
	public virtual void OnDestroy() {}
	protected abstract float GetConstructionCost();
	protected abstract GameObject GetModelPrefab();
	protected abstract void SetYourOwnColors(bool constructed);

	#region Accessors
	public Team Team {
		get { return team; }
		set { team = value; }
	}

	public HexComponent HexComponent {
		get { return hex; }
		set { hex = value;}
	}

	public GameObject GameObject {
		get { return obj; }
	}

	public virtual int MaxDrain {
		get { return 0; }
	}
	#endregion

	/// <summary>
	/// The hex link is cleared before OnDestroy runs, so subclass code already sees the hex as
	/// empty.
	/// </summary>
	public void Destroy()
	{
		hex.Building = null;
		new Surround().TerritoryCut(hex);
		OnDestroy();
		GameObject.Destroy(obj);
	}

	public static Building NewBuildingForType(BuildingType buildingType)
	{
		switch (buildingType)
		{
			case BuildingType.Aggregator:
				return new Aggregator();
			case BuildingType.Battery:
				return new Battery();
			case BuildingType.Stabilizer:
				return new Stabilizer();
			case BuildingType.Factory:
				return new Factory();
			case BuildingType.Hill:
				return new Hill();
			case BuildingType.Wall:
				return new Wall();
		}
		
		// Any type without a case gives null.
		return null;
	}

	/// <summary>
	/// Fills materials from each renderer found by GetComponentsInChildren, in that order;
	/// subclasses restore by the same index.
	/// </summary>
	protected void GetMaterials()
	{
		Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
		
		if (renderers == null)
		{
			materials = new Material[1];
			materials[0] = obj.GetComponent<Renderer>().material;
		}
		else
		{
			materials = new Material[renderers.Length];
			
			for (int i = 0; i < renderers.Length; i++)
			{
				materials[i] = renderers[i].material;
			}
		}
	}
}
