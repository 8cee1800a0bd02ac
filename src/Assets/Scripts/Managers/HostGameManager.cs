/*
 * The buttons only queue actions on LockStepManager; the lobby's state changes in the public
 * methods of the Lobby actions region. Slot names and palettes are indexed by slot 1 and 2, and
 * index 0 is unused. StartGameScene copies the chosen palettes and controllers into GameSetup,
 * then loads GameScene with the "_Manager" object kept.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

//The lobby of a network game: players join, take the two slots, pick palettes and chat; the host starts.
//Every change travels as an action through the lockstep, so both lobbies stay the same.
public class HostGameManager : MonoBehaviour
{
    public static HostGameManager Instance;

    public Text slot1Text;
    public Button slot1Button;
    public Text slot2Text;
    public Button slot2Button;
    public Text playerListText;
    public List<Button> paletteButtons; //one per Palettes.colorSets entry, in order
    public InputField chatInput;
    public Button sendButton;
    public Button startButton;

    private bool isHost;
    private int localSlot; //0 while in no slot
    private List<string> players = new List<string>();
    private string[] slotNames = new string[3]; //slots 1 and 2
    /// <summary>
    /// The two slots start on different palettes, 0 and 1.
    /// </summary>
    private int[] slotPalettes = { 0, 0, 1 };

    public void Awake()
    {
        Instance = this;

        // The player name is read at click time, not when the listener is added.
        slot1Button.onClick.AddListener(() => LockStepManager.Instance.AddAction(new JoinSlotAction(1, GameSettings.localPlayerName)));
        slot2Button.onClick.AddListener(() => LockStepManager.Instance.AddAction(new JoinSlotAction(2, GameSettings.localPlayerName)));
        for (int i = 0; i < paletteButtons.Count; i++)
        {
            // Copies i so each listener keeps its own palette. Capturing i itself would give every
            // listener the loop's final value.
            int palette = i;
            paletteButtons[i].onClick.AddListener(() => PalettePressed(palette));
        }
        sendButton.onClick.AddListener(SendChat);
        startButton.onClick.AddListener(StartPressed);
        ShowSlots();
    }

    public void Start()
    {
        //Host unless the main menu chose a game to join
        isHost = GameSetup.connectingTo == null;
        // Sets the size of each turn's action array in LockStepManager.ReceiveAction.
        NetworkManager.Instance.NumberOfPlayers = 2;
        if (isHost)
        {
            NetworkManager.Instance.startServer();
        }
        else
        {
            NetworkManager.Instance.Connect(GameSetup.connectingTo);
            // Cleared so the next visit to this scene hosts unless a new game is chosen.
            GameSetup.connectingTo = null;
        }
        startButton.gameObject.SetActive(isHost);

        // Joining also goes through the lockstep, so every lobby adds players in the same turn
        // order.
        LockStepManager.Instance.AddAction(new JoinLobbyAction(GameSettings.localPlayerName));
    }

    #region Buttons
    private void PalettePressed(int palette)
    {
        if (localSlot != 0)
        {
            // Sends the palette's main colour, not its index; SetTeamColor maps the colour back to
            // an index.
            LockStepManager.Instance.AddAction(new ChangeColorAction(localSlot, Palettes.colorSets[palette].main.ToColor()));
        }
    }

    private void SendChat()
    {
        string text = chatInput.text.Trim();
        if (text.Length > 0)
        {
            LockStepManager.Instance.AddAction(new LobbyChatAction(GameSettings.localPlayerName, text));
        }
        chatInput.text = string.Empty;
    }

    private void StartPressed()
    {
        // Both slots must be filled before the game can start.
        if (slotNames[1] == null || slotNames[2] == null)
        {
            return;
        }
        startButton.interactable = false;
        // The lockstep sends one queued action per turn, so the seed action runs one turn before
        // the start action.
        LockStepManager.Instance.AddAction(new RandomSeedAction(new System.Random().Next()));
        LockStepManager.Instance.AddAction(new StartGameSceneAction());
    }
    #endregion

    #region Lobby actions
    public void JoinLobby(string name)
    {
        players.Add(name);
        playerListText.text = string.Join("\n", players.ToArray());
    }

    public void JoinSlot(int slot, string name)
    {
        // An occupied slot is left unchanged, even if it is the caller's own slot.
        if (slotNames[slot] != null)
        {
            return;
        }
        //Leave the other slot
        for (int s = 1; s <= 2; s++)
        {
            if (slotNames[s] == name)
            {
                slotNames[s] = null;
            }
        }
        slotNames[slot] = name;
        if (name == GameSettings.localPlayerName)
        {
            localSlot = slot;
        }
        ShowSlots();
    }

    public void SetTeamColor(int slot, Color color)
    {
        for (int i = 0; i < Palettes.colorSets.Count; i++)
        {
            //One palette a team
            if (Palettes.colorSets[i].main.ToColor().Equals(color) && slotPalettes[3 - slot] != i)
            {
                slotPalettes[slot] = i;
                ShowSlots();
            }
        }
    }

    public void StartGameScene()
    {
        GameSetup.Player1Set = Palettes.colorSets[slotPalettes[1]];
        GameSetup.Player2Set = Palettes.colorSets[slotPalettes[2]];
        GameSetup.leftTeamController = ControllerFor(1);
        GameSetup.rightTeamController = ControllerFor(2);

        // Keeps the lockstep, network and game managers alive across the scene load.
        DontDestroyOnLoad(GameObject.Find("_Manager"));
        Application.LoadLevel("GameScene");
    }
    #endregion

    //This machine's player plays its own slot; the other slot's actions come through the lockstep
    private TeamController ControllerFor(int slot)
    {
        if (slot == localSlot)
        {
            return new PlayerInputController();
        }
        return new DummyPlayerController { Name = slotNames[slot] };
    }

    private void ShowSlots()
    {
        // An empty slot shows "Open", coloured with its current palette.
        slot1Text.text = slotNames[1] ?? "Open";
        slot1Text.color = Palettes.colorSets[slotPalettes[1]].main.ToColor();
        slot2Text.text = slotNames[2] ?? "Open";
        slot2Text.color = Palettes.colorSets[slotPalettes[2]].main.ToColor();
    }
}
