/*
 * Extends the Mirror network manager so each client, once connected, sends its name and id in a
 * CreatePlayerMessage, and the server answers by spawning the player prefab filled with those
 * values. OnStartServer registers the handler, so the message is only handled after the server has
 * started. The same method resolves the game logic server address from a launch argument. A client
 * disconnect writes a notice to a UI text. A server disconnect logs any Player it finds on the
 * connection and then destroys that connection's player object.
 */
using System.Collections.Generic;
using Mirror;
using UnityEngine;
using UnityEngine.UI;
using CommonUtils;

public class LogonNetworkManager : NetworkManager
{
    public struct CreatePlayerMessage : NetworkMessage
    {
        public string name;
        public string id;
    }

    public string PlayerName { get; set; }
    public string PlayerId { get; set; }

    public Text m_ClientText;
    public List<GameObject> DeskZones;
    public List<GameObject> InternalZones;

    public void SetHostname(string hostname)
    {
        networkAddress = hostname;
    }

    public override void OnStartServer()
    {
        base.OnStartServer();

        NetworkServer.RegisterHandler<CreatePlayerMessage>(OnCreatePlayer);
        
        string hostname = Utils.GetArg("LOGICSERVER");
        // If the LOGICSERVER argument is missing or empty, a fixed address is used instead. The
        // result is stored in the shared Utils.GameLogicServer for other code to read.
        if (hostname == "" || hostname == null)
        {
            hostname = "https://gamelogic.example";
        }
        Debug.Log(hostname);
        Utils.GameLogicServer = hostname;

    }

    public override void OnClientConnect(NetworkConnection conn)
    {
        base.OnClientConnect(conn);

        // PlayerName and PlayerId must be set before connecting; if either is null, the server
        // falls back to default test values.
        conn.Send(new CreatePlayerMessage {name = this.PlayerName, id = this.PlayerId});
    }

    public override void OnClientDisconnect(NetworkConnection connection)
    {
        if (connection is not null && m_ClientText != null)
        {
            m_ClientText.text = "Connection" + connection.connectionId + " Lost!";
        }

        base.OnClientDisconnect(connection);
    }

    void OnCreatePlayer(NetworkConnection connection, CreatePlayerMessage createPlayerMessage)
    {
        GameObject gameobject = Instantiate(playerPrefab);

        Player player = gameobject.GetComponent<Player>();
        // Either field being null selects the default pair for both, so a message with only one
        // field set never produces a mixed identity.
        if (createPlayerMessage.name == null || createPlayerMessage.id == null)
        {
            player.NetworkplayerName = "TESTER";
            player.NetworkplayerId = "10000000000000001";
        }
        else
        {
            player.NetworkplayerName = createPlayerMessage.name;
            player.NetworkplayerId = createPlayerMessage.id;
        }

        NetworkServer.AddPlayerForConnection(connection, gameobject);
        Debug.Log("CLIENT CREATED: " + player.playerName + "," + player.playerId);
    }

    public override void OnServerDisconnect(NetworkConnection conn)
    {
        if (conn.identity != null)
        {
            // Walks every NetworkBehaviour on the identity and logs each one whose object has a
            // Player, so a Player reached through several behaviours is logged more than once.
            foreach (NetworkBehaviour networkBehaviour in conn.identity.NetworkBehaviours)
            {
                Player player = networkBehaviour.gameObject.GetComponent<Player>();
                if (player != null)
                {
                    Debug.Log("SERVER CLIENT DISCONNECT " + player.playerName + "," + player.playerId);
                }
            }
        }

        base.OnServerDisconnect(conn);

        NetworkServer.DestroyPlayerForConnection(conn);
    }
}
