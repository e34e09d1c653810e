using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh run: no objects, scenes or prefs, and its own data folder.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        UnityHost.Reset();
        Application.persistentDataPath = dataPath;
        com.obritra.sdk.U3dPlugin.Calls.Clear();
        com.obritra.sdk.U3dPlugin.InitReply = "801";
        StartFlag.isStart = false;
        GameScenes.Register();
    }

    public void Dispose()
    {
        UnityHost.Reset();
        try { Directory.Delete(dataPath, true); } catch (IOException) { }
    }
}
