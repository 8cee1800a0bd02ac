using UnityEngine;
using System.Collections.Generic;

// makes the board's hexes and finds paths on it
public class HexGridController : MonoBehaviour
{
	public static HexGridController Instance;

	public int width = 31;
	public int height = 21;

	HexComponent[,] hexes;

	public HexComponent this[int x, int y]
	{
		get { return hexes[x, y]; }
	}

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		//Odd columns sit half a hex higher, so all six neighbours are √3 apart
		hexes = new HexComponent[width, height];
		for (int x = 0; x < width; x++)
		{
			for (int y = 0; y < height; y++)
			{
				GameObject tile = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
				tile.name = "Hex [" + x + ", " + y + "]";
				tile.transform.position = new Vector3(1.5f * x, 0, Mathf.Sqrt(3) * (y + 0.5f * (x % 2)));
				HexComponent hex = tile.AddComponent<HexComponent>();
				hex.x = x;
				hex.y = y;
				hexes[x, y] = hex;
			}
		}

		ActionInterface.GameManager.Instance.InitializeGame();
	}

	//From start to end: through the team's free hexes if it can, else straight across the board
	public List<HexComponent> GetCircuitPath(HexComponent start, HexComponent end, Team team)
	{
		List<HexComponent> path = PathfindingAStar.AStarSearch(start, end, team);
		if (path.Count == 0)
			path = PathfindingAStar.AStarSearch(start, end, hex => true);
		path.Add(start);
		path.Reverse();
		return path;
	}
}
