using UnityEngine;
using System.Collections.Generic;

//Runs the game in fixed lockstep turns. Each player's action for a coming turn (a NoAction when it has none)
//goes to every player, and a turn runs only when every player's action for it is in: the actions in player order,
//then the turn's game frames. With one player the same path runs without the network.
public class LockStepManager : MonoBehaviour
{
    public static LockStepManager Instance;

    const int FRAMES_PER_TURN = 5; //a turn every 0.1 s at Time.deltaTime 0.02
    const int GAME_FRAMES_PER_TURN = 2;
    const int GAME_FRAMES_PER_SECOND = 20; //two game frames each 0.1 s
    const int TURN_DELAY = 2; //an action sent now runs this many turns later

    private Queue<Action> pendingActions = new Queue<Action>();
    private Dictionary<int, Action[]> turnActions = new Dictionary<int, Action[]>();
    private bool started;
    private int turn; //the next turn to run
    private int frames;

    public void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(Instance.gameObject);
        }
        Instance = this;
    }

    //Queues the local player's action; one is sent a turn
    public void AddAction(Action action)
    {
        pendingActions.Enqueue(action);
    }

    public void Update()
    {
        if (!started)
        {
            //Wait for every player
            if (!NetworkManager.Instance.Connected)
            {
                return;
            }
            started = true;
            for (int t = 0; t < TURN_DELAY; t++)
            {
                SendAction(t);
            }
        }

        frames++;
        if (frames < FRAMES_PER_TURN || !TurnReady())
        {
            return;
        }
        frames = 0;

        Action[] actions = turnActions[turn];
        turnActions.Remove(turn);
        SendAction(turn + TURN_DELAY);
        turn++;

        foreach (Action action in actions)
        {
            action.ProcessAction();
        }
        for (int i = 0; i < GAME_FRAMES_PER_TURN; i++)
        {
            ActionInterface.GameManager.Instance.GameFrameTurn(GAME_FRAMES_PER_SECOND);
        }
    }

    //A player's action for a turn, from this machine or the network
    public void ReceiveAction(int player, int forTurn, Action action)
    {
        Action[] actions;
        if (!turnActions.TryGetValue(forTurn, out actions))
        {
            actions = new Action[NetworkManager.Instance.NumberOfPlayers];
            turnActions[forTurn] = actions;
        }
        actions[player] = action;
    }

    private bool TurnReady()
    {
        Action[] actions;
        if (!turnActions.TryGetValue(turn, out actions))
        {
            return false;
        }
        foreach (Action action in actions)
        {
            if (action == null)
            {
                return false;
            }
        }
        return true;
    }

    private void SendAction(int forTurn)
    {
        Action action = pendingActions.Count > 0 ? pendingActions.Dequeue() : new NoAction();
        ReceiveAction(NetworkManager.Instance.PlayerNumber, forTurn, action);
        NetworkManager.Instance.SendAction(forTurn, action);
    }
}
