/*
 * Lets a player talk to an NPC or use a world item. The trigger collider marks the player as
 * nearby, and releasing Return then opens the shared dialog panel on the object tagged GameUI.
 * Ordinary NPCs show a random line from dialogMap. World items first tell the local Player to set
 * the item at ItemIndex and then show whatever text the dialog field holds. Entering or leaving
 * the trigger also sets the NpcMovement flag, so the character stops and faces the player while
 * they are near.
 */
using UnityEngine;
using Mirror;

public class NPCManager : MonoBehaviour
{

    public string ItemName;
    public int ItemIndex;
    /// <summary>
    /// A line is picked at each interaction. Random.Range with ints excludes the upper bound, so
    /// these 16 entries give indices 0 to 15.
    /// </summary>
    public string[] dialogMap = {"Have you heard this is the 10th hacktober?", "Anyone know when the sweet shop opens?",
    "Is the Red Team going to hack me too?","Ever get the feeling we're in a simulation?", 
    "Have you seen any foxes today?", 
    "Why doesn't superman fight cyber crime?\nBecause he's scared of krypto currency.",
    "There was a catastrophic cyber attack recently... The government is still looking for the hacker. They think he ran some ware.",
    "What’s the best way to catch a runaway robot?\nUse a botnet.",
    "Diff a day keeps the meets most away.",
    "Did you hear about that SEV?",
    "Is it just me or is 2020 all just a round of Jumanji.",
    "Do you know where the nearest microkitchen is?",
    "Don't look now, but we're already out of topo chico.",
    "I hope the AR pants app works.",
    "Q: Whats harder than herding cats?\nA: Herding cats over VC.",
    "Did you know this game was made by pixelbadger from the Red Team?"
    };


    public string dialog;

    public NpcMovement npcMovement;
    public bool inTrigger;
    public bool isWorldItem;
    void Start()
    {

        npcMovement = GetComponent<NpcMovement>();


    }

    // Update is called once per frame
    void Update()
    {
        if (inTrigger)
        {

            if (Input.GetKeyUp(KeyCode.Return)) // start
            {
                GameObject gameUI = GameObject.FindGameObjectWithTag("GameUI");
                if (gameUI == null)
                    return;
                // The panel is used only when a GameUIManager is present, even though the calls
                // below go to its DialogManager.
                if (gameUI.GetComponent<GameUIManager>() == null)
                    return;

                DialogManager dialogManager = gameUI.GetComponent<DialogManager>();
                // For world items the dialog field is not changed here, so its existing text is
                // what gets shown.
                if (isWorldItem)
                {
                    Player _player = NetworkClient.connection.identity.GetComponent<Player>();
                    if (_player == null)
                        return;
                    if (!_player.isLocalPlayer)
                        return;

                    _player.SetWorldItemByIndex(ItemIndex);

                }
                else
                {

                    int ndx = Random.Range(0, dialogMap.Length);
                    dialog = dialogMap[ndx];
                }

                dialogManager.SetDialogContent(dialog);
                dialogManager.OpenDialogMenu();

                // Cleared so that one key release opens one dialog; the player must leave and
                // re-enter the trigger to talk again.
                inTrigger = false;
            }

        }

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            inTrigger = true;
            // Requires an NpcMovement on the same object, since Start fetches it and this line
            // uses it without a null check.
            npcMovement.inTrigger = true;
          
        }
    }


    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            inTrigger = false;
            npcMovement.inTrigger = false;
        }
    }
}
