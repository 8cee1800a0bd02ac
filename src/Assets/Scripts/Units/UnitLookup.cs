// Costs and constructors of the units that buildings make.
public static class UnitLookup
{
	/// <summary>
	/// The cost is also the unit's starting energy, which the Unit constructor reads from here.
	/// </summary>
	public static int CostFor(UnitType type)
	{
		switch (type)
		{
			case UnitType.Packet:
				return 35;
			case UnitType.Spiker:
				return 50;
			case UnitType.Bomber:
				return 100;
		}
		throw new System.ArgumentException("No unit for " + type);
	}

	/// <summary>
	/// A type missing from either switch throws, so a new UnitType needs a case in both methods.
	/// </summary>
	public static Unit NewInstanceFor(UnitType type, HexComponent hex)
	{
		switch (type)
		{
			case UnitType.Packet:
				return new Packet(hex);
			case UnitType.Spiker:
				return new Spiker(hex);
			case UnitType.Bomber:
				return new Bomber(hex);
		}
		throw new System.ArgumentException("No unit for " + type);
	}
}
