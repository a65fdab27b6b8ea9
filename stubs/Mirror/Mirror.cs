// Stand-in for Mirror (networking library): host mode only. Server and client live in this process,
// messages pass through the serializers, commands and RPCs are plain calls.
using System;
using System.Collections.Generic;
using System.Net;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Mirror
{
    public interface NetworkMessage { }

    public class NetworkConnection
    {
        public readonly int connectionId;
        public NetworkIdentity identity;
        // the client's connection holds the server's object for it while connected
        internal NetworkConnection toServer;

        public NetworkConnection(int connectionId) { this.connectionId = connectionId; }

        // Encodes through Writer<T>, decodes through Reader<T>, then hands the copy to the server's handler.
        public void Send<T>(T message, int channelId = 0) where T : struct, NetworkMessage
        {
            if (Writer<T>.write == null || Reader<T>.read == null)
                throw new InvalidOperationException("No serializer for " + typeof(T) + ": GeneratedNetworkCode.InitReadWriters has not run");
            NetworkWriter writer = new NetworkWriter();
            Writer<T>.write(writer, message);
            T copy = Reader<T>.read(new NetworkReader(writer.ToArraySegment()));
            // The server's handler runs before Send returns and channelId is ignored; Mirror
            // passes the message to its transport on that channel and handles it later.
            if (toServer != null) NetworkServer.Handle(toServer, copy);
        }
    }

    public static class NetworkServer
    {
        static readonly Dictionary<Type, Delegate> handlers = new Dictionary<Type, Delegate>();
        static uint nextNetId = 1;
        public static readonly Dictionary<uint, NetworkIdentity> spawned = new Dictionary<uint, NetworkIdentity>();
        public static bool active { get; private set; }

        internal static void Listen() { active = true; }

        internal static void Shutdown()
        {
            active = false;
            handlers.Clear();
            spawned.Clear();
        }

        public static void RegisterHandler<T>(Action<NetworkConnection, T> handler, bool requireAuthentication = true)
            where T : struct, NetworkMessage
        {
            // requireAuthentication is ignored, so the handler gets messages from every
            // connection; in Mirror a true value makes the server drop messages from connections
            // that are not authenticated.
            handlers[typeof(T)] = handler;
        }

        internal static void Handle<T>(NetworkConnection conn, T message)
        {
            if (handlers.TryGetValue(typeof(T), out Delegate handler)) ((Action<NetworkConnection, T>)handler)(conn, message);
            else Debug.Log("Unknown message " + typeof(T).Name);
        }

        // The object becomes the connection's local player (server and client here), kept across scene
        // loads; then the client loads the online scene.
        public static bool AddPlayerForConnection(NetworkConnection conn, GameObject player)
        {
            NetworkIdentity identity = player.GetComponent<NetworkIdentity>();
            // A player without a NetworkIdentity gets one added, and a connection that already has
            // a player just takes the new one. Mirror returns false in both cases, and it loads no
            // scene at this point.
            if (identity == null) identity = player.AddComponent<NetworkIdentity>();
            identity.netId = nextNetId++;
            identity.isClient = identity.isLocalPlayer = true;
            spawned[identity.netId] = identity;
            conn.identity = identity;
            if (NetworkClient.connection != null && NetworkClient.connection.toServer == conn)
                NetworkClient.connection.identity = identity;
            UnityEngine.Object.DontDestroyOnLoad(player);
            string scene = NetworkManager.singleton != null ? NetworkManager.singleton.onlineScene : null;
            if (!string.IsNullOrEmpty(scene)) SceneManager.LoadScene(scene);
            return true;
        }

        public static void DestroyPlayerForConnection(NetworkConnection conn)
        {
            if (conn == null || conn.identity == null) return;
            spawned.Remove(conn.identity.netId);
            UnityEngine.Object.Destroy(conn.identity.gameObject);
            if (NetworkClient.connection != null && NetworkClient.connection.identity == conn.identity)
                NetworkClient.connection.identity = null;
            conn.identity = null;
        }
    }

    public static class NetworkClient
    {
        public static NetworkConnection connection { get; internal set; }
    }

    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton;
        public string networkAddress = "localhost";
        public GameObject playerPrefab;
        public string onlineScene = "";

        public virtual void Awake()
        {
            if (singleton != null && singleton != this)
            {
                Destroy(gameObject);
                return;
            }
            singleton = this;
            DontDestroyOnLoad(gameObject);
        }

        public void StartServer()
        {
            // This only marks the server active. Mirror's StartServer also starts the transport
            // and changes to onlineScene when one is set.
            NetworkServer.Listen();
            OnStartServer();
        }

        // Reaches the server of this process when the address is this machine; otherwise the client is
        // disconnected at once.
        public void StartClient()
        {
            if (NetworkClient.connection != null) return;
            NetworkConnection conn = new NetworkConnection(0);
            NetworkClient.connection = conn;
            if (NetworkServer.active && IsLoopback(networkAddress))
            {
                conn.toServer = new NetworkConnection(0);
                OnClientConnect(conn);
            }
            else
            {
                OnClientDisconnect(conn);
            }
        }

        // The server side learns of the disconnect of a connected client.
        public void StopClient()
        {
            NetworkConnection conn = NetworkClient.connection;
            if (conn == null) return;
            NetworkClient.connection = null;
            NetworkConnection serverConn = conn.toServer;
            conn.toServer = null;
            if (serverConn != null) OnServerDisconnect(serverConn);
        }

        static bool IsLoopback(string address) =>
            string.Equals(address, "localhost", StringComparison.OrdinalIgnoreCase) ||
            (IPAddress.TryParse(address, out IPAddress ip) && IPAddress.IsLoopback(ip));

        public virtual void OnStartServer() { }

        /// <summary>
        /// This does nothing by default; Mirror's default makes the client ready and asks for a
        /// player when autoCreatePlayer is on.
        /// </summary>
        public virtual void OnClientConnect(NetworkConnection conn) { }

        public virtual void OnClientDisconnect(NetworkConnection conn) { StopClient(); }

        public virtual void OnServerDisconnect(NetworkConnection conn) { NetworkServer.DestroyPlayerForConnection(conn); }

        public virtual void OnApplicationQuit() { StopClient(); }

        // Leaves no network state behind once the manager is gone.
        public virtual void OnDestroy()
        {
            if (singleton != this) return;
            singleton = null;
            NetworkClient.connection = null;
            NetworkServer.Shutdown();
        }
    }

    public class NetworkIdentity : MonoBehaviour
    {
        public uint netId { get; internal set; }
        public bool isLocalPlayer { get; internal set; }
        public bool isClient { get; internal set; }
        public NetworkBehaviour[] NetworkBehaviours => GetComponents<NetworkBehaviour>();
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public NetworkIdentity netIdentity => GetComponent<NetworkIdentity>();
        public uint netId => netIdentity != null ? netIdentity.netId : 0;
        public bool isLocalPlayer => netIdentity != null && netIdentity.isLocalPlayer;
        public bool isClient => netIdentity != null && netIdentity.isClient;

        public struct NetworkBehaviourSyncVar
        {
            public uint netId;
            public byte componentIndex;

            public NetworkBehaviourSyncVar(uint netId, int componentIndex)
            {
                this.netId = netId;
                this.componentIndex = (byte)componentIndex;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SyncVarAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ClientRpcAttribute : Attribute { }

    public enum SceneOperation : byte { Normal, LoadAdditive, UnloadAdditive }

    public struct ReadyMessage : NetworkMessage { }
    public struct NotReadyMessage : NetworkMessage { }
    public struct AddPlayerMessage : NetworkMessage { }
    public struct ObjectSpawnStartedMessage : NetworkMessage { }
    public struct ObjectSpawnFinishedMessage : NetworkMessage { }

    public struct SceneMessage : NetworkMessage
    {
        public string sceneName;
        public SceneOperation sceneOperation;
        public bool customHandling;
    }

    public struct CommandMessage : NetworkMessage
    {
        public uint netId;
        public int componentIndex;
        public int functionHash;
        public ArraySegment<byte> payload;
    }

    public struct RpcMessage : NetworkMessage
    {
        public uint netId;
        public int componentIndex;
        public int functionHash;
        public ArraySegment<byte> payload;
    }

    public struct SpawnMessage : NetworkMessage
    {
        public uint netId;
        public bool isLocalPlayer;
        public bool isOwner;
        public ulong sceneId;
        public Guid assetId;
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 scale;
        public ArraySegment<byte> payload;
    }

    public struct ObjectDestroyMessage : NetworkMessage { public uint netId; }
    public struct ObjectHideMessage : NetworkMessage { public uint netId; }

    public struct EntityStateMessage : NetworkMessage
    {
        public uint netId;
        public ArraySegment<byte> payload;
    }

    public struct NetworkPingMessage : NetworkMessage { public double clientTime; }

    public struct NetworkPongMessage : NetworkMessage
    {
        public double clientTime;
        public double serverTime;
    }
}
