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
        UnityHost.RegisterScene(1, "Main", () =>
        {
            new GameObject("StartFlag").AddComponent<StartFlag>();
            new GameObject("AppData").AddComponent<AppData>();
            new GameObject("AdmobHandler").AddComponent<AdmobHandler>();
            new GameObject("UnityAdsHandler").AddComponent<UnityAdsHandler>();
            new GameObject("NTPTime").AddComponent<NTPTime>();
        });
    }
}

public static class Program
{
    public static int Main(string[] args)
    {
        Application.persistentDataPath = args.Length > 0 ? args[0]
            : Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "shooting-game");
        int frames = args.Length > 1 ? int.Parse(args[1]) : 300;
        // The web-time host that the game names is pointed at this machine; nothing listens there by default.
        WWW.Hosts["nist.time.gov"] = Environment.GetEnvironmentVariable("GAME_TIME_HOST") ?? "127.0.0.1:9";
        Debug.Log("Data path: " + Application.persistentDataPath);
        GameScenes.Register();
        SceneManager.LoadScene(0);
        UnityHost.Run(frames);
        UnityHost.Quit();
        Debug.Log("Ran " + Time.frameCount + " frames; active scene: " + SceneManager.GetActiveScene().name);
        return 0;
    }
}
