// Shared support of the tests: each test gets a fresh engine, its own save folder and seed, and
// drives the game as example/Program.cs does (frames at 1/60 s, clicks, pointer events, keys).
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is global state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected const float Step = 1f / 60f;
    protected const string Home = "Canvas/HomeSceneMainView/";

    /// <summary>This test's save folder (Application.persistentDataPath).</summary>
    protected readonly string Save = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Restart();
    }

    /// <summary>A new run of the program on the same save folder.</summary>
    protected void Restart()
    {
        Engine.Reset();
        Application.persistentDataPath = Save;
        UnityEngine.Random.InitState(1);
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(Save))
        {
            Directory.Delete(Save, true);
        }
    }

    /// <summary>The profile as saved in this test's save folder.</summary>
    protected LocalProto.ProfileLocalPB Saved()
    {
        return LocalProto.ProfileLocalPB.Parser.ParseFrom(File.ReadAllBytes(Path.Combine(Save, "Profile_0")));
    }

    /// <summary>Loads StartScene, clicks the start button and waits for HomeScene, as a player does.</summary>
    protected void StartToHome()
    {
        SceneManager.LoadScene("StartScene");
        Engine.RunFrame(Step);
        Click("StartSceneView/StartSceneView");
        Wait(1);
    }

    protected static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Step); i > 0; i--)
        {
            Engine.RunFrame(Step);
        }
    }

    /// <summary>The active object at a path from a root object; the test fails without it.</summary>
    protected static GameObject Find(string path)
    {
        GameObject found = GameObject.Find(path);
        Assert.True(found != null, "no object " + path);
        return found;
    }

    protected static bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }

    protected static string TextAt(string path)
    {
        return Find(path).GetComponent<Text>().text;
    }

    /// <summary>Clicks the Button at path (interactable, not covered), then runs a frame.</summary>
    protected static void Click(string path)
    {
        GameObject target = Find(path);
        Assert.True(target.GetComponent<Button>().interactable, path + " is not interactable");
        Assert.True(EventSystem.Click(target, out GameObject hit), path + " is covered by " + hit?.name);
        Engine.RunFrame(Step);
    }

    /// <summary>A pointer event ("down", "up" or "enter") on the control at path, then a frame.</summary>
    protected static void Pointer(string path, string kind)
    {
        GameObject target = Find(path);
        PointerEventData data = new PointerEventData(EventSystem.current) { position = target.transform.position };
        GameObject handler = kind == "down" ? ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler)
            : kind == "up" ? ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerUpHandler)
            : ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerEnterHandler);
        Assert.True(handler != null, "nothing at " + path + " takes " + kind);
        Engine.RunFrame(Step);
    }

    /// <summary>Presses a key for one frame, then runs a frame.</summary>
    protected static void Key(KeyCode key)
    {
        Input.SetKey(key, true);
        Engine.RunFrame(Step);
        Input.SetKey(key, false);
        Engine.RunFrame(Step);
    }

    /// <summary>What the game prints (Debug.Log, [audio], [url], [ads], [store]) while action runs.</summary>
    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter captured = new StringWriter();
        Console.SetOut(captured);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return captured.ToString();
    }
}
