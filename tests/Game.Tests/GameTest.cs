using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh run of the program: no objects, scenes or prefs, its own data folder, and the
/// game's static registries and caches emptied (a new process would start with them empty).
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        UnityHost.Reset();
        Application.persistentDataPath = dataPath;
        foreach (Type type in typeof(DataClass).Assembly.GetTypes())
        {
            if (type == typeof(Localization) || type.ContainsGenericParameters)
            {
                continue;
            }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && field.GetValue(null) is IList list)
                {
                    if (!list.IsFixedSize) list.Clear();
                }
                else if (!field.IsLiteral && field.GetValue(null) is IDictionary dict)
                {
                    dict.Clear();
                }
            }
        }
        PathologicalGames.PoolManager.Pools.DestroyAll();
        DCFileManager.userID = string.Empty;
        StartFlag.isStart = false;
        GameControl.pauseDepth = 0;
        com.obritra.sdk.U3dPlugin.InitReply = "801";
        com.obritra.sdk.U3dPlugin.AdState = "1";
        GameScenes.Register();
    }

    /// <summary>Loads scene 1 as the boot does and runs a frame, so its objects have started.</summary>
    protected void LoadMainScene()
    {
        SceneManager.LoadScene(1);
        UnityHost.Run(2);
    }

    /// <summary>A loopback port that nothing listens on yet, for a test's own HTTP server.</summary>
    protected static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public void Dispose()
    {
        UnityHost.Reset();
        try { Directory.Delete(dataPath, true); } catch (IOException) { }
    }
}
