/*
 * Main game menu for new, load and save. Awake subscribes to four static Player events and hooks
 * the buttons, and OnDestroy undoes both so the static events stop calling into a destroyed menu.
 * Update waits until the client connection has an identity, then asks that player once whether a
 * save exists, and OnPlayerCheck enables Load if it does. Loading clears world items and the
 * inventory before the request, and OnLoadGame decodes the returned PlayerData and moves through
 * SceneChanger either to GameMain or to the saved scene and position.
 */
using Mirror;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CommonUtils;
using GameProtobuf;

public class MainMenuManager : MonoBehaviour {
    public Button LoadGameBtn;
    public Button NewGameBtn;
    public Button SaveGameBtn;
    public Button ExitGameBtn;
    public Button HelpMenuBtn;
    public Button LoadGameBtn2;
    public Button SaveGameBtn2;
    public GameObject HelpMenu;
    /// <summary>
    /// One-shot guard so the existence check in Update is sent only once per component lifetime.
    /// </summary>
    bool networkReady;
    public SceneChanger sceneChanger;

    private void Awake()
    {
        Player.OnCheck += OnPlayerCheck;
        Player.OnNewGameCreate += OnNewGame;
        Player.OnLoadGame += OnLoadGame;
        Player.OnSaveGame += OnSaveGame;

        NewGameBtn.onClick.AddListener(() =>
        {
            this.SendNewGame();
        });

        LoadGameBtn.onClick.AddListener(() =>
        {
            this.SendLoadGame();
        });

        SaveGameBtn.onClick.AddListener(() =>
        {
            this.SendSaveGame();
        });

        HelpMenuBtn.onClick.AddListener(() =>
        {
            this.ShowHelpMenu();
        });

        // The second Load and Save buttons trigger the same actions as the first pair.
        LoadGameBtn2.onClick.AddListener(() =>
        {
            this.SendLoadGame();
        });

        SaveGameBtn2.onClick.AddListener(() =>
        {
            this.SendSaveGame();
        });

        // ExitGameBtn is optional and is null-checked both here and in OnDestroy.
        if (ExitGameBtn != null)
        {
            ExitGameBtn.onClick.AddListener(() =>
            {
                this.CloseMenu();
            });
        }
    }

    // Start is called before the first frame update
    void Start() {
        networkReady = false;
        // Load stays disabled until the server reports that a saved player exists.
        LoadGameBtn.interactable = false;
        GameObject sceneChangerObject = GameObject.FindWithTag("SceneChanger");
        if (sceneChangerObject != null)
        {
            // If no object carries the SceneChanger tag, the inspector value is kept.
            sceneChanger = sceneChangerObject.GetComponent<SceneChanger>();
        }
    }

    // Update is called once per frame
    void Update() {
        if (!networkReady)
        {
            if (NetworkClient.connection != null && NetworkClient.connection.identity != null)
            {
                Player player = NetworkClient.connection.identity.GetComponent<Player>();
                player.CheckPlayerExists();
                networkReady = true;
            }
        }
    }

    /// <summary>
    /// The events are static and fire for every Player instance, so only the local player's result
    /// is used.
    /// </summary>
    void OnPlayerCheck(Player player, bool exists)
    {
        if (!player.isLocalPlayer)
        {
            return;
        }

        Debug.Log("OnPlayerCheck");

        if (exists)
        {
            LoadGameBtn.interactable = true;
        }
    }

    /// <summary>
    /// Returns null when no GameUI-tagged object exists or it has no GameUIManager.
    /// </summary>
    private GameUIManager getGameUI()
    {
        GameObject gameUiWindow = GameObject.FindWithTag("GameUI");
        if (gameUiWindow == null)
        {
            return null;
        }
        return gameUiWindow.GetComponent<GameUIManager>();
    }

    private InventoryManager getInventory()
    {
        GameUIManager gameUI = getGameUI();
        if (gameUI == null)
        {
            return null;
        }
        return gameUI.InventoryMenu.GetComponent<InventoryManager>();
    }

    private void SendNewGame()
    {
        // Close the menu "World" and go to "New Game" character configuration screen
        this.CloseMenu();

        GameUIManager gameUI = getGameUI();
        if (gameUI == null)
        {
            return;
        }
        gameUI.PlayerMenu.SetActive(true);
        SceneManager.LoadScene("NewGame");
    }

