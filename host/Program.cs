// The start: does Unity's part for the game's scripts and no more. It sets the data path, registers the
// content of each scene (which Unity keeps in scene files), loads scene 0 and runs a bounded number of frames.
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GameScenes
{
    /// <summary>Registers what each scene holds; a test calls this to lay objects out as the game does.</summary>
    public static void Register()
    {
        UnityHost.RegisterScene(0, "Boot", () =>
        {
            new GameObject("UnityCallSDK").AddComponent<UnityCallSDK>();
        });
        UnityHost.RegisterScene(1, "Main", BuildMain);
        // The menu scene that the loading screen loads by name; its content is scene data, not written here.
        UnityHost.RegisterScene(2, "title", () => { });
        // The web-time host that the game names is pointed at this machine; nothing listens there by default.
        WWW.Hosts["nist.time.gov"] = Environment.GetEnvironmentVariable("GAME_TIME_HOST") ?? "127.0.0.1:9";
        // Scene 1's PlayMaker graph starts by initialising the loaded user data; graphs are scene
        // content, so the host makes that call once the scene is up.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.buildIndex == 1)
            {
                DataClass.Instance.DataInit();
                UserData user = DataClass.Instance.userData;
                Debug.Log("User data ready: bucks " + user.Bucks + ", coin " + user.Coin + ", air rifle seasons " + user.airgunSeason.Count);
            }
        };
    }

    /// <summary>Scene 1: the game's singletons and its design data, kept through later loads by the game's DCPersist.</summary>
    public static void BuildMain()
    {
        Persistent("StartFlag").AddComponent<StartFlag>();
        Persistent("DataClass").AddComponent<DataClass>();
        Persistent("SettingData").AddComponent<SettingData>();
        GameObject gameControl = Persistent("GameControl");
        gameControl.AddComponent<GameControl>().fsm = gameControl.AddComponent<PlayMakerFSM>();
        Persistent("GameObjectProvider").AddComponent<GameObjectProvider>();
        Persistent("PrefabProvider").AddComponent<PrefabProvider>();
        Persistent("AppData").AddComponent<AppData>();
        Persistent("NTPTime").AddComponent<NTPTime>();
        Persistent("FirebaseDBManager").AddComponent<FirebaseDBManager>();
        Persistent("GameServiceManager").AddComponent<GameServiceManager>();
        Persistent("AdmobHandler").AddComponent<AdmobHandler>();
        Persistent("UnityAdsHandler").AddComponent<UnityAdsHandler>();
        DesignData.Create();
    }

    /// <summary>An object of the start scene that carries the game's DCPersist.</summary>
    public static GameObject Persistent(string name)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<DCPersist>();
        return go;
    }
}

public static class Program
{
    public static int Main(string[] args)
    {
        Application.persistentDataPath = args.Length > 0 ? args[0]
            : Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "shooting-game");
        int frames = args.Length > 1 ? int.Parse(args[1]) : 300;
        Debug.Log("Data path: " + Application.persistentDataPath);
        GameScenes.Register();
        SceneManager.LoadScene(0);
        // Frames take real time (1/30 s each), as on a device, so a web answer can arrive within the game's waits.
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 0; i < frames && !UnityHost.QuitRequested; i++)
        {
            UnityHost.Step();
            int ahead = (int)((i + 1) * UnityHost.FrameStep * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0) Thread.Sleep(ahead);
        }
        // As the exit dialog does before quitting.
        if (DataClass.Instance != null)
        {
            DataClass.Instance.SaveUserData();
        }
        UnityHost.Quit();
        Debug.Log("Ran " + Time.frameCount + " frames; active scene: " + SceneManager.GetActiveScene().name);
        return 0;
    }
}
