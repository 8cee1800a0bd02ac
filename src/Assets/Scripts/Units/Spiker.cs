/*
 * A unit with only the base behaviour, a starting energy of 50 and its own model.
 */
using UnityEngine;

public class Spiker : Unit
{
	public Spiker(HexComponent hex) : base(hex, UnitType.Spiker) {}

	protected override GameObject GetModelPrefab()
	{
		return ModelsHolder.instance.Spiker;
	}
}
