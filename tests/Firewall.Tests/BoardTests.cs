using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ActionInterface;
using UnityEngine;
using Xunit;

// The board, its buildings, circuits and territory, played through the example's commands
public class BoardTests
{
	static Team Left
	{
		get { return Play.Team(TeamNumber.LeftTeam); }
	}

	static void Place(string building, int x, int y)
	{
		// Selects the hex, then clicks the building's button.
		Play.Do("hex " + x + " " + y, "click " + building);
	}

	static List<HexComponent> Hexes(params int[] xy)
	{
		// Pairs of values: Hexes(5, 12, 7, 10) gives [5, 12] and [7, 10]; an odd last value is
		// ignored.
		return Enumerable.Range(0, xy.Length / 2).Select(i => Play.Hex(xy[2 * i], xy[2 * i + 1])).ToList();
	}

	// The mirrored board, both bases with their territory and circuits; BeginGameAction starts the turns
	[Fact]
	public void GameStartsOnMirroredBoardWithBases()
	{
		Play.Game();
		Assert.Equal(31, HexGridController.Instance.width);
		Assert.Equal(21, HexGridController.Instance.height);
		Assert.Equal("Hex [30, 20]", Play.Hex(30, 20).name);
		for (int x = 0; x < 31; x++)
		{
			// Column x mirrors column 30 - x, so column 15 is the middle and [5, 10] mirrors [25,
			// 10].
			for (int y = 0; y < 21; y++)
				Assert.Equal(Play.Hex(x, y).Resistance, Play.Hex(30 - x, y).Resistance);
		}
		// The middle column takes more than five different resistances, so the board is not
		// uniform.
		Assert.True(Enumerable.Range(0, 21).Select(y => Play.Hex(15, y).Resistance).Distinct().Count() > 5);
		foreach (TeamNumber number in new[] { TeamNumber.LeftTeam, TeamNumber.RightTeam })
		{
			HexComponent main = Play.Hex(number == TeamNumber.LeftTeam ? 5 : 25, 10);
			Team team = Play.Team(number);
			Assert.IsType<MainBase>(main.Building);
			// 19 is as many hexes as one hex and the two rings around it: 1 + 6 + 12.
			Assert.Equal(19, team.HexCount);
			Assert.All(team.OwnedHexes, hex => Assert.True(Vector3.Distance(hex.transform.position, main.transform.position) < 4));
			// Each neighbour of the base holds a circuit hanging from the base's, in Neighbors
			// order.
			Assert.Equal(main.Neighbors.Select(hex => hex.Circuit), main.Circuit.Children);
			Assert.All(main.Neighbors, hex => Assert.Equal(new[] { main.Circuit }, hex.Circuit.Parents));
		}
		int stockpile = Left.ResourceStockpile;
		Play.Do("wait 10");
		Assert.True(Left.ResourceStockpile > stockpile);
	}

	// Every building places beside a circuit and is built from the stockpile; a bad place shows the error
	[Fact]
	public void BuildingsPlaceBesideCircuitsOrShowTheError()
	{
		Play.Game();
		Play.Do("wait 30");
		string[] types = { "Aggregator", "Factory", "Wall", "Battery", "Hill", "Stabilizer" };
		List<HexComponent> places = Hexes(5, 12, 7, 10, 5, 8, 3, 10, 6, 12, 4, 9);
		for (int i = 0; i < 6; i++) Place(types[i], places[i].x, places[i].y);
		// A second building on the same hex before the first is placed is refused
		Place("Hill", 3, 10);
		int stockpile = Left.ResourceStockpile;
		Play.Do("wait 30");
		Assert.Equal(types, places.Select(hex => hex.Building.GetType().Name));
		// 7 is the main base plus the six new buildings.
		Assert.Equal(7, Left.BuildingCount);
		Assert.True(Left.ResourceStockpile < stockpile);

		Place("Aggregator", 25, 12);
		Assert.Equal(ErrorIndicator.BUILDING_HEX_NOT_OWNED, Play.Text("Error Text"));
		Assert.Equal("error_warning", GameObject.Find("Error Indicator").GetComponent<AudioSource>().played.Last().name);
		// Opens a circuit at [5, 11], so the Wall placed next lands on the main base's hex.
		Play.Do("hex 5 11", "click Start Circuit");
		Place("Wall", 5, 10);
		Assert.Equal(ErrorIndicator.BUILDING_HEX_NOT_EMPTY, Play.Text("Error Text"));
		Play.Do("wait 20");
		Assert.Null(Play.Hex(25, 12).Building);
		Assert.IsType<MainBase>(Play.Hex(5, 10).Building);
	}

