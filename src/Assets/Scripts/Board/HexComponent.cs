using UnityEngine;
using System.Collections.Generic;

// one tile of the board; it gives its team resources
public class HexComponent : MonoBehaviour, ResourceSource
{
	#region Public Fields
	//The colour of a tile no team owns
	public static readonly Color NEUTRAL_COLOR = Color.white;

	public int x;
	public int y;
	//Set while a surround captures this hex, so that it does not start another
	public bool surround;
	#endregion

	#region Private Instance Variables
	Team owner;
	HexComponent[] neighbors;
	#endregion

	#region Properties
	public Team Owner
	{
		get { return owner; }
		set
		{
			if (owner != null) owner.DeregisterResourceSource(this);
			owner = value;
			if (owner != null) owner.RegisterResourceSource(this);
			TileColor = (owner != null) ? owner.TeamColor : NEUTRAL_COLOR;
		}
	}

	public float Resistance { get; set; }

	public Building Building { get; set; }

	public CircuitComponent Circuit
	{
		get { return GetComponent<CircuitComponent>(); }
	}

	public int MaxDrain
	{
		get { return (Building != null) ? Building.MaxDrain : 0; }
	}

	public Color TileColor
	{
		get { return GetComponent<Renderer>().material.color; }
		set { GetComponent<Renderer>().material.color = value; }
	}

	//(x, y±1), (x±1, y) and (x±1, y+1) for odd x or (x±1, y-1) for even x, inside the board
	public HexComponent[] Neighbors
	{
		get
		{
			if (neighbors == null)
			{
				HexGridController grid = HexGridController.Instance;
				int side = (x % 2 == 1) ? 1 : -1;
				int[,] offsets = { { 0, 1 }, { 0, -1 }, { 1, 0 }, { -1, 0 }, { 1, side }, { -1, side } };
				List<HexComponent> found = new List<HexComponent>();
				for (int i = 0; i < 6; i++)
				{
					int nx = x + offsets[i, 0];
					int ny = y + offsets[i, 1];
					if (nx >= 0 && nx < grid.width && ny >= 0 && ny < grid.height)
						found.Add(grid[nx, ny]);
				}
				neighbors = found.ToArray();
			}
			return neighbors;
		}
	}
	#endregion

	public void OnMouseDown()
	{
		PlayerInputController.Select(this);
	}

	public void CaptureHex(Team team)
	{
		Team previous = owner;
		Owner = team;

		if (previous != null && previous != team && previous.TeamController is PlayerInputController && Alerts.Instance != null)
		{
			Alerts.Instance.AddAlert("Hex lost at [" + x + ", " + y + "]", transform.position);
		}
		if (previous != null && previous != team)
			new Surround().TerritoryCut(this);

		//A surround captures its whole group itself
		if (surround)
			surround = false;
		else
			new Surround().SurroundCapture(this);
	}

	public bool HasAdjacentCircuitHex()
	{
		foreach (HexComponent neighbor in Neighbors)
		{
			if (neighbor.Circuit != null) return true;
		}
		return false;
	}

	public int ProvideResources()
	{
		return 1;
	}

	//A hex has nothing of its own to do in a game frame: its resources go through ProvideResources
	public void GameFrameTurn(int gameFramesPerSecond)
	{
	}
}
