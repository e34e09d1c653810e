// Stand-in for Unity's Android bridge (AndroidJavaClass/Object, AndroidJNI): a Java class name reaches the
// C# class of the same full name (such as com.unity3d.player.UnityPlayer below, or a plugin's stand-in).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct jvalue { public IntPtr l; }

	public class AndroidJavaException : Exception { public AndroidJavaException(string message) : base(message) { } }

	public class AndroidJavaObject : IDisposable
	{
		internal readonly object m_Object;
		internal readonly Type m_Type;
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic;

		internal AndroidJavaObject(object obj, Type type) { m_Object = obj; m_Type = type; }
		public AndroidJavaObject(string className, params object[] args)
		{
			m_Type = AndroidJNI.ResolveClass(className);
			m_Object = Activator.CreateInstance(m_Type, args);
		}

		static object Call(Type type, object target, string name, object[] args)
		{
			MethodInfo m = type.GetMethods(Any | (target == null ? BindingFlags.Static : BindingFlags.Instance))
				.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
			if (m == null) throw new AndroidJavaException("java.lang.NoSuchMethodError: " + name);
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { throw new AndroidJavaException(e.InnerException.ToString()); }
		}
		static T Wrap<T>(object value)
		{
			if (value == null) return default(T);
			if (typeof(T) == typeof(AndroidJavaObject) && !(value is AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value, value.GetType());
			return (T)value;
		}

		public void CallStatic(string methodName, params object[] args) { Call(m_Type, null, methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Wrap<T>(Call(m_Type, null, methodName, args)); }
		public void Call(string methodName, params object[] args) { Call(m_Type, m_Object, methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Wrap<T>(Call(m_Type, m_Object, methodName, args)); }
		public T GetStatic<T>(string fieldName)
		{
			FieldInfo f = m_Type.GetField(fieldName, Any | BindingFlags.Static);
			if (f != null) return Wrap<T>(f.GetValue(null));
			PropertyInfo p = m_Type.GetProperty(fieldName, Any | BindingFlags.Static);
			if (p == null) throw new AndroidJavaException("java.lang.NoSuchFieldError: " + fieldName);
			return Wrap<T>(p.GetValue(null));
		}
		public IntPtr GetRawObject() { return AndroidJNI.Handle(m_Object); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base((object)null, AndroidJNI.ResolveClass(className)) { }
	}

	public static class AndroidJNI
	{
		static readonly List<object> s_Handles = new List<object> { null };

		internal static IntPtr Handle(object o)
		{
			int i = s_Handles.IndexOf(o);
			if (i < 0) { s_Handles.Add(o); i = s_Handles.Count - 1; }
			return new IntPtr(i);
		}
		internal static object Target(IntPtr p) { return s_Handles[p.ToInt32()]; }

		internal static Type ResolveClass(string className)
		{
			string name = className.Replace('/', '.');
			Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name, false)).FirstOrDefault(x => x != null);
			if (t == null) throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
			return t;
		}

		public static IntPtr FindClass(string name) { return Handle(ResolveClass(name)); }
		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { return Handle(Invoke(obj, methodID)); }
		public static string CallStringMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { return (string)Invoke(obj, methodID); }
		static object Invoke(IntPtr obj, IntPtr methodID)
		{
			object target = Target(obj);
			var m = (MethodInfo)Target(methodID);
			return m.Invoke(target, null);
		}
	}

	public static class AndroidJNIHelper
	{
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature)
		{
			var type = (Type)AndroidJNI.Target(javaClass);
			return AndroidJNI.Handle(type.GetMethod(methodName, Type.EmptyTypes));
		}
	}
}

namespace com.unity3d.player
{
	/// <summary>Stand-in for the Unity player's Java activity holder.</summary>
	public static class UnityPlayer
	{
		public static readonly android.content.ContextWrapper currentActivity = new android.content.ContextWrapper();

		/// <summary>The Java side's message to a GameObject by name; delivered on the next frame.</summary>
		public static void UnitySendMessage(string gameObject, string methodName, string message)
		{
			UnityEngine.UnityHost.QueueMessage(gameObject, methodName, message);
		}
	}
}

namespace android.content
{
	/// <summary>Stand-in for the Android context: its files dir is Application.persistentDataPath.</summary>
	public class ContextWrapper
	{
		public java.io.File getFilesDir() { return new java.io.File(UnityEngine.Application.persistentDataPath); }
	}
}

namespace java.io
{
	/// <summary>Stand-in for java.io.File.</summary>
	public class File
	{
		readonly string m_Path;
		public File(string path) { m_Path = path; }
		public string getAbsolutePath() { return System.IO.Path.GetFullPath(m_Path); }
	}
}
