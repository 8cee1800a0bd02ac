// GameScene as a user plays it: the example's scenes, its typed commands and the lockstep.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using ActionInterface;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
	static Team Left { get { return Play.Team(TeamNumber.LeftTeam); } }
	static Team Right { get { return Play.Team(TeamNumber.RightTeam); } }

	// The shown buttons (in play, the command card's)
	static string Buttons()
	{
		// Names appear in Engine.Objects order, joined by commas. With no button shown the result
		// is the empty string.
		return string.Join(",", Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Button>() != null).Select(o => o.name));
	}

	// What the game prints (Debug.Log, the exceptions of its messages) while it runs
	static string Printed(System.Action run)
	{
		// The console is restored in finally, so a failing run doesn't leave later output
		// captured.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { run(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	static string Hex(Color c)
	{
		// Each channel is scaled to 0–255 and truncated, with no alpha. For example, r = 0.5 gives
		// 127, written "7f".
		return ((int)(255 * c.r)).ToString("x2") + ((int)(255 * c.g)).ToString("x2") + ((int)(255 * c.b)).ToString("x2");
	}

	[Fact]
	public void SelectingAHexShowsItAndItsButtons()
	{
		Play.Game();
		string[] texts = { "Hex Name", "Building", "Owner", "Resistance", "Max Drain" };
		Play.Do("hex 5 10");
		Assert.Equal(new[] { "Hex [5, 10]", "Main Base", "Tester", "15", "0" }, texts.Select(Play.Text));
		Assert.Equal("Start Circuit From Base", Buttons());
		Play.Do("hex 5 9");
		Assert.Equal("Start Circuit,Destroy Circuit", Buttons());
		Play.Do("hex 4 9");
		Assert.Equal("Aggregator,Factory,Wall,Battery,Hill,Stabilizer,Add To Circuit,Remove From Circuit,Delete Circuit", Buttons());
		Play.Do("hex 15 10");
		Assert.Equal(new[] { "Hex [15, 10]", "Unoccupied", "Neutral", Play.Hex(15, 10).Resistance.ToString(), "0" }, texts.Select(Play.Text));
		Assert.Equal("", Buttons());
	}

	[Fact]
	public void UnitsTravelTheCircuitAndTakeHexes()
	{
		Play.Game();
		// The main base makes packets in the team's unit colour
		Func<bool> made = () => Engine.Objects.Any(o => o.name == "Packet(Clone)" && o.GetComponent<Renderer>().material.color.Equals(Left.UnitColor));
		for (int i = 0; i < 30 && !made(); i++) Engine.Frame();
		Assert.True(made());
		// No frames from here on: only these units act
		GameManager.Instance.PlaceCircuit(TeamNumber.LeftTeam, new List<HexComponent> { Play.Hex(5, 9), Play.Hex(5, 8) });
		HexComponent end = Play.Hex(5, 7);
		end.Resistance = 50;
		Unit packet = new Packet(Play.Hex(5, 9)) { Team = Left };
		GameObject model = Engine.Objects.Last(o => o.name == "Packet(Clone)");
		// The first turn moves the packet onto [5, 8]. The second reaches the end, removes the
		// model and cuts resistance from 50 to 15, which leaves the hex unowned.
		packet.GameFrameTurn(20);
		Assert.Equal(Play.Hex(5, 8).transform.position, model.transform.position);
		packet.GameFrameTurn(20);
		Assert.True(packet.Finished && model == null);
		Assert.Equal(15, end.Resistance);
		Assert.Null(end.Owner);
		// A bomber takes the hex and destroys the opponent's building on it
		end.CaptureHex(Right);
		Assert.True(GameManager.Instance.PlaceBuilding(TeamNumber.RightTeam, BuildingType.Hill, end));
		Unit bomber = new Bomber(Play.Hex(5, 9)) { Team = Left };
		bomber.GameFrameTurn(20);
		bomber.GameFrameTurn(20);
		Assert.Equal(Left, end.Owner);
		Assert.Null(end.Building);
		// Only the building Right had before the hill remains.
		Assert.Equal(1, Right.BuildingCount);
	}

	// Team.GameFrameTurn steps its units by index while a finished unit removes itself
	[Fact]
	public void AUnitAfterAFinishedOneStillMovesInTheGameFrame()
	{
		Play.Game();
		Unit done = new Packet(Play.Hex(5, 11)) { Team = Left }, moving = new Spiker(Play.Hex(5, 10)) { Team = Left };
		Left.AddUnit(done);
		Left.AddUnit(moving);
		Left.GameFrameTurn(20);
		Assert.True(done.Finished);
		Assert.NotEqual(Play.Hex(5, 10).transform.position, GameObject.Find("Spiker(Clone)").transform.position);
	}

	[Fact]
	public void ProductionButtonsChangeWhatAFactoryMakes()
	{
		Play.Game();
		// "wait 80" gives the factory time to be built. Selecting the hex again shows its new
		// buttons.
		Play.Do("hex 4 9", "click Factory", "wait 80", "hex 4 9");
		Assert.Equal("Destroy Building,Produce Bomber,Produce Spiker,Produce Packet", Buttons());
		Factory factory = (Factory)Play.Hex(4, 9).Building;
		foreach (UnitType type in new[] { UnitType.Bomber, UnitType.Packet, UnitType.Spiker })
		{
			Play.Do("click Produce " + type, "wait 20");
			Assert.Equal(type, factory.ProductionType);
		}
		Play.Do("click Produce Bomber");
		for (int i = 0; i < 80 && !Engine.Objects.Any(o => o.name == "Bomber(Clone)"); i++) Engine.Frame();
		Assert.Contains(Engine.Objects, o => o.name == "Bomber(Clone)");
	}

	class Source : ResourceSource
	{
		public int amount;
		public int ProvideResources() { return amount; }
	}

	class Drain : ResourceDrain
	{
		public int got;
		public void ReceiveResources(int amount) { got += amount; }
	}

	[Fact]
	public void ResourcesShowAndGoToEachDrainUpToTheDispersalRate()
	{
		Play.Game();
		Play.Do("wait 10");
		Assert.Equal("Stockpile " + Left.ResourceStockpile + " (+10)", Play.Text("Resources"));
		ResourceManager manager = new ResourceManager(10);
		Source source = new Source { amount = 25 };
		Drain a = new Drain(), b = new Drain();
		manager.AddSource(source);
		manager.Update();
		manager.AddDrain(a);
		manager.AddDrain(b);
		manager.Update();
		// The first Update has no drains, so the stockpile is 25. The second adds 25 and gives
		// each drain its rate of 10: 25 + 25 − 20 = 30, with a rate of 25 − 20 = 5.
		Assert.Equal(new[] { 30, 5, 10, 10 }, new[] { manager.ResourceStockpile, manager.ResourceRate, a.got, b.got });
		manager.RemoveSource(source);
		manager.Update();
		manager.Update();
		// Without the source, the first Update leaves 30 − 20 = 10. The second has only 10 to
		// give: a takes it (30) and b gets nothing (20), leaving 0.
		Assert.Equal(new[] { 0, -10, 30, 20 }, new[] { manager.ResourceStockpile, manager.ResourceRate, a.got, b.got });
	}

	[Fact]
	public void EscapePausesContinueResumesExitLeaves()
	{
		Play.Game();
		FieldInfo msPassed = typeof(TimeDisplay).GetField("msPassed", BindingFlags.NonPublic | BindingFlags.Instance);
		TimeDisplay clock = GameObject.Find("Time Display").GetComponent<TimeDisplay>();
		Play.Do("key Escape", "wait 20");
		int stockpile = Left.ResourceStockpile, passed = (int)msPassed.GetValue(clock);
		// A real second passes while paused; the clock check below fails if that second is
		// counted.
		Thread.Sleep(1000);
		Play.Do("wait 20");
		Assert.NotNull(GameObject.Find("Pause Panel"));
		Assert.Equal(stockpile, Left.ResourceStockpile);
		// The clock stands still while paused and counts on from the resume
		Play.Do("click Continue", "wait 20");
		Assert.Null(GameObject.Find("Pause Panel"));
		Assert.True(Left.ResourceStockpile > stockpile);
		Assert.InRange((int)msPassed.GetValue(clock) - passed, 0, 500);
		Play.Do("key Escape", "wait 20", "click Exit");
		Assert.Equal("MainMenuScene", Engine.SceneName);
	}

	[Fact]
	public void ChatShowsMessagesInTeamColourUnlessMuted()
	{
		Play.Game();
		Play.Do("key Return");
		Assert.NotNull(GameObject.Find("Chat Input"));
		Play.Do("type Chat Input hello", "key Return", "wait 20");
		Assert.Null(GameObject.Find("Chat Input"));
		Assert.Equal("<color=#" + Hex(Left.TeamColor) + "ff>Tester</color><color=#ffffffff>: hello</color>\n", Play.Text("Chat Text"));
		Play.Do("key Return", "toggle Mute Chat", "key Return");
		Assert.Equal("", Play.Text("Chat Text"));
	}

	[Fact]
	public void AfterTenMinutesMoreHexesWinOrItIsADraw()
	{
		Play.Game();
		// Left now owns one more hex than Right, so Left wins. The second game keeps equal counts
		// and ends in a draw.
		Play.Hex(15, 10).CaptureHex(Left);
		// One millisecond past ten minutes.
		TimeDisplay.PassTime(10 * 60 * 1000 + 1);
		// The result is sent once
		Play.Do("wait 4");
		// The result must be queued no more than once, not once per frame.
		Assert.InRange(((Queue<Action>)typeof(LockStepManager).GetField("pendingActions", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(LockStepManager.Instance)).Count, 0, 1);
		Assert.Contains("loser declared", Printed(() => Play.Do("wait 20")).Split('\n'));
		Assert.Equal("MainMenuScene", Engine.SceneName);
		Play.Game();
		TimeDisplay.PassTime(10 * 60 * 1000 + 1);
		Assert.Contains("draw", Printed(() => Play.Do("wait 20")).Split('\n'));
		Assert.Equal("MainMenuScene", Engine.SceneName);
	}

	[Fact]
	public void TheAIPlaysItsStatesWithoutErrors()
	{
		Play.Game(againstAI: true);
		AIPlayerController ai = (AIPlayerController)Right.TeamController;
		string printed = Printed(() =>
		{
			Play.Do("wait 1300");
			Assert.True(Right.BuildingCount > 1);
			Assert.Equal("ExpansionState", ai.AiState.GetType().Name);
			// Each state acts once, then picks the next (the states are internal: made as the states make them)
			foreach (string name in new[] { "ExpansionState", "AgressiveState", "DefensiveState" })
			{
				// The states are internal, so they are built by reflection with (ai, 1), the
				// arguments the AI itself uses.
				AiState state = ai.AiState = (AiState)Activator.CreateInstance(typeof(AiState).Assembly.GetType(name), ai, 1);
				Play.Do("wait 160");
				Assert.NotSame(state, ai.AiState);
			}
		});
		Assert.DoesNotContain("Exception", printed);
	}

	// Picks the listed index where the AI picks at random
	class Pick : System.Random
	{
		public int index;
		public override int Next(int min, int max) { return index; }
	}

	// Each state queues what it can build, whatever the number of free hexes beside its choice
	[Fact]
	public void AIStatesBuildWhereTheyCan()
	{
		Play.Game(againstAI: true);
		AIPlayerController ai = (AIPlayerController)Right.TeamController;
		ai.DecisionTime = -1;
		Func<string, List<AIAction>> act = name => ((AiState)Activator.CreateInstance(typeof(AiState).Assembly.GetType(name), ai, 1)).Act();
		// Beside the base circuits each free hex has two free neighbours, each circuit three
		Assert.Single(act("AgressiveState"));
		Assert.Single(act("DefensiveState"));
		// An owned hex with no circuit beside it: an isolated one builds nothing; for [25, 13], whose first neighbour
		// [25, 14] is nearest a circuit that can't reach it, the circuit goes to its next one, [25, 12]
		foreach (HexComponent hex in new[] { Play.Hex(20, 3), Play.Hex(25, 13), Play.Hex(25, 14), Play.Hex(25, 16) }) hex.CaptureHex(Right);
		Play.Hex(25, 16).gameObject.AddComponent<CircuitComponent>();
		Func<HexComponent, List<AIAction>> fortify = hex =>
		{
			// The index within the same filtered list the AI picks from. Pick returns it whatever
			// range is asked for.
			ai.rand = new Pick { index = Right.OwnedHexes.Where(h => h.Building == null && h.Circuit == null).ToList().IndexOf(hex) };
			return act("DefensiveState");
		};
		Assert.Empty(fortify(Play.Hex(20, 3)));
		FieldInfo path = typeof(AIBuildCircuitAction).GetField("circuitPath", BindingFlags.NonPublic | BindingFlags.Instance);
		Assert.Equal(new[] { Play.Hex(25, 11), Play.Hex(25, 12) }, (List<HexComponent>)path.GetValue(fortify(Play.Hex(25, 13))[0]));
		// A circuit beside the opponent with four free neighbours builds on three
		foreach (HexComponent hex in new[] { Play.Hex(24, 11), Play.Hex(25, 9) }) GameManager.Instance.DestroyCircuit(TeamNumber.RightTeam, hex);
		Play.Hex(23, 9).CaptureHex(Left);
		ai.rand = new Pick();
		Assert.Equal(3, act("ExpansionState").Count);
		// The furthest free hex beside a circuit is free even where the base is furthest
		foreach (HexComponent hex in Right.OwnedHexes.Where(h => h.y < 10 && h.Circuit == null).ToList()) hex.Owner = null;
		HexComponent south = ai.FurthestSouthHexNeighboringCircuit();
		Assert.True(south.Building == null && south.Circuit == null && ai.HasNeighborCircuit(south));
	}

	[Fact]
	public void AlertsShowTheLostHexAndFade()
	{
		Play.Game();
		Alerts.Instance.alertDuration = 2;
		// The other team's loss shows no alert (too hard for its packets to take back while the alert fades)
		Play.Hex(25, 8).CaptureHex(Left);
		Play.Hex(25, 8).Resistance = 1000;
		Play.Hex(4, 9).CaptureHex(Right);
		Play.Do("wait 1");
		// Substring(17) skips "<color=#" plus eight hex digits and ">", which is 8 + 8 + 1
		// characters.
		Assert.Equal("Hex lost at [4, 9]</color>\n", Play.Text("Alert Text").Substring(17));
		Thread.Sleep(1000);
		Play.Do("wait 1");
		// Characters 14–15 hold the alpha byte after the six colour digits. Halfway through the
		// 2-second duration it must have faded but not vanished.
		Assert.InRange(Convert.ToInt32(Play.Text("Alert Text").Substring(14, 2), 16), 1, 200);
		Thread.Sleep(1100);
		Play.Do("wait 1");
		// About 2.1 seconds in, past the 2-second duration, the alert text is cleared.
		Assert.Equal("", Play.Text("Alert Text"));
	}
}
