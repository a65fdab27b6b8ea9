/*
 * Drives the example game through the Game helper and checks that the third-person avatar, its
 * Animator flags and the networked Player state stay in step. Each test starts from a fresh
 * sign-in, gives input or typed commands, and advances time with Program.Run or Host.Step. It then
 * reads back positions, tags and logged messages. The tests share static Game state and the scene
 * graph, so each one depends on Game.NewGame or Game.Start resetting that state first.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class AvatarTests
{
    [Fact]
    public void WalkJumpPickupAndWaveAnimateAndReachTheNetworkPlayer()
    {
        Player player = Game.NewGame();
        Transform avatar = GameObject.FindWithTag("Player").transform;
        Animator animator = avatar.GetComponent<Animator>();
        Vector3 start = avatar.position;
        // Holding Vertical at -1 for one second should move the avatar about 2 units down the z
        // axis with no sideways drift, which is a walk speed near 2 units per second. The z check
        // allows one decimal place and the x check three.
        Input.SetAxis("Vertical", -1f);
        Program.Run(1f);
        Assert.True(animator.GetBool("IsPlayerMoving") && player.NetworkplayerMoving);
        Assert.Equal(start.z - 2f, avatar.position.z, 1);
        Assert.Equal(start.x, avatar.position.x, 3);
        Input.SetAxis("Vertical", 0f);
        Program.Run(0.1f);
        Assert.False(animator.GetBool("IsPlayerMoving") || player.NetworkplayerMoving);

        // Space jumps only from the ground: a second press in the air adds nothing.
        Input.Press(KeyCode.Space);
        // After 0.2 s the avatar is in the air. The y range of 0.3 to 0.6 only holds if the second
        // press was ignored, and one more second lets it land back at exactly zero.
        Program.Run(0.2f);
        Input.Press(KeyCode.Space);
        Program.Run(0.2f);
        Assert.InRange(avatar.position.y, 0.3f, 0.6f);
        Program.Run(1f);
        Assert.Equal(0f, avatar.position.y);

        Assert.False(animator.GetBool("PlayerPickup"));
        // Picking up with C sets PlayerPickup on the animator at once, with no time step in
        // between.
        Game.Play("key C");
        Assert.True(animator.GetBool("PlayerPickup"));
        Input.Press(KeyCode.Z);
        // Waving is a one-frame pulse: NetworkplayerWaving is true after the first 1/60 s step and
        // is cleared by the next one.
        Host.Step(1f / 60f);
        Assert.True(animator.GetBool("PlayerWave") && player.NetworkplayerWaving);
        Host.Step(1f / 60f);
        Assert.False(player.NetworkplayerWaving);
    }

    [Fact]
    public void FallingOffTheGroundShowsGameOverThenTheMenuAndClearsTheGame()
    {
        Player player = Game.NewGame();
        InventoryManager inventory = Game.Inventory;
        // This walk leaves the avatar on the ground with item 3 in the inventory. Four more units
        // then carry it off the edge.
        Game.Play("enter wifi", "key C", "walk 1 0 44");
        Assert.Equal(new[] { 3 }, inventory.InventoryItems);
        Assert.Equal(0f, GameObject.FindWithTag("Player").transform.position.y);
        Assert.False(Game.Active("GameOverView"));

        Game.Play("walk 1 0 4");
        Assert.True(Game.Active("GameOverView") && Game.Active("GameOverCamera"));
        Assert.False(Game.Active("MainCamera") || Game.Active("Mainmenu"));
        // Game over drops the player package, empties the inventory and clears the world item
        // states. Two seconds later the menu replaces the game-over view.
        Assert.Null(player.playerPkg);
        Assert.Empty(inventory.InventoryItems);
        Assert.Empty(Object.FindObjectOfType<WorldItemManager>().wordItemStates);
        Game.Play("wait 2");
        Assert.True(Game.Active("Mainmenu"));
        Assert.False(Game.Active("GameOverView"));
    }

    [Fact]
    public void GameControllerSpawnsTheGameAtMainMenuAndResetsIt()
    {
        Game.Start(Guid.NewGuid().ToString("N"));
        Game.Play("click LoginBtn");
        GameController controller = GameController.Instance;
        GameObject avatar = controller.gamePlayer;
        // Signing in spawns the avatar at InitPlayerPosition and records the game UI, scene
        // changer and world item manager objects on the controller singleton.
        Assert.Same(GameObject.FindWithTag("Player"), avatar);
        Assert.Equal(controller.InitPlayerPosition.transform.position, avatar.transform.position);
        Assert.Same(GameUIManager.Instance.gameObject, controller.GameUI);
        Assert.Same(GameObject.FindWithTag("SceneChanger"), controller.SceneChanger);
        Assert.Same(GameObject.FindWithTag("WorldItemManager"), controller.WorldItemManager);
        Assert.Same(Game.Player, controller.networkPlayer);

        // A second GameController, as when the scene loads again, spawns nothing.
        SceneManager.LoadScene("MainMenu");
        Program.Run(0.5f);
        Assert.Single(Object.FindObjectsOfType<ThirdPersonMovement>());

        // ResetGame destroys the old avatar and spawns a new one tagged Player. The Unity == null
        // comparison is used because a destroyed object compares equal to null while its reference
        // is still set.
        controller.ResetGame();
        Assert.True(avatar == null);
        Assert.Same(GameObject.FindWithTag("Player"), controller.gamePlayer);

        string[] spawnedTags = new[] { "Player", "GameUI", "SceneChanger", "WorldItemManager" };
        controller.ResetMenu();
        foreach (string tag in spawnedTags)
        {
            Assert.Null(GameObject.FindWithTag(tag));
        }

        // The destroyed menu no longer answers the player's events.
        Game.Log.Clear();
        Game.Player.CheckReceive(true);
        Assert.DoesNotContain("OnPlayerCheck", Game.Log);

        // With no network player, InitGame still spawns the game.
        Game.Play("quit");
        controller.InitGame();
        foreach (string tag in spawnedTags)
        {
            Assert.NotNull(GameObject.FindWithTag(tag));
        }
    }
}
