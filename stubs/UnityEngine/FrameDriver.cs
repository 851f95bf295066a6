// Stand-in for the Unity engine: the frame driver (the Unity player's main loop) and the scene's object registry.
//
// UnityEngine.StandIn.Player is what a host (stubs/UnityPlayer, the tests) uses to run the engine stand-in:
//   Player.DataPath       the player's data folder: PlayerPrefs file (PlayerPrefs.txt) and
//                         Application.persistentDataPath (<DataPath>/persistent), temporaryCachePath (<DataPath>/cache).
//   Player.ResourcesRoot  the folder Resources.Load reads (default: the "Resources" folder of the first folder above
//                         the current directory or the program that has one).
//   Player.SceneBuilder   Action<string>: builds the named scene; called by Application.LoadLevel after the old scene's
//                         objects (all but DontDestroyOnLoad ones) are destroyed. StartScene(name) builds the first one.
//   Player.Frame(dt)      runs one frame: pending scene load, time advances by dt (Time.deltaTime = dt * timeScale),
//                         pending Starts, Update, Invokes, coroutines (yield null / WaitForSeconds / WWW / nested),
//                         animation events,
//                         LateUpdate, OnGUI, end-of-frame coroutines (WaitForEndOfFrame), end-of-frame Destroys,
//                         OnApplicationQuit once after Application.Quit, then a scene load LoadLevel asked for.
//   Player.RunFrames(n, dt) n frames, stopping early when Application.Quit was called.
//   Player.QuitRequested  set by Application.Quit: the host ends its loop.
//   Player.LoggedExceptions exceptions the engine caught from scripts (logged as Unity does) since the last Reset.
//   Player.ScreenWidth / ScreenHeight  what Screen.width / Screen.height report (480 x 800).
//   Player.InternetReachability  what Application.internetReachability reports.
//   Player.LogToConsole   Debug.Log* also writes to standard output (default true).
//   Player.SceneNames     scene names by build index, for Application.LoadLevel(int).
//   Player.Reset()        destroys every object (DontDestroyOnLoad ones too), stops coroutines and Invokes, clears
//                         Time, the log callbacks, the PlayerPrefs cache (re-read from the file), the Resources cache and
//                         the scene state, so a test can start clean. Settings (paths, builder) are kept.
// The engine is single-threaded and static (like Unity's main thread): drive it from one thread, and run tests that
// use it one at a time (not in parallel). The player runs with the invariant culture (Player's static constructor sets
// it as the default culture), as the layouts' float.Parse calls expect.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.StandIn
{
	public static class Player
	{
		static Player()
		{
			System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
			System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		}

		private static string s_DataPath;
		private static string s_ResourcesRoot;

		public static string DataPath
		{
			get
			{
				if (s_DataPath == null) s_DataPath = Path.Combine(Environment.CurrentDirectory, "PlayerData");
				return s_DataPath;
			}
			set { s_DataPath = value; PlayerPrefs.ResetCache(); }
		}

		public static string ResourcesRoot
		{
			get
			{
				if (s_ResourcesRoot == null) s_ResourcesRoot = FindResourcesRoot();
				return s_ResourcesRoot;
			}
			set { s_ResourcesRoot = value; Resources.ClearCache(); }
		}

		public static Action<string> SceneBuilder { get; set; }
		public static bool QuitRequested { get; internal set; }
		public static int ScreenWidth { get; set; } = 480;
		public static int ScreenHeight { get; set; } = 800;
		public static bool LogToConsole { get; set; } = true;
		/// <summary>What Application.internetReachability reports (reset to a LAN connection by Reset).</summary>
		public static NetworkReachability InternetReachability { get { return Application.internetReachability; } set { Application.internetReachability = value; } }
		public static readonly List<Exception> LoggedExceptions = new List<Exception>();
		/// <summary>Scene names by build index, for Application.LoadLevel(int).</summary>
		public static readonly List<string> SceneNames = new List<string>();

		private static bool s_QuitNotified;
		private static bool s_InFrame;

		public static bool InFrame { get { return s_InFrame; } }

		/// <summary>Builds the first scene (sets Application.loadedLevelName and calls SceneBuilder).</summary>
		public static void StartScene(string sceneName)
		{
			Scene.LoadLevelNow(sceneName);
		}

		public static void RunFrames(int count, float deltaTime)
		{
			for (int i = 0; i < count && !QuitRequested; i++) Frame(deltaTime);
		}

		public static void Frame(float deltaTime)
		{
			if (s_InFrame) throw new InvalidOperationException("Player.Frame called from inside a frame");
			s_InFrame = true;
			try
			{
				Scene.LoadPendingLevel();
				Time.Advance(deltaTime);
				Scene.RunStarts();
				Scene.RunMessage("Update");
				Invokes.Run();
				Coroutines.Run(false);
				Animation.RunEvents();
				Scene.RunMessage("LateUpdate");
				Scene.RunMessage("OnGUI");
				Coroutines.Run(true);
				Scene.ProcessDestroys();
				if (QuitRequested && !s_QuitNotified)
				{
					s_QuitNotified = true;
					Scene.RunMessage("OnApplicationQuit");
				}
				Scene.LoadPendingLevel();
			}
			finally { s_InFrame = false; }
		}

		public static void Reset()
		{
			Scene.Clear();
			Coroutines.Clear();
			Invokes.Clear();
			Time.ResetClock();
			Application.ResetState();
			PlayerPrefs.ResetCache();
			Resources.ClearCache();
			Input.ResetState();
			QuitRequested = false;
			s_QuitNotified = false;
			LoggedExceptions.Clear();
		}

		private static string FindResourcesRoot()
		{
			foreach (string start in new[] { Environment.CurrentDirectory, AppContext.BaseDirectory })
			{
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					string r = Path.Combine(d.FullName, "Resources");
					if (Directory.Exists(r) && (File.Exists(Path.Combine(d.FullName, "Game.sln")) || File.Exists(Path.Combine(d.FullName, "Game.csproj"))))
						return r;
				}
			}
			foreach (string start in new[] { Environment.CurrentDirectory, AppContext.BaseDirectory })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) return Path.Combine(d.FullName, "Resources");
			return Path.Combine(Environment.CurrentDirectory, "Resources");
		}
	}
}

