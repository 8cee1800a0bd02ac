// Does Unity's part for the example: prints what the screen shows (the `show` command).
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using ActionInterface;

public static class ScreenPrinter
{
	/// <summary>
	/// Prints a scene header, then one line for each object active in the hierarchy. The kind is
	/// chosen by the first match in this order: button, input, toggle, slider, text.
	/// </summary>
	public static void Show()
	{
		Console.WriteLine("=== " + Engine.SceneName + " ===");
		// ToList takes a snapshot of the active objects before printing.
		foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy).ToList())
		{
			Transform parent = o.transform.parent;
			Button button = o.GetComponent<Button>();
			InputField input = o.GetComponent<InputField>();
			Text text = o.GetComponent<Text>();
			// Quotes the label only when it is non-empty and differs from the name. For example,
			// "Team 1 Player" with label "Open" prints as button Team 1 Player "Open", while
			// "Start" prints bare.
			if (button != null)
				Console.WriteLine("button " + o.name + (Label(button) != "" && Label(button) != o.name ? " \"" + Label(button) + "\"" : "")
					+ (button.enabled ? "" : " (disabled)") + (button.interactable ? "" : " (not interactable)"));
			else if (input != null) Console.WriteLine("input  " + o.name + " \"" + input.text + "\"");
			else if (o.GetComponent<Toggle>() != null) Console.WriteLine("toggle " + o.name + (o.GetComponent<Toggle>().isOn ? " on" : " off"));
			else if (o.GetComponent<Slider>() != null) Console.WriteLine("slider " + o.name + " " + o.GetComponent<Slider>().value);
			else if (text != null && text.text != "" && text.color.a > 0 && (parent == null || (parent.GetComponent<Button>() == null && parent.GetComponent<InputField>() == null)))
				Console.WriteLine("text   " + o.name + ": " + Regex.Replace(text.text, "</?color[^>]*>", "").TrimEnd().Replace("\n", "\n         ")
					+ (text.color.r == text.color.g && text.color.g == text.color.b ? "" : " (colour " + Hex(text.color) + ")"));
		}
		// The board is printed only in GameScene, and only once the grid exists.
		if (Engine.SceneName == "GameScene" && HexGridController.Instance != null) Board(HexGridController.Instance);
	}

	// A button's label: the text of its child Text.
	public static string Label(Button button)
	{
		// GetComponentInChildren also checks the button's own object. A button without a Text
		// gives "".
		Text label = button.GetComponentInChildren<Text>();
		return label == null ? "" : label.text;
	}

	// One character a hex; odd columns sit half a row higher, so each row y is two lines.
	static void Board(HexGridController grid)
	{
		Console.WriteLine("board (x along, y from the top; odd columns half a row higher):");
		// Column digits are x % 10, so column 12 shows '2'.
		Console.WriteLine("     " + string.Concat(Enumerable.Range(0, grid.width).Select(x => (char)('0' + x % 10))));
		// y counts down so the top row prints first. For each row, the odd-column line prints
		// above the even-column line, and each line fills only its own parity.
		for (int y = grid.height - 1; y >= 0; y--)
		{
			for (int odd = 1; odd >= 0; odd--)
			{
				// The row number, padded to three characters, goes on the even-column line.
				StringBuilder line = new StringBuilder(odd == 1 ? "     " : y.ToString().PadLeft(3) + "  ");
				for (int x = 0; x < grid.width; x++) line.Append(x % 2 == odd ? Hex(grid[x, y]) : ' ');
				Console.WriteLine(line.ToString().TrimEnd());
			}
		}
		Console.WriteLine("legend: . neutral, l/r left/right territory, L/R circuit; buildings, left upper case, right lower case:");
		Console.WriteLine("        M main base, A aggregator, F factory, W wall, B battery, H hill, S stabilizer");
		foreach (TeamNumber number in new[] { TeamNumber.LeftTeam, TeamNumber.RightTeam })
		{
			// A team's line is skipped while there is no GameManager or no team for that number.
			Team team = GameManager.Instance == null ? null : GameManager.Instance.TeamFromNumber(number);
			if (team != null)
				Console.WriteLine(number + " (" + team.Name + "): stockpile " + team.ResourceStockpile + " (" + (team.ResourceRate >= 0 ? "+" : "")
					+ team.ResourceRate + "), " + team.OwnedHexes.Count + " hexes");
		}
	}

	static string Hex(Color c)
	{
		// The casts truncate: a channel of 0.5 gives 127, written "7F".
		return "#" + ((int)(c.r * 255)).ToString("X2") + ((int)(c.g * 255)).ToString("X2") + ((int)(c.b * 255)).ToString("X2");
	}

	static char Hex(HexComponent hex)
	{
		// A building's team takes precedence over the hex owner. The letter is the first character
		// of the building's type name, lower case for the right team, so a right team's Factory
		// prints 'f'.
		Team team = hex.Building != null ? hex.Building.Team : hex.Owner;
		if (team == null) return '.';
		bool left = team.Number == TeamNumber.LeftTeam;
		if (hex.Building != null)
		{
			char letter = hex.Building.GetType().Name[0];
			return left ? letter : char.ToLower(letter);
		}
		if (hex.GetComponent<CircuitComponent>() != null) return left ? 'L' : 'R';
		return left ? 'l' : 'r';
	}
}
