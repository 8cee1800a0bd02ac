/*
 * Fills a random grid with background pieces made from the obj prefab. Each frame it updates every
 * piece and reverses any that have left the camera view.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour {
	public GameObject obj;
	private int width;
	private int height;
	private BackgroundPiece[,] Grid;
	public Camera camera;
	
	void Start () {
		InfoHolder.GetBounds(camera);
		// Random.Range with int arguments excludes the maximum, so each side of the grid is 3 to 7
		// pieces.
		width = Random.Range(3, 8);
		height = Random.Range(3, 8);
		Grid = new BackgroundPiece[width, height];
		for (int x = 0; x < width; x++)
		{
			for (int y = 0; y < height; y++)
			{
				float randScaleFactor = Random.Range(1, 5);
				GameObject currentGO = Instantiate(obj);
				BackgroundPiece piece = new BackgroundPiece(currentGO);
				Grid[x, y] = piece;
			}
		}
	}
	
	void Update () {
		for(int x = 0; x < width; x++)
		{
			for (int y = 0; y < height; y++)
			{
				BackgroundPiece currentPiece = Grid[x, y];
				currentPiece.Update();
				if (currentPiece.isOffScreen(camera))
				{
					currentPiece.Reverse();
				}

			}
		}
	}
}