namespace UnityEngine
{
	/// <summary>The scene's live objects, behaviours and pending destroys.</summary>
	internal static class Scene
	{
		private static readonly List<GameObject> s_Objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		private static readonly List<(Object obj, float due)> s_PendingDestroy = new List<(Object, float)>();
		private static string s_PendingLevel;

		internal static void Register(GameObject go)
		{
			if (go.m_InScene) return;
			go.m_InScene = true;
			s_Objects.Add(go);
			foreach (Component c in go.m_Components) RegisterComponent(c);
		}

		internal static void RegisterComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (!ReferenceEquals(mb, null) && !s_Behaviours.Contains(mb)) s_Behaviours.Add(mb);
		}

		/// <summary>Live scene objects in creation order (a snapshot).</summary>
		internal static List<GameObject> LiveObjects()
		{
			var l = new List<GameObject>(s_Objects.Count);
			foreach (GameObject go in s_Objects) if (!go.m_Destroyed) l.Add(go);
			return l;
		}

		internal static List<Object> FindObjects(Type type)
		{
			var result = new List<Object>();
			bool wantGo = type.IsAssignableFrom(typeof(GameObject));
			foreach (GameObject go in LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (wantGo) result.Add(go);
				foreach (Component c in go.m_Components)
					if (!c.m_Destroyed && type.IsInstanceOfType(c)) result.Add(c);
			}
			return result;
		}

		// ---- frame phases ---------------------------------------------------------------------

		private static bool Runnable(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && mb.m_Enabled && mb.m_Awoken && !ReferenceEquals(mb.m_GameObject, null) && mb.m_GameObject.activeInHierarchy;
		}

		internal static void RunStarts()
		{
			for (int pass = 0; pass < 100; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				{
					if (mb.m_Started || !Runnable(mb)) continue;
					mb.m_Started = true;
					any = true;
					Messages.CallLifecycle(mb, "Start");
				}
				if (!any) break;
			}
		}

