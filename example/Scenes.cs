// Does the Unity editor's part, since the engine's scene files can't be had here: builds the four
// scenes in code, with the objects, serialized fields, button clicks and clip end events that the
// scenes would hold. No game logic. Art and sound are blank placeholders that carry only a name.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.Load while Awake is held back, and a new GameObject joins
/// Engine.objects as it is made. Creation order here is therefore the order that Find,
/// FindObjectOfType and the screen listing follow.
/// </summary>
public static class Scenes
{
    /// <summary>Registers the scenes and loads Title, as the engine does at launch.</summary>
    public static void Start()
    {
        // Load looks the builder up by name, so every scene must be registered before LoadScene.
        // Registering the same name again replaces the earlier builder.
        SceneManager.Register("Title", Title);
        SceneManager.Register("OS", OS);
        SceneManager.Register("Credits", Credits);
        SceneManager.Register("Messaging", Messaging);
        // Resetting quit lets a fresh start play again after an earlier run has quit.
        Engine.quit = false;
        SceneManager.LoadScene("Title");
    }

    /// <summary>
    /// Creates the object under the given parent, so activeInHierarchy and destruction follow that
    /// parent, and returns the new component.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new() =>
        new GameObject(name) { parent = parent }.AddComponent<T>();

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>Sets fields by name, public or serialized, as the scene file does.</summary>
    static void Set(object target, params (string field, object value)[] fields)
    {
        // Instance lookup with Public and NonPublic reaches private serialized fields. If the type
        // declares no field by that name, GetField returns null and the call throws, which stops
        // the scene build.
        foreach (var (field, value) in fields)
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    static void Title()
    {
        var title = Add<TitleManager>("Title");
        var animator = title.gameObject.AddComponent<Animator>();
        // When the "Start" trigger is set, the engine sends ChangeScene 1.5 seconds of game time
        // later to each behaviour on this object, TitleManager included.
        animator.AddClip("Start", 1.5f, "ChangeScene");
        Set(title, ("m_titleAnimator", animator));
    }

    static void OS()
    {
        var os = Add<OSManager>("Desktop");
        // Player's "login" and "credits" commands find these buttons by name and call these
        // delegates.
        Add<Button>("Login").onClick = os.Login;
        Add<Button>("Credits").onClick = os.Credits;
    }

    static void Credits()
    {
        // This animator has no clips, so a trigger set on it is only logged.
        var camera = Add<Animator>("Main Camera");
        var text = Add<Text>("CreditsText");
        var credits = Add<CreditsManage>("Credits");
        credits.gameObject.AddComponent<AudioSource>();
        Set(credits, ("creditsText", text), ("mainCameraAnimator", camera), ("m_glitchSFX", Clip("glitch")));
    }

    static void Messaging()
    {
        var blip = Clip("blip");
        var glitch = Clip("glitch");

        var camera = Add<CameraEffects>("Camera");
        var cameraAnimator = camera.gameObject.AddComponent<Animator>();
        // When GlitchDeath is triggered, TriggerBlackout is sent to the Camera object's behaviours
        // 5 seconds later. When BlackoutTrigger is triggered, ShutOff is sent to the Blackout
        // object's behaviours 5 seconds later.
        cameraAnimator.AddClip("GlitchDeath", 5f, "TriggerBlackout");
        camera.gameObject.AddComponent<AudioSource>();
        var webcam = Add<RawImage>("Webcam");
        // Inactive objects get no Awake, Start or Update and don't appear on the screen until
        // SetActive(true), which awakens them then.
        webcam.gameObject.SetActive(false);
        var blackout = Add<BlackoutScripy>("Blackout");
        blackout.gameObject.AddComponent<Image>();
        var blackoutAnimator = blackout.gameObject.AddComponent<Animator>();
        blackoutAnimator.AddClip("BlackoutTrigger", 5f, "ShutOff");
        blackout.gameObject.SetActive(false);
        Set(camera, ("m_glitchSFX", glitch), ("blackoutAnimator", blackoutAnimator), ("m_webcamImage", webcam));

        var senderName = Add<Text>("SenderName");
        var senderPic = Add<Image>("SenderPic");
        var senderMessage = Add<Text>("SenderMessage");
        var signalBar = Add<Image>("SignalBar");

        // Choices and its reply slots are children of Replies, so deactivating or destroying
        // Replies takes them along.
        var replies = Add<ScrollRect>("Replies").gameObject;
        var choices = Add<ChoicesScript>("Choices", replies);
        choices.gameObject.AddComponent<RectTransform>();
        choices.gameObject.AddComponent<VerticalLayoutGroup>();
        // Three slots, Reply1 to Reply3, start inactive. Choice is added last on each slot, after
        // the Text, so its GetComponent<Text> finds that slot's Text.
        choices.ChoiceList = Enumerable.Range(1, 3).Select(i =>
        {
            var slot = Add<Text>("Reply" + i, choices.gameObject).gameObject;
            slot.AddComponent<RectTransform>();
            slot.SetActive(false);
            return slot.AddComponent<Choice>();
        }).ToList();

        var field = Add<InputField>("Field");
        var send = Add<Button>("Send");
        // The same Button is wired to LogOut here and passed to the tutorial and ending scripts as
        // endbutton, so enabling or disabling it there controls the "logout" command.
        var logout = Add<LOGOUT>("Logout");
        var logoutButton = logout.gameObject.AddComponent<Button>();
        logoutButton.onClick = logout.LogOut;

        var game = Add<GameScript>("Game");
        game.gameObject.AddComponent<AudioSource>();
        Set(game, ("Choices", choices), ("field", field), ("SenderName", senderName), ("SenderMessage", senderMessage),
            ("SenderPic", senderPic), ("m_textBlipSFX", blip), ("m_messageNotifSFX", Clip("notification")),
            ("m_signalBarMask", signalBar), ("senderSprites", Enumerable.Range(0, 6).Select(i => new Sprite { name = "picture" + i }).ToArray()));
        Add<PointSystem>("Points");

        var tutorial = Add<TutorialScript>("Tutorial");
        tutorial.gameObject.AddComponent<AudioSource>();
        Set(tutorial, ("Choices", choices), ("SenderName", senderName), ("endbutton", logoutButton),
            ("SenderMessage", senderMessage), ("SenderPic", senderPic), ("text", field), ("m_textBlipSFX", blip));

        var input = Add<InputScript>("Input");
        input.gameObject.AddComponent<AudioSource>();
        Set(input, ("field", field), ("Choices", choices), ("script", game), ("button", send),
            ("m_typingSFXArray", new[] { Clip("typing1"), Clip("typing2"), Clip("typing3") }), ("m_messageSentSFX", Clip("sent")));
        // The "send" command calls CheckCode. PlayTypingSFX runs once for each character that
        // Player types.
        send.onClick = input.CheckCode;
        field.onValueChanged = input.PlayTypingSFX;

        var ending = Add<EndingScript>("Ending");
        ending.gameObject.AddComponent<AudioSource>();
        // The ending script shares the field, choices and sender widgets with the tutorial and
        // game scripts, and gets the Replies object as "choc".
        Set(ending, ("Choices", choices), ("endbutton", logoutButton), ("choc", replies), ("SenderName", senderName),
            ("SenderMessage", senderMessage), ("SenderPic", senderPic), ("text", field), ("m_textBlipSFX", blip));
    }
}
