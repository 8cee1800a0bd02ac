/*
 * A singleton that runs a match. InitializeGame builds both teams from GameSetup and gives the two
 * grid halves mirrored random resistance. It then places each main base with its starting circuits
 * and queues a BeginGameAction. BeginGame starts play once every networked player has called it.
 * After that, GameFrameTurn advances the teams and neutral grid each lockstep frame, and Update
 * drives the controllers. The placement methods check ownership and circuits before changing
 * links, and log and return false on failure.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ActionInterface
{
    public class GameManager : MonoBehaviour
    {
		#region Singleton
        public static GameManager Instance;
        #endregion

		#region Private Instance Variables
		List<Building> buildings;

        bool paused;
        bool gameStarted;
        int readiedUp;
        DateTime lastTime;

		Team left;
		Team right;
		#endregion

		#region Unity Lifecycle
        /// <summary>
        /// A newer manager replaces the older one; Destroy removes the old component, not its
        /// GameObject.
        /// </summary>
        public void Awake()
        {
            if (Instance != null)
            {
                Destroy(Instance);
            }

            Instance = this;
            gameStarted = false;
            readiedUp = 0;
        }

        public void InitializeGame()
        {
			left = new Team(GameSetup.Player1Set, GameSetup.leftTeamController, TeamNumber.LeftTeam);
			right = new Team(GameSetup.Player2Set, GameSetup.rightTeamController, TeamNumber.RightTeam);
			GameSetup.leftTeamController.Team.Opponent = GameSetup.rightTeamController.Team;
			GameSetup.rightTeamController.Team.Opponent = GameSetup.leftTeamController.Team;
			paused = false;

			if (GameSetup.leftTeamController is PlayerInputController) {
				(GameSetup.leftTeamController as PlayerInputController).SetPlayerCamera(GameObject.Find("Main Camera"));
			}

			if (GameSetup.rightTeamController is PlayerInputController) {
				(GameSetup.rightTeamController as PlayerInputController).SetPlayerCamera(GameObject.Find("Main Camera"));
			}
			
			List<HexComponent> availableHexes = new List<HexComponent>();
			int horizontalHexes = HexGridController.Instance.width;
			// Half the width, rounded up. A width of 31 gives 16, so column 15 is both the last
			// left column and the last right column and is added twice; a width of 30 gives 15
			// with no overlap.
			int halfCount = (horizontalHexes % 2 == 0) ? horizontalHexes / 2 : (horizontalHexes / 2) + 1;
			
			for (int i = 0; i < halfCount; i++)
			{
				for (int j = 0; j < HexGridController.Instance.height; j++)
				{
					HexComponent leftHex = HexGridController.Instance[i, j];
					HexComponent rightHex = HexGridController.Instance[horizontalHexes - 1 - i, j];

					// The integer Range leaves out its maximum, giving 1 to 99. The mirror column
					// copies the value, and SeedRNG seeds this generator, so equal seeds give
					// equal maps.
					leftHex.Resistance = UnityEngine.Random.Range(1, 100);
					rightHex.Resistance = leftHex.Resistance;
					
					availableHexes.Add(leftHex);
					availableHexes.Add(rightHex);
				}
			}

            NeutralGrid.PopulateNeutralHexes(availableHexes);
			
			// The hex is captured before the MainBase and CircuitComponent are created, since both
			// read its owner. The root circuit must exist before PlaceCircuit, which requires the
			// first hex to have one.
			Action<HexComponent, Team> connect = delegate(HexComponent hex, Team team) {
				hex.CaptureHex(team);
				MainBase tempBase = new MainBase(hex);
				CircuitComponent root = hex.gameObject.AddComponent<CircuitComponent>();

				foreach (HexComponent neighbor in hex.Neighbors) {
					// Each neighbour is captured before its two-hex circuit is placed, because
					// PlaceCircuit rejects hexes outside the team's territory.
					neighbor.CaptureHex(team);
					neighbor.Resistance = 0.0f;
					Instance.PlaceCircuit(team.Number, new List<HexComponent>(new HexComponent[]{hex, neighbor}));

					foreach (HexComponent outer in neighbor.Neighbors) {
						// The outer ring takes only unowned hexes, so it never takes the other
						// team's.
						if (outer.Owner == null) {
							outer.CaptureHex(team);
							outer.Resistance = 0.0f;
						}
					}
				}
				team.AddBuilding(tempBase);
			};
			// These base positions need a grid at least 26 wide and 11 tall.
			connect(HexGridController.Instance[5, 10], left);
			connect(HexGridController.Instance[25, 10], right);

			LockStepManager.Instance.AddAction(new BeginGameAction());
		}
		#endregion
		
		#region game management
        public void GameFrameTurn(int gameFramesPerSecond)
        {
			
            // Nothing moves before the start or while paused.
            if (paused || !gameStarted)
            {
                return;
            }
			
			//Move units and whatnot
			right.GameFrameTurn(gameFramesPerSecond);
			left.GameFrameTurn(gameFramesPerSecond);
			//Move Projectiles
			NeutralGrid.GameFrameTurn(gameFramesPerSecond);

            // The elapsed wall-clock time feeds the display. UnpauseGame resets lastTime, so
            // paused time is not counted.
            DateTime currentTime = DateTime.Now;

            int milisElapsed = (int)(currentTime - lastTime).TotalMilliseconds;
            lastTime = currentTime;
            TimeDisplay.PassTime(milisElapsed);
			
        }

        public void BeginGame()
        {
            readiedUp++;
            // Equality starts the game once; calls beyond the player count change nothing further.
            if (readiedUp == NetworkManager.Instance.NumberOfPlayers)
            {
				gameStarted = true;
                lastTime = System.DateTime.Now;
            }
        }

        public void ExitGame()
        {
            Application.LoadLevel("MainMenuScene");
        }
		
		public void SeedRNG(int seed)
		{
			UnityEngine.Random.seed = seed;
		}
		
        public void Update()
        {
            if (!gameStarted)
            {
                return;
            }

			// Controllers run every frame, even while paused, with the paused flag passed in.
			left.UpdateController(paused);
			right.UpdateController(paused);
        }

        public void PauseGame()
        {
            paused = true;
            //Display pause menu
			PauseMenuManager.SetPaused(paused);
        }

        public void UnpauseGame()
        {
            paused = false;
            lastTime = DateTime.Now;
            //Hide pause menu
			PauseMenuManager.SetPaused(paused);
        }
        #endregion

		#region Building and Circuit Placement
		public bool PlaceBuilding(TeamNumber t, BuildingType buildingType, HexComponent hex)
		{
			Team team = TeamFromNumber(t);
			// The checks run in order: the team owns the hex, the hex has no circuit and no
			// building, and some neighbour has a circuit.
			if(hex.Owner == null || hex.Owner != team)
			{
				Debug.Log("Attempted to place building on unowned hex");
				return false;
			}
			if(hex.gameObject.GetComponent<CircuitComponent>() != null)
			{
				Debug.Log("Attempted to place building on hex with circuit");
				return false;
			}
			if(hex.Building != null)
			{
				Debug.Log("Attempted to place building on hex with building");
				return false;
			}
			
			HexComponent[] neighbors = hex.Neighbors;
			HexComponent neighborWithCircuit = null;
			foreach(HexComponent h in neighbors)
			{
				CircuitComponent circuit = h.gameObject.GetComponent<CircuitComponent>();
				if(circuit != null)
				{
					neighborWithCircuit = h;
					break;
				}
			}
			if(neighborWithCircuit == null)
			{
				Debug.Log("Attempted to place building without circuit neighbor" + hex);
				return false;
			}
			
			// Setting hex.Building here makes a second placement on this hex fail the check above.
			Building building = Building.NewBuildingForType(buildingType);
			building.Team = team;
			building.HexComponent = hex;
			hex.Building = building;
			team.AddBuilding(building);
			return true;
		}
		public bool RemoveBuilding(TeamNumber t, HexComponent hex)
		{
			Team team = TeamFromNumber(t);
			if(hex.Owner != team)
			{
				Debug.Log("Attempted to remove wrong team's building");
				return false;
			}
			// Removes the hex's circuit component along with its building.
			CircuitComponent circuit = hex.gameObject.GetComponent<CircuitComponent>();
			GameObject.Destroy(circuit);
			team.RemoveBuilding(hex.Building);
			return true;
		}
		public bool PlaceCircuit(TeamNumber t, List<HexComponent> hexes)
		{
			Team team = TeamFromNumber(t);
			// Every check runs before any change, so a rejected path leaves the grid untouched.
			// The first hex must already carry a circuit and inner hexes must not, while the last
			// one may, which lets a path join an existing circuit.
			if(hexes.Count < 2)
			{
				Debug.Log("Attempted to place a circuit of length less than 2");
				return false;
			}
			for(int i = 0; i < hexes.Count; i++)
			{
				HexComponent h = hexes[i];
				if(i == 0 && h.GetComponent<CircuitComponent>() == null)
				{
					Debug.Log("Attempted to place circuit starting on non-circuit hex");
					return false;
				}
				if(i != hexes.Count - 1 && i != 0 && h.GetComponent<CircuitComponent>() != null)
				{
					Debug.Log("Attempted to place an intersecting circuit");
					return false;
				}
				if(h.Owner == null || h.Owner != team)
				{
					Debug.Log("Attempted to place circuit outside territory");
					return false;
				}
			}
			
			for(int i = 0; i < hexes.Count; i++) {
				if(hexes[i].GetComponent<CircuitComponent>() == null) {
						hexes[i].gameObject.AddComponent<CircuitComponent>();
				}
			}
			// Builds a chain: for [A, B, C], A gets child B; B gets parent A and child C; C gets
			// parent B.
			for(int i = 0; i < hexes.Count; i++)
			{
				CircuitComponent c = hexes[i].GetComponent<CircuitComponent>();
				if(i == 0) {
					CircuitComponent next = hexes[i+1].GetComponent<CircuitComponent>();
					c.Children.Add(next);
				}
				else if(i == hexes.Count - 1) {
					CircuitComponent previous = hexes[i-1].GetComponent<CircuitComponent>();
					c.Parents.Add(previous);
				}
				else {
					CircuitComponent previous = hexes[i-1].GetComponent<CircuitComponent>();
					CircuitComponent next = hexes[i+1].GetComponent<CircuitComponent>();
					c.Children.Add(next);
					c.Parents.Add(previous);
				}
			}
			return true;
		}
		public bool DestroyCircuit(TeamNumber team, HexComponent hex)
		{
			// Unlinks the node on both sides, then destroys its bars and the component.
			Action<CircuitComponent> clearLinks = delegate(CircuitComponent circuit) {
				foreach(CircuitComponent parent in circuit.Parents) {
					parent.Children.Remove(circuit);
				}
				foreach(CircuitComponent child in circuit.Children) {
					child.Parents.Remove(circuit);
				}
				circuit.ClearModels();
                GameObject.Destroy(circuit);
			};
			
			CircuitComponent currentCircuit = hex.GetComponent<CircuitComponent>();
			List<CircuitComponent> toRemove = new List<CircuitComponent>();
			toRemove.AddRange(currentCircuit.Children);
			
			clearLinks(currentCircuit);
			
			// A queued node left with no parents is cut, and its children are queued in turn; a
			// node still fed by another parent stays. For A→B→C plus D→C, removing A cuts B but
			// keeps C.
			while(toRemove.Count > 0)
			{
				CircuitComponent nextToRemove = toRemove[0];
				toRemove.RemoveAt(0);
				
				if(nextToRemove.IsOrphanNode)
				{
					toRemove.AddRange(nextToRemove.Children);
					clearLinks(nextToRemove);
				}
			}
			
            return true;
		}
		#endregion

		#region Helpers
		public Team TeamFromNumber(TeamNumber t)
		{
			// Any other value gives null.
			if(t == TeamNumber.LeftTeam) { return left; }
			else if (t == TeamNumber.RightTeam) { return right; }
			else return null;
		}
		public bool DestroyBuilding(HexComponent hex)
		{
			// Removal goes through the hex owner's team; this returns false only when the hex has
			// no building.
			if(hex.Building == null) { return false; }
			hex.Owner.RemoveBuilding(hex.Building);
			return true;
		}
		public void DeclareLoser (Color loser) {
			Debug.Log ("loser declared");
			// Both a loss and a draw just log and go back to the main menu scene.
			Application.LoadLevel ("MainMenuScene");
		}
		public void DrawGame () {
			Debug.Log ("draw");
			Application.LoadLevel ("MainMenuScene");
		}
		public bool AddResourceSource(Team team, ResourceSource source)
		{
			// Both resource-source calls pass through to the team and always return true.
			team.RegisterResourceSource(source);
			return true;
		}
		public bool RemoveResourceSource(Team team, ResourceSource source)
		{
			team.DeregisterResourceSource(source);
			return true;
		}
		#endregion
		
    }
}
