/*
 * Checks the soft-update flow against a loopback HTTP server that each test builds from a route
 * table. The server thread and the test thread share that table and the list of asked paths under
 * one lock. The constructor points the update root at the server and clears the update folders.
 * Each test then registers replies, drives the module through callbacks, and runs frames until
 * those callbacks fire.
 */
using System;
using System.Collections.Generic;
using System.Formats.Tar;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using StandIn = UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
	/// <summary>The soft update (TordaRixUpdatesModule, as GameManager drives it) against a loopback HTTP server.</summary>
	public class UpdateTests : IDisposable
	{
		/// <summary>
		/// Port 0 lets the OS pick a free port; the constructor reads it back to build url.
		/// </summary>
		readonly TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		/// <summary>
		/// Maps a request path to its status and body; paths not listed are answered with 404.
		/// </summary>
		readonly Dictionary<string, (int, byte[])> routes = new Dictionary<string, (int, byte[])>();
		/// <summary>
		/// Every request path in arrival order, including 404s, so tests can count requests and
		/// check their order.
		/// </summary>
		readonly List<string> asked = new List<string>();
		readonly string url, soft;
		readonly TordaRixUpdatesModule module;

		public UpdateTests()
		{
			Engine.Fresh();
			server.Start();
			url = "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port;
			// A background thread so a server still blocked in accept cannot keep the test process
			// alive.
			new Thread(Serve) { IsBackground = true }.Start();
			// A Resources root of the test's own: the UrlSetting with the update root at this server.
			string res = Path.Combine(StandIn.Player.DataPath, "Resources");
			Directory.CreateDirectory(Path.Combine(res, "Teldatia", "SoftUpdates"));
			File.WriteAllText(Path.Combine(res, "Teldatia", "SoftUpdates", "UrlSetting.txt"), File.ReadAllText(Path.Combine(Engine.RepoRoot, "Resources", "Teldatia", "SoftUpdates", "UrlSetting.txt"))
				.Replace("\"NodeMd5UrlRoot\": \"\"", "\"NodeMd5UrlRoot\": \"" + url + "/node/\""));
			StandIn.Player.ResourcesRoot = res;
			// STORAGE_PATH is fixed at the config's first use in this process: start from empty update folders there.
			soft = TordaRixUpdatesConfig.STORAGE_PATH + "/Teldatia/SoftUpdates/";
			// Deletes files left by earlier tests so each test starts from empty update folders.
			if (Directory.Exists(soft)) Directory.Delete(soft, true);
			TeldatiaThread.InitTeldatiaThread();
			TeldatiaModuleManager.CreateInstance();
			// Only after the thread and the module manager are set up can the module be added.
			module = TeldatiaModuleManager.Instance.AddModule<TordaRixUpdatesModule>();
			// Node 39 is where every walk starts, which is why the tests route /node/39_.
			GameManager.versionMember = new VersionMember { assetbundlenode = "39" };
		}

		public void Dispose()
		{
			// Stopping the listener makes the blocked accept throw a non-IO exception, which ends
			// Serve.
			server.Stop();
			GameManager.versionMember = null;
		}

		[Fact]
		public void UpdatesNewFilesUnpacksTheTarDeletesDroppedAndASecondRunDownloadsNothing()
		{
			// Node 39 lists only the node-list file, whose body "40" names the next node.
			Node("39", "m39", "{\"AssetNodeList_39.txt\":[2,\"l\"]}");
			Route("/f/AssetNodeList_39.txt", 200, "40");
			Node("40", "n1", "{\"a.txt\":[5,\"a\"],\"pack/p.tar\":[2048,\"t\"]}");
			Route("/f/a.txt", 200, "aaaaa");
			// The tar is 2048 bytes: a 512-byte header, "hello" padded to 512 bytes, and two
			// 512-byte end blocks, matching the size declared in the list.
			lock (routes) routes["/f/pack/p.tar"] = (200, Tar("inner/x.txt", "hello"));
			// What an earlier version left: a file the new list no longer names.
			Write("Lists/40.txt", "{\"old.bin\":[3,\"o\"]}");
			Write("Assets/old.bin", "old");

			for (int run = 0; run < 2; run++)
			{
				lock (routes) asked.Clear();
				bool? listed = null, updated = null, need = null;
				// Starts at 1, so the zero expected on the second run must come from the callback.
				uint size = 1;
				module.ReSetNodeNum();
				module.UpdateList(r => listed = r);
				Wait(() => listed != null);
				Assert.True(listed);
				module.IsNeedDownload((n, s) => { need = n; size = s; });
				Wait(() => need != null);
				Assert.Equal(run == 0, need);
				// 2053 is a.txt's 5 bytes plus the tar's 2048; once the stored md5s match, nothing
				// is counted.
				Assert.Equal(run == 0 ? 2053u : 0u, size);
				module.UpdateAllNode(r => updated = r);
				Wait(() => updated != null);
				Assert.True(updated);
				Assert.Equal("aaaaa", File.ReadAllText(soft + "Assets/a.txt"));
				Assert.Equal("hello", File.ReadAllText(soft + "Assets/pack/inner/x.txt"));
				Assert.False(File.Exists(soft + "Assets/pack/p.tar"));
				Assert.False(File.Exists(soft + "Assets/old.bin"));
				Assert.Equal("n1", File.ReadAllText(soft + "Assets/NodeMd5_40.txt"));
				Assert.DoesNotContain("old.bin", File.ReadAllText(soft + "Lists/40.txt"));
			}
			// The second run with the same md5s asks the md5 replies only.
			lock (routes) Assert.Equal(new[] { "/node/39_", "/node/40_", "/node/40_" }, asked);
		}

		[Fact]
		public void ABadReplyOrAFileThatKeepsFailingEndsTheJobWithFailure()
		{
			bool? listed = null;
			// An error status, a reply that is no JSON object, a NodeStatus the code doesn't know.
			foreach (var (status, reply) in new[] { (500, "oops"), (200, "<html>"), (200, "{\"NodeStatus\":\"2\"}") })
			{
				Route("/node/39_", status, reply);
				listed = null;
				module.UpdateList(r => listed = r);
				// A short frame limit is enough here, since each case fails on its first reply.
				Wait(() => listed != null, 100);
				Assert.False(listed);
			}

			// /f/gone.bin answers 404: sent once and resent 3 times, then the node fails and its md5 is not recorded.
			Node("39", "m39", "{\"gone.bin\":[1,\"g\"]}");
			listed = null;
			module.UpdateList(r => listed = r);
			// More frames, to give the four requests for the missing file time to finish.
			Wait(() => listed != null, 300);
			Assert.False(listed);
			lock (routes) Assert.Equal(4, asked.FindAll(p => p == "/f/gone.bin").Count);
			Assert.False(File.Exists(soft + "Assets/NodeMd5_39.txt"));
		}

		[Fact]
		public void AFailedNodeFailsTheUpdateThoughTheLastNodeSucceeds()
		{
			Node("39", "m39", "{\"AssetNodeList_39.txt\":[5,\"l\"]}");
			Route("/f/AssetNodeList_39.txt", 200, "40;41");
			Node("40", "n0", "{\"gone.bin\":[1,\"g\"]}");
			Node("41", "n1", "{\"a.txt\":[5,\"a\"]}");
			Route("/f/a.txt", 200, "aaaaa");
			bool? listed = null, updated = null;
			module.UpdateList(r => listed = r);
			Wait(() => listed != null);
			Assert.True(listed);
			module.UpdateAllNode(r => updated = r);
			Wait(() => updated != null);
			Assert.False(updated);
			Assert.Equal("aaaaa", File.ReadAllText(soft + "Assets/a.txt"));
		}

		[Fact]
		public void RegistAndDevelopNodesAskForTheirOwnMd5()
		{
			foreach (NodeType type in new[] { NodeType.Regist, NodeType.Develop })
			{
				// The 0 and 30f arguments are passed as the call requires; the test only looks at
				// the md5 path suffix that each node type adds.
				TordaRixUpdates.Instance.UpdateNode("39", type, 0, 30f);
				Wait(() => !TordaRixUpdates.Instance.IsWorking);
			}
			lock (routes) Assert.Equal(new[] { "/node/39_R", "/node/39_D" }, asked);
		}

		void Node(string id, string md5, string list)
		{
			// The md5 reply sends the list fetch to /list/{id} and file fetches to /f/, so Route
			// can add or replace any of them one by one.
			Route("/node/" + id + "_", 200, "{\"NodeStatus\":\"1\",\"NodeMd5\":\"" + md5 + "\",\"NodeUrlRoot\":\"" + url + "/list/" + id + "\",\"FileUrlRoot\":\"" + url + "/f/\"}");
			Route("/list/" + id, 200, list);
		}

		void Route(string path, int status, string body)
		{
			lock (routes) routes[path] = (status, Encoding.UTF8.GetBytes(body));
		}

		void Write(string sub, string text)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(soft + sub));
			File.WriteAllText(soft + sub, text);
		}

		static byte[] Tar(string name, string text)
		{
			var ms = new MemoryStream();
			// leaveOpen keeps ms open; disposing the writer adds the end blocks, so ToArray has to
			// come after the using.
			using (var w = new TarWriter(ms, TarEntryFormat.Ustar, true))
				w.WriteEntry(new UstarTarEntry(TarEntryType.RegularFile, name) { DataStream = new MemoryStream(Encoding.UTF8.GetBytes(text)) });
			return ms.ToArray();
		}

		/// <summary>Runs frames (the replies arrive in real time) until the condition holds; fails after maxFrames.</summary>
		static void Wait(Func<bool> condition, int maxFrames = 1500)
		{
			// The short sleep lets replies from the server thread arrive between frames.
			for (int i = 0; i < maxFrames && !condition(); i++) { Engine.Frames(1); Thread.Sleep(2); }
			Assert.True(condition(), "not done in " + maxFrames + " frames " + string.Join("\n", StandIn.Player.LoggedExceptions));
		}

		/// <summary>Answers each GET from the route table (404 otherwise) and records its path.</summary>
		void Serve()
		{
			while (true)
			{
				try
				{
					using (TcpClient c = server.AcceptTcpClient())
					{
						NetworkStream s = c.GetStream();
						var reader = new StreamReader(s, Encoding.ASCII);
						// The path is the second word of the request line, such as "GET /f/a.txt
						// HTTP/1.1".
						string path = reader.ReadLine().Split(' ')[1];
						// Headers are read and dropped up to the blank line; the server never
						// reads a body.
						while (!string.IsNullOrEmpty(reader.ReadLine())) { }
						(int, byte[]) r;
						lock (routes) { asked.Add(path); if (!routes.TryGetValue(path, out r)) r = (404, new byte[0]); }
						// Content-Length together with Connection: close lets the client find the
						// end of the body.
						s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + r.Item1 + " X\r\nContent-Length: " + r.Item2.Length + "\r\nConnection: close\r\n\r\n"));
						s.Write(r.Item2);
					}
				}
				catch (IOException) { }
				catch (Exception) { return; }
			}
		}
	}
}
