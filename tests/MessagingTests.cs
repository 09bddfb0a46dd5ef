/*
 * Checks the tutorial's practice round, how codes are checked, how replies are displayed and how a
 * round times out. Each test starts a fresh Play and reads the printed screen and the scripts'
 * fields.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine.UI;
using Xunit;

public class MessagingTests
{
    [Fact]
    public void TutorialAnswersByThePracticeReplySentThenOpensRoundZero()
    {
        // Sending Code(0) after five tutorial steps must answer "Incorrect.".
        var wrong = new Play();
        wrong.Login();
        for (var step = 1; step <= 5; step++)
            wrong.Next();
        wrong.Run("type " + wrong.Code(0), "enter");
        wrong.Typed();
        Assert.Equal("Incorrect.", Play.Text("SenderMessage"));

        var play = new Play();
        play.Login();
        for (var step = 1; step <= 4; step++)
            play.Next();
        var field = Play.Find<InputField>();
        // After four steps the field stays read-only and the second reply is shown. The fifth step
        // unlocks the field for the answer.
        Assert.True(field.readOnly);
        Assert.Contains("Reply2: [", play.Run("wait 0.1"));
        play.Next();
        Assert.False(field.readOnly);
        play.Run("type " + play.Code(1), "enter");
        play.Typed();
        Assert.Equal("Correct. You've done your job.", Play.Text("SenderMessage"));
        // A slow reader: the practice round has no signal bar to run out.
        play.Run("wait 30");
        for (var step = 7; step <= 10; step++)
            play.Next();
        Assert.Equal(0, Play.Find<GameScript>().round);
        Assert.Equal("mig-nyonflorist@edgemail.com", Play.Text("SenderName"));
        Assert.Equal(0, Play.Find<PointSystem>().Points);
    }

    [Fact]
    public void WrongCodeLocksTheFieldForTwoSecondsAndARightOneInLowerCaseScores()
    {
        var play = new Play();
        play.ToRound0();
        var field = Play.Find<InputField>();
        // A wrong code triggers GlitchTrigger and puts "ERROR" in the field. For the next two
        // seconds typing and send are ignored; after that the field is empty and writable again.
        Assert.Contains("* triggered GlitchTrigger", play.Run("type nope", "enter", "wait 0.1"));
        Assert.Equal("ERROR", field.text);
        play.Run("type " + play.Code(1), "send");
        Assert.Equal("ERROR", field.text);
        Assert.Equal(0, Play.Find<GameScript>().round);
        play.Run("wait 2");
        Assert.Equal("", field.text);
        Assert.False(field.readOnly);

        var code = play.Code(1);
        var output = play.Run("type " + code.ToLower(), "enter");
        // Each typed character fires one typing sound, so the counts across typing1 to typing3
        // must add up to the code's length. A lower-case code still counts and moves the round to
        // 1.
        Assert.Equal(code.Length, Regex.Matches(output, @"typing\d x(\d+)").Sum(m => int.Parse(m.Groups[1].Value)));
        Assert.Matches("(?m)^1$", output);
        Assert.Contains("sent x1", output);
        Assert.Equal(1, Play.Find<GameScript>().round);
        // Pressing enter after the round has been scored must not trigger GlitchTrigger.
        Assert.DoesNotContain("GlitchTrigger", play.Run("enter"));
    }

    [Fact]
    public void RepliesShowAFreshColouredCodeAndHideUnusedSlots()
    {
        var play = new Play();
        play.ToRound0();
        var screen = play.Run("wait 0.1");
        // Each reply shows five to eight digits or capital letters, spaced inside brackets. Round
        // 0 uses only two slots, so Reply3 stays hidden.
        Assert.Matches(@"Reply1: \[ ([0-9A-Z] ){5,8}\] Your request for more flowers", screen);
        Assert.Matches(@"Reply2: \[ ([0-9A-Z] ){5,8}\] Your request for more chocolate", screen);
        Assert.DoesNotContain("Reply3", screen);
        var slot = Play.Find<ChoicesScript>().ChoiceList[0];
        // Each code character carries its own colour tag, which the screen strips. The list must
        // also be scrolled to the top.
        Assert.Equal(slot.ChoiceCode.Length, Regex.Matches(slot.GetComponent<Text>().text, "<color=#ED4863>").Count);
        Assert.Equal(1f, Play.Find<ScrollRect>().verticalNormalizedPosition);
    }

    [Fact]
    public void EachRoundRunsOutAfterThirtySecondsUnscored()
    {
        var play = new Play();
        play.ToRound0();
        var bar = UnityEngine.Engine.objects.First(o => o.name == "SignalBar").GetComponent<Image>();
        play.Run("wait 15");
        // Halfway through the 30-second round the bar shows between 35% and 55%. Each full 30
        // seconds moves on to the next sender, and the points stay at 0.
        Assert.InRange(bar.fillAmount, 0.35f, 0.55f);
        play.Run("wait 15");
        Assert.Equal("fluffcare@edgemail.com", Play.Text("SenderName"));
        play.Run("wait 30");
        Assert.Equal("lunashipping@edgemail.com", Play.Text("SenderName"));
        Assert.Equal(0, Play.Find<PointSystem>().Points);
    }
}
