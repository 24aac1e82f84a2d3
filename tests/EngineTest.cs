using System;
using System.IO;
using UnityEngine;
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
