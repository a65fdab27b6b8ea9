/*
 * Exercises the desk computer in one building: the camera hand-off when the player presses Return
 * at a desk, and the email, terminal, login popup and Jello panels that each mark one world item
 * done. AtDesk signs in a new user and sits at Desk1. Revisit leaves and sits again, so the
 * computer reads the updated world items. Game.Done treats an item as solved once its Enabled flag
 * is false, and the progress labels show the solved count and the total separated by a bar.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The desk computer in Building 10 (jobs 23-27) and the collection progress (job 31).
public class DeskTests
{
    // Indexes in world.json.
    const int Password = 5, Question = 8, NoticeEmail = 11, PhishEmail = 12, Login = 13, Crypto = 14, Jello = 15;

    /// <summary>
    /// The two-second wait lets the delayed computer panel appear before the caller clicks
    /// anything.
    /// </summary>
    static Player AtDesk()
    {
        Player player = Game.NewGame();
        Game.Play("enter bldg_10_enter", "enter Desk1", "key Return", "wait 2");
        return player;
    }

    /// <summary>
    /// Clicking the exit button and pressing Return again reopens the panel at the same desk. The
    /// two-second wait covers the delay before the panel shows.
    /// </summary>
    static void Revisit() => Game.Play("click ComputerExitBtn", "key Return", "wait 2");

    [Fact]
    public void ReturnAtTheDeskMovesTheCameraThenShowsTheComputerWithItsOwnItems()
    {
        Player player = Game.NewGame();
        Game.Play("enter bldg_10_enter");
        GameObject playerCam = GameObject.FindWithTag("PlayerCamera");
        DeskTrigger desk = Game.Find<DeskTrigger>("Desk1");
        // Moving the crypto item to another desk and the Jello item to another scene keeps both
        // away from Desk1. That is why, below, the terminal button is disabled and the Jello menu
        // is absent while the email button stays usable.
        player.playerPkg.WorldItems.List[Crypto].TargetName = "Desk2";
        player.playerPkg.WorldItems.List[Jello].Transform.CurrentScene = "bldg_12_floor_1_scene";
        Game.Play("enter Desk1", "key Return");
        Assert.False(playerCam.activeSelf);
        Assert.True(desk.VirtualCamera.activeSelf);
        Assert.False(desk.ComputerUIMenu.activeSelf);

        // The panel is hidden right after Return and visible after 1.5 seconds. The log line names
        // the scene and desk that opened it.
        Game.Play("wait 1.5");
        Assert.True(desk.ComputerUIMenu.activeSelf);
        Assert.Contains("DESK bldg_10_floor_1_scene Desk1", Game.Log);
        Assert.True(Game.Find<Button>("EmailOpenBtn").interactable);
        Assert.False(Game.Find<Button>("TerminalOpenBtn").interactable);
        Assert.False(Game.Active("JelloMenu"));

        Game.Play("leave Desk1");
        Assert.True(playerCam.activeSelf);
        Assert.False(desk.VirtualCamera.activeSelf);
        Assert.False(desk.ComputerUIMenu.activeSelf);

        // Leaving before the panel shows cancels it.
        Game.Play("enter Desk1", "key Return", "leave Desk1", "wait 2");
        Assert.False(desk.ComputerUIMenu.activeSelf);
        Assert.True(playerCam.activeSelf);
    }

    [Fact]
    public void EmailPassesOnlyTheRightCallAndTheNextVisitShowsTheOtherEmail()
    {
        // A wrong choice shows FAIL and leaves the item enabled. Only the right choice marks it
        // done, so the progress label then counts one of the two emails.
        AtDesk();
        Game.Play("click EmailOpenBtn");
        Assert.Equal("from:payroll@corp-example.co", Game.TextOf("EmailFrom"));
        Game.Play("click EmailIgnoreBtn");
        Assert.Equal("[FAIL]", Game.TextOf("EmailResult"));
        Assert.False(Game.Done(PhishEmail));
        Game.Play("click EmailReportBtn");
        Assert.Equal("[PASS]", Game.TextOf("EmailResult"));
        Assert.True(Game.Done(PhishEmail));
        Assert.Equal("1|2", Game.TextOf("EmailProgress"));

        // With the phishing email solved, the revisit serves the other email, whose right answer
        // is the opposite button. Its result label starts hidden.
        Revisit();
        Game.Play("click EmailOpenBtn");
        Assert.Equal("from:it-help@corp.example", Game.TextOf("EmailFrom"));
        Assert.False(Game.Active("EmailResult"));
        Game.Play("click EmailReportBtn");
        Assert.Equal("[FAIL]", Game.TextOf("EmailResult"));
        Game.Play("click EmailIgnoreBtn");
        Assert.Equal("[PASS]", Game.TextOf("EmailResult"));
        Assert.True(Game.Done(NoticeEmail));
        Assert.Equal("2|2", Game.TextOf("EmailProgress"));
    }

    [Fact]
    public void TerminalPassesTheDecodedCipherInAnyCase()
    {
        AtDesk();
        Game.Play("click TerminalOpenBtn");
        Assert.Equal("ROT13: fhafuvar", Game.TextOf("TerminalCipher"));
        // A missing letter fails and the mixed-case answer passes, so the check ignores case but
        // not length.
        Game.Play("type TerminalInput sunshin", "click TerminalReportBtn");
        Assert.Equal("[FAIL]", Game.TextOf("TerminalResult"));
        Assert.False(Game.Done(Crypto));
        Game.Play("type TerminalInput SunShine", "click TerminalReportBtn");
        Assert.Equal("[PASS]", Game.TextOf("TerminalResult"));
        Assert.True(Game.Done(Crypto));
        Assert.Equal("1|2", Game.TextOf("CryptoProgress"));
    }

    [Fact]
    public void LoginPopupTakesThePickedUpPasswordThenUnlocksGenerically()
    {
        Player player = Game.NewGame();
        Game.Play("enter bldg_10_enter", "enter password", "key C");
        Assert.True(Game.Done(Password));
        // The dropdown lists a prompt entry at index 0 followed by the password taken from the
        // password item. Submitting the prompt closes the popup without logging in; choosing index
        // 1 marks the login item done.
        Game.Play("enter Desk1", "key Return", "wait 2", "click JelloSubmitBtn", "click PopupOpenBtn");
        Assert.Equal(new[] { "Choose Password", "northwind adventure ctf 2!" },
            Game.Find<Dropdown>("PasswordDropdown").options.Select(o => o.text));
        Game.Play("click PopupSubmitBtn");
        Assert.False(Game.Active("PopupMenu"));
        Assert.False(Game.Done(Login));
        Game.Play("click PopupOpenBtn", "choose PasswordDropdown 1", "click PopupSubmitBtn");
        Assert.True(Game.Done(Login));

        // No login item left at this desk: the popup unlocks the computer with the known password.
        Revisit();
        ComputerUIManager computer = Game.Find<ComputerUIManager>("ComputerUI");
        // With the login item already done, the computer starts locked. Email clicks do nothing
        // and submitting the prompt entry only logs it; only choosing the known password unlocks
        // the computer.
        Assert.True(computer.IsLocked);
        Game.Play("click EmailOpenBtn");
        Assert.False(Game.Active("EmailMenu"));
        Game.Play("click PopupSubmitBtn");
        Assert.Contains("POPMENU: Choose Password", Game.Log);
        Assert.True(computer.IsLocked);
        Game.Play("click PopupOpenBtn", "choose PasswordDropdown 1", "click PopupSubmitBtn");
        Assert.False(computer.IsLocked);
        Game.Play("click EmailOpenBtn");
        Assert.True(Game.Active("EmailMenu"));
    }

    [Fact]
    public void JelloOpensUnlockedAndSubmitMarksItDone()
    {
        AtDesk();
        ComputerUIManager computer = Game.Find<ComputerUIManager>("ComputerUI");
        Assert.False(computer.IsLocked);
        Assert.False(Game.Active("PopupMenu"));
        // Submitting Jello marks it done and opens the popup dialog. A later revisit finds no
        // Jello menu and a locked computer.
        Game.Play("click JelloSubmitBtn");
        Assert.True(Game.Done(Jello));
        Assert.True(Game.Active("PopupMenu"));
        Assert.Equal("Jello: the stapler is back in its jello. Submit to finish.", Game.TextOf("DialogText"));

        Revisit();
        Assert.False(Game.Active("JelloMenu"));
        Assert.True(computer.IsLocked);
    }

    [Fact]
    public void CollectionProgressCountsEachSolvedItem()
    {
        Player player = Game.NewGame();
        // Progress reads the four labels in a fixed order: USB, email, crypto and SMS. Solving the
        // phishing email moves email to 1|2, and the question item counts toward crypto. The full
        // crypto label turns magenta while the unfinished USB label does not.
        string[] Progress() => new[] { "UsbProgress", "EmailProgress", "CryptoProgress", "SmsProgress" }.Select(Game.TextOf).ToArray();
        player.SetWorldItemByIndex(PhishEmail);
        Assert.Equal(new[] { "0|1", "1|2", "0|2", "0|1" }, Progress());
        player.SetWorldItemByIndex(Question);
        Assert.Equal(new[] { "0|1", "1|2", "1|2", "0|1" }, Progress());
        player.SetWorldItemByIndex(NoticeEmail);
        player.SetWorldItemByIndex(Crypto);
        Assert.Equal(new[] { "0|1", "2|2", "2|2", "0|1" }, Progress());
        Assert.Equal(Color.magenta, Game.Find<Text>("CryptoProgress").color);
        Assert.NotEqual(Color.magenta, Game.Find<Text>("UsbProgress").color);
    }
}
