/// <summary>
/// Holds a building type and a target hex, and on Execute asks the given AI controller to build
/// that type on that hex.
/// </summary>
public class AIBuildAction: AIAction
{

	HexComponent buildHex;
	BuildingType buildingType;

	public AIBuildAction(BuildingType buildingType, HexComponent buildHex)
	{
		this.buildHex = buildHex;
		this.buildingType = buildingType;
	}


	public void Execute (AIPlayerController MATT)
	{
		MATT.Build(buildingType, buildHex);
	}
}
