using System;
using System.IO;
using System.Reflection;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, from a clean state: no saved data, objects or tweens. The
/// platform's printed lines are kept in Phone.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter phone = new StringWriter();

    protected GameTest()
    {
        Host.Build();
        Engine.Reset();
        DOTween.Clear();
        PlayerPrefs.DeleteAll();
        typeof(TheGame).GetField("sInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Application.quitRequested = false;
        Console.SetOut(phone);
        Host.Begin();
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected string Phone { get { return phone.ToString(); } }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

    protected static Transform Hero { get { return GameObject.FindWithTag(GameTags.Player).transform; } }

    protected static int Coins
    {
        get { return GamePlayerPrefs.GetInt(GameData.KeyCoinCount); }
        set { GamePlayerPrefs.SetInt(GameData.KeyCoinCount, value); }
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Do(line);
        }
    }

    protected static bool Active(string path)
    {
        return GameObject.Find(path) != null;
    }

    protected static string Label(string path)
    {
        GameObject label = GameObject.Find(path);
        return label.GetComponent<Text>() ? label.GetComponent<Text>().text : label.GetComponent<TextMeshProUGUI>().text;
    }

    /// <summary>From the main menu through level select and the loading scene into a level.</summary>
    protected static void StartLevel(int number)
    {
        Do("click Canvas/MainDialog OnPlayGame", "wait 0.1", "click Canvas/LevelSelectUI OnStartGameBySceneName " + number, "wait 0.2");
    }

    /// <summary>Runs from the start of the level and lets go on the first obstacle, before any save point.</summary>
    protected static void DieOnFirstObstacle()
    {
        Do("press 1000 600", "wait 0.63", "release", "wait 2.5");
    }
}
