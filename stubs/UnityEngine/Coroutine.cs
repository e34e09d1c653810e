// Stand-in for Unity's coroutines and yield instructions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>A yield that holds its coroutine until isDone (AsyncOperation, WWW).</summary>
	public interface IAsyncYield { bool isDone { get; } }

	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour m_Owner;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal readonly IEnumerator Root;
		internal readonly string MethodName;
		internal bool m_Done;
		internal bool m_EndOfFrame;
		double m_ResumeTime;
		int m_ResumeFrame;
		Coroutine m_WaitCoroutine;
		IAsyncYield m_WaitAsync;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			Root = routine;
			string typeName = routine?.GetType().Name ?? string.Empty;
			MethodName = typeName.StartsWith("<") && typeName.IndexOf('>') > 0 ? typeName.Substring(1, typeName.IndexOf('>') - 1) : typeName;
			if (routine != null) m_Stack.Push(routine);
			else m_Done = true;
		}

		internal void Stop()
		{
			m_Done = true;
			m_Stack.Clear();
			m_Owner.m_Coroutines.Remove(this);
		}

		/// <summary>True when the coroutine waits for nothing more this frame.</summary>
		internal bool Ready(bool endOfFrame)
		{
			if (m_Done) return false;
			if (m_EndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (m_WaitCoroutine != null) return m_WaitCoroutine.m_Done;
			if (m_WaitAsync != null) return m_WaitAsync.isDone;
			return Time.frameCount >= m_ResumeFrame && Time.s_Time >= m_ResumeTime - 1e-7;
		}

		internal void Step()
		{
			m_EndOfFrame = false;
			m_WaitCoroutine = null;
			m_WaitAsync = null;
			m_ResumeTime = 0;
			m_ResumeFrame = Time.frameCount + 1;
			while (!m_Done)
			{
				if (!m_Owner || !m_Owner.gameObject.activeInHierarchy) { Stop(); return; }
				IEnumerator top = m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (System.Exception e) { UnityHost.Report(e); Stop(); return; }
				// The step may have stopped this coroutine (StopAllCoroutines from inside it).
				if (m_Done) return;
				if (!more)
				{
					m_Stack.Pop();
					if (m_Stack.Count == 0) { Stop(); return; }
					continue;
				}
				switch (top.Current)
				{
					case null: return;
					case WaitForSeconds w: m_ResumeTime = Time.s_Time + w.m_Seconds; return;
					case WaitForEndOfFrame _: m_EndOfFrame = true; return;
					case Coroutine c: if (c.m_Done) continue; m_WaitCoroutine = c; return;
					case IAsyncYield a: if (a.isDone) continue; m_WaitAsync = a; return;
					case IEnumerator e: m_Stack.Push(e); continue;
					default: return;
				}
			}
		}
	}
}
