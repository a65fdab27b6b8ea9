/*
 * Keeps a blocking object active in front of a door unless the player who enters the trigger
 * carries a badge in the inventory found under the GameUI object. Without a badge, the player's
 * emote is shown and pressing Return opens a dialog with dialogContent. Leaving the trigger
 * restores the blocker and hides the emote.
 */
using UnityEngine;

public class SecurityDoor : MonoBehaviour
{
    private InventoryManager inventory;

    public DialogManager dialogManager;
    public PlayerDialogManager playerDialogManager;
    public GameObject securityBlocker;
    public string dialogContent;
    public bool inTrigger = false;

    private void Start()
    {
        GetInventory();
        securityBlocker.SetActive(true);
    }
    private void Update()
    {
        // inTrigger is cleared once the dialog opens, so Return opens it only once per entry.
        if (inTrigger && Input.GetKeyUp(KeyCode.Return))
        {
            dialogManager.SetDialogContent(dialogContent);
            dialogManager.OpenDialogMenu();
            inTrigger = false;
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && inventory != null)
        {
            // Finding a badge hides the blocker and returns early, so inTrigger stays false and no
            // emote or dialog follows.
            foreach (int item in inventory.InventoryItems)
            {
                if (item == (int)ItemKinds.BADGE)
                {
                    securityBlocker.SetActive(false);
                    return;
                }
            }

            playerDialogManager = other.gameObject.GetComponent<PlayerDialogManager>();
            playerDialogManager.ShowEmote();
            inTrigger = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            securityBlocker.SetActive(true);
            playerDialogManager = other.gameObject.GetComponent<PlayerDialogManager>();
            playerDialogManager.HideEmote();
            inTrigger = false;
        }
    }

    private void GetInventory()
    {
        GameObject gameUI = GameObject.FindGameObjectWithTag("GameUI");
        if (gameUI != null)
        {
            dialogManager = gameUI.GetComponent<DialogManager>();

            // The true argument also searches inactive children, so an inventory panel that is
            // hidden at start is still found; if several children carry the tag, the last one
            // wins.
            Transform[] ts = gameUI.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in ts)
            {
                if (t.gameObject.tag == "Inventory")
                {
                    inventory = t.gameObject.GetComponent<InventoryManager>();
                }
            }
        }
    }

}
