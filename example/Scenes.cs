// Does Unity's part for the example: builds each scene's objects and fills their public fields, as the scene files would.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ActionInterface;

public static class Scenes
{
	/// <summary>
	/// Chooses the builder by exact scene name; an unknown name only logs an error and leaves the
	/// scene empty.
	/// </summary>
	public static void Build(string scene)
	{
		switch (scene)
		{
			case "MainMenuScene": MainMenu(); break;
			case "CreateGameScene": CreateGame(); break;
			case "HostGameScene": HostGame(); break;
			case "GameScene": Game(); break;
			default: Debug.LogError("No scene named " + scene); break;
		}
	}

	static void MainMenu()
	{
		Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
		GameObject canvas = Canvas();
		canvas.AddComponent<AudioSource>();
		MainMenuManager menu = Add<MainMenuManager>("Main Menu", canvas);
		// The empty label still gives the prefab a child Text to write into later. The field takes
		// the Button of whatever object Engine.AsAsset returns.
		menu.joinGameButtonPrefab = Engine.AsAsset(Button("Join Game", null, "").gameObject).GetComponent<Button>();
		menu.enterNamePanel = Hidden(Add<Image>("Enter Name Panel", canvas));
		// The field holds the InputField's child Text, not the InputField itself.
		menu.playerName = Input("Player Name", menu.enterNamePanel.gameObject).textComponent;
		// As a child of the hidden panel, this button stays inactive in the hierarchy until the
		// panel is shown, so the show command does not list it before then.
		menu.confirmNameButton = Button("Confirm", menu.enterNamePanel.gameObject);
		menu.resetPlayerName = Button("Reset Name", canvas);
		menu.singlePlayerButton = Button("Single Player", canvas);
		menu.hostGameButton = Button("Host Game", canvas);
		// A bare RectTransform object with no component.
		UI("Server List", canvas);
		// Refresh and Quit get no manager field; their clicks go straight to the menu's methods.
		Button("Refresh", canvas).onClick.AddListener(menu.RefreshHostList);
		Button("Quit", canvas).onClick.AddListener(menu.QuitGame);

		// Starts at 1, the same as GameSettings.menuVolume's default.
		Slider volume = Add<Slider>("Menu Volume", canvas);
		volume.value = 1;
		Add<SettingsMenuManager>("Settings", canvas).menuVolumeSlider = volume;
		UIKeyBindingsMenuManager keys = Add<UIKeyBindingsMenuManager>("Key Bindings", canvas);
		// The empty labels matter: KeybindingHelper.UpdateButton looks up the child named "Text"
		// to show the key, and a null label would create no such child.
		keys.CircuitCreationKeybindingButton = Button("Circuit Key", keys.gameObject, "");
		keys.ResetKeybindingButton = Button("Reset Key", keys.gameObject, "");
		keys.DeleteKeybindingButton = Button("Delete Key", keys.gameObject, "");

		new GameObject("Settings Saver").AddComponent<SaveOnExitComponent>();
		BackgroundManager background = new GameObject("Background").AddComponent<BackgroundManager>();
		// The cube is named and turned into an asset so the background can copy it.
		background.obj = Engine.AsAsset(Named(GameObject.CreatePrimitive(PrimitiveType.Cube), "Background Piece"));
		background.camera = camera;
	}

	static void CreateGame()
	{
		// Builds the "_Manager" object first; HostGameManager.StartGameScene finds it by that
		// exact name.
		Manager();
		GameObject canvas = Canvas();
		CreateGameManager create = Add<CreateGameManager>("Create Game", canvas);
		create.exitButton = Button("Exit", canvas);
		create.team1Color = Add<Image>("Team 1 Color", canvas);
		create.team1PlayerButton = Button("Team 1 Player", canvas, "Open");
		create.team2Color = Add<Image>("Team 2 Color", canvas);
		create.team2PlayerButton = Button("Team 2 Player", canvas, "Open");
		// Join Team and Add AI are children of this hidden panel, so they show only when the panel
		// is activated.
		create.addPlayerPanel = Hidden(Add<Image>("Add Player Panel", canvas));
		create.joinTeamButton = Button("Join Team", create.addPlayerPanel.gameObject);
		create.addAIButton = Button("Add AI", create.addPlayerPanel.gameObject);
		create.startGameButton = Button("Start", canvas);
		create.PaletteHolders = new List<GameObject>();
		// Builds eight palettes. For each i, the public field named "Palette" + i is set by
		// reflection; for example, i = 3 fills Palette3. A null label gives these buttons no Text,
		// so show prints only their names.
		for (int i = 1; i <= 8; i++)
		{
			Button palette = Button("Palette " + i, canvas, null);
			typeof(CreateGameManager).GetField("Palette" + i).SetValue(create, palette);
			GameObject holder = UI("Palette " + i + " Colors", palette.gameObject);
			foreach (string part in new[] { "Main", "Buildings", "Circuits", "Units" }) Add<Image>("Palette " + i + " " + part, holder);
			// Holders are added in palette order, so PaletteHolders[i - 1] belongs to Palette i.
			create.PaletteHolders.Add(holder);
		}
	}

