/*
 * Saves and restores the objects placed in each scene for the local networked player.
 * LoadCurrentScene runs from the sceneLoaded hook and instantiates every saved WorldItemState that
 * matches the active scene. It copies the saved data onto the new object's components, gives NPCs
 * a walking path, and parents the object under the one tagged InstanceWorldItems. Before the scene
 * is left, SaveChildren walks that same parent, replaces the scene's saved states with what is
 * there now, reports world items to the Player and hides the objects. Every public entry point
 * does nothing unless the connection's identity is the local Player.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.Events;
using Mirror;


public class WorldItemManager : MonoBehaviour
{
    /// <summary>
    /// Start sets this to the first instance, which also survives scene loads; later copies destroy
    /// their own GameObject.
    /// </summary>
    public static WorldItemManager Instance;
    public GameObject prefabWifiObject;
    public GameObject prefabUsbObject;
    public GameObject prefabBadgeObject;
    public GameObject prefabCloudObject;
    public GameObject prefabPhoneObject;
    public GameObject prefabPwdObject;
    public GameObject prefabQuestObject;
    public GameObject prefabPhoneTriggerObject;
    public GameObject prefabZuck;
    public GameObject prefabHacker;
    public GameObject prefabNpcMale;
    public GameObject prefabNpcFemale;

    /// <summary>
    /// Holds the saved states for all scenes; SaveChildren and AddItem add to it, and
    /// ClearCurrentScene prunes it one scene at a time.
    /// </summary>
    public List<WorldItemState> wordItemStates=new List<WorldItemState>();


     [System.Serializable]
     public struct WorldItemState{
        public int    Kind;
        public string Name;
        public string Scene;
        public string TargetName;
        public Vector3    position;
        public Quaternion rotation;
        public Vector3    localScale;
        public int        index;
        public bool       isWorldItem;

       public WorldItemState(int k,string str,string s,string t,Vector3 p,Quaternion r, Vector3 l,int i,bool wi){
           Kind     =k;
           Name     =str;
           Scene    =s;
           TargetName=t;
           position =p;
           rotation =r;
           localScale=l;
           index    =i;
           isWorldItem=wi;
        }
     }

    

    public struct PrefabMap{
        public int        Kind;
        public string     Name;
        public GameObject Prefab;
        public float      sizeX;
        public float      sizeY;
        public float      scale;

        public PrefabMap(int k,string name,GameObject p, float x,float y,float s){
               Kind=k;
               Name=name;
               Prefab=p;
               sizeX=x;
               sizeY=y;
               scale=s;
        }
    };


    public PrefabMap[] prefabMapping;
    void Start()
    {
        if (Instance == null)
        {
          DontDestroyOnLoad(gameObject);
          Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        } 


        // Kinds 9 and 13 each have two rows told apart by Name, while every other kind matches
        // only an empty Name. Kinds 12 and 4 share the phone trigger prefab. Both lookups read
        // this table, so they need Start to have run.
        prefabMapping=new PrefabMap[]{
            new PrefabMap(1,"", prefabUsbObject,20,40,0.4f),
            new PrefabMap(2,"", prefabCloudObject,40,24,0.4f),
            new PrefabMap(3,"", prefabWifiObject,35,40,0.2f),
            new PrefabMap(7,"", prefabPwdObject,35,40,0.2f),
            new PrefabMap(16,"", prefabBadgeObject,40,40,0.2f),
            new PrefabMap(17,"", prefabPhoneObject,25,40, 0.2f),
            new PrefabMap(10,"", prefabQuestObject,25,40,1.0f),
            new PrefabMap(12,"", prefabPhoneTriggerObject,25,40,1.0f),
            new PrefabMap(4,"", prefabPhoneTriggerObject,25,40,1.0f),
            new PrefabMap(9,"zuck_npc", prefabZuck,1,1,1.0f),
            new PrefabMap(9,"hacker_npc", prefabHacker,1,1,1.0f),
            new PrefabMap(13,"male_npc", prefabNpcMale,1,1,1.0f),
            new PrefabMap(13,"female_npc", prefabNpcFemale,1,1,1.0f)

             };

    }

    void OnEnable()
    {
        // Runs after every scene load, so each scene's saved states are rebuilt when it opens.
        SceneManager.sceneLoaded += WorldItemOnSceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= WorldItemOnSceneLoaded;
    }
    private void WorldItemOnSceneLoaded(Scene scene, LoadSceneMode mode){
        if (NetworkClient.connection == null || NetworkClient.connection.identity == null) {return;}

        Player p=NetworkClient.connection.identity.GetComponent<Player>();
        if (p==null) {return;}
        if (!p.isLocalPlayer){return;} 

        LoadCurrentScene();

    }



    // Update is called once per frame
    void Update()
    {
       
    }

    /// <summary>
    /// Removes the states whose Scene is a substring of the active scene name, so a saved "Lobby"
    /// also matches an active "Lobby2". The loop runs backwards so that RemoveAt does not shift
    /// entries still to be checked.
    /// </summary>
    private void ClearCurrentScene(){
        string CurrentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        for (int i=wordItemStates.Count - 1;i>=0;i--){
           if (CurrentScene.Contains(wordItemStates[i].Scene)){
               wordItemStates.RemoveAt(i);
           }
        }

    }

    /// <summary>
    /// Returns the first row that matches both Kind and Name, or a default PrefabMap with a null
    /// Prefab when no row matches.
    /// </summary>
    private PrefabMap LookupPrefabMap(int Kind,string Name){
        PrefabMap m=new PrefabMap();
        foreach(PrefabMap pm in prefabMapping){
            if (pm.Kind==Kind && Name==pm.Name){
                m=pm;
                break;
            }
        }
        return m;
    }

    /// <summary>
    /// Uses the same match as LookupPrefabMap but returns only the prefab, or null, in which case
    /// the caller skips that state.
    /// </summary>
    private GameObject LookupPrefab(int Kind,string Name){
        GameObject p=null;
        foreach(PrefabMap pm in prefabMapping){
            if (pm.Kind==Kind && Name==pm.Name){
                p=pm.Prefab;
                break;
            }
        }
        return p;
    }

    private void LoadCurrentScene(){
        if (NetworkClient.connection == null || NetworkClient.connection.identity == null) {return;}

        Player p=NetworkClient.connection.identity.GetComponent<Player>();
        if (p==null) {return;}
        if (!p.isLocalPlayer){return;} 

        string CurrentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
     
        for (int i=0;i<wordItemStates.Count;i++){
           if (CurrentScene.Contains(wordItemStates[i].Scene)){
               // Replace the scene with the current one because items in a scene are arbitrary
               // and have no context in a different scenes.
               WorldItemState w=wordItemStates[i];
               // The struct is a copy, so it has to be written back into the list for the new
               // Scene value to stick.
               w.Scene=CurrentScene;
               wordItemStates[i]=w;

               GameObject prefab = LookupPrefab(wordItemStates[i].Kind, wordItemStates[i].Name);
               if (prefab!=null){
                 // Restores the saved pose and scale, then hands the saved label, target and index
                 // to the WorldItem so that a later SaveChildren records the same values.
                 GameObject item=Instantiate(prefab,wordItemStates[i].position,wordItemStates[i].rotation); 
                 item.transform.localScale=wordItemStates[i].localScale;
                 WorldItem wi=item.GetComponent<WorldItem>();
                 if (wi!=null){
                   wi.ItemIndex=w.index;
                   wi.isWorldItem=w.isWorldItem;
                   wi.ItemTargetName=w.TargetName; 
                   wi.ItemLabel=w.Name;
                 }

                 // Phone triggers (kinds 12 and 4) need the index on their own component and the
                 // kind copied onto the WorldItem.
                 if (w.Kind==12 || w.Kind==4){
                     item.GetComponent<PhoneTrigger>().ItemIndex=w.index;
                     wi.ItemKind=w.Kind;
                 } else if (w.Kind==10){
                     item.GetComponent<QuestionTrigger>().ItemIndex=w.index;
                 } else if (w.Kind==9 || w.Kind==13){
                     NpcMovement nm=item.GetComponent<NpcMovement>();
                     item.GetComponent<NPCManager>().ItemIndex=w.index;

                      // Builds the NPC's path from the current scene and the saved TargetName,
                      // replacing whatever path the prefab carried.
                      List<Vector3> path=Player.GeneratePath(CurrentScene,w.TargetName);
                      Debug.Log("NPC PATH "+path);
                      nm.path.Clear();
                      foreach(Vector3 v in path){
                          Debug.Log(v);
                          nm.path.Add(v);
                      }

                  }
                  // Parenting under the tagged object is what lets SaveChildren find the item
                  // again; if that object is absent, the item is still created but is never saved.
                  GameObject parentC=GameObject.FindWithTag("InstanceWorldItems");
                  if (parentC!=null){
                    item.transform.parent=parentC.transform;
                  }
               }
           }
        }
    }

    /// <summary>
    /// Takes a snapshot of the active scene before it is left. The scene's old states are cleared
    /// first, so saving twice does not duplicate entries.
    /// </summary>
    public void SaveChildren()
    {
        if (NetworkClient.connection == null || NetworkClient.connection.identity == null) {return;}
        Player p=NetworkClient.connection.identity.GetComponent<Player>();
        if (p==null) {return;}
        if (!p.isLocalPlayer){return;} 

        GameObject parent = GameObject.FindWithTag("InstanceWorldItems");
        if (parent==null){return;}
        string CurrentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        ClearCurrentScene();
        // The true argument includes inactive children; the result also contains the parent's own
        // Transform, so the parent is deactivated as well.
        foreach(Transform t in parent.GetComponentsInChildren<Transform>(true)){
          WorldItem wi=t.gameObject.GetComponent<WorldItem>();
          if (wi!=null){
            wordItemStates.Add(new WorldItemState(wi.ItemKind, wi.ItemLabel, CurrentScene, wi.ItemTargetName,t.position,t.rotation,t.localScale,wi.ItemIndex,wi.isWorldItem));          
            if (wi.isWorldItem){
              // Only world items send their scene and new position to the Player.
              p.UpdateWorldItemByIndex(wi.ItemIndex,CurrentScene,t.position);
            }
          }
          t.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Records a state without creating anything; the object appears the next time LoadCurrentScene
    /// runs in a matching scene. Rotation and scale come from the prefab found for type and name,
    /// and isWorldItem is always true.
    /// </summary>
    public void AddItem(int type,string name,string scene,string targetName,Vector3 position,int index)
    {
        if (NetworkClient.connection == null || NetworkClient.connection.identity == null) {return;}
        Player p=NetworkClient.connection.identity.GetComponent<Player>();
        if (p==null) {return;}
        if (!p.isLocalPlayer){return;} 

        Debug.Log("WORLDITEMMANAGER ADDTIEM "+index+position+" "+type+" "+name);
        PrefabMap pm=LookupPrefabMap(type,name);
        wordItemStates.Add(new WorldItemState(type, name, scene, targetName, position, pm.Prefab.transform.rotation, pm.Prefab.transform.localScale, index, true));
    }

    /// <summary>
    /// Forgets the saved states for every scene but leaves existing objects in place.
    /// </summary>
    public void ClearItems(){
        if (NetworkClient.connection == null || NetworkClient.connection.identity == null) {return;}
        Player p=NetworkClient.connection.identity.GetComponent<Player>();
        if (p==null) {return;}
        if (!p.isLocalPlayer){return;} 
        
        wordItemStates.Clear();
    }




}
