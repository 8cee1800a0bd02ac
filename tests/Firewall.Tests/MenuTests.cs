/*
 * Drives the menus, key bindings, server list, single-player setup and action serialization
 * through Play's typed commands, then checks the scene, GameSettings and what the objects hold.
 * Most tests run in this process, where GameSettings is static and outlives each test, so tests
 * that change it put it back in finally blocks. NameAndKeysAreKeptAcrossARestart instead runs the
 * example twice as separate processes sharing one FIREWALL_DATA folder, so only what was written
 * to prefs.txt can carry over. Prefs reads that file from this process's FIREWALL_DATA.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	static string Prefs()
	{
		// Path.Combine throws if FIREWALL_DATA is unset here; Run sets it only for the child
		// process.
		return File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("FIREWALL_DATA"), "prefs.txt"));
	}

	static string Label(string button)
	{
		return GameObject.Find(button).GetComponentInChildren<Text>().text;
	}

	// Runs the example as a process; it must end by itself (stdin stays open)
	static string Run(string data, params string[] commands)
	{
		// Both output and input are redirected: the commands go in on stdin and the screen is read
		// from stdout.
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "Example.dll") { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true };
		info.Environment["FIREWALL_DATA"] = data;
		using (Process process = Process.Start(info))
		{
			// Reading starts before the input is written, so a child that fills its output pipe
			// cannot block waiting for a reader.
			var output = process.StandardOutput.ReadToEndAsync();
			// Stdin is never closed, so the last command must end the process or the 30 s wait
			// runs out.
			process.StandardInput.WriteLine(string.Join("\n", commands));
			process.StandardInput.Flush();
			bool ended = process.WaitForExit(30000);
			// The process is killed before the assert, so a hung process does not outlive the
			// failing test.
			if (!ended) process.Kill();
			Assert.True(ended);
			return output.Result;
		}
	}

	[Fact]
	public void NameAndKeysAreKeptAcrossARestart()
	{
		// A fresh folder means no name or keys from earlier runs exist, so the first run must ask
		// for the name.
		string data = Directory.CreateTempSubdirectory("firewall").FullName;
		// Escape ends the first run; the key bound after the name was saved is saved on quitting
		string first = Run(data, "show", "type Player Name Ann", "click Confirm", "click Circuit Key", "key V", "key Escape");
		Assert.Contains("input  Player Name", first);
		string second = Run(data, "show", "click Single Player", "show", "quit");
		// Absent on the second run because the name was read back from prefs.txt.
		Assert.DoesNotContain("Player Name", second);
		Assert.Contains("button Circuit Key \"V\"", second);
		Assert.Contains("button Team 1 Player \"Ann\"", second);
	}

	[Fact]
	public void ReturnConfirmsTheNameAndResetAsksAgain()
	{
		// An empty name makes the menu open the Enter Name panel; the finally block puts it back.
		GameSettings.localPlayerName = string.Empty;
		try
		{
			Play.Start();
			// Return on an empty name leaves the panel open.
			Play.Do("key Return");
			Assert.NotNull(GameObject.Find("Enter Name Panel"));
			Play.Do("type Player Name Bob", "key Return");
			Assert.Null(GameObject.Find("Enter Name Panel"));
			Assert.Equal("Bob", GameSettings.localPlayerName);
			Assert.Contains("Bob", Prefs());
			Play.Do("click Reset Name");
			Assert.NotNull(GameObject.Find("Enter Name Panel"));
		}
		finally
		{
			GameSettings.localPlayerName = string.Empty;
		}
	}

	[Fact]
	public void MenuOpensScenesAndQuits()
	{
		// Play.Start before each step, as each click leaves the main menu or asks to quit.
		Play.Start();
		Play.Do("click Single Player");
		Assert.Equal("CreateGameScene", Engine.SceneName);
		Play.Start();
		Play.Do("click Host Game");
		Assert.Equal("HostGameScene", Engine.SceneName);
		Play.Start();
		Play.Do("key Escape");
		Assert.True(Engine.QuitRequested);
		Play.Start();
		Play.Do("click Quit");
		Assert.True(Engine.QuitRequested);
		// Quitting writes the prefs file.
		Assert.Contains("localPlayerName", Prefs());
	}

	[Fact]
	public void VolumeSliderSetsTheMusic()
	{
		Play.Start();
		Play.Do("slide Menu Volume 0.3");
		Assert.Equal(0.3f, GameObject.Find("Canvas").GetComponent<AudioSource>().volume);
		Assert.Equal(0.3f, GameSettings.menuVolume);
	}

	[Fact]
	public void ReboundKeysAreShownAndPlaceTheCircuit()
	{
		try
		{
			Play.Start();
			// Escape cancels (and quits the menu: let it run on)
			Play.Do("click Reset Key", "key Escape");
			Engine.QuitRequested = false;
			Play.Do("click Circuit Key", "key V", "click Delete Key", "key Backspace");
			Assert.Equal("V", Label("Circuit Key"));
			Assert.Equal("R", Label("Reset Key"));
			Assert.Equal(KeyCode.V, GameSettings.circuitKey);
			Assert.Equal(KeyCode.R, GameSettings.resetKey);
			Assert.Equal(KeyCode.Backspace, GameSettings.deleteKey);
			Play.Game();
			// C is no longer the circuit key, so the circuit is not placed until V is pressed.
			Play.Do("hex 5 11", "click Start Circuit", "hex 5 12", "click Add To Circuit", "key C", "wait 20");
			Assert.Null(Play.Hex(5, 12).GetComponent<CircuitComponent>());
			Play.Do("key V", "wait 20");
			Assert.NotNull(Play.Hex(5, 12).GetComponent<CircuitComponent>());
		}
		finally
		{
			// Only these two keys were changed; the reset key kept its binding.
			GameSettings.circuitKey = KeyCode.C;
			GameSettings.deleteKey = KeyCode.Delete;
		}
	}

	[Fact]
	public void BackgroundPiecesDriftAndTurnBack()
	{
		// A fixed seed gives the pieces the same start positions and directions each run.
		UnityEngine.Random.seed = 3;
		Play.Start();
		Transform[] pieces = Engine.Objects.Where(o => o.name == "Background Piece(Clone)").Select(o => o.transform).ToArray();
		Vector3[] before = pieces.Select(p => p.position).ToArray();
		Play.Do("wait 1");
		Assert.True(pieces.Length >= 9);
		Assert.All(pieces, (p, i) => Assert.NotEqual(before[i], p.position));
		// Half a step inside the edge it heads for: out, then back in
		Transform piece = pieces[0];
		// The step is the x movement over one wait; its sign picks the edge the piece heads for.
		// With edge 10 and step 0.4 the piece goes to 9.8, must pass 10 after one wait, and be
		// below 9.6 after two more.
		float step = piece.position.x - before[0].x, edge = step > 0 ? InfoHolder.upRight.x : InfoHolder.downLeft.x;
		piece.position = new Vector3(edge - step / 2, 0, piece.position.z);
		Play.Do("wait 1");
		Assert.True(Math.Abs(piece.position.x) > Math.Abs(edge));
		Play.Do("wait 2");
		Assert.True(Math.Abs(piece.position.x) < Math.Abs(edge) - Math.Abs(step));
	}

	[Fact]
	public void RefreshListsTheGamesAndJoinsOne()
	{
		Play.Start();
		// The registered game goes into hosts.txt, which Refresh reads back.
		MasterServer.RegisterHost("FIREWALL_1V1", "Ann's Game");
		Play.Do("click Refresh", "wait 2", "click Refresh", "wait 2");
		Transform list = GameObject.Find("Server List").transform;
		Assert.Equal(1, list.childCount);
		Assert.Equal("Ann's Game", list.GetChild(0).GetComponentInChildren<Text>().text);
		Play.Do("click Ann's Game");
		Assert.Equal("HostGameScene", Engine.SceneName);
		// A player who joins is number 1 and gets no Start button.
		Assert.Equal(1, NetworkManager.Instance.PlayerNumber);
		Assert.Null(GameObject.Find("Start"));
	}

	[Fact]
	public void SinglePlayerSetUp()
	{
		Play.Start();
		Play.Do("click Single Player");
		for (int i = 0; i < 8; i++)
		{
			Assert.Equal(Palettes.colorSets[i].main.ToColor(), GameObject.Find("Palette " + (i + 1) + " Main").GetComponent<Image>().color);
			Assert.Equal(Palettes.colorSets[i].units.ToColor(), GameObject.Find("Palette " + (i + 1) + " Units").GetComponent<Image>().color);
		}
		// With no second team set up, Start stays in the setup scene.
		Play.Do("click Start");
		Assert.Equal("CreateGameScene", Engine.SceneName);
		Play.Do("click Exit");
		Assert.Equal("MainMenuScene", Engine.SceneName);
		Play.Do("click Single Player", "click Team 2 Player", "click Add AI", "click Palette 3", "click Start");
		Assert.Equal("GameScene", Engine.SceneName);
		Team left = Play.Team(TeamNumber.LeftTeam), right = Play.Team(TeamNumber.RightTeam);
		// Palette 3 is index 2 and colours the left team.
		Assert.Equal(Palettes.colorSets[2].main.ToColor(), left.TeamColor);
		Assert.NotEqual(left.TeamColor, right.TeamColor);
		Assert.IsType<PlayerInputController>(left.TeamController);
		Assert.IsType<AIPlayerController>(right.TeamController);
	}

	[Fact]
	public void ActionsCrossAsStringsAndOtherTypesAreRefused()
	{
		string text = BinarySerialization.SerializeObjectToString(new PlaceBuildingAction(TeamNumber.RightTeam, BuildingType.Factory, 4, 7));
		PlaceBuildingAction action = BinarySerialization.DeserializeObject<PlaceBuildingAction>(text);
		Assert.Equal((TeamNumber.RightTeam, BuildingType.Factory, 4, 7), (action.team, action.buildingType, action.x, action.y));
		// Deserializing a Hashtable, alone or inside a list, throws instead of giving an object.
		Assert.Throws<SerializationException>(() => BinarySerialization.DeserializeObject(BinarySerialization.SerializeObjectToString(new Hashtable { { 1, 2 } })));
		Assert.Throws<SerializationException>(() => BinarySerialization.DeserializeObject(BinarySerialization.SerializeObjectToString(new List<Hashtable>())));
	}
}
