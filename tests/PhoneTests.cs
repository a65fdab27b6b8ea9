/*
 * Covers the phone triggers, the question box and the Hacktron device on the campus, each of which
 * marks a world item done when the right choice is made. Tests walk into a trigger, press Return
 * and click buttons by name, then read the result labels, progress labels and Game.Done. For an
 * item already solved, the trigger shows the Solved line in the dialog instead of opening its
 * menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The phone triggers, the question box and the Hacktron device on the campus (jobs 28-30).
public class PhoneTests
{
    // Indexes in world.json.
    const int Usb = 0, Sms = 6, Duo = 7, Question = 8, NoticeEmail = 11, PhishEmail = 12, Crypto = 14;
    const string Solved = "It looks like I already solved this one.";

    [Fact]
    public void TextMessageReportPassesIgnoreFailsAndASolvedOneSaysSo()
    {
        Game.NewGame();
        // The text message passes on Report and fails on Ignore. A FAIL leaves the item enabled,
        // the message is reopened with TxtShowBtn, and a pass takes the SMS label to its total of
        // one.
        Game.Play("enter PhoneTrigger#1", "key Return");
        Assert.Equal("From: +1 555 0100", Game.TextOf("PhoneFrom"));
        Game.Play("click TxtShowBtn");
        Assert.Equal("Your parcel is held. Pay the fee at http://parcel-fee.example/pay", Game.TextOf("PhoneDialogText"));
        Game.Play("click TxtIgnoreBtn");
        Assert.Equal("[FAIL]", Game.TextOf("PhoneResult"));
        Assert.False(Game.Done(Sms));
        Game.Play("click TxtShowBtn", "click TxtReportBtn");
        Assert.Equal("[PASS]", Game.TextOf("PhoneResult"));
        Assert.True(Game.Done(Sms));
        Assert.Equal("1|1", Game.TextOf("SmsProgress"));

        Game.Play("click PhoneExitBtn", "enter PhoneTrigger#1", "key Return");
        Assert.False(Game.Active("PhoneMenu"));
        Assert.Equal(Solved, Game.TextOf("DialogText"));
    }

    [Fact]
    public void DuoPushIgnorePassesReportFails()
    {
        Game.NewGame();
        // The Duo push works the other way round: Report fails and closes the Duo menu, and only
        // Ignore marks the item done.
        Game.Play("enter PhoneTrigger#2", "key Return", "click DuoReportBtn");
        Assert.Equal("[FAIL]", Game.TextOf("PhoneResult"));
        Assert.False(Game.Active("DuoMenu"));
        Assert.False(Game.Done(Duo));
        Game.Play("click PhoneExitBtn", "enter PhoneTrigger#2", "key Return", "click DuoIgnoreBtn");
        Assert.Equal("[PASS]", Game.TextOf("PhoneResult"));
        Assert.True(Game.Done(Duo));
    }

    [Fact]
    public void QuestionShowsItsChoicesPassesOnlyTheAnswerAndASolvedOneSaysSo()
    {
        Game.NewGame();
        Game.Play("enter question", "key Return");
        Assert.Equal("Which sign best marks a fake news story?", Game.TextOf("QuestionText"));
        Assert.Equal("No sources, only outrage", Game.TextOf("AnswerBText"));
        Assert.Equal("Several quoted experts", Game.TextOf("AnswerDText"));
        // A wrong answer fails and leaves the item open. The right one passes and counts toward
        // the crypto label.
        Game.Play("click AnswerA");
        Assert.Equal("[FAIL]", Game.TextOf("QuestionResult"));
        Assert.False(Game.Done(Question));
        Game.Play("click AnswerB");
        Assert.Equal("[PASS]", Game.TextOf("QuestionResult"));
        Assert.True(Game.Done(Question));
        Assert.Equal("1|2", Game.TextOf("CryptoProgress"));

        Game.Play("enter question", "key Return");
        Assert.False(Game.Active("QuestionBox"));
        Assert.Equal(Solved, Game.TextOf("DialogText"));
    }

    [Fact]
    public void EachAnswerPassesOnItsButtonAndTwoChoicesShowTwoButtons()
    {
        Player player = Game.NewGame();
        // Each pass re-enables the question and sets a new answer. A one-letter answer keeps the
        // four lettered choices, while a word answer replaces them with True and False. That hides
        // AnswerC and places True on AnswerA and False on AnswerB.
        foreach ((string answer, string button) in new[] { ("A", "AnswerA"), ("C", "AnswerC"), ("D", "AnswerD"), ("True", "AnswerA"), ("False", "AnswerB") })
        {
            GameProtobuf.WorldItem item = player.playerPkg.WorldItems.List[Question];
            item.Enabled = true;
            item.Question.Answer = answer;
            if (answer.Length > 1) { item.Question.Choices.Clear(); item.Question.Choices.Add(new[] { "True", "False" }); }
            Game.Play("enter question", "key Return");
            Assert.Equal(answer.Length == 1, Game.Active("AnswerC"));
            Game.Play("click " + button);
            Assert.Equal("[PASS]", Game.TextOf("QuestionResult"));
            Game.Play("click QuestionExitBtn");
        }
    }

    [Fact]
    public void HacktronShowsCapturedFlagsThenTheFinalFlagAndExitRestoresTheCamera()
    {
        Player player = Game.NewGame();
        GameObject playerCam = GameObject.FindWithTag("PlayerCamera");
        HackatronTrigger device = Game.Find<HackatronTrigger>("Hacktron");
        // With only the SMS item solved, the menu appears after a one-second delay. It lists that
        // one flag and shows one of five, and the bar fills to 1/5 = 0.2.
        player.SetWorldItemByIndex(Sms);
        Game.Play("enter Hacktron", "key Return");
        Assert.False(playerCam.activeSelf);
        Assert.True(device.VirtualCamera.activeSelf);
        Game.Play("wait 1");
        Assert.Equal("Captured Flags ...\n\nflag{smishing_reported}\n", Game.TextOf("FlagsText"));
        Assert.Equal("1|5", Game.TextOf("CounterText"));
        Assert.Equal(0.2f, Game.Find<Image>("Fillbar").fillAmount, 3);
        Assert.False(Game.Active("FinalFlagMenu"));

        Game.Play("click HackatronExitBtn");
        Assert.False(Game.Active("HackatronMenu"));
        Assert.True(playerCam.activeSelf);
        Assert.False(device.VirtualCamera.activeSelf);

        // Solving the other five items switches the device to the final flag menu, and the counter
        // reads six of six.
        foreach (int index in new[] { Usb, Question, NoticeEmail, PhishEmail, Crypto }) player.SetWorldItemByIndex(index);
        Game.Play("key Return", "wait 1");
        Assert.False(Game.Active("FlagMenu"));
        Assert.Equal("flag{all_flags_captured}", Game.TextOf("FinalFlagText"));
        Assert.Equal("6|6", Game.TextOf("CounterText"));

        // Leaving with the menu open restores the camera; leaving before the menu shows cancels it.
        Game.Play("leave Hacktron");
        Assert.True(playerCam.activeSelf);
        Assert.False(device.VirtualCamera.activeSelf);
        // The exit click first closes the menu that the earlier leave left open, and only then is
        // the cancelled visit tried.
        Game.Play("click HackatronExitBtn", "enter Hacktron", "key Return", "leave Hacktron", "wait 1");
        Assert.False(Game.Active("HackatronMenu"));
        Assert.True(playerCam.activeSelf);
    }
}
