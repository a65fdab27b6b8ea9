using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The desk computer in Building 10 (jobs 23-27) and the collection progress (job 31).
public class DeskTests
{
    // Indexes in world.json.
    const int Password = 5, Question = 8, NoticeEmail = 11, PhishEmail = 12, Login = 13, Crypto = 14, Jello = 15;

    static Player AtDesk()
    {
        Player player = Game.NewGame();
        Game.Play("enter bldg_10_enter", "enter Desk1", "key Return", "wait 2");
        return player;
    }

    static string Shown(string name) => Game.Find<Text>(name).text;

    static bool Done(int index) => !Game.Player.playerPkg.WorldItems.List[index].Enabled;

    static bool Open(string name) => GameObject.Find(name) != null;

    static void Revisit() => Game.Play("click ComputerExitBtn", "key Return", "wait 2");

    [Fact]
    public void ReturnAtTheDeskMovesTheCameraThenShowsTheComputerWithItsOwnItems()
    {
        Player player = Game.NewGame();
        Game.Play("enter bldg_10_enter");
        GameObject playerCam = GameObject.FindWithTag("PlayerCamera");
        DeskTrigger desk = Game.Find<DeskTrigger>("Desk1");
        player.playerPkg.WorldItems.List[Crypto].TargetName = "Desk2";
        player.playerPkg.WorldItems.List[Jello].Enabled = false;
        Game.Play("enter Desk1", "key Return");
        Assert.False(playerCam.activeSelf);
        Assert.True(desk.VirtualCamera.activeSelf);
        Assert.False(desk.ComputerUIMenu.activeSelf);

        Game.Play("wait 1.5");
        Assert.True(desk.ComputerUIMenu.activeSelf);
        Assert.Contains("DESK bldg_10_floor_1_scene Desk1", Game.Log);
        Assert.True(Game.Find<Button>("EmailOpenBtn").interactable);
        Assert.False(Game.Find<Button>("TerminalOpenBtn").interactable);
        Assert.False(Open("JelloMenu"));

        Game.Play("leave Desk1");
        Assert.True(playerCam.activeSelf);
        Assert.False(desk.VirtualCamera.activeSelf);
        Assert.False(desk.ComputerUIMenu.activeSelf);
    }

    [Fact]
    public void EmailPassesOnlyTheRightCallAndTheNextVisitShowsTheOtherEmail()
    {
        AtDesk();
        Game.Play("click EmailOpenBtn");
        Assert.Equal("from:payroll@corp-example.co", Shown("EmailFrom"));
        Game.Play("click EmailIgnoreBtn");
        Assert.Equal("[FAIL]", Shown("EmailResult"));
        Assert.False(Done(PhishEmail));
        Game.Play("click EmailReportBtn");
        Assert.Equal("[PASS]", Shown("EmailResult"));
        Assert.True(Done(PhishEmail));
        Assert.Equal("1|2", Shown("EmailProgress"));

        Revisit();
        Game.Play("click EmailOpenBtn");
        Assert.Equal("from:it-help@corp.example", Shown("EmailFrom"));
        Assert.False(Open("EmailResult"));
        Game.Play("click EmailReportBtn");
        Assert.Equal("[FAIL]", Shown("EmailResult"));
        Game.Play("click EmailIgnoreBtn");
        Assert.Equal("[PASS]", Shown("EmailResult"));
        Assert.True(Done(NoticeEmail));
        Assert.Equal("2|2", Shown("EmailProgress"));
    }

    [Fact]
    public void TerminalPassesTheDecodedCipherInAnyCase()
    {
        AtDesk();
        Game.Play("click TerminalOpenBtn");
        Assert.Equal("ROT13: fhafuvar", Shown("TerminalCipher"));
        Game.Play("type TerminalInput sunshin", "click TerminalReportBtn");
        Assert.Equal("[FAIL]", Shown("TerminalResult"));
        Assert.False(Done(Crypto));
        Game.Play("type TerminalInput SunShine", "click TerminalReportBtn");
        Assert.Equal("[PASS]", Shown("TerminalResult"));
        Assert.True(Done(Crypto));
        Assert.Equal("1|2", Shown("CryptoProgress"));
    }

    [Fact]
    public void LoginPopupTakesThePickedUpPasswordThenUnlocksGenerically()
    {
        Player player = Game.NewGame();
        Game.Play("enter bldg_10_enter", "enter password", "key C");
        Assert.True(Done(Password));
        Game.Play("enter Desk1", "key Return", "wait 2", "click JelloSubmitBtn", "click PopupOpenBtn");
        Assert.Equal(new[] { "Choose Password", "northwind adventure ctf 2!" },
            Game.Find<Dropdown>("PasswordDropdown").options.Select(o => o.text));
        Game.Play("click PopupSubmitBtn");
        Assert.False(Open("PopupMenu"));
        Assert.False(Done(Login));
        Game.Play("click PopupOpenBtn", "choose PasswordDropdown 1", "click PopupSubmitBtn");
        Assert.True(Done(Login));

        // No login item left at this desk: the popup unlocks the computer with the known password.
        Revisit();
        ComputerUIManager computer = Game.Find<ComputerUIManager>("ComputerUI");
        Assert.True(computer.IsLocked);
        Game.Play("click PopupSubmitBtn");
        Assert.Contains("POPMENU: Choose Password", Game.Log);
        Assert.True(computer.IsLocked);
        Game.Play("click PopupOpenBtn", "choose PasswordDropdown 1", "click PopupSubmitBtn");
        Assert.False(computer.IsLocked);
    }

    [Fact]
    public void JelloOpensUnlockedAndSubmitMarksItDone()
    {
        AtDesk();
        ComputerUIManager computer = Game.Find<ComputerUIManager>("ComputerUI");
        Assert.False(computer.IsLocked);
        Assert.False(Open("PopupMenu"));
        Game.Play("click JelloSubmitBtn");
        Assert.True(Done(Jello));
        Assert.True(Open("PopupMenu"));
        Assert.Equal("Jello: the stapler is back in its jello. Submit to finish.", Shown("DialogText"));

        Revisit();
        Assert.False(Open("JelloMenu"));
        Assert.True(computer.IsLocked);
    }

    [Fact]
    public void CollectionProgressCountsEachSolvedItem()
    {
        Player player = Game.NewGame();
        string[] Progress() => new[] { "UsbProgress", "EmailProgress", "CryptoProgress", "SmsProgress" }.Select(Shown).ToArray();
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
