// Stand-in for the Unity player: plays the game's first scenes ("ToGameManagerScene", then "GameManager") on the
// engine stand-in, building only the objects the code looks up, and runs frames until Application.Quit.
//
// usage: dotnet run --project stubs/UnityPlayer [-- options]
//   --frames N             stop after N frames (default: run until Application.Quit)
//   --server HOST:PORT     the game server (LogicModule.ip / PORT)
//   --offline              no game server: LogicModule.ip = "" (the in-process VirtualServerModule)
//   --serverlist HOST:PORT the server-list server (LogicModule.SERVERLIST_IP / SERVERLIST_PORT)
//   --front                start the game-server stand-in's TCP front on 127.0.0.1 and point both pairs at it
//   --url-root URL         the local web root of data.txt and the soft update (the UrlSetting resource's
//                          ServerCheckUrl = URL/data.txt, NodeMd5UrlRoot = URL/get_app_node/)
//   --data DIR             the player's data folder (PlayerPrefs, persistentDataPath)
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using StandIn = UnityEngine.StandIn;

namespace UnityPlayer
{
	public static class Program
	{
		const float FrameTime = 1f / 30f;

		public static int Main(string[] args)
		{
			int maxFrames = -1;
			string urlRoot = null;
			GameServer.LoopbackServer front = null;
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--frames": maxFrames = int.Parse(args[++i]); break;
					case "--server": SplitAddress(args[++i], out LogicModule.ip, out LogicModule.PORT); break;
					case "--offline": LogicModule.ip = ""; break;
					case "--serverlist": SplitAddress(args[++i], out LogicModule.SERVERLIST_IP, out LogicModule.SERVERLIST_PORT); break;
					case "--front": front = new GameServer.LoopbackServer(); break;
					case "--url-root": urlRoot = args[++i].TrimEnd('/'); break;
					case "--data": StandIn.Player.DataPath = Path.GetFullPath(args[++i]); break;
					default:
						Console.Error.WriteLine("UnityPlayer: unknown option " + args[i]);
						return 2;
				}
			}
			if (front != null)
			{
				int port = front.Start();
				LogicModule.ip = LogicModule.SERVERLIST_IP = front.Address;
				LogicModule.PORT = LogicModule.SERVERLIST_PORT = port;
				Console.WriteLine("UnityPlayer: game-server front on " + front.Address + ":" + port);
			}
			if (urlRoot != null) UseUrlRoot(urlRoot);

			StandIn.Player.SceneNames.Add(GameManager.PreFirstSceneName);
			StandIn.Player.SceneNames.Add(GameManager.FirstSceneName);
			StandIn.Player.SceneBuilder = BuildScene;
			StandIn.Player.StartScene(GameManager.PreFirstSceneName);

			// Frames are paced to real time, as on a device: the network and the web answer in real time.
			var clock = Stopwatch.StartNew();
			int frames = 0;
			while (!StandIn.Player.QuitRequested && (maxFrames < 0 || frames < maxFrames))
			{
				StandIn.Player.Frame(FrameTime);
				frames++;
				int wait = (int)(frames * FrameTime * 1000 - clock.ElapsedMilliseconds);
				if (wait > 0) Thread.Sleep(wait);
			}
			Console.WriteLine(StandIn.Player.QuitRequested
				? "UnityPlayer: Application.Quit after " + frames + " frames"
				: "UnityPlayer: stopped after " + frames + " frames");
			if (front != null) front.Stop();
			return 0;
		}

		/// <summary>Builds a scene's objects, as the scene files would hold them.</summary>
		public static void BuildScene(string scene)
		{
			Console.WriteLine("UnityPlayer: scene " + scene);
			if (scene == GameManager.PreFirstSceneName)
			{
				new GameObject("ToGameManagerScene").AddComponent<ToGameManagerScene>();
			}
			else if (scene == GameManager.FirstSceneName)
			{
				GameObject camera = new GameObject("Main Camera");
				camera.tag = "MainCamera";
				camera.AddComponent<Camera>();
				camera.AddComponent<CameraShake>();	// the fight and its story chat shake the main camera
				new GameObject("GameManager").AddComponent<GameManager>();
			}
		}

		static void SplitAddress(string value, out string host, out int port)
		{
			int colon = value.LastIndexOf(':');
			host = value.Substring(0, colon);
			port = int.Parse(value.Substring(colon + 1));
		}

		/// <summary>
		/// Points the UrlSetting resource at a local web root: the resources are copied under the data folder with
		/// that setting filled in, and read from there.
		/// </summary>
		public static void UseUrlRoot(string urlRoot)
		{
			string source = StandIn.Player.ResourcesRoot;
			string copy = Path.Combine(StandIn.Player.DataPath, "Resources");
			foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
			{
				string target = Path.Combine(copy, Path.GetRelativePath(source, file));
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(file, target, true);
			}
			string setting = Path.Combine(copy, "Teldatia", "SoftUpdates", "UrlSetting.txt");
			string text = File.ReadAllText(setting)
				.Replace("\"NodeMd5UrlRoot\": \"\"", "\"NodeMd5UrlRoot\": \"" + urlRoot + "/get_app_node/\"")
				.Replace("\"ServerCheckUrl\": \"\"", "\"ServerCheckUrl\": \"" + urlRoot + "/data.txt\"");
			File.WriteAllText(setting, text);
			StandIn.Player.ResourcesRoot = copy;
		}
	}
}
