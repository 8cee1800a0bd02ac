using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu: name entry, scene switching, and a list of join buttons rebuilt from the master
/// server's host list.
/// </summary>
public class MainMenuManager : MonoBehaviour {
	public Button joinGameButtonPrefab; //prefab for list of games

	//Button variables
	public Image enterNamePanel;
	public Text playerName;
	public Button confirmNameButton;
	public Button resetPlayerName;
	public Button singlePlayerButton;
	public Button hostGameButton;

	//internal variables
	bool refreshing;
	bool rebuildList;
	HostData[] hostData;
	List<Button> buttons;
	
	public void Start() {
		//Verify this instance is the first instance and make sure there isn't any leftover server managing things
		GameObject alreadyExisitingManager = GameObject.Find("_Manager");
		if(alreadyExisitingManager != null) {
			Debug.Log("Cleaning up leftover server instance");
			Destroy (alreadyExisitingManager);
		}

		//variable set up
		refreshing = false;
		rebuildList = true;

		//This is where the saved name is loaded to see if its blank
		GameSettings.Load();
		buttons = new List<Button> ();
		//Button Listeners
		singlePlayerButton.onClick.AddListener(() => CreateGame());
		hostGameButton.onClick.AddListener(() => HostGame());
		confirmNameButton.onClick.AddListener(() => SetPlayerName());
		resetPlayerName.onClick.AddListener(() => ResetPlayerName());

		//Show the Enter Name UI if no name has been saved yet
		if (GameSettings.localPlayerName == string.Empty) {
			this.enterNamePanel.gameObject.SetActive(true);
		}
	}


	private void CreateGame()
	{
		Application.LoadLevel ("CreateGameScene");
	}

	private void HostGame()
	{
		Application.LoadLevel ("HostGameScene");
	}

	private void ResetPlayerName()
	{
		this.enterNamePanel.gameObject.SetActive(true);
	}

	private void SetPlayerName()
	{
		GameSettings.localPlayerName = playerName.text;
		GameSettings.SaveSettings();
		
		this.enterNamePanel.gameObject.SetActive(false);
	}

	public void RefreshHostList()
	{
		MasterServer.RequestHostList ("FIREWALL_1V1");
		refreshing = true;
	}

	public void Update()
	{

		//logic for refreshing the Current Session list
		if (refreshing)
		{
			// Refreshing stays true while the polled list is empty, so the poll repeats every
			// frame and an empty reply never ends it.
			if(MasterServer.PollHostList().Length > 0)
			{
				refreshing = false;
				rebuildList = true;
				Debug.Log ("HostList Length: " + MasterServer.PollHostList().Length);
				hostData = MasterServer.PollHostList();
			}

			
		}

		// rebuildList starts true and is cleared after building, so the buttons are recreated only
		// once per new host list, not every frame.
		if (hostData != null && rebuildList == true)
		{
			//kill the existing list
			foreach (Button button in buttons)
			{
				Destroy (button.gameObject);
			}
			//clear the list
			buttons.Clear ();
			//gets the list of existing games
			GameObject sesList = GameObject.Find("Server List");
			
			//fills the host List
			for(int i = 0; i < hostData.Length; i++)
			{
				// Copied into a loop-local so each listener captures its own host; capturing i
				// would give every button the final index.
				HostData hd = hostData[i];
				Button button = Button.Instantiate (joinGameButtonPrefab);
				//add the button to the list
				buttons.Add(button);
				//make the button a child of the Server list
				button.gameObject.transform.parent = sesList.transform;
				//set the name of the game to the manufactured label
				button.GetComponentInChildren<Text> ().text = hd.gameName;
				button.GetComponent<RectTransform> ().sizeDelta = new Vector2 (20, 40);
				// Rows step down 45 units each: index 0 at y=50, index 1 at y=5, index 2 at y=-40.
				button.transform.localPosition = new Vector3 (25, (50 - (i * 45)), 0);
				
				button.onClick.AddListener(() => JoinGame(hd));
			}
			rebuildList = false;
		}
		// Return confirms only while the panel is open and the field isn't empty, so a blank name
		// is never saved from the keyboard.
		if (Input.GetKeyDown (KeyCode.Return) && this.enterNamePanel.gameObject.activeSelf && playerName.text != string.Empty) {
			SetPlayerName();}

		//quit the game on escape press
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit();
		}
	}

	public void QuitGame()
	{
		GameSettings.SaveSettings ();
		Application.Quit();
	}

	private void JoinGame(HostData host)
	{
		GameSetup.connectingTo = host;
		// GameSetup.connectingTo is static, so it is still set when the loaded scene starts.
		Application.LoadLevel("HostGameScene");
	}
}
