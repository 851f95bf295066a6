// Stand-in for the Unity engine: MonoBehaviour (script component) with coroutines and Invoke, and the lifecycle and
// SendMessage dispatch by reflection (the most-derived declaration of a method name, any access level).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_OnEnableCalled;

		public bool useGUILayout { get; set; } = true;

		// ---- coroutines -----------------------------------------------------------------------

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!ReferenceEquals(m_GameObject, null) && !m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutines.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.FindMethod(GetType(), methodName, value == null ? -1 : 1);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (!ReferenceEquals(m_GameObject, null) && !m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			IEnumerator e = (IEnumerator)Messages.Invoke(this, m, value, m.GetParameters().Length == 1);
			if (e == null) return null;
			return Coroutines.Start(this, e, methodName);
		}

		[Obsolete("StartCoroutine_Auto has been deprecated. Use StartCoroutine instead")]
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

		public void StopCoroutine(string methodName) { Coroutines.StopByName(this, methodName); }
		public void StopCoroutine(IEnumerator routine) { Coroutines.StopByRoutine(this, routine); }
		public void StopCoroutine(Coroutine routine) { Coroutines.Stop(routine); }
		public void StopAllCoroutines() { Coroutines.StopAll(this); }

		// ---- Invoke ---------------------------------------------------------------------------

		public void Invoke(string methodName, float time) { Invokes.Add(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Invokes.Add(this, methodName, time, repeatRate); }

		public void CancelInvoke() { Invokes.Cancel(this, null); }
		public void CancelInvoke(string methodName) { Invokes.Cancel(this, methodName); }
		public bool IsInvoking() { return Invokes.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Invokes.IsInvoking(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>Reflection on message methods: the most-derived declaration of a name wins, at any access level.</summary>
	internal static class Messages
	{
		private static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>paramCount: 0 or 1 for that count only, -1 for either (0 preferred).</summary>
		internal static MethodInfo FindMethod(Type type, string name, int paramCount)
		{
			var key = (type, name, paramCount);
			lock (s_Cache)
			{
				MethodInfo found;
				if (s_Cache.TryGetValue(key, out found)) return found;
				found = null;
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				{
					MethodInfo zero = null, one = null;
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name != name || m.IsGenericMethodDefinition) continue;
						int n = m.GetParameters().Length;
						if (n == 0 && zero == null) zero = m;
						else if (n == 1 && one == null) one = m;
					}
					if (paramCount == 0) found = zero;
					else if (paramCount == 1) found = one ?? zero;
					else found = zero ?? one;
					if (zero != null || one != null) break;
				}
				s_Cache[key] = found;
				return found;
			}
		}

		internal static object Invoke(MonoBehaviour target, MethodInfo m, object arg, bool passArg)
		{
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				object a = passArg ? arg : null;
				if (a == null && pt.IsValueType) a = Activator.CreateInstance(pt);
				else if (a != null && !pt.IsInstanceOfType(a))
				{
					try { a = Convert.ChangeType(a, pt, System.Globalization.CultureInfo.InvariantCulture); }
					catch (Exception) { Debug.LogError("Failed to call function " + m.Name + " of class " + target.GetType().Name + ": wrong argument type " + arg.GetType().Name); return null; }
				}
				args = new[] { a };
			}
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e, target);
				return null;
			}
		}

		/// <summary>Calls a lifecycle message (no argument) if the behaviour declares it; an IEnumerator result runs as a coroutine.</summary>
		internal static void CallLifecycle(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			if (m == null || m.GetParameters().Length != 0) return;
			object r = Invoke(mb, m, null, false);
			IEnumerator e = r as IEnumerator;
			if (e != null && !mb.m_Destroyed && !ReferenceEquals(mb.m_GameObject, null) && mb.m_GameObject.activeInHierarchy)
				Coroutines.Start(mb, e, name);
		}

		internal static bool HasMethod(MonoBehaviour mb, string name)
		{
			return FindMethod(mb.GetType(), name, 0) != null;
		}

		/// <summary>SendMessage to every MonoBehaviour of an active GameObject; true when one had the method.</summary>
		internal static bool SendToObject(GameObject go, string methodName, object value)
		{
			if (go.m_Destroyed || !go.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (ReferenceEquals(mb, null) || mb.m_Destroyed) continue;
				MethodInfo m = FindMethod(mb.GetType(), methodName, value == null ? -1 : 1);
				if (m == null) continue;
				received = true;
				object r = Invoke(mb, m, value, true);
				IEnumerator e = r as IEnumerator;
				if (e != null && go.activeInHierarchy) Coroutines.Start(mb, e, methodName);
			}
			return received;
		}
	}

	/// <summary>Awake/OnEnable/OnDisable/OnDestroy as objects are added, (de)activated and destroyed.</summary>
	internal static class Lifecycle
	{
		/// <summary>The behaviour's object is (now) active in the hierarchy: Awake once, then OnEnable if enabled.</summary>
		internal static void Activate(MonoBehaviour mb)
		{
			if (mb.m_Destroyed) return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Messages.CallLifecycle(mb, "Awake");
				if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) return;
			}
			if (mb.m_Enabled && !mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = true;
				Messages.CallLifecycle(mb, "OnEnable");
			}
		}

		internal static void Deactivate(MonoBehaviour mb)
		{
			if (mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = false;
				Messages.CallLifecycle(mb, "OnDisable");
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.m_Destroyed || ReferenceEquals(mb.m_GameObject, null) || !mb.m_GameObject.activeInHierarchy) return;
			if (mb.m_Enabled) Activate(mb);
			else Deactivate(mb);
		}

		/// <summary>Runs change (which may alter activeSelf or parents) and fires the lifecycle for every
		/// behaviour of go's subtree whose active-in-hierarchy state changed.</summary>
		internal static void ChangeActivation(GameObject go, Action change)
		{
			if (ReferenceEquals(go, null) || go.m_IsAsset) { change(); return; }
			var before = new List<(GameObject, bool)>();
			Walk(go.m_Transform, t => before.Add((t.m_GameObject, t.m_GameObject.activeInHierarchy)));
			change();
			foreach (var (obj, was) in before)
			{
				bool now = obj.activeInHierarchy;
				if (was == now || obj.m_Destroyed) continue;
				foreach (Component c in obj.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (ReferenceEquals(mb, null) || mb.m_Destroyed) continue;
					if (now) Activate(mb);
					else
					{
						Deactivate(mb);
						Coroutines.StopAll(mb);
					}
				}
			}
		}

		internal static void Walk(Transform t, Action<Transform> visit)
		{
			visit(t);
			foreach (Transform c in t.m_Children.ToArray()) Walk(c, visit);
		}
	}
}
