// Stand-in for Unity's Resources, TextAsset, WWW (a real HTTP GET), Random, AnimationCurve, Screen and the
// settings classes that only keep values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class TextAsset : Object
	{
		public TextAsset(byte[] bytes) { this.bytes = bytes; }
		public byte[] bytes { get; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
	}

	public class ScriptableObject : Object { }

	public static class Resources
	{
		/// <summary>The folder that Resources.Load reads files from (the project's Resources/ beside the program).</summary>
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		static readonly Type[] s_Art = { typeof(Sprite), typeof(Texture2D), typeof(Texture), typeof(Material), typeof(AudioClip), typeof(Font), typeof(Mesh) };

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
			{
				GameObject prefab = UnityHost.LoadPrefab(path);
				if (prefab != null || systemTypeInstance == typeof(GameObject)) return prefab;
			}
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? string.Empty);
				string file = Directory.Exists(dir)
					? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault()
					: null;
				if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
				if (systemTypeInstance == typeof(TextAsset)) return null;
			}
			if (s_Art.Contains(systemTypeInstance))
			{
				// Art is not shipped: a blank placeholder named after the path.
				string name = Path.GetFileName(path);
				if (systemTypeInstance == typeof(Sprite)) return new Sprite { name = name };
				if (systemTypeInstance == typeof(Texture2D) || systemTypeInstance == typeof(Texture)) return new Texture2D(1, 1) { name = name };
				if (systemTypeInstance == typeof(Material)) return new Material((Shader)null) { name = name };
				if (systemTypeInstance == typeof(AudioClip)) return new AudioClip { name = name };
				if (systemTypeInstance == typeof(Font)) return new Font { name = name };
				return new Mesh { name = name };
			}
			return null;
		}
	}

	/// <summary>A real HTTP GET; Hosts may point a host name at a loopback server ("127.0.0.1:port").</summary>
	public sealed class WWW : IAsyncYield, IDisposable
	{
		public static readonly Dictionary<string, string> Hosts = new Dictionary<string, string>();
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task m_Task;
		byte[] m_Bytes;

		public WWW(string url)
		{
			this.url = url;
			var uri = new UriBuilder(url);
			if (Hosts.TryGetValue(uri.Host, out string address))
			{
				string[] hostAndPort = address.Split(':');
				// The loopback server that stands in for the host speaks plain HTTP.
				uri.Scheme = "http";
				uri.Host = hostAndPort[0];
				if (hostAndPort.Length > 1) uri.Port = int.Parse(hostAndPort[1]);
			}
			m_Task = Fetch(uri.Uri);
		}

		async Task Fetch(Uri uri)
		{
			try
			{
				using (HttpResponseMessage r = await s_Client.GetAsync(uri).ConfigureAwait(false))
				{
					byte[] body = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
					m_Bytes = body;
				}
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
				m_Bytes = new byte[0];
			}
		}

		public string url { get; }
		public bool isDone { get { return m_Task.IsCompleted; } }
		public string error { get; private set; }
		public byte[] bytes { get { m_Task.Wait(); return m_Bytes; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public void Dispose() { }
	}

	public static class Random
	{
		static System.Random s_Random = new System.Random();
		public static void InitState(int seed) { s_Random = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }
		public static float value { get { return (float)s_Random.NextDouble(); } }
		public static Vector2 insideUnitCircle
		{
			get
			{
				float a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(value);
				return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r);
			}
		}
	}

	[Serializable]
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	/// <summary>Keys with tangents, evaluated as Hermite segments and clamped outside the first and last key.</summary>
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }
		public AnimationCurve() : this(new Keyframe[0]) { }

		public int length { get { return keys.Length; } }
		public Keyframe this[int index] { get { return keys[index]; } }

		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			Keyframe last = keys[keys.Length - 1];
			if (time >= last.time) return last.value;
			int i = 1;
			while (keys[i].time < time) i++;
			Keyframe a = keys[i - 1], b = keys[i];
			float dt = b.time - a.time;
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
			float s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * dt * a.outTangent
				+ (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * dt * b.inTangent;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float t = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, t), new Keyframe(timeEnd, valueEnd, t, 0f));
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static float dpi { get; set; } = 320f;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}

	public static class RenderSettings
	{
		public static Material skybox { get; set; }
	}

	public sealed class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public static RenderTexture active { get; set; }
	}

	public sealed class LightmapData { }

	public sealed class GUIStyle
	{
		public int fontSize { get; set; }
	}
	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle label { get; set; } = new GUIStyle();
	}
	/// <summary>Immediate-mode GUI: nothing is drawn and no button is ever pressed.</summary>
	public static class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin();
		public static bool Button(Rect position, string text) { return false; }
		public static void Label(Rect position, string text) { }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}
	public interface IScore
	{
		string userID { get; }
		long value { get; }
		int rank { get; }
	}
}
