/*
 * Persistent singleton that sets up the play session. Start keeps the first instance across scene
 * loads, destroys any later copy, and calls InitGame. InitGame spawns the player object, game UI,
 * scene changer and world item manager from prefabs, then caches the Player tagged NetworkPlayer.
 * ResetMenu destroys those four objects, while ResetGame respawns only the player.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using Mirror;

public class GameController : MonoBehaviour
{
    public static GameController Instance;
    public GameObject gamePlayer;
    public GameObject playerPrefab;
    public GameObject GameUI;
    public GameObject SceneChanger;
    public GameObject WorldItemManager;

    public GameObject InitPlayerPosition;

    public GameObject GameUIPrefab;
    public GameObject SceneChangerPrefab;
    public GameObject WorldItemManagerPrefab;
    // Assign Player Avatars
    public List<GameObject> playerAvatars = new List<GameObject>();

    [HideInInspector]
    public Player networkPlayer;
    public List<GameObject> DeskZones;
    public List<GameObject> InternalZones;


    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        // Only the first instance survives; a duplicate destroys itself before InitGame, so the
        // prefabs are never spawned twice.
        if (Instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        InitGame();
    }

    public void InitGame()
    {
        // Connection and identity may both be null before the client connects; this check only
        // logs.
        var identity = NetworkClient.connection != null ? NetworkClient.connection.identity : null;
        if (identity != null && identity.GetComponent<Player>().isClient)
        {
            Debug.Log("IS CLIENT");
        }

        // Without InitPlayerPosition the player spawns at the origin with no rotation.
        Transform spawnPoint = InitPlayerPosition != null ? InitPlayerPosition.transform : null;

        gamePlayer = spawnPoint != null
               ? Instantiate(playerPrefab, spawnPoint.position, spawnPoint.rotation)
               : Instantiate(playerPrefab, Vector3.zero, Quaternion.identity);

        GameUI = Instantiate(GameUIPrefab, Vector3.zero, Quaternion.identity);
        SceneChanger = Instantiate(SceneChangerPrefab, Vector3.zero, Quaternion.identity);
        WorldItemManager = Instantiate(WorldItemManagerPrefab, Vector3.zero, Quaternion.identity);

        // networkPlayer stays null if nothing tagged NetworkPlayer exists at this moment.
        GameObject networkUI = GameObject.FindWithTag("NetworkPlayer");
        if(networkUI != null)
        {
            networkPlayer = networkUI.GetComponent<Player>();
        }
    }

    public void ResetMenu()
    {
        if (gamePlayer != null)
        {
            // DestroyImmediate removes each object at once rather than at the end of the frame.
            DestroyImmediate(gamePlayer);
        }
        if (GameUI != null)
        {
            DestroyImmediate(GameUI);
        }
        if (SceneChanger != null)
        {
            DestroyImmediate(SceneChanger);
        }
        if (WorldItemManager != null)
        {
            DestroyImmediate(WorldItemManager);
        }
    }


    public void ResetGame()
    {
        if (gamePlayer != null)
        {
            DestroyImmediate(gamePlayer);
        }
        // Respawns at the origin, not at InitPlayerPosition.
        gamePlayer = Instantiate(playerPrefab, Vector3.zero, Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {
    }


}
