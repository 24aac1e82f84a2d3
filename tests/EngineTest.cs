using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine, a fresh PlayerPrefs folder, and quiet output.</summary>
public abstract class EngineTest : IDisposable
{
    protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "cricket-test-" + Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        Host.Reset();
        Host.Echo = false;
        Facebook.Unity.SocialGraph.Reset();
        Directory.CreateDirectory(dataDir);
        Application.persistentDataPath = dataDir;
        UnityEngine.Random.InitState(7);
    }

    /// <summary>Adds a component to an inactive object, lets the test set its fields, then wakes it.</summary>
    protected static T Make<T>(Action<T> setup = null, string name = "Test") where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        T c = go.AddComponent<T>();
        if (setup != null) setup(c);
        go.SetActive(true);
        return c;
    }

    public void Dispose()
    {
        Assert.Empty(Host.Errors);
        try { Directory.Delete(dataDir, true); } catch (IOException) { }
    }
}

/// <summary>Runs the example's scene builders and typed commands, as the program does.</summary>
public abstract class GameTest : EngineTest
{
    protected void Start(string scene)
    {
        Scenes.Register();
        Host.Start(scene);
        Host.Frame();
    }

    /// <summary>Starts 5.Gameplay on a fresh match of the given round (0-based).</summary>
    protected void StartGameplay(int round)
    {
        GameController.allRounds = Scenes.Rounds();
        GameController.currentRound = GameController.allRounds[round];
        GameController.sceneMode = GameSceneMode.firstTime;
        Start(Scenes.Gameplay);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string c in commands) Commands.Run(c);
    }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

    protected static T Named<T>(string name) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().First(c => c.name == name);
    }

    protected static bool Active(string name) { return GameObject.Find(name) != null; }
}
