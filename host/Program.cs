// The start: does Unity's part for the game's scripts and no more. It sets the data path, registers the
// content of each scene (which Unity keeps in scene files), loads scene 0 and runs a bounded number of frames.
using System;
using System.IO;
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

    /// <summary>Scene 1: the game's singletons and its design data.</summary>
    public static void BuildMain()
    {
        new GameObject("StartFlag").AddComponent<StartFlag>();
        new GameObject("DataClass").AddComponent<DataClass>();
        new GameObject("SettingData").AddComponent<SettingData>();
        GameObject gameControl = new GameObject("GameControl");
        gameControl.AddComponent<GameControl>().fsm = gameControl.AddComponent<PlayMakerFSM>();
        new GameObject("GameObjectProvider").AddComponent<GameObjectProvider>();
        new GameObject("PrefabProvider").AddComponent<PrefabProvider>();
        new GameObject("AppData").AddComponent<AppData>();
        new GameObject("NTPTime").AddComponent<NTPTime>();
        new GameObject("FirebaseDBManager").AddComponent<FirebaseDBManager>();
        new GameObject("GameServiceManager").AddComponent<GameServiceManager>();
        new GameObject("AdmobHandler").AddComponent<AdmobHandler>();
        new GameObject("UnityAdsHandler").AddComponent<UnityAdsHandler>();
        DesignData.Create();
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
        UnityHost.Run(frames);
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