    /// <summary>
    /// Old world items and inventory are cleared before the request so the loaded data does not mix
    /// with the current session. A missing GameUI or InventoryManager stops the request, but world
    /// items have already been cleared by then.
    /// </summary>
    private void SendLoadGame()
    {
        if (NetworkClient.connection != null && NetworkClient.connection.identity != null)
        {
            GameObject worldItemObject = GameObject.FindWithTag("WorldItemManager");
            if (worldItemObject != null)
            {
                worldItemObject.GetComponent<WorldItemManager>().ClearItems();
            }

            GameObject gameUiObject = GameObject.FindWithTag("GameUI");
            if (gameUiObject == null)
            {
                return;
            }

            GameUIManager gameUI = gameUiObject.GetComponent<GameUIManager>();
            if (gameUI == null)
            {
                return;
            }
            InventoryManager inventory = gameUI.InventoryMenu.GetComponent<InventoryManager>();
            if (inventory == null)
            {
                return;
            }
            inventory.ClearItems();

            Player player = NetworkClient.connection.identity.GetComponent<Player>();
            player.LoadGame();
        }
    }

    private void SendSaveGame()
    {
        if (NetworkClient.connection != null && NetworkClient.connection.identity != null)
        {
            Debug.Log("MAINMENU SaveGame");
            Player player = NetworkClient.connection.identity.GetComponent<Player>();
            if (player != null)
            {
                player.SaveGame();
            }
        }
    }

    /// <summary>
    /// Reactivates the player camera, resets the game-over flag, then enters GameMain through the
    /// scene changer.
    /// </summary>
    private void OnNewGame(Player player)
    {
        if (!player.isLocalPlayer)
        {
            return;
        }

        GameObject camObject = GameObject.FindWithTag("PlayerCamera");
        if (camObject != null)
        {
            camObject.SetActive(true);
        }

        GameObject gameOverObject = GameObject.FindWithTag("GameOverManager");
        if (gameOverObject != null)
        {
            GameOverManager gameOverManager = gameOverObject.GetComponent<GameOverManager>();
            gameOverManager.IsGameOver = false;
        }

        sceneChanger.LoadSceneFromGameMenu("GameMain", "NewGameBtn");
    }

    /// <summary>
    /// The event carries only bytes and no Player, so no local-player filter is applied here.
    /// </summary>
    private void OnLoadGame(byte[] msgData)
    {
        Debug.Log("OnLoadGame Success!");
        PlayerData serverPlayer = Utils.ProtoDeserialize<PlayerData>(msgData);

        GameObject camObject = GameObject.FindWithTag("PlayerCamera");
        if (camObject != null)
        {
            camObject.SetActive(true);
        }

        GameObject gameOverObject = GameObject.FindWithTag("GameOverManager");
        if (gameOverObject != null)
        {
            GameOverManager gameOverManager = gameOverObject.GetComponent<GameOverManager>();
            gameOverManager.IsGameOver = false;
        }

        // A missing player or an empty position loads GameMain by default. Otherwise the first
        // three position elements are read as x, y and z and the saved scene is loaded at that
        // spot.
        if (serverPlayer == null || serverPlayer.Transform.Position.Count <= 0)
        {
            sceneChanger.LoadSceneFromGameMenu("GameMain", "LoadGameBtn");
        }
        else
        {
            Vector3 position = new Vector3(
                (float)serverPlayer.Transform.Position[0],
                (float)serverPlayer.Transform.Position[1],
                (float)serverPlayer.Transform.Position[2]);

            sceneChanger.LoadSceneFromGameMenuPosition(serverPlayer.Transform.CurrentScene, position);
        }
    }

    /// <summary>
    /// The save result is only logged.
    /// </summary>
    private void OnSaveGame(Player player, bool isSaved)
    {
        if (!player.isLocalPlayer)
        {
            return;
        }

        if (isSaved)
        {
            Debug.Log("Gamesave Success!");
        }
        else
        {
            Debug.Log("Gamesave Fail!");
        }
    }

    private void CloseMenu()
    {
        this.gameObject.SetActive(false);
    }

    private void ShowHelpMenu()
    {
        if (HelpMenu != null)
        {
            HelpMenu.SetActive(true);
        }
    }

    /// <summary>
    /// The static events outlive this component, so each handler must be removed here to match the
    /// subscriptions in Awake.
    /// </summary>
    private void OnDestroy()
    {
        Player.OnCheck -= OnPlayerCheck;
        Player.OnNewGameCreate -= OnNewGame;
        Player.OnLoadGame -= OnLoadGame;
        Player.OnSaveGame -= OnSaveGame;

        NewGameBtn.onClick.RemoveAllListeners();
        LoadGameBtn.onClick.RemoveAllListeners();
        SaveGameBtn.onClick.RemoveAllListeners();
        HelpMenuBtn.onClick.RemoveAllListeners();
        LoadGameBtn2.onClick.RemoveAllListeners();
        SaveGameBtn2.onClick.RemoveAllListeners();
        if (ExitGameBtn != null)
        {
            ExitGameBtn.onClick.RemoveAllListeners();
        }
    }
}
