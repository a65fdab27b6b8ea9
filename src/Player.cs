/*
 * The networked player on the network player prefab (tag NetworkPlayer). It holds the game state
 * (playerPkg) that the game logic server keeps, asks the server through Utils to check, create,
 * load and save a game, and hands the replies to the scripts: world items to the WorldItemManager,
 * the inventory to the InventoryManager, desk, phone and question items to their panels and the
 * collections to the CollectionManager and the Hacktron device. Menus listen to its static events.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Mirror;
using CommonUtils;
using GameProtobuf;

public class Player : NetworkBehaviour
{
    [SyncVar]
    public string playerName;
    [SyncVar]
    public string playerId;
    [SyncVar]
    public bool playerExists;
    [SyncVar]
    public bool playerMoving;
    [SyncVar]
    public bool playerWaving;

    /// <summary>
    /// The server's copy of the game state. ClearGame sets it to null; CmdSaveGame and DeskTrigger
    /// skip their use of it in that case.
    /// </summary>
    public PlayerPackage playerPkg;

    /// <summary>
    /// OnCheck carries whether the player exists, OnSaveGame carries the saved flag, and OnLoadGame
    /// carries the serialized PlayerData.
    /// </summary>
    public static event System.Action<Player, bool> OnCheck;
    public static event System.Action<Player> OnNewGameCreate;
    public static event System.Action<byte[]> OnLoadGame;
    public static event System.Action<Player, bool> OnSaveGame;

    // The properties Mirror's weaver writes for each sync var.
    public string NetworkplayerName { get { return playerName; } set { playerName = value; } }
    public string NetworkplayerId { get { return playerId; } set { playerId = value; } }
    public bool NetworkplayerExists { get { return playerExists; } set { playerExists = value; } }
    public bool NetworkplayerMoving { get { return playerMoving; } set { playerMoving = value; } }
    public bool NetworkplayerWaving { get { return playerWaving; } set { playerWaving = value; } }

    /// <summary>
    /// Built fresh from the synced id and name on each call, so each request carries the current
    /// values.
    /// </summary>
    private PlayerData RequestData()
    {
        return new PlayerData { Id = playerId, Name = playerName };
    }

    public void CheckPlayerExists()
    {
        // The check is a round trip. The command runs Utils.CheckPlayer on the server, and
        // CheckReceive sends a result to clients, where RpcCheckReceive raises OnCheck.
        CmdCheckPlayerExists();
    }

    [Command]
    void CmdCheckPlayerExists()
    {
        new Utils().CheckPlayer(this, RequestData());
    }

    public void CheckReceive(bool exists)
    {
        RpcCheckReceive(exists);
    }

    [ClientRpc]
    void RpcCheckReceive(bool exists)
    {
        OnCheck?.Invoke(this, exists);
    }

    [Command]
    public void NewGame(int avatar)
    {
        PlayerData playerData = RequestData();
        // The chosen avatar index travels to the server as PlayerData.Prefab.
        playerData.Prefab = (ulong)avatar;
        Utils.NewGame(this, playerData);
    }

    [Command]
    public void LoadGame()
    {
        Utils.LoadGame(this, RequestData());
    }

    public void SaveGame()
    {
        // Runs on the client. The avatar's position and the active scene name go to the server,
        // and nothing is sent when there is no avatar.
        GameObject avatar = GameObject.FindWithTag("Player");
        if (avatar != null)
        {
            CmdSaveGame(avatar.transform.position, SceneManager.GetActiveScene().name);
        }
    }

    [Command]
    void CmdSaveGame(Vector3 position, string scene)
    {
        // With no package the transform is skipped, but Utils.SaveGame is still called.
        if (playerPkg != null)
        {
            // Position holds x, y and z in that order, the same order InitWorld reads from item
            // transforms.
            playerPkg.PlayerData.Transform = new GameProtobuf.Transform
            {
                Position = { position.x, position.y, position.z },
                CurrentScene = scene
            };
        }
        Utils.SaveGame(this);
    }

    public void OnServerInitNewGame()
    {
        // World items are placed and the inventory RPC is sent before the event is raised.
        InitWorld();
        OnNewGameCreate?.Invoke(this);
    }

    public void OnServerInitLoadGame()
    {
        InitWorld();
        OnLoadGame?.Invoke(Utils.ProtoSerialize(playerPkg.PlayerData));
    }

    /// <summary>
    /// Places every enabled item with coordinates that is not in the inventory and fills the
    /// inventory with the indexes in PlayerData.Inventory and their items' kinds.
    /// </summary>
    private void InitWorld()
    {
        // Inventory entries are indexes into WorldItems.List, and kinds runs parallel to them. For
        // example, an inventory of [3, 7] gives the types of items 3 and 7, and neither item is
        // placed in the world.
        List<long> inventory = new List<long>(playerPkg.PlayerData.Inventory);
        List<int> kinds = new List<int>();
        foreach (long index in inventory)
        {
            kinds.Add((int)playerPkg.WorldItems.List[(int)index].Type);
        }

        GameObject worldItemObject = GameObject.FindWithTag("WorldItemManager");
        if (worldItemObject != null)
        {
            WorldItemManager worldItemManager = worldItemObject.GetComponent<WorldItemManager>();
            for (int i = 0; i < playerPkg.WorldItems.List.Count; i++)
            {
                GameProtobuf.WorldItem item = playerPkg.WorldItems.List[i];
                // Only items that are enabled, have coordinates and are not held get placed. The
                // list index i goes with each one, the same index that the commands below take.
                if (item.Enabled && item.HasCoords && !inventory.Contains(i))
                {
                    Vector3 position = new Vector3((float)item.Transform.Position[0], (float)item.Transform.Position[1], (float)item.Transform.Position[2]);
                    worldItemManager.AddItem((int)item.Type, item.Name, item.Transform.CurrentScene, item.TargetName, position, i);
                }
            }
        }
        // The RPC is sent even when no WorldItemManager is found.
        RpcPopulateInventory(inventory, kinds);
    }

    [ClientRpc]
    void RpcPopulateInventory(List<long> inventory, List<int> kinds)
    {
        if (GameUIManager.Instance != null)
        {
            GameUIManager.Instance.InventoryMenu.GetComponent<InventoryManager>().PopulateInventory(inventory, kinds);
        }
    }

    public void OnClientSaveGame(bool saved)
    {
        OnSaveGame?.Invoke(this, saved);
    }

    public void ClearGame()
    {
        // Clears the inventory panel and the placed world items before dropping the package.
        if (GameUIManager.Instance != null)
        {
            GameUIManager.Instance.InventoryMenu.GetComponent<InventoryManager>().ClearItems();
        }
        GameObject worldItemObject = GameObject.FindWithTag("WorldItemManager");
        if (worldItemObject != null)
        {
            worldItemObject.GetComponent<WorldItemManager>().ClearItems();
        }
        playerPkg = null;
    }

    [Command]
    public void UpdateInventory(List<long> inventory)
    {
        // Replaces the whole inventory with the list sent rather than merging.
        playerPkg.PlayerData.Inventory.Clear();
        playerPkg.PlayerData.Inventory.AddRange(inventory);
    }

    [Command]
    public void AddPassword(int index)
    {
        GameProtobuf.WorldItem item = playerPkg.WorldItems.List[index];
        // Every dialog pair keyed password adds its value, so one item can give several. Disabling
        // the item afterwards keeps DeskTrigger from offering it again.
        foreach (DialogMap pair in item.Dialog)
        {
            if (pair.Key == "password")
            {
                playerPkg.PlayerData.PasswordManager.Add(pair.Value);
            }
        }
        item.Enabled = false;
    }

    [Command]
    public void UpdateWorldItemByIndex(int index, string scene, Vector3 position)
    {
        GameProtobuf.WorldItem item = playerPkg.WorldItems.List[index];
        item.Transform = new GameProtobuf.Transform
        {
            Position = { position.x, position.y, position.z },
            CurrentScene = scene
        };
        // HasCoords lets InitWorld place the item at this transform the next time the world is
        // built.
        item.HasCoords = true;
    }

    public void SetWorldItem(GameProtobuf.WorldItem item, int index)
    {
        playerPkg.WorldItems.List[index] = item;
        // Both setters end with a collection check, so progress follows each change to the item
        // list.
        new Utils().CheckCollections(this);
    }

    [Command]
    public void SetWorldItemByIndex(int index)
    {
        playerPkg.WorldItems.List[index].Enabled = false;
        new Utils().CheckCollections(this);
    }

    public void CheckCollectionsReceive(byte[] data)
    {
        Collections collections = Utils.ProtoDeserialize<Collections>(data);
        // A null result ends here without touching either display.
        if (collections == null)
        {
            return;
        }
        CollectionManager collectionManager = FindObjectOfType<CollectionManager>();
        if (collectionManager != null)
        {
            // The same list goes to the on-screen CollectionManager and to the Hacktron menu.
            collectionManager.SetCollectionContent(collections.List);
        }
        if (GameUIManager.Instance != null)
        {
            GameUIManager.Instance.HackatronMenu.SetCollectionContent(collections.List);
        }
    }

    /// <summary>
    /// Hands each enabled item on this desk to the active computer panel by its kind, and the
    /// password manager to the login popup.
    /// </summary>
    public void DeskTrigger(string scene, string desk)
    {
        Debug.Log("DESK " + scene + " " + desk);
        ComputerUIManager computer = FindObjectOfType<ComputerUIManager>();
        if (computer == null || playerPkg == null)
        {
            return;
        }
        for (int i = 0; i < playerPkg.WorldItems.List.Count; i++)
        {
            GameProtobuf.WorldItem item = playerPkg.WorldItems.List[i];
            // An item must be enabled, target this desk and sit in this scene. One with no
            // transform gives null through ?., so it never matches a non-null scene.
            if (!item.Enabled || item.TargetName != desk || item.Transform?.CurrentScene != scene)
            {
                continue;
            }
            // Types 5, 6, 8 and 11 go to SetEmailContent, SetLoginContent, SetCryptoContent and
            // SetJelloContent. Any other type on the desk is ignored.
            switch (item.Type)
            {
                case 5:
                    computer.SetEmailContent(item, i);
                    break;
                case 6:
                    computer.SetLoginContent(item, i);
                    break;
                case 8:
                    computer.SetCryptoContent(item, i);
                    break;
                case 11:
                    computer.SetJelloContent(item, i);
                    break;
            }
        }
        // Sent after the loop, even when no item matched, with a copy of the password manager as a
        // plain list.
        RpcSetGenericContent(new List<string>(playerPkg.PlayerData.PasswordManager));
    }

    [ClientRpc]
    void RpcSetGenericContent(List<string> passwordManager)
    {
        ComputerUIManager computer = FindObjectOfType<ComputerUIManager>();
        if (computer != null)
        {
            computer.SetGenericContent(passwordManager);
        }
    }

    public void LookUpPhoneItem(int index)
    {
        GameProtobuf.WorldItem item = playerPkg.WorldItems.List[index];
        PhoneUIManager phone = GameUIManager.Instance.PhoneMenu;
        // A disabled item shows the panel's dialog instead of opening the menu with its content.
        if (!item.Enabled)
        {
            phone.DisplayDialog();
            return;
        }
        phone.OpenMenu();
        phone.SetContent(item, index);
    }

    public void LookUpQuestionItem(int index)
    {
        GameProtobuf.WorldItem item = playerPkg.WorldItems.List[index];
        QuestionBoxManager questionBox = GameUIManager.Instance.QuestionBox;
        if (!item.Enabled)
        {
            questionBox.DisplayDialog();
            return;
        }
        questionBox.OpenMenu();
        questionBox.SetContent(item, index);
    }

    public void UpdateHackatron()
    {
        GameUIManager.Instance.HackatronMenu.OpenMenu();
        new Utils().CheckCollections(this);
    }

    [Command]
    public void UpdateAnim(bool moving)
    {
        NetworkplayerMoving = moving;
    }

    public void UpdateAnimWave()
    {
        // Only the local player reports, sending whether Z is held at the moment of the call.
        if (isLocalPlayer)
        {
            CmdUpdateAnimWave(Input.GetKey(KeyCode.Z));
        }
    }

    [Command]
    void CmdUpdateAnimWave(bool waving)
    {
        NetworkplayerWaving = waving;
    }

    /// <summary>
    /// The positions of the children of the object named target, when scene is the active scene.
    /// </summary>
    public static List<Vector3> GeneratePath(string scene, string target)
    {
        List<Vector3> path = new List<Vector3>();
        GameObject waypoints = GameObject.Find(target);
        // GameObject.Find only finds active objects, so an inactive or missing path object gives
        // an empty list. Positions are world positions.
        if (waypoints == null || SceneManager.GetActiveScene().name != scene)
        {
            return path;
        }
        for (int i = 0; i < waypoints.transform.childCount; i++)
        {
            path.Add(waypoints.transform.GetChild(i).position);
        }
        return path;
    }
}
