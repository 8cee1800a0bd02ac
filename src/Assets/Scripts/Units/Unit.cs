using UnityEngine;
using System.Collections.Generic;

// A unit travels its team's circuit outward, a hex at a time, and acts on an unowned hex where the circuit ends.
public abstract class Unit : IHasGameFrame
{
	protected Team team;
	protected float energy;
	private HexComponent hex;
	private GameObject obj;
	private List<HexComponent> visited = new List<HexComponent>();
	private bool finished;

	protected Unit(HexComponent hex, UnitType type)
	{
		this.hex = hex;
		energy = UnitLookup.CostFor(type);
		if (hex == null)
			return;
		obj = GameObject.Instantiate(GetModelPrefab());
		obj.transform.position = hex.transform.position;
		visited.Add(hex);
	}

	public void GameFrameTurn(int gameFramesPerSecond)
	{
		if (finished)
			return;

		//Step to a child of this hex's circuit (random choice, same on every lockstep machine)
		CircuitComponent circuit = hex == null ? null : hex.GetComponent<CircuitComponent>();
		if (circuit != null && circuit.Children.Count > 0)
		{
			HexComponent next = circuit.Children[Random.Range(0, circuit.Children.Count)].GetComponent<HexComponent>();
			if (!visited.Contains(next))
			{
				hex = next;
				visited.Add(hex);
				obj.transform.position = hex.transform.position;
				return;
			}
		}

		//The circuit ends here
		if (hex != null)
			Act();
		finished = true;
		team.RemoveUnit(this);
		if (obj != null)
			GameObject.Destroy(obj);
	}

	//Wear down the first neighbouring hex the team does not own, and take it at zero
	private void Act()
	{
		foreach (HexComponent target in hex.Neighbors)
		{
			if (target.Owner == team)
				continue;
			target.Resistance -= energy;
			if (target.Resistance <= 0)
			{
				OnTake(target);
				target.CaptureHex(team);
				target.Resistance = 0;
			}
			return;
		}
	}

	protected virtual void OnTake(HexComponent target) {}
	protected abstract GameObject GetModelPrefab();

	#region Accessors
	public Team Team {
		get { return team; }
		set {
			team = value;
			if (obj != null)
				foreach (Renderer r in obj.GetComponentsInChildren<Renderer>())
					r.material.color = team.UnitColor;
		}
	}

	public bool Finished {
		get { return finished; }
	}
	#endregion
}
