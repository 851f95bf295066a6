// Stand-in for the Unity engine: coroutines (yield null, WaitForSeconds, WaitForEndOfFrame, nested IEnumerator/Coroutine,
// WWW, CustomYieldInstruction) and Invoke/InvokeRepeating, stepped by the frame driver (UnityEngine.StandIn.Player).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// <summary>
	/// Coroutines.Step has no case for this type, so yielding it waits one frame like yield null,
	/// unlike Unity, which resumes after the next physics step.
	/// </summary>
	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		private readonly Func<bool> m_Predicate;
		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting { get { return !m_Predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		private readonly Func<bool> m_Predicate;
		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting { get { return m_Predicate(); } }
	}

	/// <summary>A running coroutine; yield it from another coroutine to wait for its end.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { None, NextFrame, Seconds, EndOfFrame, Nested, Www, Custom }

		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal bool m_Done;
		internal Wait m_Wait;
		internal int m_ReadyFrame;
		internal float m_ReadyTime;
		internal Coroutine m_WaitingOn;
		internal WWW m_Www;
		internal CustomYieldInstruction m_Custom;
		internal Coroutine m_Parent;

		internal Coroutine() { }
	}

	internal static class Coroutines
	{
		internal static readonly List<Coroutine> s_Running = new List<Coroutine>();
		internal static bool s_InEndOfFrame;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			var co = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
			s_Running.Add(co);
			Step(co);
			return co;
		}

		/// <summary>Runs the routine to its next yield and records what it waits for.</summary>
		private static void Step(Coroutine co)
		{
			if (co.m_Done) return;
			if (!ReferenceEquals(co.m_Owner, null) && co.m_Owner.m_Destroyed) { Kill(co); return; }
			bool more;
			try
			{
				more = co.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e, co.m_Owner);
				more = false;
			}
			if (co.m_Done) return;
			if (!more) { Finish(co); return; }
			object cur = co.m_Routine.Current;
			co.m_WaitingOn = null; co.m_Www = null; co.m_Custom = null;
			int frame = Time.frameCount;
			if (cur == null) { co.m_Wait = Coroutine.Wait.NextFrame; co.m_ReadyFrame = frame + 1; }
			else if (cur is WaitForSeconds ws) { co.m_Wait = Coroutine.Wait.Seconds; co.m_ReadyTime = Time.time + ws.m_Seconds; co.m_ReadyFrame = frame + 1; }
			else if (cur is WaitForEndOfFrame) { co.m_Wait = Coroutine.Wait.EndOfFrame; co.m_ReadyFrame = s_InEndOfFrame ? frame + 1 : frame; }
			else if (cur is Coroutine nested)
			{
				if (nested.m_Done) { co.m_Wait = Coroutine.Wait.NextFrame; co.m_ReadyFrame = frame + 1; }
				else { co.m_Wait = Coroutine.Wait.Nested; co.m_WaitingOn = nested; nested.m_Parent = co; }
			}
			else if (cur is WWW www) { co.m_Wait = Coroutine.Wait.Www; co.m_Www = www; co.m_ReadyFrame = frame + 1; }
			else if (cur is CustomYieldInstruction cy) { co.m_Wait = Coroutine.Wait.Custom; co.m_Custom = cy; co.m_ReadyFrame = frame + 1; }
			else if (cur is IEnumerator inner)
			{
				Coroutine child = Start(co.m_Owner, inner, null);
				if (child.m_Done) { co.m_Wait = Coroutine.Wait.NextFrame; co.m_ReadyFrame = frame + 1; }
				else { co.m_Wait = Coroutine.Wait.Nested; co.m_WaitingOn = child; child.m_Parent = co; }
			}
			else { co.m_Wait = Coroutine.Wait.NextFrame; co.m_ReadyFrame = frame + 1; }
		}

		private static void Finish(Coroutine co)
		{
			if (co.m_Done) return;
			co.m_Done = true;
			s_Running.Remove(co);
			Coroutine parent = co.m_Parent;
			if (parent != null && !parent.m_Done && parent.m_WaitingOn == co)
			{
				// The waiting coroutine goes on at once, as in Unity.
				parent.m_WaitingOn = null;
				parent.m_Wait = Coroutine.Wait.None;
				Step(parent);
			}
		}

		private static bool Ready(Coroutine co, bool endOfFrame)
		{
			int frame = Time.frameCount;
			switch (co.m_Wait)
			{
				case Coroutine.Wait.NextFrame: return !endOfFrame && frame >= co.m_ReadyFrame;
				case Coroutine.Wait.Seconds: return !endOfFrame && frame >= co.m_ReadyFrame && Time.time >= co.m_ReadyTime;
				case Coroutine.Wait.EndOfFrame: return endOfFrame && frame >= co.m_ReadyFrame;
				case Coroutine.Wait.Www: return !endOfFrame && frame >= co.m_ReadyFrame && co.m_Www.isDone;
				case Coroutine.Wait.Custom: return !endOfFrame && frame >= co.m_ReadyFrame && !co.m_Custom.keepWaiting;
				default: return false;
			}
		}

		/// <summary>One pass of the frame: resumes every coroutine whose wait is over.</summary>
		internal static void Run(bool endOfFrame)
		{
			s_InEndOfFrame = endOfFrame;
			try
			{
				foreach (Coroutine co in s_Running.ToArray())
				{
					if (co.m_Done) continue;
					MonoBehaviour owner = co.m_Owner;
					if (!ReferenceEquals(owner, null) && (owner.m_Destroyed || ReferenceEquals(owner.m_GameObject, null) || !owner.m_GameObject.activeInHierarchy))
					{
						Kill(co);
						continue;
					}
					if (Ready(co, endOfFrame)) Step(co);
				}
			}
			finally { s_InEndOfFrame = false; }
		}

		private static void Kill(Coroutine co)
		{
			if (co == null || co.m_Done) return;
			co.m_Done = true;
			s_Running.Remove(co);
		}

		internal static void Stop(Coroutine co) { Kill(co); }

		internal static void StopByName(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in s_Running.ToArray())
				if (ReferenceEquals(co.m_Owner, owner) && co.m_MethodName == name) Kill(co);
		}

		internal static void StopByRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine co in s_Running.ToArray())
				if (ReferenceEquals(co.m_Owner, owner) && ReferenceEquals(co.m_Routine, routine)) Kill(co);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_Running.ToArray())
				if (ReferenceEquals(co.m_Owner, owner)) Kill(co);
		}

		internal static void Clear() { s_Running.Clear(); s_InEndOfFrame = false; }
	}

	/// <summary>Invoke / InvokeRepeating by method name, run by the frame driver after Update.</summary>
	internal static class Invokes
	{
		private sealed class Entry
		{
			internal MonoBehaviour Owner;
			internal string Method;
			internal float Due;
			internal float Repeat;
			internal bool Cancelled;
		}

		private static readonly List<Entry> s_Entries = new List<Entry>();

		internal static void Add(MonoBehaviour owner, string method, float time, float repeat)
		{
			if (repeat == 0f) repeat = -1f;
			s_Entries.Add(new Entry { Owner = owner, Method = method, Due = Time.time + Math.Max(0f, time), Repeat = repeat });
		}

		internal static void Cancel(MonoBehaviour owner, string method)
		{
			foreach (Entry e in s_Entries)
				if (ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method)) e.Cancelled = true;
			s_Entries.RemoveAll(e => e.Cancelled);
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			foreach (Entry e in s_Entries)
				if (!e.Cancelled && ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method)) return true;
			return false;
		}

		internal static void Run()
		{
			float now = Time.time;
			foreach (Entry e in s_Entries.ToArray())
			{
				if (e.Cancelled) continue;
				if (e.Owner.m_Destroyed) { e.Cancelled = true; continue; }
				if (now < e.Due) continue;
				if (e.Repeat > 0f) e.Due += e.Repeat; else e.Cancelled = true;
				if (!e.Owner.m_GameObject.activeInHierarchy) continue;
				MethodInfo m = Messages.FindMethod(e.Owner.GetType(), e.Method, 0);
				if (m == null) { Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called."); continue; }
				Messages.Invoke(e.Owner, m, null, false);
			}
			s_Entries.RemoveAll(x => x.Cancelled);
		}

		internal static void Clear() { s_Entries.Clear(); }
	}
}
