using UnityEngine;

public class SaveOnExitComponent : MonoBehaviour {


	/// <summary>
	/// Static, so later copies in reloaded scenes destroy themselves and only the first survives.
	/// </summary>
	static bool doesExist = false;

	// Use this for initialization
	void Start () {
		if (doesExist) {
			Destroy(gameObject);
		} else {
			doesExist = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		DontDestroyOnLoad (this.gameObject);
	}

	void OnApplicationQuit()
	{
		GameSettings.SaveSettings();
	}
}
