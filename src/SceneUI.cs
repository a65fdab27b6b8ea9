/*
 * Shows a readable name for the active scene in an optional Text label. The label is set once in
 * Start and again each time SceneManager reports a loaded scene. The event subscription follows
 * the component's enabled state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Mirror;

public class SceneUI : MonoBehaviour
{
    // Start is called before the first frame update
    public Text SceneNameDisplay;

    /// <summary>
    /// Maps internal scene names to label text. A scene not listed, such as "MainMenu", produces an
    /// empty label.
    /// </summary>
    private static SceneNameMapping[] AllScenes = new[]
    {
        new SceneNameMapping() { SceneName = "GameMain", DisplayName = "Main Campus"},
        new SceneNameMapping() { SceneName = "bldg_10_floor_1_scene", DisplayName = "Building 10 Floor 1"},
        new SceneNameMapping() { SceneName = "bldg_11_floor_1_scene", DisplayName = "Building 11 Floor 1"},
        new SceneNameMapping() { SceneName = "bldg_11_floor_2_scene", DisplayName = "Building 11 Floor 2"},
        new SceneNameMapping() { SceneName = "bldg_12_floor_1_scene", DisplayName = "Building 12 Floor 1"},
        new SceneNameMapping() { SceneName = "bldg_12_floor_2_scene", DisplayName = "Building 12 Floor 2"},
        new SceneNameMapping() { SceneName = "bldg_14_floor_1_scene", DisplayName = "Building 14 Floor 1"},
        new SceneNameMapping() { SceneName = "bldg_14_floor_2_scene", DisplayName = "Building 14 Floor 2"},
        new SceneNameMapping() { SceneName = "bldg_15_floor_1_scene", DisplayName = "Building 15 Floor 1"},
        new SceneNameMapping() { SceneName = "bldg_16_floor_1_scene", DisplayName = "Building 16 Floor 1"},
        new SceneNameMapping() { SceneName = "bldg_16_floor_2_scene", DisplayName = "Building 16 Floor 2"},
        new SceneNameMapping() { SceneName = "bldg_17_floor_1_scene", DisplayName = "Building 17 Floor 1"},
        new SceneNameMapping() { SceneName = "bldg_17_floor_2_scene", DisplayName = "Building 17 Floor 2"},
        new SceneNameMapping() { SceneName = "bldg_18_floor_1_scene", DisplayName = "Building 18 Floor 1"},
        new SceneNameMapping() { SceneName = "bldg_18_floor_2_scene", DisplayName = "Building 18 Floor 2"}
    };

    /// <summary>
    /// The table uses initialisers; the constructor takes the scene name and then the display text.
    /// </summary>
    public struct SceneNameMapping
    {
        public string SceneName;
        public string DisplayName;

        public SceneNameMapping(string name, string display)
        {
            SceneName = name;
            DisplayName = display;
        }
    }

    /// <summary>
    /// The loop has no break, so the last row matching either the active scene or target wins. Both
    /// callers here omit target, so only the active scene decides: "bldg_14_floor_2_scene" gives
    /// "Building 14 Floor 2".
    /// </summary>
    private string GetDisplayName(string target = "")
    {
        string DisplayName = "";

        string currentSceneName = SceneManager.GetActiveScene().name;
        foreach(SceneNameMapping map in AllScenes)
        {
            if (currentSceneName == map.SceneName || target == map.SceneName)
            {
                DisplayName = map.DisplayName;
            }
        }

        return DisplayName;
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps a disabled or destroyed component
        // from receiving load callbacks.
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    /// <summary>
    /// The loaded scene argument is ignored; the label is taken from whatever scene is active at
    /// the time.
    /// </summary>
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Without an assigned label the callback does nothing, so the component can exist without
        // a Text.
        if (SceneNameDisplay != null) {
            SceneNameDisplay.text = GetDisplayName();
        }
    }

    void Start()
    {
        if (SceneNameDisplay != null)
        {
            // Sets the label once at start, independent of later load events.
            SceneNameDisplay.text = GetDisplayName();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
