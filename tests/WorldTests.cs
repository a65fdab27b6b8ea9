/*
 * Scene-level tests of the campus world: door triggers that switch scenes, C to pick items up, the
 * inventory panel, dialogs, NPC talk and movement, the Gsoc characters, and the security and
 * animated doors. Each test starts with Game.NewGame, drives it with Game.Play commands such as
 * enter, leave, key, click and wait, then checks both the live scene objects and the player's
 * saved playerPkg. Two index spaces meet there: Game.Inventory.InventoryItems holds item kinds,
 * while PlayerData.Inventory holds indexes into WorldItems.List, the same indexes Item reads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The world jobs: doors, picking up, the inventory, dialogs, NPCs, the Gsoc characters and doors.
public class WorldTests
{
    /// <summary>
    /// The dialog manager sits on the GameUIManager singleton's object.
    /// </summary>
    static DialogManager Dialog => GameUIManager.Instance.GetComponent<DialogManager>();
    /// <summary>
    /// One entry of the player's saved world item list; its Enabled flag and Transform follow the
    /// item in the scene.
    /// </summary>
    static GameProtobuf.WorldItem Item(int index) => Game.Player.playerPkg.WorldItems.List[index];
    static GameObject Avatar => GameObject.FindWithTag("Player");
    /// <summary>
    /// Spawned copies carry a (Clone) suffix, removed here so they match by base name; returns null
    /// when no such item exists, and At then throws.
    /// </summary>
    static GameObject Thing(string name) => Object.FindObjectsOfType<WorldItem>().FirstOrDefault(w => w.name.Replace("(Clone)", "") == name)?.gameObject;
    static Vector3 At(string name) => Thing(name).transform.position;
    /// <summary>
    /// A door's arrival point is its SpawnEnter child.
    /// </summary>
    static Vector3 Spawn(string door) => GameObject.Find(door).transform.Find("SpawnEnter").position;
    /// <summary>
    /// Names of inventory slots 1 to 9 that hold an Item child, in slot order, so a gap left by a
    /// removed item would show.
    /// </summary>
    static string[] Slots => Enumerable.Range(1, 9).Select(i => Game.Inventory.transform.Find("InventorySlot_" + i))
        .Where(s => s.Find("Item") != null).Select(s => s.name).ToArray();

    /// <summary>
    /// Each item is entered and C pressed while still inside it; the closing one-second wait lets
    /// the pickups finish before the caller checks.
    /// </summary>
    static void PickUp(params string[] items)
    {
        foreach (string item in items) Game.Play("enter " + item, "key C");
        Game.Play("wait 1");
    }

    [Fact]
    public void DoorsChangeSceneAndEachSceneKeepsItsItems()
    {
        Game.NewGame();
        // Eight seconds let zuck_npc walk more than two units from (25, 0, 20), so a position kept
        // on leaving the scene can be told from its start.
        Game.Play("wait 8");
        Vector3 zuck = At("zuck_npc");
        Assert.True(Vector3.Distance(zuck, new Vector3(25, 0, 20)) > 2f);

        Game.Play("enter bldg_10_enter");
        Assert.Equal("bldg_10_floor_1_scene", SceneManager.GetActiveScene().name);
        Assert.Equal(Spawn("OuterDoor"), Avatar.transform.position);
        // On leaving GameMain the NPC's position is written to entry 9 as doubles, and each scene
        // shows only its own items: the password inside, the usb outside.
        Assert.Equal(new[] { (double)zuck.x, zuck.y, zuck.z }, Item(9).Transform.Position);
        Assert.NotNull(Thing("password"));
        Assert.Null(Thing("usb"));

        Game.Play("enter OuterDoorTrigger");
        Assert.Equal("GameMain", SceneManager.GetActiveScene().name);
        Assert.Equal(Spawn("bldg_10_enter"), Avatar.transform.position);
        // Back in GameMain the NPC is restored near where it was left and the usb sits at (5, 0,
        // 10).
        Assert.True(Vector3.Distance(zuck, At("zuck_npc")) < 0.5f);
        Assert.Equal(new Vector3(5, 0, 10), At("usb"));
        Assert.Null(Thing("password"));

        // Building 16's second floor: out by its inner door onto a bridge, back over it to that door.
        Game.Play("enter bldg_16_enter", "enter upstairs_level1", "enter InnerDoorTrigger");
        // Leaving by the inner door lands at the bridge's spawn point, and crossing the bridge
        // lands at the inner door's.
        Assert.Equal(Spawn("bldg_16_17_bridge"), Avatar.transform.position);
        Game.Play("enter bldg_16_17_bridge");
        Assert.Equal(Spawn("InnerDoor"), Avatar.transform.position);
    }

    [Fact]
    public void CPicksUpItemsIntoTheInventoryAndPasswordsIntoThePasswordManager()
    {
        Game.NewGame();
        PickUp("usb", "cloud", "wifi", "badge", "phone");
        // Kind and index for each item: usb is kind 1 at index 0, cloud 2 at 1, wifi 3 at 2, badge
        // 16 at 3, phone 17 at 4.
        Assert.Equal(new[] { 1, 2, 3, 16, 17 }, Game.Inventory.InventoryItems);
        Assert.Equal(new long[] { 0, 1, 2, 3, 4 }, Game.Player.playerPkg.PlayerData.Inventory);
        Assert.Equal(5, Slots.Length);
        Assert.Null(Thing("usb"));

        Game.Play("enter bldg_10_enter");
        // A password goes into PasswordManager rather than the inventory, and its entry 5 is
        // disabled.
        PickUp("password");
        Assert.Equal(new[] { "northwind adventure ctf 2!" }, Game.Player.playerPkg.PlayerData.PasswordManager);
        Assert.False(Item(5).Enabled);
        Assert.Null(Thing("password"));
    }

    [Fact]
    public void CPicksUpOnlyInsideTheItemAndOnce()
    {
        Game.NewGame();
        // C after leaving the usb does nothing and a second C inside adds nothing more, so only
        // index 0 is stored.
        Game.Play("enter usb", "leave usb", "key C", "enter usb", "key C", "key C", "wait 1");
        Assert.Equal(new long[] { 0 }, Game.Player.playerPkg.PlayerData.Inventory);
    }

    [Fact]
    public void InventoryDropsIntoTheWorldGivesToGsocAndIsKeptOnSave()
    {
        Player player = Game.NewGame();
        PickUp("usb", "cloud", "wifi");
        // Dropping slot 2, the cloud, removes kind 2 and index 1, closes the gap in the slots and
        // puts the cloud half a unit above the avatar under InstanceWorldItems.
        Game.Play("click InventoryBtn", "click InventorySlot_2/ExitButton");
        Assert.Equal(new[] { 1, 3 }, Game.Inventory.InventoryItems);
        Assert.Equal(new long[] { 0, 2 }, player.playerPkg.PlayerData.Inventory);
        Assert.Equal(new[] { "InventorySlot_1", "InventorySlot_2" }, Slots);
        Assert.Equal(Avatar.transform.position + new Vector3(0, 0.5f, 0), At("cloud"));
        Assert.Equal("InstanceWorldItems", Thing("cloud").transform.parent.name);

        PickUp("cloud");
        // Picking it up again appends index 1 at the end rather than restoring its old place.
        Assert.Equal(new long[] { 0, 2, 1 }, player.playerPkg.PlayerData.Inventory);

        // Giving slot 1 to the Gsoc character hands over the usb, disabling entry 0 and leaving
        // kinds 3 and 2, and the usb progress reads 1|1.
        Game.Play("enter GsocCharacter", "key Return", "click InventorySlot_1/ExitButton");
        Assert.False(Item(0).Enabled);
        Assert.Equal(new[] { 3, 2 }, Game.Inventory.InventoryItems);
        Assert.Equal("1|1", Game.TextOf("UsbProgress"));

        string id = player.NetworkplayerId;
        Game.Play("click GameUIHelpBtn", "click SaveGameBtn");
        Assert.Contains("Gamesave Success!", Game.Log);
        // The player id is kept so a fresh start with it can load the save, which restores both
        // kinds in order and the same slot layout.
        Game.Start(id);
        Game.Play("click LoginBtn", "click LoadGameBtn", "wait 1");
        Assert.Equal(new[] { 3, 2 }, Game.Inventory.InventoryItems);
        Assert.Equal(new[] { "InventorySlot_1", "InventorySlot_2" }, Slots);
    }

    [Fact]
    public void DialogSignPagesOnReturnAndExitCloses()
    {
        Game.NewGame();
        Game.Play("enter Sign");
        Assert.NotNull(GameObject.Find("Emote"));
        Game.Play("key Return");
        Assert.True(Dialog.DialogMenu.activeSelf);
        Assert.Equal("Welcome to the campus! Flags hide in the buildings, on", Dialog.textDisplay.text);
        // Each Next shows one more page: two clicks after the first page reach the third, and one
        // more reaches the last, where Next is hidden.
        Game.Play("click DialogNextBtn", "click DialogNextBtn");
        Assert.Equal("talk or use a desk, and open the Hacktron to see your", Dialog.textDisplay.text);
        Assert.True(Dialog.NextBtn.gameObject.activeSelf);
        Game.Play("click DialogNextBtn");
        Assert.Equal("flags.", Dialog.textDisplay.text);
        Assert.False(Dialog.NextBtn.gameObject.activeSelf);
        // Return right after Exit does not reopen the dialog, and the text is cleared.
        Game.Play("click DialogExitBtn", "key Return");
        Assert.False(Dialog.DialogMenu.activeSelf);
        Assert.Equal("", Dialog.textDisplay.text);
        Game.Play("leave Sign");
        Assert.Null(GameObject.Find("Emote"));
    }

    [Fact]
    public void NpcsSayARandomLineAndTheWorldItemNpcMarksItsItem()
    {
        Game.NewGame();
        Game.Play("enter zuck_npc", "key Return");
        // Talking to zuck_npc disables its entry 9, while female_npc leaves entry 10 enabled.
        Assert.False(Item(9).Enabled);
        Assert.Equal("Oh, you found me! Mark me down as found.", Dialog.textDisplay.text);

        Game.Play("click DialogExitBtn", "enter bldg_10_enter", "enter female_npc", "key Return");
        Assert.True(Item(10).Enabled);
        Assert.True(Dialog.DialogMenu.activeSelf);
        // The line is picked at random, so the shown text need only be a non-empty prefix of one
        // of the NPC's dialogMap lines.
        Assert.Contains(Thing("female_npc").GetComponent<NPCManager>().dialogMap, l => Dialog.textDisplay.text.Length > 0 && l.StartsWith(Dialog.textDisplay.text));
    }

    [Fact]
    public void NpcWalksItsPathThenStopsAndFacesThePlayer()
    {
        Game.NewGame();
        NpcMovement zuck = Thing("zuck_npc").GetComponent<NpcMovement>();
        Transform path = GameObject.Find("ZuckPath").transform;
        // The path is the ZuckPath children's positions in child order.
        Assert.Equal(Enumerable.Range(0, path.childCount).Select(i => path.GetChild(i).position), zuck.path);
        Game.Play("wait 6");
        Vector3 walked = zuck.transform.position;
        // After six seconds the NPC has moved along +x with z still 20.
        Assert.True(walked.x > 25.5f && walked.x < 35f && walked.z == 20f);

        Collider player = Avatar.GetComponent<Collider>();
        Avatar.transform.position = walked + new Vector3(0, 0, 3);
        // With the player three units ahead in +z, entering the trigger stops the NPC where it is
        // and turns it to face +z; leaving lets it go on along +x.
        zuck.SendMessage("OnTriggerEnter", player);
        Game.Play("wait 2");
        Assert.Equal(walked, zuck.transform.position);
        Assert.True(Vector3.Dot(zuck.transform.forward, Vector3.forward) > 0.99f);
        zuck.SendMessage("OnTriggerExit", player);
        Game.Play("wait 1");
        Assert.True(zuck.transform.position.x > walked.x);
    }

    [Fact]
    public void GsocTakesGiftsAndTheBadgeGiverGivesOneBadgeOnlyWhenThereIsNone()
    {
        Game.NewGame();
        GsocBadge giver = Object.FindObjectOfType<GsocBadge>();
        // Counts badges lying in the world by kind 16, so a badge held in the inventory does not
        // count.
        int Badges() => Object.FindObjectsOfType<WorldItem>().Count(w => w.ItemKind == 16);
        PickUp("badge");
        Game.Play("enter GsocBadge", "key Return");
        // While the player already holds a badge, the giver answers with dialogB and spawns
        // nothing.
        Assert.Equal(giver.dialogB, Dialog.textDisplay.text);
        Assert.Equal(0, Badges());

        Game.Play("enter GsocCharacter", "key Return");
        Assert.Equal("How can I help you? Is there something you want to give", Dialog.textDisplay.text);
        // Talking to the Gsoc character opens the inventory ready to give; the exit button hands
        // over the badge, entry 3 is disabled and leaving clears DropReady.
        Assert.True(Game.Inventory.gameObject.activeSelf && Game.Inventory.DropReady);
        Game.Play("click ExitButton", "leave GsocCharacter");
        Assert.False(Item(3).Enabled);
        Assert.Empty(Game.Inventory.InventoryItems);
        Assert.False(Game.Inventory.DropReady);

        Game.Play("enter GsocBadge", "key Return");
        Assert.Equal(giver.dialogA, Dialog.textDisplay.text);
        // With no badge left, the giver answers with dialogA and spawns one at BadgeSpawnPoint;
        // talking again gives dialogB and still only one badge.
        Assert.Equal(giver.BadgeSpawnPoint.position, At("badge"));
        Game.Play("key Return");
        Assert.Equal(giver.dialogB, Dialog.textDisplay.text);
        Assert.Equal(1, Badges());
    }

    [Fact]
    public void SecurityDoorOpensForABadgeElseTellsWhyAndDoorsAnimate()
    {
        Game.NewGame();
        GameObject blocker = Object.FindObjectOfType<SecurityDoor>().securityBlocker;
        Game.Play("enter SecurityDoor", "key Return");
        // Without a badge the blocker stays on and the dialog says why.
        Assert.True(blocker.activeSelf);
        Assert.Equal("Staff only: show a badge to open this door.", Dialog.textDisplay.text);
        Game.Play("click DialogExitBtn", "leave SecurityDoor");
        PickUp("badge");
        Game.Play("enter SecurityDoor");
        // Holding a badge, entering turns the blocker off and leaving turns it back on.
        Assert.False(blocker.activeSelf);
        Game.Play("leave SecurityDoor");
        Assert.True(blocker.activeSelf);

        Animator door = Object.FindObjectOfType<DoorTrigger>()._animator;
        Game.Play("enter Door");
        // Entering the door sets DoorOpen and clears DoorClose; leaving sets DoorClose.
        Assert.True(door.GetBool("DoorOpen") && !door.GetBool("DoorClose"));
        Game.Play("leave Door");
        Assert.True(door.GetBool("DoorClose"));
    }
}
