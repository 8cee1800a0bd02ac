/*
 * A unit whose energy, the amount it takes off a target hex's resistance, can be read and changed
 * from outside.
 */
using UnityEngine;

public class Packet : Unit
{
	public Packet(HexComponent hex) : base(hex, UnitType.Packet) {}

	public float Energy {
		get { return energy; }
		set { energy = value; }
	}

	protected override GameObject GetModelPrefab()
	{
		return ModelsHolder.instance.Packet;
	}
}
