using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test gets its own save folder and plays through the start program's scenes.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        Engine.SceneLoader = Scenes.Load;
        Engine.Said.Clear();
    }

    protected static void Open(string scene)
    {
        Engine.Open(scene);
        Engine.Settle();
    }

    protected static void Play(params string[] taps)
    {
        foreach (string tap in taps)
        {
            Scenes.Tap(tap);
            Engine.Settle();
        }
    }

    protected static int Said(string text) => Engine.Said.Count(s => s.Contains(text));
}
