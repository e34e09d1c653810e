// Stand-in for Unity's Application, PlayerPrefs (a file under persistentDataPath) and JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = Hugarian
	}

	public static class Application
	{
		static string s_DataPath;

		/// <summary>Settable by the host; defaults to a folder under the system temp dir.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (s_DataPath == null) persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-game-data");
				return s_DataPath;
			}
			set
			{
				Directory.CreateDirectory(value);
				s_DataPath = value;
				PlayerPrefs.Reload();
			}
		}
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static string version { get; set; } = "1.0.0";
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void Quit() { UnityHost.QuitRequested = true; }

		public static void LoadLevelAdditive(string name) { UnityHost.QueueLoad(-1, name, LoadSceneMode.Additive); }
		public static void LoadLevelAdditive(int index) { UnityHost.QueueLoad(index, null, LoadSceneMode.Additive); }
		public static AsyncOperation LoadLevelAsync(string name) { return UnityHost.LoadAsync(name, LoadSceneMode.Single); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> s_Values;
		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (s_Values == null)
				{
					string f = File;
					s_Values = System.IO.File.Exists(f)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(f))
						: new Dictionary<string, JsonElement>();
				}
				return s_Values;
			}
		}
		internal static void Reload() { s_Values = null; }

		static void Set(string key, object value) { Values[key] = JsonSerializer.SerializeToElement(value); Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue)
		{
			return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void Save()
		{
			if (s_Values == null) return;
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(s_Values));
		}
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, s_Options); }
		public static object FromJson(string json, Type type) { return JsonSerializer.Deserialize(json, type, s_Options); }
		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), s_Options); }
	}

	public class AsyncOperation : YieldInstruction, IAsyncYield
	{
		internal float m_Progress;
		public bool isDone { get { return m_Progress >= 1f; } }
		public float progress { get { return m_Progress; } }
		public bool allowSceneActivation { get; set; } = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal Scene(int index, string name) { buildIndex = index; this.name = name; }
		public string name { get; }
		public int buildIndex { get; }
	}

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		internal static void RaiseLoaded(Scene scene, LoadSceneMode mode) { sceneLoaded?.Invoke(scene, mode); }
		internal static void ClearHandlers() { sceneLoaded = null; }

		public static Scene GetActiveScene() { return UnityHost.s_Active; }
		public static void LoadScene(int sceneBuildIndex) { UnityHost.QueueLoad(sceneBuildIndex, null, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName) { UnityHost.QueueLoad(-1, sceneName, LoadSceneMode.Single); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { UnityHost.QueueLoad(sceneBuildIndex, null, mode); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { UnityHost.QueueLoad(-1, sceneName, mode); }
	}
}
