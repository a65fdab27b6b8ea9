/*
 * Keeps a client-side inventory of up to nine entries as two parallel lists, item kinds and
 * world-item indices, and draws it into child slots named InventorySlot_1 to InventorySlot_9. Each
 * change through AddItem, DropItem, PopulateInventory or ClearItems edits the lists and then calls
 * ShiftSlots, which removes every slot icon and redraws them in list order, so list position i
 * maps to slot i+1. A filled slot's ExitButton drops the item at that position, either through
 * Player.SetWorldItemByIndex when DropReady is set or by spawning its prefab beside the
 * Player-tagged object. The updated index list then goes to Player.UpdateInventory.
 */
using Mirror;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class InventoryManager : MonoBehaviour {
    /// <summary>
    /// One row of the kind lookup table: sizeX and sizeY become the slot icon's sizeDelta, and
    /// scale is applied uniformly to a dropped item's spawned prefab.
    /// </summary>
    public struct InventoryDisplayMapping
    {
        public string name;
        public int kind;
        public int index;
        public GameObject prefabObject;
        public Sprite prefabIcon;
        public float sizeX;
        public float sizeY;
        public float scale;
        public InventoryDisplayMapping(string n, int k, int i, GameObject prefab, Sprite icon, float x, float y, float s)
        {
            name = n;
            kind = k;
            index = i;
            prefabObject = prefab;
            prefabIcon = icon;
            sizeX = x;
            sizeY = y;
            scale = s;
        }
    };

    /// <summary>
    /// index holds the 1-based slot number taken from the slot's name.
    /// </summary>
    public struct InventorySlot
    {
        public int index;
        public GameObject target;
    };

    public Button ExitBtn;

    public GameObject prefabWifiObject;
    public Sprite prefabWifiIcon;
    public GameObject prefabUsbObject;
    public Sprite prefabUsbIcon;
    public GameObject prefabBadgeObject;
    public Sprite prefabBadgeIcon;
    public GameObject prefabCloudObject;
    public Sprite prefabCloudIcon;
    public GameObject prefabPhoneObject;
    public Sprite prefabPhoneIcon;

    public InventoryDisplayMapping[] InventoryMapping;

    /// <summary>
    /// Both lists must stay the same length and order, because element i of each describes the same
    /// item. With these starting values, the kind-0 entry has no mapping, so slot 1 stays empty and
    /// AddItem's limit of nine leaves room for eight more items.
    /// </summary>
    public List<int> InventoryItems = new List<int>(){ 0 };
    public List<long> InventoryItemsByIndex = new List<long>() { 0 };

    /// <summary>
    /// Holds the most recently bound drop delegate; each EnableExitButton call overwrites it, while
    /// every button keeps its own listener.
    /// </summary>
    UnityEngine.Events.UnityAction action;
    /// <summary>
    /// Chooses the drop path in DropItem; Start resets it to false.
    /// </summary>
    public bool DropReady;

    private void Awake()
    {
        // Built in Awake from the inspector-assigned prefabs and icons. ShiftSlots takes icons and
        // DropItem takes prefabs from this table, and a kind missing from it is never drawn.
        InventoryMapping = new InventoryDisplayMapping[] {
            new InventoryDisplayMapping("usb", 1, 0,
                prefabUsbObject, prefabUsbIcon, 20, 40, 0.4f),
            new InventoryDisplayMapping("cloud", 2, 0,
                prefabCloudObject, prefabCloudIcon, 40, 24, 0.4f),
            new InventoryDisplayMapping("wifi", 3, 0,
                prefabWifiObject, prefabWifiIcon, 35, 40, 0.2f),
            new InventoryDisplayMapping("badge", 16, -16,
                prefabBadgeObject, prefabBadgeIcon, 40, 40, 0.2f),
            new InventoryDisplayMapping("phone", 17, -17,
                prefabPhoneObject, prefabPhoneIcon, 25, 40, 0.2f)
        };
    }

    // Start is called before the first frame update
    void Start() {
        ExitBtn.onClick.AddListener(() =>
        {
            CloseMenu();
        });

        // The menu starts hidden; Start runs after Awake, so the mapping table already exists when
        // any later call draws slots.
        this.gameObject.SetActive(false);
        DropReady = false;
    }

    // Update is called once per frame
    void Update() {
    }

    private void CloseMenu()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Linear search that returns the first row with a matching kind, or null when none matches.
    /// </summary>
    private InventoryDisplayMapping? LookupItem(int kind)
    {
        foreach(InventoryDisplayMapping item in InventoryMapping)
        {
            if(item.kind == kind)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Scans slots 1 to 9 in order, skips slot names missing from the hierarchy, and returns the
    /// first slot with no "Item" child, or null when all are filled.
    /// </summary>
    private InventorySlot? LookupNextEmptySlot()
    {
        for (int i = 1; i < 10; i++)
        {
            string name = string.Format("InventorySlot_{0}", i);
            Transform t = this.gameObject.transform.Find(name);
            if (t != null)
            {
                InventorySlot slot;
                slot.target = t.gameObject;
                slot.index = i;
                Transform itemTransform = slot.target.transform.Find("Item");
                if (itemTransform == null)
                {
                    return slot;
                }
            }
        }
        return null;
    }

    private void ShiftSlots()
    {
        // Clear out each slot
        // Must clear out everything each time, because dropping an item puts a hole in the middle of the list.

        for (int i = 1; i < 10; i++)
        {
            string name = string.Format("InventorySlot_{0}", i);
            Transform t = this.gameObject.transform.Find(name);
            if (t != null)
            {
                GameObject slot = t.gameObject;
                // Passing true includes inactive children, and the slot's own transform is in the
                // result but never matches the "Item" name.
                Transform[] childs = slot.GetComponentsInChildren<Transform>(true);
                foreach (Transform child in childs)
                {
                    if (child.gameObject.name == "Item")
                    {
                        Destroy(child.gameObject);
                    }
                }
                // Every slot's drop button is switched off here, and the second pass switches it
                // back on only for slots that receive an icon.
                DisableExitButton(slot);
            }
        }

        // i is the list position and the target slot is i+1. For lists [0, 3, 1], kind 0 has no
        // mapping and slot 1 stays empty, wifi lands in slot 2 with a button that drops position
        // 1, and usb lands in slot 3.
        for (int i = 0; i < InventoryItems.Count; i++)
        {
            int kind = InventoryItems[i];
            InventoryDisplayMapping? mapItem = LookupItem(kind);
            if (mapItem != null)
            {
                InventoryDisplayMapping item = (InventoryDisplayMapping)mapItem;

                string name = string.Format("InventorySlot_{0}", i + 1);
                Transform t = this.gameObject.transform.Find(name);
                if (t != null)
                {
                    Debug.Log("Adding " + kind + " to " + name);

                    GameObject slotItem = new GameObject { name = "Item" };

                    Image image = slotItem.AddComponent<Image>();
                    image.sprite = item.prefabIcon;

                    // Adding an Image gives the object a RectTransform; zeroing anchoredPosition
                    // and setting sizeDelta places the icon on the slot at the mapping's size.
                    slotItem.GetComponent<RectTransform>().SetParent(t);
                    slotItem.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
                    slotItem.GetComponent<RectTransform>().sizeDelta = new Vector2(item.sizeX, item.sizeY);

                    slotItem.SetActive(true);

                    EnableExitButton(t.gameObject, i);
                }
            }
        }
        Debug.Log("ShiftSlots Redraw");
    }

    /// <summary>
    /// index is a list position, which matches the value captured by EnableExitButton during the
    /// latest redraw. Nothing happens unless the connection's identity belongs to the local player.
    /// </summary>
    public void DropItem(int index)
    {
        if (NetworkClient.connection == null ||
            NetworkClient.connection.identity == null)
        {
            return;
        }

        Player player = NetworkClient.connection.identity.GetComponent<Player>();
        if (player == null)
        {
            return;
        }

        if (!player.isLocalPlayer)
        {
            return;
        }

        if (InventoryItems.Count <= index)
        {
            return;
        }

        InventoryDisplayMapping? mapItem = LookupItem(InventoryItems[index]);
        InventoryDisplayMapping item = (InventoryDisplayMapping)mapItem;

        // With DropReady set, the item goes back through the player by its world index; otherwise
        // a copy of its prefab is spawned half a unit above the Player-tagged object.
        if (DropReady && index >= 0)
        {
            player.SetWorldItemByIndex((int)InventoryItemsByIndex[index]);
        }
        else
        {
            GameObject playerObject = GameObject.FindWithTag("Player");
            if (playerObject == null)
            {
                return;
            }
            // These new gameobjects should be scoped under a "Dynamic World" object
            // to make it easy to add, clear, and destroy
            GameObject iObject = Instantiate(item.prefabObject,
                new Vector3(playerObject.transform.position.x, playerObject.transform.position.y + 0.5f, playerObject.transform.position.z),
                Quaternion.identity);
            iObject.transform.localScale = new Vector3(item.scale, item.scale, item.scale);
            // The spawned object carries the same world index that the inventory held, so the
            // world item and the saved record stay linked.
            iObject.GetComponent<WorldItem>().ItemIndex = (int)InventoryItemsByIndex[index];
            GameObject worldItemManagerObject = GameObject.FindWithTag("InstanceWorldItems");
            iObject.transform.parent = worldItemManagerObject.transform;
        }

        // Both lists drop the same position to stay parallel. ShiftSlots then moves later items up
        // one slot and rebinds their buttons to their new positions.
        InventoryItems.RemoveAt(index);
        InventoryItemsByIndex.RemoveAt(index);
        player.UpdateInventory(InventoryItemsByIndex);
        ShiftSlots();
    }

    public void EnableExitButton(GameObject target, int index)
    {
        Transform exitButton = target.transform.Find("ExitButton");
        Button button = exitButton.gameObject.GetComponent<Button>();
        button.onClick.RemoveAllListeners();

        // The lambda captures this index value, which becomes stale once the list shifts, so
        // ShiftSlots must rebind every button after each change.
        action = () => DropItem(index);
        button.onClick.AddListener(action);

        exitButton.gameObject.SetActive(true);
    }

    public void DisableExitButton(GameObject target)
    {
        Transform exitButton = target.transform.Find("ExitButton");
        exitButton.gameObject.SetActive(false);

        Button button = exitButton.gameObject.GetComponent<Button>();
        button.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Returns false without changes when the list already holds nine entries, counting any
    /// unmapped ones. On success the new entry is drawn in the slot after the current last one.
    /// </summary>
    public bool AddItem(int kind, int index)
    {
        if (InventoryItems.Count >= 9)
        {
            return false;
        }

        InventoryItems.Add(kind);
        InventoryItemsByIndex.Add(index);

        ShiftSlots();

        Player player = NetworkClient.connection.identity.GetComponent<Player>();
        if (player != null)
        {
            player.UpdateInventory(InventoryItemsByIndex);
        }

        return true;
    }

    /// <summary>
    /// The given lists are stored by reference, not copied, so later edits here change the caller's
    /// lists too; both must have matching lengths.
    /// </summary>
    public void PopulateInventory(List<long> inventoryIndex, List<int> inventory)
    {
        InventoryItemsByIndex = inventoryIndex;
        InventoryItems = inventory;
        ShiftSlots();
    }

    /// <summary>
    /// Clearing removes the kind-0 entry as well, so all nine slots become usable afterwards.
    /// </summary>
    public void ClearItems()
    {
        InventoryItemsByIndex.Clear();
        InventoryItems.Clear();
        ShiftSlots();
    }
}
