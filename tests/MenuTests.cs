/*
 * Checks the menu flow: help and exit panels, both pairs of save and load buttons, avatar
 * selection in the new game scene, restoring a saved game, and the scene name label. Helpers read
 * the avatar position, whether a spawned clone of a named item exists, and the active scene name.
 * SignInAndLoad opens a new session for an existing user id and loads its save. Every test begins
 * with Game.Start or Game.NewGame, so earlier scene and log state does not carry over.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests
{
    static Vector3 Avatar => GameObject.FindWithTag("Player").transform.position;
    /// <summary>
    /// Spawned items are matched by instance name, which is the item name followed by a (Clone)
    /// suffix.
    /// </summary>
    static bool Placed(string item) => Object.FindObjectsOfType<WorldItem>().Any(w => w.name == item + "(Clone)");
    static string Scene => SceneManager.GetActiveScene().name;

    // Signs in again as the same user (a new game session) and clicks Load Game.
    static void SignInAndLoad(string id)
    {
        Game.Start(id);
        Game.Play("click LoginBtn", "click LoadGameBtn", "wait 1");
    }

    [Fact]
    public void MainMenuHelpExitAndGameUIButtonsOpenAndClosePanels()
    {
        Game.Start(Guid.NewGuid().ToString("N"));
        Game.Play("click LoginBtn", "click HelpMenuBtn");
        Assert.True(Game.Active("HelpMenu"));
        Game.Play("click HelpExitBtn");
        Assert.False(Game.Active("HelpMenu"));
        Assert.True(Game.Active("Mainmenu"));
        Game.Play("click ExitGameBtn");
        Assert.False(Game.Active("Mainmenu"));
        Game.Play("click GameUIHelpBtn");
        Assert.True(Game.Active("Mainmenu"));
        Assert.False(Game.Active("Inventory"));
        Game.Play("click InventoryBtn");
        Assert.True(Game.Active("Inventory"));
    }

    [Fact]
    public void BothSaveButtonsSaveAndLoadGameBtn2GoesBackToTheSave()
    {
        Game.NewGame();
        // Each walk moves the avatar away from the saved spot, so a later load has to bring it
        // back. The final load clicks LoadGameBtn2 without reopening the help menu first.
        Game.Play("walk 0 -1 1", "click GameUIHelpBtn", "click SaveGameBtn");
        Vector3 first = Avatar;
        Game.Play("walk 0 -1 1", "click GameUIHelpBtn", "click LoadGameBtn2", "wait 1");
        Assert.Equal(first, Avatar);
        Assert.False(Game.Active("Mainmenu"));
        Game.Log.Clear();
        Game.Play("walk -1 0 1", "click GameUIHelpBtn", "click SaveGameBtn2");
        Assert.Contains("Gamesave Success!", Game.Log);
        Vector3 second = Avatar;
        Game.Play("walk 0 -1 1", "click LoadGameBtn2", "wait 1");
        Assert.Equal(second, Avatar);
    }

    [Fact]
    public void AvatarSelectionWrapsForwardStopsBackAndStartsAtTheNewGameSpawn()
    {
        Game.Start(Guid.NewGuid().ToString("N"));
        Game.Play("click LoginBtn", "click NewGameBtn");
        Assert.Equal("NewGame", Scene);
        Text label = Game.Find<Text>("SelectBtnText");
        // Forward wraps from the second avatar back to the first, while Back stops at the first
        // instead of wrapping. Selecting the second avatar stores prefab 1 and spawns it at the
        // NewGame SpawnEnter point.
        Assert.Equal("HackerGuy", label.text);
        Game.Play("click ForwardBtn");
        Assert.Equal("HackerGal", label.text);
        Game.Play("click BackBtn", "click BackBtn");
        Assert.Equal("HackerGuy", label.text);
        Game.Play("click ForwardBtn", "click ForwardBtn");
        Assert.Equal("HackerGuy", label.text);
        Game.Play("click ForwardBtn", "click SelectBtn", "wait 1");
        Assert.Equal("GameMain", Scene);
        Assert.False(Game.Active("PlayerMenu"));
        Assert.Equal(1UL, Game.Player.playerPkg.PlayerData.Prefab);
        Assert.Equal(GameObject.FindWithTag("NewGame").transform.Find("SpawnEnter").position, Avatar);
    }

    [Fact]
    public void LoadGameBtnRestoresSceneSpotInventoryAndWorldItems()
    {
        string id = Game.NewGame().NetworkplayerId;
        // The player picks up the USB item, enters the building and walks a step before saving.
        // The load then has to restore the scene, the position, inventory item 1 and the
        // building's items.
        Game.Play("enter usb", "key C", "enter bldg_10_enter", "walk 1 0 1", "click GameUIHelpBtn", "click SaveGameBtn");
        Vector3 saved = Avatar;
        SignInAndLoad(id);
        Assert.Equal("bldg_10_floor_1_scene", Scene);
        Assert.Equal(saved, Avatar);
        Assert.Equal(new[] { 1 }, Game.Inventory.InventoryItems);
        Assert.True(Placed("password") && Placed("female_npc"));
        // Back outdoors, the collected USB item is not spawned again, while other items such as
        // cloud are.
        Game.Play("enter OuterDoorTrigger");
        Assert.False(Placed("usb"));
        Assert.True(Placed("cloud"));
    }

    [Fact]
    public void LoadingAGameNeverSavedStartsAtTheNewGameSpawn()
    {
        // A user who made a game but never saved gets the starting state on load: GameMain, the
        // spawn point, the USB item placed and an empty inventory.
        string id = Game.NewGame().NetworkplayerId;
        SignInAndLoad(id);
        Assert.Equal("GameMain", Scene);
        Assert.Equal(GameObject.FindWithTag("NewGame").transform.Find("SpawnEnter").position, Avatar);
        Assert.True(Placed("usb"));
        Assert.Empty(Game.Inventory.InventoryItems);
    }

    [Fact]
    public void SceneNameShowsEachSceneDisplayNameAndNothingElsewhere()
    {
        Game.NewGame();
        Text name = Game.Find<Text>("SceneName");
        Assert.Equal("Main Campus", name.text);
        // The label follows each scene's display name and is blank once the new game scene opens.
        Game.Play("enter bldg_12_enter");
        Assert.Equal("Building 12 Floor 1", name.text);
        Game.Play("enter upstairs_level1");
        Assert.Equal("Building 12 Floor 2", name.text);
        Game.Play("click GameUIHelpBtn", "click NewGameBtn");
        Assert.Equal("", name.text);
    }
}
