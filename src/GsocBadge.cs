/*
 * NPC that greets the player who releases Return inside its trigger and hands out a badge when
 * none exists. It first checks the inventory for a BADGE item, then checks the InstanceWorldItems
 * container for a badge already lying in the world. It spawns one at BadgeSpawnPoint only if
 * neither has one, picks dialogA for a new badge and dialogB otherwise, and then opens the dialog
 * menu.
 */
using UnityEngine;

public class GsocBadge : MonoBehaviour
{
    public Transform BadgeSpawnPoint;
    public GameObject badgePrefab;
    /// <summary>
    /// Set and cleared by the trigger callbacks for Player-tagged colliders, and read each frame.
    /// </summary>
    public bool inTrigger;

    Animator _animator;

    public string dialogA = "It looks like you need a badge. Here.";
    public string dialogB = "Hello! It's good weather we are having.";

    // Start is called before the first frame update
    void Start()
    {
        _animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // GetKeyUp is true only on the frame of release, so holding Return does not repeat the
        // action.
        if (inTrigger == true && Input.GetKeyUp(KeyCode.Return))
        {
            // play animation
            _animator.SetTrigger("PlayerGreet");

            // The greeting animation still plays even if a later lookup fails and the method
            // returns.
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
            DialogManager dialog = ui.GetComponent<DialogManager>();
            if (inv == null)
            {
                return;
            }

            bool hasBadge = false;
            // InventoryItems holds item kinds as ints, which are compared with the BADGE value.
            foreach (var item in inv.InventoryItems)
            {
                if (item == (int)ItemKinds.BADGE)
                {
                    hasBadge = true;
                    break;
                }
            }

            if (hasBadge)
            {
                dialog.SetDialogContent(dialogB);
            }
            else
            {
                // If no InstanceWorldItems object exists, no badge spawns and no dialog text is
                // set before the menu opens.
                GameObject worldInst = GameObject.FindWithTag("InstanceWorldItems");
                if (worldInst != null)
                {
                    bool isBadgeInWorld = false;
                    // Inactive children are included, so a hidden badge still counts as being in
                    // the world.
                    Transform[] inWorldItems = worldInst.GetComponentsInChildren<Transform>(true);
                    foreach (Transform child in inWorldItems)
                    {
                        WorldItem item = child.gameObject.GetComponent<WorldItem>();
                        if (item != null)
                        {
                            if (item.ItemKind == (int)ItemKinds.BADGE)
                            {
                                isBadgeInWorld = true;
                                break;
                            }
                        }
                    }
                    if (!isBadgeInWorld)
                    {
                        // The badge is parented to the world item container, so the next search
                        // finds it and a second badge is not spawned.
                        GameObject newBadge = Instantiate(badgePrefab, BadgeSpawnPoint.position, Quaternion.identity);
                        newBadge.transform.parent = worldInst.transform;

                        dialog.SetDialogContent(dialogA);
                    }
                    else
                    {
                        dialog.SetDialogContent(dialogB);
                    }
                }

            }
            dialog.OpenDialogMenu();

        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            inTrigger = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            inTrigger = false;
        }
    }
}
