/*
 * Makes a scene object pickable. While the player is inside its trigger, pressing C adds it to the
 * inventory (kinds 1, 2, 3, 16 and 17) or registers a password with the local Player (kind 7),
 * then destroys the object after a short delay. Other kinds ignore the key. The inventory is
 * looked up under the GameUI object at Start, and any item that falls below a height of -30 is
 * destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using Mirror;
using Unity;
using UnityEngine;

public class WorldItem : MonoBehaviour
{
    private InventoryManager inventory;
    public string ItemLabel;
    public string ItemTargetName;
    public int ItemKind;
    public int ItemIndex;

    public bool isWorldItem;

    private bool inTrigger = false;

    public Player player;

    public GameProtobuf.WorldItem gameItem;
    // Start is called before the first frame update
    void Start()
    {
        GetInventory();
    }

    // Update is called once per frame
    void Update()
    {
        if (inTrigger && Input.GetKeyDown(KeyCode.C))
        {
            switch (ItemKind)
            {
                case 1:
                case 2:
                case 3:
                case 16:
                case 17:
                    if (inventory != null)
                    {
                        // The object is destroyed only when AddItem reports success, so an item
                        // the inventory refuses stays in the world.
                        if (inventory.AddItem(ItemKind, ItemIndex))
                        {
                            StartCoroutine(ItemPickupDelay());
                        }
                    }
                    break;
                case 7:
                    SetPasswordItem();
                    StartCoroutine(ItemPickupDelay());
                    break;
                default:
                    break;
            }

            // Cleared after every press, even for kinds that are not handled, so the player must
            // leave and re-enter the trigger to try again.
            inTrigger = false;
        }
        
        if (transform.position.y < -30)
        {
            Destroy(gameObject);
        }
    }

    private void SetPasswordItem()
    {
        Player player = NetworkClient.connection.identity.GetComponent<Player>();
        if (player != null)
        {
            player.AddPassword(ItemIndex);
        }
       
    }

    private void SetContent(GameProtobuf.WorldItem item)
    {
        gameItem = item;

        // Copies type, name and target name from the protobuf item, so ItemKind, which selects the
        // pickup branch in Update, follows the server data.
        ItemKind = (int)gameItem.Type;
        ItemLabel = gameItem.Name;
        ItemTargetName = gameItem.TargetName;
    }

    IEnumerator ItemPickupDelay()
    {
        // The 0.8 second wait keeps the object visible while the pickup animation triggered on C
        // in ThirdPersonMovement plays.
        yield return new WaitForSeconds(0.8f);
        Destroy(this.gameObject);
    }

    private void GetInventory()
    {
        GameObject gameUI = GameObject.FindGameObjectWithTag("GameUI");
        if (gameUI != null)
        {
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

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            inTrigger = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            inTrigger = false;
        }
    }

    private void OnDestroy()
    {
        StopCoroutine(ItemPickupDelay());
    }
}