	// Once built, the Aggregator takes hexes, the Wall raises [x, y±1], the Hill its neighbours; the Battery stores
	[Fact]
	public void BuildingsActOnceBuilt()
	{
		// A fixed seed makes the board, and so the resistances checked below, the same each run.
		UnityEngine.Random.seed = 3;
		Play.Game();
		Play.Do("wait 100");
		Place("Aggregator", 5, 12);
		Place("Wall", 3, 10);
		Place("Hill", 7, 10);
		Place("Battery", 5, 8);
		Play.Do("wait 60");
		Assert.True(Left.HexCount > 19);
		// The Wall at [3, 10] raises [3, 11] and [3, 9] to 8 and leaves [4, 10] at 0.
		Assert.Equal(new[] { 8f, 8f, 0f }, Hexes(3, 11, 3, 9, 4, 10).Select(hex => hex.Resistance));
		Assert.True(Play.Hex(7, 11).Resistance >= 20);
		Assert.All(Play.Hex(7, 10).Building.GameObject.GetComponentsInChildren<Renderer>(), r => Assert.DoesNotContain("Hologram3", r.material.name));
		// The stockpile field is private, so it is read by reflection.
		Assert.True((float)typeof(Battery).GetField("stockpile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Play.Hex(5, 8).Building) > 0);
	}

	// The Stabilizer lowers the base's resistance; with its circuit deleted it goes at the next resource update
	[Fact]
	public void StabilizerLowersAndGoesWithItsCircuit()
	{
		Play.Game();
		Place("Stabilizer", 5, 12);
		Play.Do("wait 120");
		Assert.Equal(1, Play.Hex(5, 10).Resistance);
		// The Stabilizer hangs on the circuit at [5, 11], so deleting that circuit takes it away.
		Play.Do("hex 5 11", "key " + GameSettings.deleteKey, "wait 20");
		Assert.Null(Play.Hex(5, 11).Circuit);
		Assert.Null(Play.Hex(5, 12).Building);
		// Only the main base is left.
		Assert.Equal(1, Left.BuildingCount);
	}

	// A circuit starts on a circuit hex, takes the path to a further hex and is placed with the circuit key
	[Fact]
	public void CircuitsPlaceAlongThePathWithTheCircuitKey()
	{
		Play.Game();
		// A one-hex circuit is too short.
		Play.Do("hex 5 11", "click Start Circuit", "key " + GameSettings.circuitKey);
		Assert.Equal(ErrorIndicator.CIRCUIT_LENGTH, Play.Text("Error Text"));
		// [25, 11] is the right team's, so the left team cannot start there.
		Play.Do("hex 25 11", "click Start Circuit", "hex 25 12", "click Add To Circuit", "key " + GameSettings.circuitKey);
		Assert.Equal(ErrorIndicator.CIRCUIT_START_OWNER, Play.Text("Error Text"));
		Play.Do("hex 5 10", "click Start Circuit From Base");
		Assert.Equal(Hexes(5, 10), CommandCard.OpenCircuit);
		Play.Do("key " + GameSettings.resetKey);
		Assert.Empty(CommandCard.OpenCircuit);
		// Pointing at [7, 11] shows the path through [6, 12] in green before it is added.
		Play.Do("hex 5 11", "click Start Circuit", "hex 7 11");
		Assert.Equal(Color.green, Play.Hex(6, 12).TileColor);
		Play.Do("click Add To Circuit");
		Assert.Equal(Hexes(5, 11, 6, 12, 7, 11), CommandCard.OpenCircuit);
		// Removing a middle hex drops the hexes after it, so the circuit stays one joined path
		Play.Do("hex 6 12", "click Remove From Circuit");
		Assert.Equal(Hexes(5, 11), CommandCard.OpenCircuit);
		// Hexes dropped from the open circuit get the team colour back.
		Assert.All(Hexes(6, 12, 7, 11), hex => Assert.Equal(Left.TeamColor, hex.TileColor));
		Play.Do("hex 7 11", "click Add To Circuit", "key " + GameSettings.circuitKey, "wait 20");
		Assert.Empty(CommandCard.OpenCircuit);
		Assert.Equal(Left.TeamColor, Play.Hex(6, 12).TileColor);
		CircuitComponent middle = Play.Hex(6, 12).Circuit;
		Assert.Contains(middle, Play.Hex(5, 11).Circuit.Children);
		Assert.Equal(new[] { Play.Hex(5, 11).Circuit }, middle.Parents);
		Assert.Equal(new[] { Play.Hex(7, 11).Circuit }, middle.Children);
		Assert.Equal(new[] { middle }, Play.Hex(7, 11).Circuit.Parents);
		Assert.Null(Play.Hex(25, 12).Circuit);
		// Delete Circuit drops the open circuit and gives its tiles their colour back
		Play.Do("hex 7 11", "click Start Circuit", "hex 7 10", "click Add To Circuit", "click Delete Circuit");
		Assert.Empty(CommandCard.OpenCircuit);
		Assert.All(Hexes(7, 11, 7, 10), hex => Assert.Equal(Left.TeamColor, hex.TileColor));
	}

	// Destroy Building, the delete key, and Destroy Circuit, which takes the orphaned rest of the circuit
	[Fact]
	public void BuildingsAndCircuitsAreDestroyed()
	{
		Play.Game();
		Place("Wall", 3, 10);
		Place("Battery", 4, 9);
		Play.Do("hex 5 11", "click Start Circuit", "hex 7 11", "click Add To Circuit", "key " + GameSettings.circuitKey, "wait 25");
		// 3 is the main base, the Wall and the Battery.
		Assert.Equal(3, Left.BuildingCount);
		Assert.NotNull(Play.Hex(7, 11).Circuit);
		// Destroying [6, 12] also takes [7, 11], which hangs only from it.
		Play.Do("hex 3 10", "click Destroy Building", "hex 4 9", "key " + GameSettings.deleteKey, "hex 6 12", "click Destroy Circuit", "wait 25");
		Assert.Equal(1, Left.BuildingCount);
		Assert.All(Hexes(3, 10, 4, 9), hex => Assert.Null(hex.Building));
		Assert.All(Hexes(6, 12, 7, 11), hex => Assert.Null(hex.Circuit));
		// [5, 11] hangs from the base, so it stays, left with no children.
		Assert.Empty(Play.Hex(5, 11).Circuit.Children);
	}

	// A hex surrounded by a team is captured; territory cut off from its base is freed when a building goes or a hex is taken
	[Fact]
	public void SurroundedHexesAreCapturedAndCutTerritoryFreed()
	{
		Play.Game();
		Team right = Play.Team(TeamNumber.RightTeam);
		// All six neighbours of [15, 10] become Left's; [15, 12] is not one of them and stays
		// free.
		foreach (HexComponent hex in Play.Hex(15, 10).Neighbors) hex.CaptureHex(Left);
		Assert.Equal(Left, Play.Hex(15, 10).Owner);
		Assert.Null(Play.Hex(15, 12).Owner);
		// 26 is 19, plus the six neighbours, plus the captured [15, 10].
		Assert.Equal(26, Left.HexCount);
		Place("Battery", 5, 12);
		Play.Do("wait 15");
		Play.Hex(5, 13).CaptureHex(right);
		Play.Hex(5, 14).CaptureHex(right);
		// 21 is the right team's 19 plus [5, 13] and [5, 14].
		Assert.Equal(21, right.HexCount);
		Play.Do("hex 5 12", "click Destroy Building", "wait 20");
		Assert.Null(Play.Hex(5, 12).Building);
		Assert.All(Hexes(5, 13, 5, 14), hex => Assert.Null(hex.Owner));
		// [5, 13] and [5, 14] are freed: 21 - 2 = 19.
		Assert.Equal(19, right.HexCount);
		Assert.Equal(Left, Play.Hex(5, 12).Owner);
		// A building destroyed beside the other main base leaves that base's territory
		GameManager.Instance.DestroyCircuit(TeamNumber.RightTeam, Play.Hex(24, 10));
		Play.Hex(24, 10).CaptureHex(Left);
		Assert.True(GameManager.Instance.PlaceBuilding(TeamNumber.LeftTeam, BuildingType.Battery, Play.Hex(24, 10)));
		GameManager.Instance.DestroyBuilding(Play.Hex(24, 10));
		// Capturing [24, 10] takes one hex: 19 - 1 = 18.
		Assert.Equal(18, right.HexCount);
		// Hexes taken as units take them: [23, 10], cut off from its base, is freed; [24, 9] still joins it and stays
		foreach (HexComponent hex in Hexes(23, 11, 23, 9, 24, 11)) hex.CaptureHex(Left);
		Assert.Null(Play.Hex(23, 10).Owner);
		Assert.Equal(right, Play.Hex(24, 9).Owner);
		Assert.Equal(14, right.HexCount);
		// A hex on the board's edge is not surrounded by the hexes on its inner sides
		Play.Hex(15, 0).CaptureHex(right);
		foreach (HexComponent hex in Play.Hex(15, 0).Neighbors) hex.CaptureHex(Left);
		Assert.Equal(right, Play.Hex(15, 0).Owner);
	}

	// GameManager.PlaceCircuit's refusals; PathfindingAStar over the team's free hexes; GetCircuitPath across the board when it has none
	[Fact]
	public void CircuitRulesAndPaths()
	{
		Play.Game();
		GameManager game = GameManager.Instance;
		Assert.False(game.PlaceCircuit(TeamNumber.LeftTeam, Hexes(5, 11)));
		Assert.False(game.PlaceCircuit(TeamNumber.LeftTeam, Hexes(5, 12, 6, 12)));
		Assert.False(game.PlaceCircuit(TeamNumber.LeftTeam, Hexes(5, 11, 6, 11, 6, 12)));
		Assert.False(game.PlaceCircuit(TeamNumber.LeftTeam, Hexes(5, 11, 5, 12, 5, 13)));
		Assert.False(game.PlaceCircuit(TeamNumber.LeftTeam, Hexes(25, 11, 25, 12)));
		Assert.All(Hexes(5, 12, 6, 12, 5, 13, 25, 12), hex => Assert.Null(hex.Circuit));
		Assert.Empty(Play.Hex(5, 11).Circuit.Children);
		// The path comes goal first, leaves out the start, and takes only Left's hexes with no
		// circuit and no building; its last hex is beside the start.
		List<HexComponent> around = PathfindingAStar.AStarSearch(Play.Hex(3, 10), Play.Hex(7, 10), Left);
		Assert.Equal(6, around.Count);
		Assert.Equal(Play.Hex(7, 10), around[0]);
		Assert.All(around, hex => Assert.True(hex.Owner == Left && hex.Circuit == null && hex.Building == null));
		Assert.Contains(around[5], Play.Hex(3, 10).Neighbors);
		Assert.Equal(Hexes(6, 11, 6, 12), PathfindingAStar.AStarSearch(Play.Hex(5, 12), Play.Hex(6, 11), Left));
		Assert.Empty(PathfindingAStar.AStarSearch(Play.Hex(5, 11), Play.Hex(5, 13), Left));
		// Unlike AStarSearch, this path runs from the start, includes it and is found where
		// AStarSearch finds none.
		Assert.Equal(Hexes(5, 11, 5, 12, 5, 13), HexGridController.Instance.GetCircuitPath(Play.Hex(5, 11), Play.Hex(5, 13), Left));
	}
}
