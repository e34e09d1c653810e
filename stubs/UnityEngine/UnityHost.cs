// Stand-in for the Unity player loop: object registry, lifecycle messages, frames, scenes and prefabs.
// A host or a test drives it: it registers the code that builds each scene, then steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class UnityHost
	{
		internal const int DontDestroyScene = -1;
		const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>Seconds that one frame advances.</summary>
		public static float FrameStep = 1f / 30f;
		/// <summary>Set by Application.Quit; a host ends its loop on it.</summary>
		public static bool QuitRequested { get; internal set; }
		/// <summary>The last exception that a message, coroutine or invoke threw (Unity logs it and goes on).</summary>
		public static Exception LastException { get; private set; }

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static int s_Order;
		static int s_Suspend;
		static readonly List<GameObject> s_Pending = new List<GameObject>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> s_Destroy = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static bool BuildingAsset;
		internal static int TargetScene;

		// ---- registry ----
		internal static int Register(GameObject go)
		{
			if (!go.m_IsAsset) s_Objects.Add(go);
			return s_Order++;
		}
		internal static IEnumerable<GameObject> LiveObjects() { return s_Objects.Where(g => !g.m_Destroyed).ToArray(); }

		// ---- lifecycle ----
		internal static void Refresh(GameObject go, bool recurse = true)
		{
			if (go.m_IsAsset || go.m_Destroyed) return;
			if (s_Suspend > 0) { s_Pending.Add(go); return; }
			foreach (Component c in go.m_Components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed) continue;
				if (go.activeInHierarchy && !mb.m_Awoken) { mb.m_Awoken = true; Call(mb, "Awake"); }
				if (go.activeInHierarchy && mb.enabled && !mb.m_OnEnabled && !mb.m_Destroyed) { mb.m_OnEnabled = true; Call(mb, "OnEnable"); }
				if ((!go.activeInHierarchy || !mb.enabled) && mb.m_OnEnabled) { mb.m_OnEnabled = false; Call(mb, "OnDisable"); }
				if (!go.activeInHierarchy) mb.StopAllCoroutines();
			}
			if (recurse)
				foreach (Transform child in go.transform.m_Children.ToArray()) Refresh(child.gameObject, true);
		}

		static void Suspend() { s_Suspend++; }
		static void Resume()
		{
			if (--s_Suspend > 0) return;
			GameObject[] pending = s_Pending.Distinct().OrderBy(g => g.m_Order).ToArray();
			s_Pending.Clear();
			foreach (GameObject go in pending) Refresh(go, true);
		}

		/// <summary>Runs build with lifecycle held back, then wakes what it made (as a scene load does).</summary>
		public static void Build(Action build)
		{
			Suspend();
			try { build(); }
			finally { Resume(); }
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				found = t.GetMethods(AllInstance).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition);
				if (found != null) break;
			}
			return s_Methods[key] = found;
		}

		static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		internal static void Report(Exception e)
		{
			LastException = e;
			Debug.LogError(e.ToString());
		}

		static object Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			if (m == null) return null;
			object r = Invoke(mb, m, null);
			if (r is IEnumerator e && mb && mb.gameObject.activeInHierarchy) mb.StartCoroutine(e);
			return r;
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			if (!go || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
				MethodInfo one = FindMethod(c.GetType(), name, 1), none = FindMethod(c.GetType(), name, 0);
				if (one != null && (value != null || none == null))
				{
					Type p = one.GetParameters()[0].ParameterType;
					object arg = value ?? (p.IsValueType ? Activator.CreateInstance(p) : null);
					if (arg != null && !p.IsInstanceOfType(arg)) arg = Convert.ChangeType(arg, p);
					Invoke(c, one, new[] { arg });
					any = true;
				}
				else if (none != null)
				{
					object r = Invoke(c, none, null);
					if (r is IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
					any = true;
				}
			}
			return any;
		}

		static readonly List<string[]> s_Messages = new List<string[]>();
		internal static void QueueMessage(string gameObject, string method, string message) { s_Messages.Add(new[] { gameObject, method, message }); }

		// ---- coroutines and invokes ----
		internal static void AddCoroutine(Coroutine co) { s_Coroutines.Add(co); }

		sealed class Invocation { public MonoBehaviour Target; public string Name; public double Due; }
		static readonly List<Invocation> s_Invokes = new List<Invocation>();

		internal static void AddInvoke(MonoBehaviour mb, string name, float time)
		{
			s_Invokes.Add(new Invocation { Target = mb, Name = name, Due = Time.s_Time + time });
		}

		// ---- destroy ----
		internal static void DeferDestroy(Object obj, double at) { s_Destroy.Add(new KeyValuePair<Object, double>(obj, at)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			if (obj is GameObject go)
			{
				GameObject[] tree = go.transform.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray();
				foreach (GameObject g in tree)
					foreach (MonoBehaviour mb in g.m_Components.OfType<MonoBehaviour>().ToArray())
					{
						if (mb.m_OnEnabled) { mb.m_OnEnabled = false; Call(mb, "OnDisable"); }
						mb.StopAllCoroutines();
					}
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_Components.ToArray())
					{
						if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Call(mb, "OnDestroy");
						c.m_Destroyed = true;
					}
					g.m_Destroyed = true;
					s_Objects.Remove(g);
				}
				Transform parent = go.transform.m_Parent;
				if (parent != null) parent.m_Children.Remove(go.transform);
				go.transform.m_Parent = null;
			}
			else if (obj is Component c)
			{
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				if (c is MonoBehaviour mb)
				{
					if (mb.m_OnEnabled) { mb.m_OnEnabled = false; Call(mb, "OnDisable"); }
					mb.StopAllCoroutines();
					if (mb.m_Awoken) Call(mb, "OnDestroy");
				}
				c.m_Destroyed = true;
				c.gameObject.m_Components.Remove(c);
			}
			else obj.m_Destroyed = true;
		}

		// ---- instantiate ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			if (!(original is GameObject) && !(original is Component))
			{
				var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root;
			Suspend();
			try
			{
				bool asset = BuildingAsset;
				BuildingAsset = false;
				try { root = CopyTree(source, map); }
				finally { BuildingAsset = asset; }
				root.name = source.name + "(Clone)";
				Refresh(root);
				foreach (KeyValuePair<object, object> pair in map.ToArray())
					if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, from.GetType(), map);
				if (parent != null) root.transform.SetParent(parent, false);
				if (position.HasValue) root.transform.position = position.Value;
				if (rotation.HasValue) root.transform.rotation = rotation.Value;
			}
			finally { Resume(); }
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			foreach (Component c in src.m_Components)
			{
				if (c.m_Destroyed) continue;
				Component n;
				if (c is Transform t)
				{
					if (t is RectTransform && !(go.transform is RectTransform)) go.AddComponent(typeof(RectTransform));
					go.transform.CopyFrom(t);
					n = go.transform;
				}
				else
				{
					n = (Component)Activator.CreateInstance(c.GetType(), true);
					InitSerialized(n, 0);
					n.m_GameObject = go;
					go.m_Components.Add(n);
					if (c is Behaviour b) ((Behaviour)n).SetEnabledSilently(b.enabled);
				}
				map[c] = n;
			}
			foreach (Transform child in src.transform.m_Children)
			{
				GameObject copy = CopyTree(child.gameObject, map);
				copy.transform.SetParent(go.transform, false);
			}
			return go;
		}

		static readonly HashSet<string> s_Internal = new HashSet<string> { "m_GameObject", "m_Destroyed", "m_Awoken", "m_OnEnabled", "m_Started", "m_Coroutines", "m_Enabled" };

		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(UnityHost).Assembly;
				foreach (FieldInfo f in t.GetFields(AllInstance))
				{
					if (f.IsInitOnly || f.IsLiteral || s_Internal.Contains(f.Name) || f.IsNotSerialized) continue;
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
				}
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v is Delegate || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
			if (depth > 16) return v;
			if (map.TryGetValue(v, out object done)) return done;
			Type type = v.GetType();
			if (v is Array a)
			{
				Array arrayCopy = Array.CreateInstance(type.GetElementType(), a.Length);
				map[v] = arrayCopy;
				for (int i = 0; i < a.Length; i++) arrayCopy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return arrayCopy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var listCopy = (IList)Activator.CreateInstance(type);
				map[v] = listCopy;
				foreach (object e in (IList)v) listCopy.Add(CopyValue(e, map, depth + 1));
				return listCopy;
			}
			if (type.IsValueType || type.GetCustomAttribute<SerializableAttribute>() == null) return v;
			object copy = RuntimeHelpers.GetUninitializedObject(type);
			map[v] = copy;
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(AllInstance))
					if (!f.IsLiteral) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
			return copy;
		}

		/// <summary>
		/// Gives a new component what Unity's serializer would: empty arrays, lists and strings, and new
		/// instances of [Serializable] classes, in the fields it serializes (public or [SerializeField]).
		/// </summary>
		internal static void InitSerialized(object target, int depth)
		{
			for (Type t = target.GetType(); t != null && t != typeof(object) && t.Assembly != typeof(UnityHost).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(AllInstance))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
					if (f.GetValue(target) != null) continue;
					object v = NewSerialized(f.FieldType, depth);
					if (v != null) f.SetValue(target, v);
				}
		}

		static object NewSerialized(Type type, int depth)
		{
			if (type == typeof(string)) return string.Empty;
			if (type.IsArray && type.GetArrayRank() == 1) return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
			if (depth >= 7 || type.IsValueType || type.IsAbstract || type.IsGenericType || typeof(Object).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type)) return null;
			if (type.GetCustomAttribute<SerializableAttribute>() == null || type.GetConstructor(Type.EmptyTypes) == null) return null;
			object o = Activator.CreateInstance(type);
			InitSerialized(o, depth + 1);
			return o;
		}

		// ---- prefabs (assets that never run until instantiated) ----
		static readonly Dictionary<string, Func<GameObject>> s_Prefabs = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> s_PrefabCache = new Dictionary<string, GameObject>();

		/// <summary>Makes an asset: objects created inside build never run and live in no scene.</summary>
		public static GameObject Asset(Func<GameObject> build)
		{
			bool was = BuildingAsset;
			BuildingAsset = true;
			try { return build(); }
			finally { BuildingAsset = was; }
		}
		/// <summary>Registers the code that builds the prefab found by Resources.Load(path).</summary>
		public static void RegisterPrefab(string path, Func<GameObject> build) { s_Prefabs[path] = build; s_PrefabCache.Remove(path); }
		internal static GameObject LoadPrefab(string path)
		{
			if (s_PrefabCache.TryGetValue(path, out GameObject go) && go) return go;
			if (!s_Prefabs.TryGetValue(path, out Func<GameObject> build)) return null;
			return s_PrefabCache[path] = Asset(build);
		}

		// ---- scenes ----
		sealed class SceneEntry { public int Index; public string Name; public Action Build; }
		static readonly List<SceneEntry> s_Scenes = new List<SceneEntry>();
		static readonly List<KeyValuePair<SceneEntry, LoadSceneMode>> s_LoadQueue = new List<KeyValuePair<SceneEntry, LoadSceneMode>>();
		internal static Scene s_Active = new Scene(0, string.Empty);

		/// <summary>Registers the code that creates the objects of a scene.</summary>
		public static void RegisterScene(int index, string name, Action build)
		{
			s_Scenes.RemoveAll(s => s.Index == index);
			s_Scenes.Add(new SceneEntry { Index = index, Name = name, Build = build });
		}

		static SceneEntry Entry(int index, string name)
		{
			SceneEntry e = s_Scenes.FirstOrDefault(s => name == null ? s.Index == index : s.Name == name);
			if (e != null) return e;
			Debug.LogWarning("Scene '" + (name ?? index.ToString()) + "' has no content registered; it loads empty.");
			return new SceneEntry { Index = name == null ? index : 1000 + s_Scenes.Count, Name = name ?? "Scene" + index, Build = () => { } };
		}

		internal static void QueueLoad(int index, string name, LoadSceneMode mode)
		{
			s_LoadQueue.Add(new KeyValuePair<SceneEntry, LoadSceneMode>(Entry(index, name), mode));
		}

		internal static AsyncOperation LoadAsync(string name, LoadSceneMode mode)
		{
			SceneEntry e = Entry(-1, name);
			var op = new AsyncOperation();
			s_AsyncLoads.Add(new KeyValuePair<AsyncOperation, Action>(op, () => LoadNow(e, mode)));
			return op;
		}
		static readonly List<KeyValuePair<AsyncOperation, Action>> s_AsyncLoads = new List<KeyValuePair<AsyncOperation, Action>>();

		static void LoadNow(SceneEntry e, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in LiveObjects().Where(g => g.transform.m_Parent == null && g.m_Scene != DontDestroyScene))
					DestroyNow(go);
				s_Active = new Scene(e.Index, e.Name);
			}
			int was = TargetScene;
			TargetScene = e.Index;
			try { Build(e.Build); }
			finally { TargetScene = mode == LoadSceneMode.Single ? e.Index : was; }
			SceneManager.RaiseLoaded(new Scene(e.Index, e.Name), mode);
		}

		// ---- frames ----
		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return s_Objects.ToArray().SelectMany(g => g.m_Components.OfType<MonoBehaviour>().ToArray());
		}

		/// <summary>Advances one frame.</summary>
		public static void Step()
		{
			Time.Advance(FrameStep);
			while (s_LoadQueue.Count > 0)
			{
				KeyValuePair<SceneEntry, LoadSceneMode> load = s_LoadQueue[0];
				s_LoadQueue.RemoveAt(0);
				LoadNow(load.Key, load.Value);
			}
			foreach (KeyValuePair<AsyncOperation, Action> load in s_AsyncLoads.ToArray())
			{
				load.Key.m_Progress = Math.Min(0.9f, load.Key.m_Progress + 0.3f);
				if (load.Key.m_Progress >= 0.9f && load.Key.allowSceneActivation)
				{
					s_AsyncLoads.Remove(load);
					load.Value();
					load.Key.m_Progress = 1f;
				}
			}
			foreach (string[] msg in s_Messages.ToArray())
			{
				s_Messages.Remove(msg);
				GameObject target = GameObject.Find(msg[0]);
				if (target) target.SendMessage(msg[1], msg[2]);
				else Debug.LogError("UnitySendMessage: no GameObject named " + msg[0]);
			}
			MonoBehaviour[] all = Behaviours().ToArray();
			foreach (MonoBehaviour mb in all) if (mb.m_OnEnabled && mb.m_Started) Call(mb, "FixedUpdate");
			foreach (MonoBehaviour mb in all)
				if (mb.m_OnEnabled && !mb.m_Started && !mb.m_Destroyed) { mb.m_Started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in all) if (mb.m_OnEnabled && mb.m_Started && !mb.m_Destroyed) Call(mb, "Update");
			foreach (Invocation inv in s_Invokes.ToArray())
			{
				if (!inv.Target) { s_Invokes.Remove(inv); continue; }
				if (inv.Due > Time.s_Time + 1e-7) continue;
				s_Invokes.Remove(inv);
				MethodInfo m = FindMethod(inv.Target.GetType(), inv.Name, 0);
				if (m != null) Invoke(inv.Target, m, null);
			}
			RunCoroutines(false);
			foreach (MonoBehaviour mb in all) if (mb.m_OnEnabled && mb.m_Started && !mb.m_Destroyed) Call(mb, "LateUpdate");
			RunCoroutines(true);
			foreach (KeyValuePair<Object, double> d in s_Destroy.ToArray())
				if (d.Value <= Time.s_Time + 1e-7) { s_Destroy.Remove(d); DestroyNow(d.Key); }
			Input.EndFrame();
		}

		static void RunCoroutines(bool endOfFrame)
		{
			s_Coroutines.RemoveAll(c => c.m_Done);
			foreach (Coroutine co in s_Coroutines.ToArray())
				if (co.Ready(endOfFrame)) co.Step();
		}

		/// <summary>Advances the given number of frames, or fewer if the game quits.</summary>
		public static void Run(int frames)
		{
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}

		/// <summary>Sends OnApplicationPause to every behaviour, as the player does when the app goes to the background.</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours().ToArray())
			{
				MethodInfo m = FindMethod(mb.GetType(), "OnApplicationPause", 1);
				if (m != null && mb.gameObject.activeInHierarchy) Invoke(mb, m, new object[] { paused });
			}
		}

		/// <summary>Ends the run as the player does: OnApplicationQuit, then prefs are written.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour mb in Behaviours().ToArray()) if (mb.m_Awoken) Call(mb, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// <summary>Forgets every object, scene, prefab, timer and input, for a fresh run in the same process.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects) { go.m_Destroyed = true; foreach (Component c in go.m_Components) c.m_Destroyed = true; }
			s_Objects.Clear();
			s_Pending.Clear();
			s_Suspend = 0;
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_Destroy.Clear();
			s_Scenes.Clear();
			s_LoadQueue.Clear();
			s_AsyncLoads.Clear();
			s_Messages.Clear();
			s_Prefabs.Clear();
			s_PrefabCache.Clear();
			s_Active = new Scene(0, string.Empty);
			TargetScene = 0;
			BuildingAsset = false;
			QuitRequested = false;
			LastException = null;
			SceneManager.ClearHandlers();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reload();
		}
	}
}
