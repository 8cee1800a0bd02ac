using UnityEngine;

public class PlayerDisplay : MonoBehaviour
{
	private static PlayerDisplay Instance;

	private Team team;

	// Use this for initialization
	private void Awake ()
	{
		PlayerDisplay.Instance = this;
	}

	//Communicate that a hex has been selected down to correct UI parts
	public static void Update(HexComponent hex, bool inCircuitMode)
	{
		// A null selection is ignored, so the panels keep showing the previous hex.
		if(hex != null)
		{
			//Pass to all parts of the UI
			SelectionViewer.Update(hex);
			CommandCard.Update(hex, inCircuitMode);
		}
	}
}