	static void HostGame()
	{
		Manager();
		GameObject canvas = Canvas();
		HostGameManager lobby = Add<HostGameManager>("Lobby", canvas);
		lobby.slot1Text = Add<Text>("Slot 1", canvas);
		lobby.slot1Button = Button("Join Slot 1", canvas);
		lobby.slot2Text = Add<Text>("Slot 2", canvas);
		lobby.slot2Button = Button("Join Slot 2", canvas);
		lobby.playerListText = Add<Text>("Players", canvas);
		lobby.paletteButtons = new List<Button>();
		// One button for each Palettes.colorSets entry, in that order. HostGameManager.Awake wires
		// button index i to palette i, so the two orders must match.
		for (int i = 1; i <= Palettes.colorSets.Count; i++) lobby.paletteButtons.Add(Button("Palette " + i, canvas));
		// The chat Text sits beside the LobbyChatDisplay under the canvas, not inside it.
		Add<LobbyChatDisplay>("Lobby Chat", canvas).chatText = Add<Text>("Chat Text", canvas);
		lobby.chatInput = Input("Chat Input", canvas);
		lobby.sendButton = Button("Send", canvas);
		lobby.startButton = Button("Start", canvas);
	}

	static void Game()
	{
		// Game builds no "_Manager". GameManager.Instance, which HexGridController.Start calls,
		// must come from the manager kept from the lobby.
		new GameObject("Main Camera").AddComponent<Camera>();
		GameObject canvas = Canvas();

		CommandCard card = Add<CommandCard>("Command Card", canvas);
		card.DisabledSet = UI("Disabled Set", card.gameObject);
		// `set` is reused as the parent for each group of buttons below. Every set except
		// DisabledSet starts hidden.
		GameObject set = card.CircuitAdjacentSet = Hidden(UI("Circuit Adjacent Set", card.gameObject));
		card.buildAgg = Button("Aggregator", set);
		card.buildFactory = Button("Factory", set);
		card.buildWall = Button("Wall", set);
		card.buildBattery = Button("Battery", set);
		card.buildHill = Button("Hill", set);
		card.buildStabilizer = Button("Stabilizer", set);
		card.addCircuitComp = Button("Add To Circuit", set);
		card.removeCircuitComp = Button("Remove From Circuit", set);
		card.deleteCircuitNode = Button("Delete Circuit", set);
		set = card.ModifyCircuitSet = Hidden(UI("Modify Circuit Set", card.gameObject));
		card.startCircuit = Button("Start Circuit", set);
		card.destroyCircuit = Button("Destroy Circuit", set);
		set = card.ModifyBuildingSet = Hidden(UI("Modify Building Set", card.gameObject));
		card.destroyBuilding = Button("Destroy Building", set);
		// Inside the building set, the production options start hidden and NoProductionOptions
		// starts visible.
		card.ProductionOptions = Hidden(UI("Production Options", set));
		card.produceBomber = Button("Produce Bomber", card.ProductionOptions);
		card.produceSpiker = Button("Produce Spiker", card.ProductionOptions);
		card.producePacket = Button("Produce Packet", card.ProductionOptions);
		card.NoProductionOptions = UI("No Production Options", set);
		set = card.ModifyBaseSet = Hidden(UI("Modify Base Set", card.gameObject));
		card.startCircuitFromBase = Button("Start Circuit From Base", set);

		SelectionViewer viewer = Add<SelectionViewer>("Selection Viewer", canvas);
		viewer.selectionPanel = Add<Image>("Selection Panel", viewer.gameObject);
		viewer.outline = Add<Image>("Outline", viewer.selectionPanel.gameObject);
		viewer.hexName = Add<Text>("Hex Name", viewer.selectionPanel.gameObject);
		viewer.building = Add<Text>("Building", viewer.selectionPanel.gameObject);
		viewer.owner = Add<Text>("Owner", viewer.selectionPanel.gameObject);
		viewer.resistance = Add<Text>("Resistance", viewer.selectionPanel.gameObject);
		viewer.maxDrain = Add<Text>("Max Drain", viewer.selectionPanel.gameObject);

		ResourceDisplay resources = Add<ResourceDisplay>("Resource Display", canvas);
		resources.resourceText = Add<Text>("Resources", resources.gameObject);
		resources.resourcePrefix = "Stockpile";

		ChatDisplay chat = Add<ChatDisplay>("Chat", canvas);
		chat.chatText = Add<Text>("Chat Text", chat.gameObject);
		// The chat input and the mute toggle start hidden; the toggle starts off.
		chat.chatInput = Hidden(Input("Chat Input", chat.gameObject));
		chat.muteChat = Hidden(Add<Toggle>("Mute Chat", chat.gameObject));
		chat.muteChat.isOn = false;
		chat.messageDisplayTime = 10;
		chat.messageFadeTime = 5;

		ErrorIndicator error = Add<ErrorIndicator>("Error Indicator", canvas);
		// The error indicator gets its own AudioSource on its object.
		error.gameObject.AddComponent<AudioSource>();
		error.errorText = Add<Text>("Error Text", error.gameObject);
		error.displayTime = 3;
		error.fadeTime = 2;

		PauseMenuManager pause = Add<PauseMenuManager>("Pause Menu", canvas);
		pause.pausePanel = Add<Image>("Pause Panel", pause.gameObject);
		pause.continueButton = Button("Continue", pause.pausePanel.gameObject);
		pause.exitButton = Button("Exit", pause.pausePanel.gameObject);

		Add<TimeDisplay>("Time Display", canvas).timeText = Add<Text>("Clock", canvas);
		Alerts alerts = Add<Alerts>("Alerts", canvas);
		alerts.alertDuration = 5;
		alerts.alertTextBox = Add<Text>("Alert Text", alerts.gameObject);
		Add<PlayerDisplay>("Player Display", canvas);

		ModelsHolder models = new GameObject("Models").AddComponent<ModelsHolder>();
		models.Packet = Engine.AsAsset(Named(GameObject.CreatePrimitive(PrimitiveType.Sphere), "Packet"));
		models.Spiker = Engine.AsAsset(Named(GameObject.CreatePrimitive(PrimitiveType.Cube), "Spiker"));
		models.Bomber = Engine.AsAsset(Named(GameObject.CreatePrimitive(PrimitiveType.Cube), "Bomber"));
		// HexGridController's Awake sets Instance. Its Start builds the board and then starts the
		// game through GameManager.
		new GameObject("HexGrid").AddComponent<HexGridController>();
	}

