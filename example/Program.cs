// Does Unity's part for the example: runs the frames and takes the player's typed commands.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the engine from standard input, one command per line, and also runs frames while the
/// player types nothing.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Engine.SceneBuilder = Scenes.Build;
		Engine.LoadScene("MainMenuScene");
		// One frame before any input, so the menu's Start and Update have already run when the
		// first command arrives.
		Engine.Frame();
		var lines = new BlockingCollection<string>();
		// The reader thread is a background thread, so it does not keep the process alive;
		// CompleteAdding at end of input lets the loop stop once the queue is empty.
		new Thread(() => { for (string read; (read = Console.ReadLine()) != null;) lines.Add(read); lines.CompleteAdding(); }) { IsBackground = true }.Start();
		while (!Engine.QuitRequested && !lines.IsCompleted)
		{
			// While no command is waiting the game runs on, a frame each 0.02 s, as Unity's does
			if (!lines.TryTake(out string line, 20))
			{
				// At end of input no wait frame runs, and the loop condition then stops the loop.
				if (!lines.IsCompleted) Command("wait 1");
				continue;
			}
			line = line.Trim();
			// Leaves the loop rather than returning, so Engine.Quit below still runs.
			if (line.ToLowerInvariant() == "quit") break;
			// Blank lines and lines starting with # are skipped, so command scripts can hold
			// comments.
			if (line == "" || line.StartsWith("#")) continue;
			Command(line);
		}
		Engine.Quit();
	}

	// Does one command and runs its frames (the tests type their commands through this too).
	public static void Command(string line)
	{
		string scene = Engine.SceneName;
		int frames = Run(line);
		// At least one frame runs, so "wait 0" or a failed command still gives one frame; "wait 3"
		// gives three.
		for (int i = 0; i < Math.Max(1, frames) && !Engine.QuitRequested; i++) Engine.Frame();
		// A scene loaded at the frame's end shows once its first frame ran
		for (; scene != Engine.SceneName && !Engine.QuitRequested; Engine.Frame()) scene = Engine.SceneName;
	}

	// Does one command; returns how many frames it runs.
	static int Run(string line)
	{
		// For "type Name Field Bob", verb is "type" and rest is "Name Field Bob"; the verb matches
		// in any case.
		int space = line.IndexOf(' ');
		string verb = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
		string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
		try
		{
			switch (verb)
			{
				case "click":
					// Only enabled, interactable buttons on active objects count; OrderBy puts
					// exact name matches first, so a name match wins over a button whose label
					// reads the same.
					Button button = Shown<Button>().Where(b => b.enabled && b.interactable)
						.OrderBy(b => Same(b.name, rest) ? 0 : 1).FirstOrDefault(b => Same(b.name, rest) || Same(ScreenPrinter.Label(b), rest));
					if (button == null) Console.WriteLine("No clickable button '" + rest + "'");
					else button.onClick.Invoke();
					return 1;
				case "type":
					// The text is whatever words follow the longest matching object name, and is
					// empty when the name uses them all.
					GameObject target = Named(rest, out string text);
					if (target == null) Console.WriteLine("No shown field in '" + rest + "'");
					else if (target.GetComponent<InputField>() != null) target.GetComponent<InputField>().text = text;
					else if (target.GetComponent<Text>() != null) target.GetComponent<Text>().text = text;
					else Console.WriteLine("'" + target.name + "' takes no text");
					return 1;
				case "slide":
					Slider slider = Named(rest, out string value)?.GetComponent<Slider>();
					if (slider == null) Console.WriteLine("No shown slider in '" + rest + "'");
					else slider.value = float.Parse(value, CultureInfo.InvariantCulture);
					return 1;
				case "toggle":
					Toggle toggle = Shown<Toggle>().FirstOrDefault(t => Same(t.name, rest));
					if (toggle == null) Console.WriteLine("No shown toggle '" + rest + "'");
					else toggle.isOn = !toggle.isOn;
					return 1;
				case "key":
					if (Enum.TryParse(rest, true, out KeyCode key)) Engine.PressKey(key);
					else Console.WriteLine("No key '" + rest + "'");
					return 1;
				case "hex":
					// Fewer than two numbers throws IndexOutOfRangeException, which is reported
					// below as usage; the numbers are parsed before the scene check.
					string[] xy = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					HexGridController grid = HexGridController.Instance;
					int x = int.Parse(xy[0]), y = int.Parse(xy[1]);
					if (grid == null || Engine.SceneName != "GameScene") Console.WriteLine("No board in this scene");
					else if (x < 0 || y < 0 || x >= grid.width || y >= grid.height) Console.WriteLine("No hex " + x + " " + y);
					else Engine.Click(grid[x, y].gameObject);
					return 1;
				case "wait":
					return int.Parse(rest);
				case "show":
					ScreenPrinter.Show();
					return 1;
			}
			// Reached only by a verb no case matches.
			Console.WriteLine("Commands: click NAME, type NAME TEXT, key KEYCODE, slide NAME VALUE, toggle NAME, hex X Y, wait N, show, quit");
		}
		catch (FormatException) { Console.WriteLine("Bad number in '" + line + "'"); }
		catch (OverflowException) { Console.WriteLine("Bad number in '" + line + "'"); }
		catch (IndexOutOfRangeException) { Console.WriteLine("Usage: hex X Y"); }
		return 1;
	}

	static bool Same(string a, string b)
	{
		return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
	}

	static IEnumerable<T> Shown<T>() where T : Component
	{
		// Engine.Objects is a snapshot array, so a command's effects cannot change the sequence
		// being searched.
		return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null);
	}

	// The shown object named by the longest leading words of rest; the other words are its argument.
	static GameObject Named(string rest, out string argument)
	{
		// For rest "Name Field Bob Smith" it tries all four words, then three, then "Name Field";
		// if that object exists, the argument is "Bob Smith".
		string[] words = rest.Split(' ');
		for (int n = words.Length; n > 0; n--)
		{
			string name = string.Join(" ", words, 0, n);
			GameObject found = Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && Same(o.name, name));
			if (found != null)
			{
				argument = string.Join(" ", words, n, words.Length - n);
				return found;
			}
		}
		// With no match the argument is null, so callers check the returned object first.
		argument = null;
		return null;
	}
}
