using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using StandIn = UnityEngine.StandIn;
using Xunit;

// The engine stand-in is static, like Unity's main thread: tests that drive it run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Drives the engine stand-in's frames for the tests.</summary>
	public static class Engine
	{
		public const float Dt = 1f / 30f;

		/// <summary>The repository's root folder (the one holding Game.sln).</summary>
		public static readonly string RepoRoot = Root();

		static string Root([CallerFilePath] string path = "")
		{
			return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(path), "..", ".."));
		}

		/// <summary>A clean engine and a fresh data folder; the game's own singletons forgotten.</summary>
		public static void Fresh()
		{
			StandIn.Player.Reset();
			StandIn.Player.ResourcesRoot = Path.Combine(RepoRoot, "Resources");
			StandIn.Player.DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			// A new queue at once: a socket thread of the last test may still report its close into it.
			Forget(typeof(TeldatiaThread), "threadObjectQueue"); TeldatiaThread.InitTeldatiaThread();
			Forget(typeof(TeldatiaModuleManager), "m_Instance");
			Forget(typeof(TeldatiaModuleManager), "mModuleManager");
			TeldatiaGUIManager.Instance.ResetAllManagerData(); Forget(typeof(TeldatiaGUIManager), "_Instance"); Forget(typeof(BeforeGameManager), "_instance");
			TordaRixUpdates.DestroyInstance(); TordaRixUpdatesConfig.DestroyInstance();
			Forget(typeof(SafeManager), "mInstance"); SafeManager.CreateInstnace();	// the screens' shared keys (back command, pages) start empty
		}

		/// <summary>The asset table a soft update leaves in the storage folder: empty, so every table is read from Resources.</summary>
		public static void EmptyAssetTable()
		{
			string bundle = TordaRixUpdatesConfig.MergeLocalFilePath(TeldatiaAssetModule.AssetTable) + ".AssetBundle";
			Directory.CreateDirectory(bundle);
			File.WriteAllText(Path.Combine(bundle, "AssetRow.txt"), "AssetID|BundleName|AssetName;");
		}

		/// <summary>TeldatiaAssetModule, then DataModule, as GameManager.StartModule adds them, until the tables are read.</summary>
		public static DataModule StartDataModule()
		{
			EmptyAssetTable();
			TeldatiaThread.InitTeldatiaThread();
			TeldatiaModuleManager.CreateInstance();
			TeldatiaModuleManager.Instance.AddModule<TeldatiaAssetModule>();
			DataModule data = TeldatiaModuleManager.Instance.AddModule<DataModule>();
			Until(() => data.initFinish);	// the asset table is read on a worker thread
			return data;
		}

		static void Forget(Type type, string field)
		{
			type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, null);
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++) StandIn.Player.Frame(Dt);
		}

		/// <summary>
		/// Runs frames until the condition holds; fails once both maxFrames frames and 30 seconds have passed
		/// (worker threads, sockets and HTTP answer in real time, on cores the other tests share).
		/// </summary>
		public static void Until(Func<bool> condition, int maxFrames = 600)
		{
			var clock = System.Diagnostics.Stopwatch.StartNew();
			for (int i = 0; i < maxFrames || clock.ElapsedMilliseconds < 30000; i++)
			{
				if (condition()) return;
				StandIn.Player.Frame(Dt);
				System.Threading.Thread.Sleep(1);
			}
			Assert.True(condition(), "condition not reached in " + maxFrames + " frames");
		}
	}
}
