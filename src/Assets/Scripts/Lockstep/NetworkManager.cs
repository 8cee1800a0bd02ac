/*
 * Nothing opens until startServer or Connect runs, so Connected stays false and the
 * LockStepManager waits. NumberOfPlayers defaults to one in Awake and must be set before
 * startServer, which reads it to decide whether to listen at all. Each connection has its own
 * reader thread that feeds the received queue, and Update drains that queue on the main thread
 * into Receive. Close runs on quit and on destroy, stopping the listener and closing every socket,
 * which in turn ends their reader threads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

//Carries the lockstep's actions between the players over TCP, a line "player turn action" each, the action
//a BinarySerialization string. The host (player 0) passes each joiner's lines on to the other players.
//Sockets are read on background threads into a locked queue that Update hands to the LockStepManager.
public class NetworkManager : MonoBehaviour
{
    public static NetworkManager Instance;

    //Where the host listens: settings, not code
    private static readonly string address = Environment.GetEnvironmentVariable("FIREWALL_ADDRESS") ?? "localhost";
    /// <summary>
    /// Read once a run from the environment, with a default when the variable is unset.
    /// </summary>
    private static readonly int port = int.Parse(Environment.GetEnvironmentVariable("FIREWALL_PORT") ?? "25000");

    public int NumberOfPlayers { get; set; }
    public int PlayerNumber { get; private set; }

    private bool opened;
    private TcpListener listener;
    private List<TcpClient> connections = new List<TcpClient>(); //locked
    /// <summary>
    /// Each entry pairs a line with the connection it came on; a null line marks that connection as
    /// ended.
    /// </summary>
    private Queue<KeyValuePair<TcpClient, string>> received = new Queue<KeyValuePair<TcpClient, string>>(); //locked

    public void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(Instance.gameObject);
        }
        Instance = this;
        // A single-player default, so Connected is true right after startServer with no sockets.
        NumberOfPlayers = 1;
    }

    //True once every other player is connected
    public bool Connected
    {
        get
        {
            lock (connections)
            {
                // For example, a host with NumberOfPlayers 2 needs one accepted connection; a
                // one-player game needs none.
                return opened && connections.Count >= NumberOfPlayers - 1;
            }
        }
    }

    #region Opening
    //The host: listens for the other players and registers the game; a single-player game opens nothing
    public void startServer()
    {
        PlayerNumber = 0;
        opened = true;
        if (NumberOfPlayers < 2)
        {
            return;
        }
        // Listens on the first address the name resolves to.
        listener = new TcpListener(Dns.GetHostAddresses(address)[0], port);
        listener.Start();
        new Thread(Accept) { IsBackground = true }.Start();
        MasterServer.RegisterHost("FIREWALL_1V1", GameSettings.localPlayerName);
    }

    //A joiner: connects to the host
    public void Connect(HostData host)
    {
        PlayerNumber = 1;
        opened = true;
        new Thread(() => Read(host, null)) { IsBackground = true }.Start();
    }

    private void Accept()
    {
        try
        {
            // Accepts exactly NumberOfPlayers - 1 joiners, each read on its own thread;
            // listener.Stop in Close makes a waiting accept throw, which ends this thread.
            for (int i = 1; i < NumberOfPlayers; i++)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Read(null, client)) { IsBackground = true }.Start();
            }
        }
        catch (SocketException)
        {
            //Stopped
        }
    }

    /// <summary>
    /// A joiner's socket is opened here rather than in Connect, so the connect does not stall a
    /// frame.
    /// </summary>
    private void Read(HostData host, TcpClient client)
    {
        try
        {
            if (client == null)
            {
                client = new TcpClient(host.ip[0], host.port);
            }
            lock (connections)
            {
                // Added before reading starts, so Connected and Write see the connection once it
                // is open.
                connections.Add(client);
            }
            StreamReader reader = new StreamReader(client.GetStream());
            for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
            {
                Enqueue(client, line);
            }
        }
        catch (Exception)
        {
            //Refused or closed
        }
        // Reached on end of stream or any failure; client is still null if the connect itself
        // failed, which the null-conditional Close allows for.
        lock (connections)
        {
            connections.Remove(client);
        }
        client?.Close();
        Enqueue(client, null);
    }

    private void Enqueue(TcpClient client, string line)
    {
        lock (received)
        {
            received.Enqueue(new KeyValuePair<TcpClient, string>(client, line));
        }
    }
    #endregion

    #region Sending and receiving
    public void SendAction(int turn, Action action)
    {
        // A null except writes to every connection: the host sends to all joiners, a joiner only
        // to the host. Player 1's action for turn 7 goes out as "1 7 " followed by the serialized
        // action.
        Write(null, PlayerNumber + " " + turn + " " + BinarySerialization.SerializeObjectToString(action));
    }

    //To every connection but one
    private void Write(TcpClient except, string line)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(line + "\n");
        lock (connections)
        {
            foreach (TcpClient client in connections)
            {
                if (client == except)
                {
                    continue;
                }
                try
                {
                    client.GetStream().Write(bytes, 0, bytes.Length);
                }
                catch (IOException)
                {
                    //Closed: its reader tells
                }
            }
        }
    }

    /// <summary>
    /// Takes one entry at a time and releases the lock before Receive, so reader threads can keep
    /// queuing while a line is handled.
    /// </summary>
    public void Update()
    {
        while (true)
        {
            KeyValuePair<TcpClient, string> item;
            lock (received)
            {
                if (received.Count == 0)
                {
                    return;
                }
                item = received.Dequeue();
            }
            Receive(item.Key, item.Value);
        }
    }

    private void Receive(TcpClient from, string line)
    {
        if (line == null)
        {
            Debug.Log("A connection to a player closed or was refused");
            return;
        }
        // Only the first three space-separated fields are read, so "1 7 X" gives player 1, turn 7
        // and action text X.
        string[] parts = line.Split(' ');
        int player, turn;
        Action action = null;
        try
        {
            player = int.Parse(parts[0]);
            turn = int.Parse(parts[1]);
            action = BinarySerialization.DeserializeObject<Action>(parts[2]);
        }
        catch (Exception e)
        {
            Debug.Log("Dropped a message that is not an action: " + e.Message);
            return;
        }
        if (action == null)
        {
            Debug.Log("Dropped a message that is not an action");
            return;
        }
        //The host passes it on; a joiner has only the host
        Write(from, line);
        LockStepManager.Instance.ReceiveAction(player, turn, action);
    }
    #endregion

    #region Closing
    public void OnApplicationQuit()
    {
        Close();
    }

    public void OnDestroy()
    {
        Close();
    }

    /// <summary>
    /// After the first call the listener is null and the list is empty, so a second call does
    /// nothing.
    /// </summary>
    private void Close()
    {
        if (listener != null)
        {
            MasterServer.UnregisterHost();
            listener.Stop();
            listener = null;
        }
        lock (connections)
        {
            foreach (TcpClient client in connections)
            {
                client.Close();
            }
            connections.Clear();
        }
    }
    #endregion
}
