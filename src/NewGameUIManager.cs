/*
 * Drives the avatar selection screen. When the scene named NewGame loads, it gathers every
 * FollowTarget transform under player_male and player_female, points the selection camera at the
 * current one and shows its label on the select button. The forward and back buttons move through
 * that list, and Select hands the chosen index to the local Player's NewGame before hiding the
 * panel. The list is emptied whenever the panel is enabled or disabled, and the sceneLoaded
 * subscription exists only while it is enabled, so the panel must be active when NewGame loads for
 * the list to be filled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Mirror;
using Cinemachine;
using UnityEngine.SceneManagement;

public class NewGameUIManager : MonoBehaviour
{
    [System.Serializable]
    public struct PlayerInfo
    {
        public Transform FollowTarget;
        public string PlayerName;

        public PlayerInfo(Transform f, string p)
        {
            FollowTarget = f;
            PlayerName = p;
        }
    }


    public CinemachineVirtualCamera cinemachineCamera;

    public Button ForwardBtn;
    public Button BackBtn;
    public Button SelectBtn;
    public Text SelectBtnText;

    /// <summary>
    /// Male targets are added before female ones, so index 0 is the first male FollowTarget. Every
    /// child with that name adds its own entry.
    /// </summary>
    public List<PlayerInfo> playerInfo;

    private int currentAvatar = 0;

    void Awake()
    {
        ForwardBtn.onClick.AddListener(Next);
        BackBtn.onClick.AddListener(Back);
        SelectBtn.onClick.AddListener(Select);

        // Created in Awake because OnEnable runs right after it and calls Clear on the list.
        playerInfo = new List<PlayerInfo>();
    }

    // Start is called before the first frame update
    void Start()
    {
        SelectBtnText.text = "";
        currentAvatar = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnEnable()
    {
        // Subscribe to the SceneManager's sceneLoaded event
        SceneManager.sceneLoaded += OnSceneLoaded;

        SelectBtnText.text = "";
        currentAvatar = 0;

        playerInfo.Clear();


    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Compares the name of the active scene, not the scene passed in by the event.
        Scene playScene = SceneManager.GetActiveScene();
        if (playScene.name != "NewGame")
            return;

        Debug.Log("NewGame");

        GameObject playerSelectionCam = GameObject.Find("PlayerSelectionCam");
        if (playerSelectionCam == null)
            return;

        cinemachineCamera = playerSelectionCam.GetComponent<CinemachineVirtualCamera>();
        if (cinemachineCamera == null)
            return;

        GameObject playerMale = GameObject.Find("player_male");
        GameObject playerFemale = GameObject.Find("player_female");

        if (playerMale == null || playerFemale == null)
            return;

        Transform[] maleChildren = playerMale.GetComponentsInChildren<Transform>();
        foreach (Transform child in maleChildren)
        {
            if (child.gameObject.name == "FollowTarget")
            {
                playerInfo.Add(new PlayerInfo(child, "HackerGuy"));
            }
        }

        Transform[] femaleChildren = playerFemale.GetComponentsInChildren<Transform>();
        foreach (Transform child in femaleChildren)
        {
            if (child.gameObject.name == "FollowTarget")
            {
                playerInfo.Add(new PlayerInfo(child, "HackerGal"));
            }
        }

        if (playerInfo.Count > 0 && currentAvatar < playerInfo.Count)
        {
            PlayerInfo curPlayerInfo = playerInfo[currentAvatar];
            cinemachineCamera.LookAt = curPlayerInfo.FollowTarget;
            SelectBtnText.text = curPlayerInfo.PlayerName;
        }

        // Clears any earlier game state on the local Player once the selection screen is set up.
        if (NetworkClient.connection != null && NetworkClient.connection.identity != null)
        {
            Player _player = NetworkClient.connection.identity.GetComponent<Player>();
            if (_player != null)
            {
                _player.ClearGame();
            }
        }
    }
            
    private void Select()
    {

        Debug.Log("Current Avatar=" + currentAvatar.ToString());
        if (NetworkClient.connection != null && NetworkClient.connection.identity != null)
        {
            Player _player = NetworkClient.connection.identity.GetComponent<Player>();
            if (_player != null)
            {
                _player.NewGame(currentAvatar);
            }
        }

        CloseMenu();
    }

    private void Next()
    {
        // Wraps around. With two entries, index 1 advances to 2, which is not below Count, so it
        // returns to 0.
        currentAvatar++;
        if (playerInfo.Count <= currentAvatar)
        {
            currentAvatar = 0;
        }

        if (playerInfo.Count > 0 && currentAvatar < playerInfo.Count)
        {
            PlayerInfo curPlayerInfo = playerInfo[currentAvatar];
            cinemachineCamera.LookAt = curPlayerInfo.FollowTarget;
            SelectBtnText.text = curPlayerInfo.PlayerName;
        }
    }

    private void Back()
    {
        // Unlike Next, this clamps at 0 instead of wrapping, so pressing Back on the first avatar
        // keeps it selected.
        currentAvatar--;
        if (currentAvatar < 0)
        {
            currentAvatar = 0;
        }

        if (playerInfo.Count > 0 && 0 <= currentAvatar && currentAvatar < playerInfo.Count)
        {
            PlayerInfo curPlayerInfo = playerInfo[currentAvatar];
            cinemachineCamera.LookAt = curPlayerInfo.FollowTarget;
            SelectBtnText.text = curPlayerInfo.PlayerName;
        }
    }

    private void CloseMenu()
    {

        gameObject.SetActive(false);

    }

    private void OpenMenu()
    {
        gameObject.SetActive(true);
    }

    private void OnDisable()
    {
        // Resetting here and in OnEnable means a reopened panel starts from the first avatar with
        // no stale label.
        currentAvatar = 0;
        SelectBtnText.text = "";

        playerInfo.Clear();

        // Unsubscribe from the SceneManager's sceneLoaded event
        SceneManager.sceneLoaded -= OnSceneLoaded;

    }

    private void OnDestroy()
    {
        ForwardBtn.onClick.RemoveListener(Next);
        BackBtn.onClick.RemoveListener(Back);
        SelectBtn.onClick.RemoveListener(Select);
    }

}
