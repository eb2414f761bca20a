using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in statics, as Unity scripts do: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with no players, an empty prefs file and Localizer's cache cleared, plays the
/// host's scenes by its commands and fails when a script logged an exception.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly string resources = Engine.ResourcesPath;
    readonly TextWriter standardError = Console.Error;
    readonly StringWriter errors = new StringWriter();
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), "quiz-test-" + Guid.NewGuid() + ".txt");

    protected GameTest()
    {
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        GameReferrer.players.Clear();
        GameReferrer.QuestionTypes = new List<GameReferrer.Categories>();
        GameReferrer.WinnnerIds = new List<int>();
        GameReferrer.CurrentPlayerIndex = 0;
        GameReferrer.resetSelectables = false;
        Engine.ResourcesPath = resources;
        Engine.PrefsPath = prefs;
        Engine.Keys.Clear();
        Engine.Joysticks = new string[0];
        Engine.SetScreen(1920, 1080);
        Localizer.Reset();
        Console.SetError(errors);
    }

    public void Dispose()
    {
        Console.SetError(standardError);
        File.Delete(prefs);
        Assert.DoesNotContain("Exception", errors.ToString());
    }

    /// <summary>
    /// Starts the host at the Start scene.
    /// </summary>
    protected void Launch()
    {
        Host.Start(prefs);
    }

    /// <summary>
    /// Opens a scene directly, with the game state the test has set.
    /// </summary>
    protected static string Open(string scene)
    {
        Scenes.Register();
        SceneManager.LoadScene(scene);
        return Host.Run("wait 0");
    }

    protected static string Play(params string[] commands)
    {
        string screen = null;
        foreach (string command in commands)
        {
            screen = Host.Run(command);
        }
        return screen;
    }

    protected static void Players(params int[] stars)
    {
        string[] avatars = { "icons8-einstein", "icons8-old_woman_skin_type_1_2", "icons8-santa 1", "icons8-frankensteins_monster", "icons8-moderator_male", "icons8-spy" };
        string[] pins = { "icons8-pin", "icons8-pin_dark", "icons8-pin_green", "icons8-pin_grey", "icons8-pin_lila", "icons8-pin_yellow" };
        for (int i = 0; i < stars.Length; i++)
        {
            GameReferrer.players.Add(new Data.Player(avatars[i], pins[i]) { stars = stars[i] });
        }
    }

    protected static void Category(GameReferrer.Categories category)
    {
        GameReferrer.QuestionTypes.Add(category);
        GameReferrer.CurrentQuestionType = category;
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected static string TextOf(GameObject go)
    {
        return go.GetComponentInChildren<Text>().text;
    }

    protected static string SpriteOf(GameObject go)
    {
        return go.GetComponent<Image>().sprite.name;
    }

    protected static bool Enabled(string name)
    {
        return Find(name).GetComponent<Button>().interactable;
    }

    protected static Data Quiz
    {
        get { return Find("Canvas").GetComponent<Data>(); }
    }

    protected static MapQuizScript MapQuiz
    {
        get { return Find("TopBar").GetComponent<MapQuizScript>(); }
    }

    /// <summary>
    /// Taps the map so that the pin's tip, left of and below the finger, is the given distance
    /// right of the true spot.
    /// </summary>
    protected static string TapFromSpot(float distance)
    {
        RectTransform destination = MapQuiz.Destination.rectTransform;
        float x = destination.position.x + distance + 100;
        float y = destination.position.y - destination.rect.height / 2 + 50;
        return Host.Run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", x, y));
    }
}
