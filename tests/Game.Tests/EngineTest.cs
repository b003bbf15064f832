using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty engine with no preferences, English and a network, and fails if a
/// script threw while it ran.
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Environment.SetEnvironmentVariable("UNITY_STUB_LANGUAGE", null);
        Environment.SetEnvironmentVariable("UNITY_STUB_REACHABILITY", null);
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        Exception[] errors = Engine.Errors.ToArray();
        Engine.Reset();
        Assert.Empty(errors);
    }

    /// <summary>A new object with one component whose fields are set by name.</summary>
    protected static T Add<T>(string name, params object[] fields) where T : Component
    {
        return Scenes.Make<T>(name, null, fields);
    }

    protected static T With<T>(T target, params object[] fields)
    {
        return Scenes.With(target, fields);
    }

    protected static Text Label(string name)
    {
        return Scenes.Label(name);
    }

    protected static GameObject Panel(string name, bool active = false)
    {
        return Scenes.Panel(name, active);
    }
}
