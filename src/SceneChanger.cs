/*
 * Loads scenes and places the player at the matching entry point, and survives scene changes as a
 * single kept instance. A door transition looks up the first sceneMapping row whose previousScene
 * is the active scene and whose previousTarget equals the door's name or tag. It records the scene
 * and door being left, then loads the row's currentScene asynchronously. After the load, the
 * recorded values select the same row again, and its currentTarget names the entry object whose
 * "SpawnEnter" child gives the position. That position is stored in spawnPoint, sceneLoaded is set
 * and SpawnEvent is raised. The position-based load skips the lookup and uses the position it is
 * given.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

// Class for maintaining scene mapping for persistent game data
public class SceneChanger : MonoBehaviour
{
    /// <summary>
    /// Active scene name captured just before a load starts; getSceneSpawnPoint reads it after the
    /// load to find the row.
    /// </summary>
    public string previousScene;
    /// <summary>
    /// Name of the door or menu target used to leave. The tag below is also tried against a row's
    /// previousTarget, so either can key a row.
    /// </summary>
    public string previousTarget;
    public string previousTargetTag;
    /// <summary>
    /// The one instance Awake keeps alive across scene loads.
    /// </summary>
    public static SceneChanger Instance;
    /// <summary>
    /// Written only after a load resolves a spawn; if resolution fails, the old value stays.
    /// </summary>
    public Vector3 spawnPoint;
    /// <summary>
    /// Set to true by both load paths once a spawn is known; nothing in this class sets it back to
    /// false.
    /// </summary>
    public bool sceneLoaded = false;
    /// <summary>
    /// Holds the operation of the most recent load; each load coroutine polls it every frame.
    /// </summary>
    private AsyncOperation asyncLoadLevel;
    /// <summary>
    /// Set only by the two game-menu loads. LoadSceneFromDoor starts its coroutine without storing
    /// it here, so OnDestroy does not stop that one.
    /// </summary>
    private IEnumerator coroutine;
    /// <summary>
    /// Listeners receive the resolved spawn position once a load completes and a spawn is found.
    /// </summary>
    public event System.Action<Vector3> SpawnEvent;

    /// <summary>
    /// One directed transition: previousScene and previousTarget identify the door being left, and
    /// currentScene and currentTarget give the scene loaded and the object to appear at.
    /// </summary>
    [System.Serializable]
    public struct SceneMapping
    {
        public string previousScene;
        public string previousTarget;
        public string currentScene;
        public string currentTarget;

        /// <summary>
        /// The parameters in order are previousScene, previousTarget, currentScene and
        /// currentTarget; the table below uses initialisers instead.
        /// </summary>
        public SceneMapping(string w, string x, string y, string z)
        {
            previousScene = w;
            previousTarget = x;
            currentScene = y;
            currentTarget = z;
        }
    }

    /// <summary>
    /// Both lookups scan this table in order, and the first match wins. Leaving GameMain through
    /// "bldg_10_enter" matches the row to bldg_10_floor_1_scene/"OuterDoor". After that load, the
    /// same row matches again (current scene, recorded scene and target), so "OuterDoor" becomes
    /// the spawn object. The trip back needs its own row keyed on the interior door, here
    /// "OuterDoorTrigger" back to "bldg_10_enter".
    /// </summary>
    public static SceneMapping[] sceneMapping = new[]
    {
        new SceneMapping() { previousScene = "NewGame", previousTarget = "NewGameBtn", currentScene = "GameMain", currentTarget = "NewGame"},
        new SceneMapping() { previousScene = "MainMenu", previousTarget = "LoadGameBtn", currentScene = "GameMain", currentTarget = "NewGame"},
        new SceneMapping() { previousScene = "GameMain", previousTarget = "bldg_10_innerenter", currentScene = "bldg_10_floor_1_scene", currentTarget = "InnerDoor"},
        new SceneMapping() { previousScene = "GameMain", previousTarget = "bldg_10_enter", currentScene = "bldg_10_floor_1_scene", currentTarget = "OuterDoor"},
        new SceneMapping() { previousScene = "bldg_10_floor_1_scene", previousTarget = "InnerDoorTrigger", currentScene = "GameMain", currentTarget = "bldg_10_innerenter"},
        new SceneMapping() { previousScene = "bldg_10_floor_1_scene", previousTarget = "OuterDoorTrigger", currentScene = "GameMain", currentTarget = "bldg_10_enter"},

        new SceneMapping() { previousScene = "bldg_12_floor_1_scene", previousTarget = "InnerDoorTrigger", currentScene = "GameMain", currentTarget = "bldg_12_innerenter"},
        new SceneMapping() { previousScene = "bldg_12_floor_1_scene", previousTarget = "OuterDoorTrigger", currentScene = "GameMain", currentTarget = "bldg_12_enter"},
        new SceneMapping() { previousScene = "bldg_12_floor_1_scene", previousTarget = "upstairs_level1", currentScene = "bldg_12_floor_2_scene", currentTarget = "upstairs_level2"},
        new SceneMapping() { previousScene = "bldg_12_floor_2_scene", previousTarget = "upstairs_level2", currentScene = "bldg_12_floor_1_scene", currentTarget = "upstairs_level1"},
        new SceneMapping() { previousScene = "GameMain", previousTarget = "bldg_12_innerenter", currentScene = "bldg_12_floor_1_scene", currentTarget = "InnerDoor"},
        new SceneMapping() { previousScene = "GameMain", previousTarget = "bldg_12_enter", currentScene = "bldg_12_floor_1_scene", currentTarget = "OuterDoor"},

        new SceneMapping() { previousScene = "bldg_16_floor_1_scene", previousTarget = "InnerDoorTrigger", currentScene = "GameMain", currentTarget = "bldg_16_innerenter"},
        new SceneMapping() { previousScene = "bldg_16_floor_1_scene", previousTarget = "OuterDoorTrigger", currentScene = "GameMain", currentTarget = "bldg_16_enter"},
        new SceneMapping() { previousScene = "bldg_16_floor_1_scene", previousTarget = "upstairs_level1", currentScene = "bldg_16_floor_2_scene", currentTarget = "upstairs_level2"},
        new SceneMapping() { previousScene = "bldg_16_floor_2_scene", previousTarget = "upstairs_level2", currentScene = "bldg_16_floor_1_scene", currentTarget = "upstairs_level1"},
        new SceneMapping() { previousScene = "bldg_16_floor_2_scene", previousTarget = "InnerDoorTrigger", currentScene = "GameMain", currentTarget = "bldg_16_17_bridge"},
        new SceneMapping() { previousScene = "bldg_16_floor_2_scene", previousTarget = "OuterDoorTrigger", currentScene = "GameMain", currentTarget = "bldg_16_14_bridge"},
        new SceneMapping() { previousScene = "GameMain", previousTarget = "bldg_16_innerenter", currentScene = "bldg_16_floor_1_scene", currentTarget = "InnerDoor"},
        new SceneMapping() { previousScene = "GameMain", previousTarget = "bldg_16_enter", currentScene = "bldg_16_floor_1_scene", currentTarget = "OuterDoor"},
        new SceneMapping() { previousScene = "GameMain", previousTarget = "bldg_16_17_bridge", currentScene = "bldg_16_floor_2_scene", currentTarget = "InnerDoor"},
        new SceneMapping() { previousScene = "GameMain", previousTarget = "bldg_16_14_bridge", currentScene = "bldg_16_floor_2_scene", currentTarget = "OuterDoor"},

        new SceneMapping() { previousScene = "bldg_14_floor_1_scene", previousTarget = "InnerDoorTrigger", currentScene = "GameMain", currentTarget = "bldg_14_innerenter"},
        new SceneMapping() { previousScene = "bldg_14_floor_1_scene", previousTarget = "OuterDoorTrigger", currentScene = "GameMain", currentTarget = "bldg_14_enter"},
        new SceneMapping() { previousScene = "bldg_14_floor_1_scene", previousTarget = "upstairs_level1", currentScene = "bldg_14_floor_2_scene", currentTarget = "upstairs_level2"},
        new SceneMapping() { previousScene = "bldg_14_floor_2_scene", previousTarget = "upstairs_level2", currentScene = "bldg_14_floor_1_scene", currentTarget = "upstairs_level1"},
        new SceneMapping() { previousScene = "bldg_14_floor_2_scene", previousTarget = "OuterDoorTrigger", currentScene = "GameMain", currentTarget = "bldg_14_16_bridge"},
        new SceneMapping() { previousScene = "GameMain", previousTarget = "bldg_14_innerenter", currentScene = "bldg_14_floor_1_scene", currentTarget = "InnerDoor"},
        new SceneMapping() { previousScene = "GameMain", previousTarget = "bldg_14_enter", currentScene = "bldg_14_floor_1_scene", currentTarget = "OuterDoor"},
        new SceneMapping() { previousScene = "GameMain", previousTarget = "bldg_14_16_bridge", currentScene = "bldg_14_floor_2_scene", currentTarget = "OuterDoor"},

        new SceneMapping() { previousScene = "bldg_17_floor_1_scene", previousTarget = "InnerDoorTrigger", currentScene = "GameMain", currentTarget = "bldg_17_innerenter"},
        new SceneMapping() { previousScene = "bldg_17_floor_1_scene", previousTarget = "OuterDoorTrigger", currentScene = "GameMain", currentTarget = "bldg_17_enter"},
        new SceneMapping() { previousScene = "bldg_17_floor_1_scene", previousTarget = "upstairs_level1", currentScene = "bldg_17_floor_2_scene", currentTarget = "upstairs_level2"},
        new SceneMapping() { previousScene = "bldg_17_floor_1_scene", previousTarget = "Warp_1", currentScene = "bldg_17_floor_2_scene", currentTarget = "Warp_1"},
        new SceneMapping() { previousScene = "bldg_17_floor_1_scene", previousTarget = "Warp_2", currentScene = "bldg_18_floor_2_scene", currentTarget = "Warp_1"},
        new SceneMapping() { previousScene = "bldg_17_floor_2_scene", previousTarget = "upstairs_level2", currentScene = "bldg_17_floor_1_scene", currentTarget = "upstairs_level1"},
        new SceneMapping() { previousScene = "bldg_17_floor_2_scene", previousTarget = "Warp_1", currentScene = "bldg_17_floor_1_scene", currentTarget = "Warp_1"},
        new SceneMapping() { previousScene = "bldg_17_floor_2_scene", previousTarget = "OuterDoorTrigger", currentScene = "GameMain", currentTarget = "bldg_17_16_bridge"},
        new SceneMapping() { previousScene = "GameMain", previousTarget = "bldg_17_innerenter", currentScene = "bldg_17_floor_1_scene", currentTarget = "InnerDoor"},
        new SceneMapping() { previousScene = "GameMain", previousTarget = "bldg_17_enter", currentScene = "bldg_17_floor_1_scene", currentTarget = "OuterDoor"},
        new SceneMapping() { previousScene = "GameMain", previousTarget = "bldg_17_16_bridge", currentScene = "bldg_17_floor_2_scene", currentTarget = "OuterDoor"},

        new SceneMapping() { previousScene = "bldg_18_floor_1_scene", previousTarget = "InnerDoorTrigger", currentScene = "GameMain", currentTarget = "bldg_18_innerenter"},
        new SceneMapping() { previousScene = "bldg_18_floor_1_scene", previousTarget = "OuterDoorTrigger", currentScene = "GameMain", currentTarget = "bldg_18_enter"},
        new SceneMapping() { previousScene = "bldg_18_floor_1_scene", previousTarget = "upstairs_level1", currentScene = "bldg_18_floor_2_scene", currentTarget = "upstairs_level2"},
        new SceneMapping() { previousScene = "bldg_18_floor_2_scene", previousTarget = "upstairs_level2", currentScene = "bldg_18_floor_1_scene", currentTarget = "upstairs_level1"},
        new SceneMapping() { previousScene = "bldg_18_floor_2_scene", previousTarget = "Warp_1", currentScene = "bldg_17_floor_1_scene", currentTarget = "Warp_2"},
        new SceneMapping() { previousScene = "GameMain", previousTarget = "bldg_18_innerenter", currentScene = "bldg_18_floor_1_scene", currentTarget = "InnerDoor"},
        new SceneMapping() { previousScene = "GameMain", previousTarget = "bldg_18_enter", currentScene = "bldg_18_floor_1_scene", currentTarget = "OuterDoor"},

        new SceneMapping() { previousScene = "GameMain", previousTarget = "bldg_15_innerenter", currentScene = "bldg_15_floor_1_scene", currentTarget = "InnerDoor"},
        new SceneMapping() { previousScene = "GameMain", previousTarget = "bldg_15_enter", currentScene = "bldg_15_floor_1_scene", currentTarget = "OuterDoor"},
        new SceneMapping() {previousScene = "bldg_15_floor_1_scene", previousTarget = "InnerDoorTrigger", currentScene = "GameMain", currentTarget = "bldg_15_innerenter" },
        new SceneMapping() {previousScene = "bldg_15_floor_1_scene", previousTarget = "OuterDoorTrigger", currentScene = "GameMain", currentTarget = "bldg_15_enter"},

        new SceneMapping() { previousScene = "bldg_11_floor_1_scene", previousTarget = "InnerDoorTrigger", currentScene = "GameMain", currentTarget = "bldg_11_innerenter"},
        new SceneMapping() { previousScene = "bldg_11_floor_1_scene", previousTarget = "upstairs_level1", currentScene = "bldg_11_floor_2_scene", currentTarget = "upstairs_level2"},
        new SceneMapping() { previousScene = "bldg_11_floor_2_scene", previousTarget = "upstairs_level2", currentScene = "bldg_11_floor_1_scene", currentTarget = "upstairs_level1"},
        new SceneMapping() { previousScene = "GameMain", previousTarget = "bldg_11_innerenter", currentScene = "bldg_11_floor_1_scene", currentTarget = "InnerDoor"}    
    };

    void Awake()
    {
        // keep a single instance alive across scene loads
        if (Instance == null)
        {
            // The first instance to wake is kept through loads. Any later copy, such as one placed
            // in a newly loaded scene, destroys its own GameObject so Instance keeps pointing at
            // the first.
            DontDestroyOnLoad(gameObject);
            Instance = this;
            return;
        }

        if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetPrevScene()
    {
        // Has to run before the load begins, because once LoadSceneAsync completes the active
        // scene is the new one.
        previousScene = SceneManager.GetActiveScene().name;
    }

    public void SetPrevTarget(string target, string tag)
    {
        previousTarget = target;
        previousTargetTag = tag;
    }
    
    public void LoadSceneFromGameMenu(string targetName, string targetTag)
    {
        // Save current scene to be used for mapping when loading next scene
        SetPrevScene();
        // targetName is both the scene to load and the recorded previous target. From scene
        // "NewGame", loading "GameMain" with tag "NewGameBtn" matches the first row through the
        // tag, and the spawn object becomes "NewGame".
        SetPrevTarget(targetName, targetTag);       
        coroutine = LoadLevel(targetName);
        StartCoroutine(coroutine);
    }

    public void LoadSceneFromGameMenuPosition(string targetName, Vector3 position)
    {
        SetPrevScene();
        // previousTarget and its tag are left as they were; the spawn comes straight from
        // position.
        coroutine = LoadLevelWithSpawnPoint(targetName, position);
        StartCoroutine(coroutine);
    }

    public void LoadSceneFromDoor(string targetName, string targetTag)
    {
        // Manage the mapping of each scene while they are being loaded
        string currentScene = SceneManager.GetActiveScene().name;

        // Doors tagged "SecurityDoor" never start a load or save world items here.
        if (targetTag == "SecurityDoor")
        {
            return;
        }

        // call WorldItemManager to remove necessary items from scene
        GameObject worldItemManager = GameObject.FindWithTag("WorldItemManager");
        // Runs while the current scene's objects still exist, before the Single-mode load replaces
        // them. It runs even if no mapping row matches afterwards.
        if (worldItemManager != null)
        {
            worldItemManager.GetComponent<WorldItemManager>().SaveChildren();
        }

        // Example: in bldg_12_floor_1_scene, a door named or tagged "upstairs_level1" loads
        // bldg_12_floor_2_scene. If no row matches, nothing is recorded or loaded.
        foreach (SceneMapping map in sceneMapping)
        {
            if (map.previousScene == currentScene)
            {
                if (targetName == map.previousTarget || targetTag == map.previousTarget)
                {
                    // Recorded only after a match, so a door with no row leaves the previous
                    // values intact for the current scene.
                    SetPrevScene();
                    SetPrevTarget(targetName, targetTag);
                    StartCoroutine(LoadLevel(map.currentScene));
                    return;
                }
            }
        }
    }

    private IEnumerator LoadLevelWithSpawnPoint(string targetName, Vector3 position)
    {
        // Single mode unloads the current scenes. The loop yields one frame at a time until the
        // load reports done.
        asyncLoadLevel = SceneManager.LoadSceneAsync(targetName, LoadSceneMode.Single);
        while (!asyncLoadLevel.isDone)
        {
            yield return null;
        }
        // The given position is used as-is, with no table lookup and no search for an entry
        // object.
        Instance.spawnPoint = position;
        sceneLoaded = true;
        Instance.SpawnEvent?.Invoke(position);
        yield return null;
    }

    private IEnumerator LoadLevel(string targetName)
    {
        asyncLoadLevel = SceneManager.LoadSceneAsync(targetName, LoadSceneMode.Single);
        while(!asyncLoadLevel.isDone)
        {
            yield return null;
        }
        // Runs only after the load is done, when the active scene name is the new scene that
        // getSceneSpawnPoint matches against.
        SetSpawnPoint();
        yield return null;
    }

    private void SetSpawnPoint()
    {
        // search for the associated spawn location tag
        string spawnLocation = getSceneSpawnPoint();
        GameObject location;

        try
        {
            // FindWithTag throws a UnityException when the string is not a tag defined in the
            // project, and the catch then searches by object name. Entries such as "InnerDoor" can
            // therefore be tags and entries such as "bldg_10_enter" names. A defined tag with no
            // object returns null without the name fallback.
            location = GameObject.FindWithTag(spawnLocation);
        }
        catch (System.Exception)
        {
            location = GameObject.Find(spawnLocation);
        }

        // If no entry object is found, spawnPoint, sceneLoaded and listeners are all left
        // untouched.
        if (location == null)
        {
            return;
        }

        // The entry object must have a child named "SpawnEnter"; its world position is the spawn.
        Transform spawnAnchor = location.transform.Find("SpawnEnter");
        if (spawnAnchor == null)
        {
            return;
        }

        Instance.spawnPoint = spawnAnchor.position;
        sceneLoaded = true;

        // called once the scene has finished loading; notifies listeners of the new spawn position
        Instance.SpawnEvent?.Invoke(spawnAnchor.position);
    }

    /// <summary>
    /// All three checks must pass: current scene, recorded previous scene, and recorded target name
    /// or tag. Example: after leaving GameMain through "bldg_16_17_bridge" into
    /// bldg_16_floor_2_scene, the result is "InnerDoor".
    /// </summary>
    private string getSceneSpawnPoint()
    {
        string currentScene = SceneManager.GetActiveScene().name;
        foreach (SceneMapping map in sceneMapping)
        {
            if (map.currentScene == currentScene)
            {
                if (map.previousScene == previousScene)
                {
                    if (map.previousTarget == previousTarget || map.previousTarget == previousTargetTag)
                    {
                        // spawn location is the current target
                        return map.currentTarget;
                    }
                }
            }
        }

        // Reached when no row matches, for instance after a game-menu load whose name and tag key
        // no row.
        return "";
    }

    void OnDestroy()
    {
        if (coroutine != null)
        {
            // Stops only the coroutine stored by the game-menu loads.
            StopCoroutine(coroutine);
        }
    }
}
