using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game from Title with the example's commands, as a player does.</summary>
public class Play
{
    readonly StringWriter output = new StringWriter();
    readonly Player player;

    public Play()
    {
        Console.SetOut(output);
        Scenes.Start();
        player = new Player(output);
        Engine.log.Clear();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (var c in commands)
            player.Do(c);
        return output.ToString();
    }

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    public static string Text(string name) => Engine.objects.First(o => o.name == name).GetComponent<Text>().text;

    public void Until(Func<bool> done)
    {
        for (var i = 0; i < 600; i++)
        {
            Run("wait 0.1");
            if (done())
                return;
        }
        Assert.Fail("still waiting after 60 s");
    }

    public void Typed() => Until(() => Find<GameScript>().bDoneMessaging);

    public void Next()
    {
        Run("click");
        Typed();
    }

    /// <summary>The code of the reply shown on screen with these points.</summary>
    public string Code(float points)
    {
        var choices = Find<ChoicesScript>();
        return choices.ChoiceList.Take(choices.Length).First(c => c.ChoicePoints == points).ChoiceCode;
    }

    public void Login()
    {
        Run("space", "wait 2", "login");
        Typed();
    }

    /// <summary>Through the tutorial, the right practice reply sent, to round 0's typed mail.</summary>
    public void ToRound0()
    {
        Login();
        for (var step = 1; step <= 5; step++)
            Next();
        Run("type " + Code(1), "enter");
        Typed();
        for (var step = 7; step <= 10; step++)
            Next();
    }

    /// <summary>Round 0's mail on screen, but the game at round 19 with these points.</summary>
    public void ToLastRound(float points)
    {
        ToRound0();
        Find<PointSystem>().Points = points;
        Find<GameScript>().round = 19;
    }
}
