// Plays the game as a user of the example does: the example's scenes, the stand-in's frames and the example's typed commands.
using System;
using System.IO;
using ActionInterface;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Play runs on static Engine and singleton state, which is why test parallelization is disabled
/// for the assembly.
/// </summary>
static class Play
{
	// A fresh start at MainMenuScene, with settings saved in a folder of its own
	public static void Start()
	{
		// Each start saves to a new temporary folder, so a name saved by an earlier test is never
		// loaded.
		Environment.SetEnvironmentVariable("FIREWALL_DATA", Directory.CreateTempSubdirectory("firewall").FullName);
		Engine.Reset();
		Engine.SceneBuilder = Scenes.Build;
		Engine.LoadScene("MainMenuScene");
		// One frame lets the scene's objects start before any command is typed.
		Engine.Frame();
	}

	// Types the commands as the example takes them
	public static void Do(params string[] commands)
	{
		foreach (string command in commands) Program.Command(command);
	}

	// GameScene with the player on the left; the right team is the AI or, by default, no one
	public static void Game(bool againstAI = false)
	{
		Start();
		Do("type Player Name Tester", "click Confirm", "click Single Player");
		if (againstAI) Do("click Team 2 Player", "click Add AI");
		Do("click Palette 2", "click Start", "wait 20");
	}

	public static HexComponent Hex(int x, int y)
	{
		return HexGridController.Instance[x, y];
	}

	public static Team Team(TeamNumber number)
	{
		return GameManager.Instance.TeamFromNumber(number);
	}

	public static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}
}
