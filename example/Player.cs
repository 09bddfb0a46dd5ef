// Plays the scenes that Scenes builds from the player's typed commands, and prints the screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the engine one command at a time and writes everything it shows to the writer given at
/// construction. Printing the screen also clears Engine.log, so each printout lists only what
/// happened since the previous one.
/// </summary>
public class Player
{
    public const string Commands = "commands: space, enter, click, type TEXT, send, login, credits, logout, wait SECONDS";
    /// <summary>
    /// Each frame advances game time by a sixtieth of a second, so "wait 1" runs 60 frames.
    /// </summary>
    const float Step = 1f / 60;
    readonly TextWriter output;

    public Player(TextWriter output) => this.output = output;

    /// <summary>Runs one command, then prints the screen and what happened during it.</summary>
    public void Do(string line)
    {
        // The line splits only at its first space, so "type a b" types "a b", space included. An
        // empty line gives "", which falls to default and prints the command list.
        var words = line.Trim().Split(' ', 2);
        var rest = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "space": Engine.Frame(Step, KeyCode.Space); break;
            case "enter": Engine.Frame(Step, KeyCode.Return); break;
            case "click": Engine.Frame(Step, click: true); break;
            case "type": Type(rest); break;
            case "send": Click("Send"); break;
            case "login": Click("Login"); break;
            case "credits": Click("Credits"); break;
            case "logout": Click("Logout"); break;
            // A "wait" whose seconds don't parse also falls to default. For "wait 0.1", 0.1 /
            // (1/60) rounds to 6 frames: five run in the loop and the sixth after it, so that the
            // final Show covers the last frame without printing it twice. Zero or negative seconds
            // skip the loop and still run one frame.
            case "wait" when float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                // The screen is shown too whenever something other than a sound happens on the way.
                for (var frames = Math.Round(seconds / Step); frames > 1 && !Engine.quit; frames--)
                {
                    Engine.Frame(Step);
                    // Show clears the log, so each event prints once. Frames that only play sounds
                    // keep adding to the log until the next other event or the end of the command.
                    if (Engine.log.Any(e => !e.StartsWith("sound ")))
                        Show();
                }
                // Once Application.Quit has set Engine.quit, no further frame runs.
                if (!Engine.quit)
                    Engine.Frame(Step);
                break;
            default: output.WriteLine(Commands); break;
        }
        Show();
    }

    public void Show() => output.Write(Screen() + Happened());

    /// <summary>
    /// Returns the first active object with that name that carries a T, in the order the scene made
    /// them, or null if there is none.
    /// </summary>
    static T Find<T>(string name) where T : Component =>
        Engine.objects.Where(o => o.activeInHierarchy && o.name == name).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    static void Click(string button)
    {
        var b = Find<Button>(button);
        // A missing, inactive or disabled button ignores the click without any message. The screen
        // marks a disabled button as "disabled".
        if (b != null && b.enabled)
            b.onClick();
    }

    static void Type(string text)
    {
        var field = Find<InputField>("Field");
        // Text typed into a read-only field is dropped. Each character is appended and fires
        // onValueChanged on its own, so a per-keystroke handler runs once for each character.
        if (field == null || field.readOnly)
            return;
        foreach (var c in text)
        {
            field.text += c;
            field.onValueChanged();
        }
    }

    /// <summary>
    /// Removes everything from "&lt;" to "&gt;", so colour and other rich-text tags don't appear on
    /// the screen.
    /// </summary>
    static string Plain(string text) => Regex.Replace(text, "<[^>]*>", "");

    /// <summary>The scene's name, then each active text, field, picture and button by object name.</summary>
    public string Screen()
    {
        // An object with several of these components gets one line for each of them. An Image
        // shows its fill only below 1: for example, 0.456 prints as " 46%".
        var screen = new StringBuilder($"== {Engine.scene} ==\n");
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            if (o.GetComponent<Text>() is Text text)
                screen.Append($"{o.name}: {Plain(text.text)}\n");
            if (o.GetComponent<InputField>() is InputField field)
                screen.Append($"{o.name}: [{field.text}]{(field.readOnly ? " read-only" : "")}\n");
            if (o.GetComponent<Image>() is Image image)
                screen.Append($"{o.name}:{(image.sprite is null ? "" : " " + image.sprite.name)}{(image.fillAmount < 1 ? $" {image.fillAmount * 100:0}%" : "")}\n");
            if (o.GetComponent<RawImage>() is RawImage raw)
                screen.Append($"{o.name}: {(raw.texture is WebCamTexture cam && cam.isPlaying ? "camera feed" : "")}\n");
            if (o.GetComponent<Button>() is Button button)
                screen.Append($"({o.name}){(button.enabled ? "" : " disabled")}\n");
        }
        return screen.ToString();
    }

    /// <summary>Scenes loaded, triggers and quitting in order, then the sounds by clip with their counts.</summary>
    static string Happened()
    {
        var happened = new StringBuilder();
        // Non-sound entries are listed in log order. Substring(6) drops "sound ", so three "sound
        // blip" entries become "blip x3", with the groups in order of first appearance.
        foreach (var e in Engine.log.Where(e => !e.StartsWith("sound ")))
            happened.Append($"* {e}\n");
        var sounds = Engine.log.Where(e => e.StartsWith("sound ")).GroupBy(e => e.Substring(6)).Select(g => $"{g.Key} x{g.Count()}").ToList();
        if (sounds.Count > 0)
            happened.Append($"* sounds: {string.Join(", ", sounds)}\n");
        Engine.log.Clear();
        return happened.ToString();
    }
}
