/*
 * Persistent singleton for the in-game UI panels. Start keeps the first instance and wires the
 * help and inventory buttons. It shows MainMenu only in the MainMenu scene and hides the help,
 * question, phone, hackatron and player panels. A sceneLoaded handler hides MainMenu again
 * whenever GameMain loads. Every member acts on Instance's panels rather than on its own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using Mirror;

public class GameUIManager : MonoBehaviour
{
    public Button HelpMenuBtn;
    public Button InventoryBtn;
    public GameObject MainMenu;
    public GameObject PlayerMenu;
    public GameObject HelpMenu;
    public GameObject InventoryMenu;
    public QuestionBoxManager QuestionBox;
    public PhoneUIManager PhoneMenu;
    public HackatronUIManager HackatronMenu;

    public static GameUIManager Instance;

    private void Start()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            // A duplicate destroys itself; destroying it runs OnDisable, which removes its
            // sceneLoaded handler.
            Destroy(this.gameObject);
            return;
        }

        // The help button opens MainMenu and the inventory button opens InventoryMenu.
        Instance.HelpMenuBtn.onClick.AddListener(() =>
        {
            ShowMainMenu();
        });
        Instance.InventoryBtn.onClick.AddListener(() =>
        {
            ShowInventory();
        });

        string currentScene = SceneManager.GetActiveScene().name;

        if ("MainMenu" == currentScene)
        {
            Instance.MainMenu.SetActive(true);
        }
        else
        {
            Instance.MainMenu.SetActive(false);
        }
        Instance.HelpMenu.SetActive(false);
        Instance.QuestionBox.gameObject.SetActive(false);
        Instance.PhoneMenu.gameObject.SetActive(false);
        Instance.HackatronMenu.gameObject.SetActive(false);
        Instance.PlayerMenu.SetActive(false);
        
    }

    private void OnEnable()
    {
        // The handler is subscribed while the manager is enabled and removed in OnDisable, so a
        // disabled or destroyed manager receives no callbacks.
        SceneManager.sceneLoaded += GameUIOnSceneLoaded;
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= GameUIOnSceneLoaded;
    }

    private void GameUIOnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Debug.Log("GameUI SceneLoaded trigger");
        // The active scene is checked here, not the scene argument.
        string currentScene = SceneManager.GetActiveScene().name;

        if ("GameMain" == currentScene)
        {
            Instance.MainMenu.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //PlayerMenu functions
    public void ShowMainMenu()
    {
        Instance.MainMenu.SetActive(true);
    }
    public void ShowInventory()
    {
        Instance.InventoryMenu.SetActive(true);
    }


    /// <summary>
    /// Hides the same panels Start hides, plus MainMenu; InventoryMenu is left as it is.
    /// </summary>
    public void Reset()
    {
        Instance.MainMenu.SetActive(false);
        Instance.HelpMenu.SetActive(false);
        Instance.QuestionBox.gameObject.SetActive(false);
        Instance.PhoneMenu.gameObject.SetActive(false);
        Instance.HackatronMenu.gameObject.SetActive(false);
        Instance.PlayerMenu.SetActive(false);
    }

}
