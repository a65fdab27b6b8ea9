/*
 * NPC that receives items from the player. While the Player-tagged collider is inside its trigger,
 * it sets inTrigger on its NpcMovement and DropReady on the inventory, and clears both on exit.
 * Releasing Return in range plays a greeting, shows its dialog line and opens the inventory. The
 * GameUI lookup chain (tag, GameUIManager, InventoryManager) is repeated in each path and stops
 * silently at the first missing piece.
 */
using UnityEngine;

public class GsocCharacter : MonoBehaviour
{
    public bool inTrigger;
    public NpcMovement npcMovement;
    public string dialog = "How can I help you? Is there something you want to give me?";

    Animator _animator;

    // Start is called before the first frame update
    void Start()
    {
        _animator = GetComponent<Animator>();
        npcMovement = GetComponent<NpcMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        if (inTrigger == true && Input.GetKeyUp(KeyCode.Return))
        {
            _animator.SetTrigger("PlayerGreet");
            // Cleared at once, so a second Return only works after the player leaves and re-enters
            // the trigger.
            inTrigger = false;
            GameObject ui = GameObject.FindGameObjectWithTag("GameUI");
            if (ui == null)
            {
                return;
            }

            GameUIManager uiMan = ui.GetComponent<GameUIManager>();
            if (uiMan == null)
            {
                return;
            }
            // Used here only as a guard; the inventory is opened through ShowInventory.
            InventoryManager inv = uiMan.InventoryMenu.GetComponent<InventoryManager>();
            if (inv == null)
            {
                return;
            }

            DialogManager dialog = ui.GetComponent<DialogManager>();
            dialog.SetDialogContent(this.dialog);
            dialog.OpenDialogMenu();
            uiMan.ShowInventory();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            inTrigger = true;
            // Set before the UI lookups, so NpcMovement is updated even when the GameUI is
            // missing.
            npcMovement.inTrigger = true;

            GameObject ui = GameObject.FindGameObjectWithTag("GameUI");
            if (ui == null)
            {
                return;
            }

            GameUIManager uiMan = ui.GetComponent<GameUIManager>();
            if (uiMan == null)
            {
                return;
            }
            InventoryManager inv = uiMan.InventoryMenu.GetComponent<InventoryManager>();
            if (inv == null)
            {
                return;
            }
            // DropReady stays true only while the player is in range, because OnTriggerExit sets
            // it back to false.
            inv.DropReady = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            inTrigger = false;
            npcMovement.inTrigger = false;

            GameObject ui = GameObject.FindGameObjectWithTag("GameUI");
            if (ui == null)
            {
                return;
            }

            GameUIManager uiMan = ui.GetComponent<GameUIManager>();
            if (uiMan == null)
            {
                return;
            }
            InventoryManager inv = uiMan.InventoryMenu.GetComponent<InventoryManager>();
            if (inv == null)
            {
                return;
            }
            inv.DropReady = false;
        }
    }
}
