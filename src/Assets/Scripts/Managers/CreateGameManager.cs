/*
 * Runs the game setup screen. Buttons put the local player or an AI on team 1 or 2 through a
 * shared add-player panel, palette buttons pick the player's colors, and Start Game writes the
 * controllers and palettes into GameSetup before loading the game scene. The team being filled is
 * kept in addingForTeam between AddPlayerPressed and the join or AI choice. The screen also starts
 * a one-player network server on its first frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

//Like the title page, maintains all UI and game parameter setup.  

public class CreateGameManager : MonoBehaviour
{
    public static CreateGameManager Instance;
    public Button exitButton;

    public Image team1Color;
    public Button team1PlayerButton;
    public Image team2Color;
    public Button team2PlayerButton;
    public Image addPlayerPanel;
    public Button joinTeamButton;
    public Button addAIButton;
	private bool networkStarted;

    public Button startGameButton;

    private int addingForTeam;
    private TeamController player1Controller;
    private TeamController player2Controller;
    private ColorSet playerSet;
    private ColorSet aiSet;

    public List<GameObject> PaletteHolders;
    public Button Palette1;
    public Button Palette2;
    public Button Palette3;
    public Button Palette4;
    public Button Palette5;
    public Button Palette6;
    public Button Palette7;
    public Button Palette8;   

    public void Awake()
    {
        // The static Instance points at the most recently awakened manager.
        Instance = this;

       // Start stays disabled until a palette is accepted in updatePalette.
       startGameButton.enabled = false;

       //onclick functions
       exitButton.onClick.AddListener(ExitCreateScene);
       playerSet = Palettes.colorSets[0];
       team1Color.color = Color.white;
       team1PlayerButton.onClick.AddListener(() => AddPlayerPressed(1));
       team2PlayerButton.onClick.AddListener(() => AddPlayerPressed(2));
       joinTeamButton.onClick.AddListener(JoinTeamPressed);
       addAIButton.onClick.AddListener(AddAIPressed);

       startGameButton.onClick.AddListener(StartGame);
        Palette1.onClick.AddListener(() => { updatePalette(0);});
        Palette2.onClick.AddListener(() => { updatePalette(1); });
        Palette3.onClick.AddListener(() => { updatePalette(2); });
        Palette4.onClick.AddListener(() => { updatePalette(3); });
        Palette5.onClick.AddListener(() => { updatePalette(4); });
        Palette6.onClick.AddListener(() => { updatePalette(5); });
        Palette7.onClick.AddListener(() => { updatePalette(6); });
        Palette8.onClick.AddListener(() => { updatePalette(7); });


       // Opening the panel for team 1 and joining straight away seats the local player on team 1
       // without a click; Awake runs this pair twice.
       AddPlayerPressed(1);
       JoinTeamPressed();
       PopulatePalettes();
		//Network manager logic
		networkStarted = false;

		//Temporary
		AddPlayerPressed(1);
		JoinTeamPressed();
    }

    public void ExitCreateScene()
    {
        Application.LoadLevel("MainMenuScene");
    }

    public void Team1ColorChange(float value)
    {
        // The slider value is not used; the swatch always shows the chosen set's main color.
        team1Color.color = playerSet.main.ToColor();
    }

    public void Team2ColorChange(float value)
    {
        team2Color.color = aiSet.main.ToColor();
    }

    public void AddPlayerPressed(int playerNumber)
    {
        addingForTeam = playerNumber;
        addPlayerPanel.gameObject.SetActive(true);
    }

    public void JoinTeamPressed()
    {

       
        addPlayerPanel.gameObject.SetActive(false);

        // Any team number other than 1 or 2 just closes the panel.
        if (addingForTeam == 1)
        {
            team1PlayerButton.interactable = false;
            team1PlayerButton.GetComponentInChildren<Text>().text = GameSettings.localPlayerName;
            player1Controller = new PlayerInputController();

        }
        else if (addingForTeam == 2)
        {
            team2PlayerButton.interactable = false;
            team2PlayerButton.GetComponentInChildren<Text>().text = GameSettings.localPlayerName;
            player2Controller = new PlayerInputController();
        }
    }
    public void PopulatePalettes()
    {
        for (int i = 0; i < PaletteHolders.Count; i++)
        {
           // Each holder needs at least four Image components among itself and its children, in
           // main, buildings, circuits and units order. Palettes.colorSets needs at least as many
           // sets as there are holders.
           Image[] images = PaletteHolders[i].GetComponentsInChildren<Image>();
           images[0].color = Palettes.colorSets[i].main.ToColor();
           images[1].color = Palettes.colorSets[i].buildings.ToColor();
           images[2].color = Palettes.colorSets[i].circuits.ToColor();
           images[3].color = Palettes.colorSets[i].units.ToColor();
        }   
   }

    public void AddAIPressed()
    {
        addPlayerPanel.gameObject.SetActive(false);

        if (addingForTeam == 1)
        {
            team1PlayerButton.interactable = false;
            team1PlayerButton.GetComponentInChildren<Text>().text = "AI Player";
            player1Controller = new AIPlayerController();
        }
        else if (addingForTeam == 2)
        {
            team2PlayerButton.interactable = false;
            team2PlayerButton.GetComponentInChildren<Text>().text = "AI Player";
            player2Controller = new AIPlayerController();
        }
    }

	public void Update()
	{
		if (!this.networkStarted)
		{
			// Start our Server.
			this.networkStarted = true;
			NetworkManager.Instance.NumberOfPlayers = 1;
			NetworkManager.Instance.startServer();
		}
	}

    public void StartGame()
    {

        // Empty seats get dummy controllers, so GameSetup never receives a null controller.
        if(player1Controller == null)
        {
            player1Controller = new DummyPlayerController();
        }

        if(player2Controller == null)
        {
            player2Controller = new DummyPlayerController();
        }

        //Randomly select the AI palette from whatever is remains in the palette options
        List<ColorSet> availablePalettes = new List<ColorSet>(Palettes.colorSets);
        // Removing the player's set leaves the others to choose from. With 8 sets, 7 remain and
        // Random.Range(0, 7) gives an index from 0 to 6.
        availablePalettes.Remove(playerSet);
        int aisetIndex = Random.Range(0, availablePalettes.Count);
        GameSetup.Player2Set = availablePalettes[aisetIndex];

        GameSetup.leftTeamController = player1Controller;
        GameSetup.rightTeamController = player2Controller;

        GameObject settingsObj = GameObject.Find("_Manager"); 
        // Keeps the _Manager object alive across the scene load.
        DontDestroyOnLoad(settingsObj);

        Application.LoadLevel("GameScene");
    }

    private void updatePalette(int index)
    {

        // A palette whose main color matches the AI set's main color is refused, and the previous
        // choice stays in place.
        if (Palettes.colorSets[index].main != aiSet.main)
        {
            playerSet = Palettes.colorSets[index];
            GameSetup.Player1Set = playerSet;
            team1Color.color = playerSet.main.ToColor();

            startGameButton.enabled = true;

        }
    }

}
