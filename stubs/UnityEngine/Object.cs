// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool m_Destroyed;
		string m_Name;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aIsNull = IsNull(a), bIsNull = IsNull(b);
			if (aIsNull || bIsNull) return aIsNull && bIsNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			UnityHost.DeferDestroy(obj, Time.time + t);
		}
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) UnityHost.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.m_Scene = UnityHost.DontDestroyScene;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in UnityHost.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) return go;
				foreach (Component c in go.m_Components)
					if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			}
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (GameObject go in UnityHost.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (go is T g) found.Add(g);
				found.AddRange(go.Alive().OfType<T>());
			}
			return found.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)UnityHost.Clone(original, null, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)UnityHost.Clone(original, position, rotation, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)UnityHost.Clone(original, null, null, parent); }
		public static Object Instantiate(Object original) { return UnityHost.Clone(original, null, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return UnityHost.Clone(original, position, rotation, null); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal int m_Scene;
		internal bool m_IsAsset;
		internal readonly int m_Order;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_IsAsset = UnityHost.BuildingAsset;
			m_Scene = UnityHost.TargetScene;
			m_Order = UnityHost.Register(this);
			bool rect = components.Any(t => typeof(RectTransform).IsAssignableFrom(t));
			Transform tr = rect ? new RectTransform() : new Transform();
			tr.m_GameObject = this;
			m_Components.Add(tr);
			foreach (Type t in components)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)m_Components[0]; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (!m_ActiveSelf) return false;
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			UnityHost.Refresh(this);
		}

		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type.IsInstanceOfType(transform)) return transform;
				// A RectTransform takes the place of the plain Transform.
				var rt = new RectTransform();
				rt.m_GameObject = this;
				rt.CopyFrom(transform);
				// It keeps the Transform's place in the hierarchy: its parent and its children.
				Transform old = transform;
				rt.m_Parent = old.m_Parent;
				if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
				foreach (Transform child in old.m_Children) { child.m_Parent = rt; rt.m_Children.Add(child); }
				m_Components[0] = rt;
				return rt;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			UnityHost.InitSerialized(c, 0);
			c.m_GameObject = this;
			m_Components.Add(c);
			foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent>(true))
				foreach (Type r in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (r != null && GetComponent(r) == null) AddComponent(r);
			UnityHost.Refresh(this, false);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal IEnumerable<Component> Alive() { return m_Components.Where(c => !c.m_Destroyed); }

		public Component GetComponent(Type type) { return Alive().FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() { return Alive().OfType<T>().FirstOrDefault(); }
		public Component GetComponent(string type) { return Alive().FirstOrDefault(c => c.GetType().Name == type); }
		public T[] GetComponents<T>() { return Alive().OfType<T>().ToArray(); }
		public Component[] GetComponents(Type type) { return Alive().Where(type.IsInstanceOfType).ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			list.AddRange(go.Alive().OfType<T>());
			foreach (Transform child in go.transform.m_Children.ToArray()) Collect(child.gameObject, includeInactive, list);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!UnityHost.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool any = false;
			foreach (Transform t in GetComponentsInChildren<Transform>())
				any |= UnityHost.Send(t.gameObject, methodName, parameter);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in UnityHost.LiveObjects().Where(g => g.transform.parent == null && g.activeInHierarchy))
					if (root.name == parts[0])
					{
						Transform t = root.transform.Find(parts[1]);
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			return UnityHost.LiveObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return UnityHost.LiveObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { m_GameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { m_GameObject.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, parameter, options); }
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				UnityHost.Refresh(gameObject, false);
			}
		}
		internal void SetEnabledSilently(bool value) { m_Enabled = value; }
		public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_OnEnabled, m_Started;
		internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine(this, routine);
			m_Coroutines.Add(co);
			UnityHost.AddCoroutine(co);
			co.Step();
			return co;
		}
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = UnityHost.FindMethod(GetType(), methodName, 0);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in m_Coroutines.ToArray()) if (co.Root == routine) co.Stop();
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in m_Coroutines.ToArray()) if (co.MethodName == methodName) co.Stop();
		}
		public void StopAllCoroutines() { foreach (Coroutine co in m_Coroutines.ToArray()) co.Stop(); }

		public void Invoke(string methodName, float time) { UnityHost.AddInvoke(this, methodName, time); }

		public static void print(object message) { Debug.Log(message); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
	}
}