	#region Scene parts
	// "_Manager": the lockstep, the network and the game manager, kept into GameScene.
	static void Manager()
	{
		GameObject manager = new GameObject("_Manager");
		manager.AddComponent<LockStepManager>();
		manager.AddComponent<NetworkManager>();
		manager.AddComponent<GameManager>();
	}

	static GameObject Canvas()
	{
		// Only a RectTransform; no Canvas component is added.
		return new GameObject("Canvas", typeof(RectTransform));
	}

	static GameObject UI(string name, GameObject parent)
	{
		GameObject ui = new GameObject(name, typeof(RectTransform));
		// With a null parent, the object stays at the root.
		if (parent != null) ui.transform.parent = parent.transform;
		return ui;
	}

	static T Add<T>(string name, GameObject parent) where T : Component
	{
		return UI(name, parent).AddComponent<T>();
	}

	// A button as Unity's default one: an Image, and a child "Text" with its label (none when label is null).
	static Button Button(string name, GameObject parent, string label)
	{
		Button button = Add<Image>(name, parent).gameObject.AddComponent<Button>();
		if (label != null) Add<Text>("Text", button.gameObject).text = label;
		return button;
	}

	/// <summary>
	/// The label repeats the name, so show prints no quoted label for such buttons.
	/// </summary>
	static Button Button(string name, GameObject parent)
	{
		return Button(name, parent, name);
	}

	static InputField Input(string name, GameObject parent)
	{
		InputField input = Add<InputField>(name, parent);
		// The child Text becomes the field's textComponent.
		input.textComponent = Add<Text>("Text", input.gameObject);
		return input;
	}

	static T Hidden<T>(T component) where T : Component
	{
		// Deactivates the object and returns the same component so it can be assigned in the same
		// expression.
		component.gameObject.SetActive(false);
		return component;
	}

	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static GameObject Named(GameObject go, string name)
	{
		go.name = name;
		return go;
	}
	#endregion
}