		internal static void RunMessage(string name)
		{
			bool always = name == "OnApplicationQuit";
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (always ? mb.m_Destroyed : (!mb.m_Started || !Runnable(mb))) continue;
				Messages.CallLifecycle(mb, name);
			}
		}

		// ---- destruction ----------------------------------------------------------------------

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			s_PendingDestroy.Add((obj, Time.time + Math.Max(0f, delay)));
		}

		internal static void ProcessDestroys()
		{
			float now = Time.time;
			var due = new List<Object>();
			s_PendingDestroy.RemoveAll(p =>
			{
				if (p.due <= now) { due.Add(p.obj); return true; }
				return false;
			});
			foreach (Object o in due) DestroyNow(o);
			s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
			s_Objects.RemoveAll(go => go.m_Destroyed);
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if (!ReferenceEquals(go, null)) { DestroyGameObject(go); return; }
			Component c = obj as Component;
			if (!ReferenceEquals(c, null))
			{
				if (c is Transform && !ReferenceEquals(c.m_GameObject, null) && !c.m_GameObject.m_Destroyed)
				{
					Debug.LogError("Destroying the transform component is not allowed.");
					return;
				}
				MonoBehaviour mb = c as MonoBehaviour;
				if (!ReferenceEquals(mb, null))
				{
					Lifecycle.Deactivate(mb);
					if (mb.m_Awoken) Messages.CallLifecycle(mb, "OnDestroy");
					Coroutines.StopAll(mb);
					Invokes.Cancel(mb, null);
				}
				c.m_Destroyed = true;
				if (!ReferenceEquals(c.m_GameObject, null)) c.m_GameObject.m_Components.Remove(c);
				return;
			}
			obj.m_Destroyed = true;
		}

		private static void DestroyGameObject(GameObject go)
		{
			var subtree = new List<GameObject>();
			Lifecycle.Walk(go.m_Transform, t => { if (!t.m_GameObject.m_Destroyed) subtree.Add(t.m_GameObject); });
			foreach (GameObject g in subtree)
				foreach (Component c in g.m_Components.ToArray())
					if (c is MonoBehaviour mb && !mb.m_Destroyed) Lifecycle.Deactivate(mb);
			foreach (GameObject g in subtree)
				foreach (Component c in g.m_Components.ToArray())
					if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.m_Awoken) Messages.CallLifecycle(mb, "OnDestroy");
			foreach (GameObject g in subtree)
			{
				foreach (Component c in g.m_Components)
				{
					if (c is MonoBehaviour mb) { Coroutines.StopAll(mb); Invokes.Cancel(mb, null); }
					c.m_Destroyed = true;
				}
				g.m_Destroyed = true;
			}
			Transform t0 = go.m_Transform;
			if (!ReferenceEquals(t0.m_Parent, null)) t0.m_Parent.m_Children.Remove(t0);
		}

		// ---- scenes ---------------------------------------------------------------------------

		internal static void RequestLevel(string name) { s_PendingLevel = name; }

		internal static void LoadPendingLevel()
		{
			if (s_PendingLevel == null) return;
			string name = s_PendingLevel;
			s_PendingLevel = null;
			LoadLevelNow(name);
		}

		internal static void LoadLevelNow(string name)
		{
			foreach (GameObject go in LiveObjects())
			{
				if (go.m_Destroyed || !ReferenceEquals(go.m_Transform.m_Parent, null) || go.m_DontDestroyOnLoad) continue;
				DestroyGameObject(go);
			}
			s_PendingDestroy.RemoveAll(p => p.obj.m_Destroyed);
			s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
			s_Objects.RemoveAll(g => g.m_Destroyed);
			Application.SetLoadedLevel(name);
			Time.LevelLoaded();
			Action<string> builder = StandIn.Player.SceneBuilder;
			if (builder != null) builder(name);
			else Debug.Note("no scene builder for scene '" + name + "'");
		}

		internal static void Clear()
		{
			foreach (GameObject go in LiveObjects())
				if (!go.m_Destroyed && ReferenceEquals(go.m_Transform.m_Parent, null)) DestroyGameObject(go);
			foreach (GameObject go in LiveObjects()) if (!go.m_Destroyed) DestroyGameObject(go);
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_PendingDestroy.Clear();
			s_PendingLevel = null;
		}
	}
}
