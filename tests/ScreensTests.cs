/*
 * Tests the screen flow by driving a fresh Play with player commands, then checking the engine's
 * scene, the trigger lines printed to the console and text on screen.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ScreensTests
{
    [Fact]
    public void SpaceStartsTheTitleOnceAndTheClipsEndLoadsOs()
    {
        var play = new Play();
        // A second space must not restart the title, and the clips are still playing one second
        // in.
        var output = play.Run("space", "space", "wait 1");
        Assert.Single(Regex.Matches(output, @"\* triggered Start"));
        Assert.Equal("Title", Engine.scene);
        // At 1.6 s in all, the clips have ended and OS is loaded.
        play.Run("wait 0.6");
        Assert.Equal("OS", Engine.scene);
    }

    [Fact]
    public void DesktopOpensMessagingAndCredits()
    {
        new Play().Run("space", "wait 2", "login");
        Assert.Equal("Messaging", Engine.scene);
        new Play().Run("space", "wait 2", "credits");
        Assert.Equal("Credits", Engine.scene);
    }

    [Fact]
    public void CreditsShowNineEntriesEachWithAGlitchThenOs()
    {
        var play = new Play();
        play.Run("space", "wait 2", "credits");
        var glitches = 0;
        // The first entry is read 0.1 s in and each later one 4 s after the one before, adding up
        // the glitch triggers printed in each interval.
        var shown = Enumerable.Range(0, 9).Select(i =>
        {
            glitches += Regex.Matches(play.Run(i == 0 ? "wait 0.1" : "wait 4"), @"\* triggered GlitchTrigger").Count;
            return Play.Text("CreditsText");
        }).ToList();
        Assert.Equal(9, shown.Distinct().Count());
        Assert.Equal("studio.example", shown[0]);
        Assert.Equal("Thanks for playing", shown[8]);
        Assert.Equal(9, glitches);
        // The last entry keeps Credits through 5.8 s more, and OS follows by 6 s.
        play.Run("wait 5.8");
        Assert.Equal("Credits", Engine.scene);
        play.Run("wait 0.2");
        Assert.Equal("OS", Engine.scene);
    }

    [Fact]
    public void LogoutGoesBackToOsAndLoginStartsTheTutorialAfresh()
    {
        var play = new Play();
        play.Login();
        play.Next();
        play.Run("logout");
        Assert.Equal("OS", Engine.scene);
        // Logging in again restarts at the tutorial's first message, not at the step reached
        // before logout.
        play.Run("login");
        play.Typed();
        Assert.Equal("Welcome to DRos, Chase.", Play.Text("SenderMessage"));
        Assert.NotNull(Play.Find<CameraEffects>());
    }
}
