// Stand-in for the Unity engine: Application (a desktop player: LoadLevel hands the scene to the host, Quit ends the
// player's loop, OpenURL is only logged), the log callbacks, Debug (standard output and those callbacks), Screen and SystemInfo.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		private static readonly List<LogCallback> s_LogCallbacks = new List<LogCallback>();
		private static readonly List<LogCallback> s_ThreadedCallbacks = new List<LogCallback>();
		private static string s_LoadedLevelName = "";
		private static int s_LoadedLevel;

		/// <summary>
		/// Fixed to the Windows player whatever the host system is; Unity reports the platform the
		/// build runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return false; } }
		/// <summary>
		/// Always false here; Unity returns true while a level is still loading.
		/// </summary>
		public static bool isLoadingLevel { get { return false; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static string version { get { return "1.0"; } }
		public static string unityVersion { get { return "5.0.0f4"; } }
		public static string bundleIdentifier { get { return "com.standin.player"; } }
		/// <summary>
		/// Fixed to English; Unity reads the language of the operating system.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static string dataPath { get { return Ensure(Player.DataPath); } }
		public static string persistentDataPath { get { return Ensure(Path.Combine(Player.DataPath, "persistent")); } }
		public static string temporaryCachePath { get { return Ensure(Path.Combine(Player.DataPath, "cache")); } }
		public static string streamingAssetsPath { get { return Path.Combine(Player.DataPath, "StreamingAssets"); } }

		private static string Ensure(string dir)
		{
			Directory.CreateDirectory(dir);
			return dir.Replace('\\', '/');
		}

		public static string loadedLevelName { get { return s_LoadedLevelName; } }
		public static int loadedLevel { get { return s_LoadedLevel; } }
		public static int levelCount { get { return Player.SceneNames.Count; } }

		/// <summary>Loads the scene at the end of this frame: all objects not kept by DontDestroyOnLoad are destroyed,
		/// then the host (Player.SceneBuilder) builds it.</summary>
		public static void LoadLevel(string name)
		{
			Debug.Note("Application.LoadLevel(\"" + name + "\")");
			Scene.RequestLevel(name);
		}

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Player.SceneNames.Count) { Debug.LogError("Application.LoadLevel: no scene with index " + index); return; }
			LoadLevel(Player.SceneNames[index]);
		}

		internal static void SetLoadedLevel(string name)
		{
			s_LoadedLevelName = name;
			s_LoadedLevel = Math.Max(0, Player.SceneNames.IndexOf(name));
		}

		/// <summary>Ends the player's loop (Player.QuitRequested).</summary>
		public static void Quit()
		{
			Debug.Note("Application.Quit()");
			Player.QuitRequested = true;
		}

		/// <summary>No browser here: the URL is only logged.</summary>
		public static void OpenURL(string url)
		{
			Debug.Note("Application.OpenURL(\"" + url + "\")");
		}

		/// <summary>
		/// Only logged and no file is written; Unity saves a PNG of the screen.
		/// </summary>
		public static void CaptureScreenshot(string filename) { Debug.Note("Application.CaptureScreenshot(\"" + filename + "\")"); }

		[Obsolete("Application.RegisterLogCallback is deprecated. Use Application.logMessageReceived instead.")]
		public static void RegisterLogCallback(LogCallback handler)
		{
			lock (s_LogCallbacks)
			{
				s_LogCallbacks.Clear();
				if (handler != null) s_LogCallbacks.Add(handler);
			}
		}

		[Obsolete("Application.RegisterLogCallbackThreaded is deprecated. Use Application.logMessageReceivedThreaded instead.")]
		public static void RegisterLogCallbackThreaded(LogCallback handler)
		{
			lock (s_LogCallbacks)
			{
				s_ThreadedCallbacks.Clear();
				if (handler != null) s_ThreadedCallbacks.Add(handler);
			}
		}

		public static event LogCallback logMessageReceived
		{
			add { lock (s_LogCallbacks) s_LogCallbacks.Add(value); }
			remove { lock (s_LogCallbacks) s_LogCallbacks.Remove(value); }
		}

		public static event LogCallback logMessageReceivedThreaded
		{
			add { lock (s_LogCallbacks) s_ThreadedCallbacks.Add(value); }
			remove { lock (s_LogCallbacks) s_ThreadedCallbacks.Remove(value); }
		}

		[ThreadStatic] private static bool s_InCallback;

		internal static bool HasLogCallbacks { get { lock (s_LogCallbacks) return s_LogCallbacks.Count + s_ThreadedCallbacks.Count > 0; } }

		internal static void CallLogCallbacks(string condition, string stackTrace, LogType type)
		{
			if (s_InCallback) return;
			LogCallback[] handlers;
			lock (s_LogCallbacks)
			{
				handlers = new LogCallback[s_LogCallbacks.Count + s_ThreadedCallbacks.Count];
				s_LogCallbacks.CopyTo(handlers, 0);
				s_ThreadedCallbacks.CopyTo(handlers, s_LogCallbacks.Count);
			}
			s_InCallback = true;
			try
			{
				// Threaded and main-thread handlers run together on whichever thread logged; Unity
				// calls logMessageReceived only for messages logged on the main thread.
				foreach (LogCallback h in handlers)
				{
					try { h(condition, stackTrace, type); }
					catch (Exception e) { Console.WriteLine("Exception in a log callback: " + e); }
				}
			}
			finally { s_InCallback = false; }
		}

		internal static void ResetState()
		{
			lock (s_LogCallbacks) { s_LogCallbacks.Clear(); s_ThreadedCallbacks.Clear(); }
			s_LoadedLevelName = "";
			s_LoadedLevel = 0;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Always true; Unity returns false in non-development builds.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
		public static bool developerConsoleVisible { get; set; }

		private static readonly object s_Lock = new object();

		internal static void Write(LogType type, object message, Exception exception = null)
		{
			string text = message == null ? "Null" : message.ToString();
			if (Player.LogToConsole)
			{
				lock (s_Lock)
				{
					string prefix = type == LogType.Log ? "" : type + ": ";
					Console.WriteLine(prefix + text);
				}
			}
			if (Application.HasLogCallbacks)
				Application.CallLogCallbacks(text, exception != null ? (exception.StackTrace ?? "") : new StackTrace(2, false).ToString(), type);
		}

		/// <summary>A note of the stand-in itself (what a device would have done): standard output only, no log callbacks.</summary>
		internal static void Note(string text)
		{
			if (Player.LogToConsole) lock (s_Lock) Console.WriteLine("[player] " + text);
		}

		public static void Log(object message) { Write(LogType.Log, message); }
		/// <summary>
		/// The context is ignored here; Unity uses it to select the object when the message is
		/// clicked in the Console.
		/// </summary>
		public static void Log(object message, Object context) { Write(LogType.Log, message); }
		public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
		public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message); }
		public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }

		public static void LogException(Exception exception)
		{
			lock (Player.LoggedExceptions) Player.LoggedExceptions.Add(exception);
			Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception);
		}

		public static void LogException(Exception exception, Object context) { LogException(exception); }

		/// <summary>
		/// Does nothing here; Unity pauses the Editor.
		/// </summary>
		public static void Break() { }
		/// <summary>
		/// The Draw methods draw nothing here; Unity draws the lines in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	public sealed class Screen
	{
		public static int width { get { return Player.ScreenWidth; } }
		public static int height { get { return Player.ScreenHeight; } }
		/// <summary>
		/// Fixed; Unity reports the dpi of the device's screen.
		/// </summary>
		public static float dpi { get { return 160f; } }
		public static bool fullScreen { get; set; }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static bool autorotateToPortrait { get; set; } = true;
		public static bool autorotateToPortraitUpsideDown { get; set; } = true;
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static bool showCursor { get; set; } = true;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Player.ScreenWidth = width;
			Player.ScreenHeight = height;
			fullScreen = fullscreen;
		}
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public sealed class SystemInfo
	{
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static string deviceModel { get { return "Stand-in player"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string deviceUniqueIdentifier { get { return "standin-" + Environment.MachineName.GetHashCode().ToString("x8"); } }
		/// <summary>
		/// Fixed answers with no graphics device behind them; Unity reports the real device's
		/// capabilities.
		/// </summary>
		public static bool supportsImageEffects { get { return false; } }
		public static bool supportsRenderTextures { get { return false; } }
		public static int graphicsMemorySize { get { return 0; } }
		public static string graphicsDeviceName { get { return "Null"; } }
	}

	public sealed class QualitySettings
	{
		private static int s_Level = 3;
		public static int GetQualityLevel() { return s_Level; }
		public static void SetQualityLevel(int index) { s_Level = index; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_Level = index; }
		public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
	}
}
