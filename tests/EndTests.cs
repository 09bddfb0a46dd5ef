/*
 * Plays the messaging scene end to end through Play and checks both the printed screen and log
 * text and the scripts' fields. The checks cover: the ending chosen from the points, ending zero's
 * click-by-click messages, the failed ending, the webcam branch, and the blackout note with the
 * quit. Engine state is static, so any global that a test changes, such as the camera list or
 * HOME, is restored in finally.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndTests
{
    [Fact]
    public void LastRoundPicksTheEndingFromThePoints()
    {
        // Pairs of final points and expected ending: 23 gives 2, 16 gives 0, 15 gives 1, so the
        // switch from ending 1 to ending 0 falls between 15 and 16 points.
        foreach (var (points, ending) in new[] { (23f, 2), (16f, 0), (15f, 1) })
        {
            var play = new Play();
            play.ToLastRound(points);
            // Thirty seconds of game time lets the last round run out, after which the round
            // counter must read 20.
            play.Run("wait 30");
            Assert.Equal(20, Play.Find<GameScript>().round);
            Assert.Equal(ending, Play.Find<EndingScript>().ending);
        }
    }

    [Fact]
    public void EndingZeroPlaysDorisMessagesClickByClickToTheGlitchDeath()
    {
        var play = new Play();
        play.ToRound0();
        // Twenty rounds are each answered with Code(1), which yields 20 points. The wait for
        // typing is skipped after the last answer.
        for (var round = 0; round < 20; round++)
        {
            play.Run("type " + play.Code(1), "enter");
            if (round < 19)
                play.Typed();
        }
        Assert.Equal(20, Play.Find<PointSystem>().Points);
        Assert.False(Play.Find<LOGOUT>().GetComponent<Button>().enabled);
        Assert.Null(Play.Find<ChoicesScript>());
        play.Until(() => Play.Text("SenderMessage") == "Congratulations on finishing your task.");
        play.Run("wait 0.1");
        foreach (var message in new[] { "We hope that you maintain this quality of work, for you will be working with us--", "for a very long time", "theres no escape from closed doors" })
        {
            // Each click must bring the next message without setting off GlitchDeath. Only the
            // click after the final message does that.
            Assert.DoesNotContain("GlitchDeath", play.Run("click"));
            play.Until(() => Play.Text("SenderMessage") == message);
            play.Run("wait 0.1");
        }
        // A slow reader: the ending has no signal bar to run out and replay it.
        play.Run("wait 30");
        Assert.Equal("theres no escape from closed doors", Play.Text("SenderMessage"));
        Assert.Equal("CLICK TO CONTINUE", Play.Find<InputField>().text);
        Assert.Equal("DoRis", Play.Text("SenderName"));
        Assert.Contains("* triggered GlitchDeath", play.Run("click"));
        play.Until(() => Play.Text("SenderMessage") == "theres no escape from us");
    }

    [Fact]
    public void FailedEndingShowsItsMessageWithTheGlitchDeath()
    {
        var play = new Play();
        play.ToLastRound(25);
        // With 25 points, answering Code(0) goes straight to GlitchDeath and the failure message.
        Assert.Contains("* triggered GlitchDeath", play.Run("type " + play.Code(0), "enter"));
        play.Until(() => Play.Text("SenderMessage").EndsWith("through false information"));
        Assert.StartsWith("You've failed to do your only task.", Play.Text("SenderMessage"));
    }

    [Fact]
    public void WithAWebcamTheFeedShowsBeforeTheGlitchDeath()
    {
        // One listed camera makes the webcam branch run whatever the machine has. Null restores
        // the scan of /dev for later tests.
        WebCamTexture.devices = new[] { new WebCamDevice() };
        try
        {
            var play = new Play();
            play.ToLastRound(0);
            var output = play.Run("type " + play.Code(0), "enter");
            Assert.Contains("* triggered GlitchTrigger", output);
            Assert.DoesNotContain("GlitchDeath", output);
            // The feed must appear between 3.9 and 4.1 seconds after the answer, and GlitchDeath
            // between 10.9 and 11.1 seconds.
            Assert.DoesNotContain("Webcam", play.Run("wait 3.9"));
            Assert.Contains("Webcam: camera feed", play.Run("wait 0.2"));
            Assert.DoesNotContain("GlitchDeath", play.Run("wait 6.8"));
            Assert.Contains("* triggered GlitchDeath", play.Run("wait 0.2"));
        }
        finally
        {
            WebCamTexture.devices = null;
        }
    }

    [Fact]
    public void BlackoutWritesTheNoteOnTheDesktopAndQuits()
    {
        // A temporary HOME with its own Desktop folder receives the note, so the real desktop is
        // untouched.
        var home = Directory.CreateTempSubdirectory().FullName;
        var desktop = Directory.CreateDirectory(Path.Combine(home, "Desktop")).FullName;
        var oldHome = Environment.GetEnvironmentVariable("HOME");
        Environment.SetEnvironmentVariable("HOME", home);
        try
        {
            var play = new Play();
            play.ToLastRound(0);
            play.Run("type " + play.Code(0), "enter");
            Assert.Contains("* triggered BlackoutTrigger", play.Run("wait 5.1"));
            Assert.False(Engine.quit);
            // Within the next five seconds the game must quit, having written a five-line note
            // whose lines also appear in this command's output.
            var output = play.Run("wait 5");
            Assert.True(Engine.quit);
            var note = File.ReadAllLines(Path.Combine(desktop, "FromDoris.txt"));
            Assert.Equal(5, note.Length);
            Assert.Equal("===CONFIDENTIAL===", note[0]);
            Assert.Contains(string.Join("\n", note), output);
        }
        finally
        {
            Environment.SetEnvironmentVariable("HOME", oldHome);
            Directory.Delete(home, true);
        }
    }
}
