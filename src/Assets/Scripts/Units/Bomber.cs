using ActionInterface;
using UnityEngine;

public class Bomber : Unit
{
	public Bomber(HexComponent hex) : base(hex, UnitType.Bomber) {}

	//Destroy the opponent's building before the hex changes hands (a main base's loss ends the game)
	protected override void OnTake(HexComponent target)
	{
		if (target.Building != null && target.Owner == team.Opponent)
			GameManager.Instance.DestroyBuilding(target);
	}

	protected override GameObject GetModelPrefab()
	{
		return ModelsHolder.instance.Bomber;
	}
}
