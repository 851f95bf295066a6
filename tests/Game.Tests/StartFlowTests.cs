using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GameServer;
using LitJson;
using Teldatia.ProjExpand.VirtualServer;
using UnityEngine;
using StandIn = UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
	/// <summary>Start game from the login screen (behind the licence check): data.txt, soft update, server list, guest login, home page.</summary>
	public class StartFlowTests : IDisposable
	{
		readonly TcpListener web = new TcpListener(IPAddress.Loopback, 0);
		readonly Dictionary<string, string> routes = new Dictionary<string, string>();
		readonly (string, int, string, int) settings = (LogicModule.ip, LogicModule.PORT, LogicModule.SERVERLIST_IP, LogicModule.SERVERLIST_PORT);
		readonly LoopbackServer front = new LoopbackServer();
		readonly Action<string> builder = StandIn.Player.SceneBuilder;
		readonly string sharedData = VirtualServer.DataPath;
		readonly string url;

		public StartFlowTests()
		{
			web.Start();
			url = "http://127.0.0.1:" + ((IPEndPoint)web.LocalEndpoint).Port;
			// The version line for this client; status 1: soft update (node 39 lists only itself), then the server list.
			routes["/data.txt"] = "platform=ANDROID_MYCARD;status=1;type=2;version=" + BundleVersionBindings.GetVersionInfo() + ";assetbundlenode=39;url=" + url + "/news\n";
			routes["/get_app_node/39_"] = "{\"NodeStatus\":\"1\",\"NodeMd5\":\"start\",\"NodeUrlRoot\":\"" + url + "/list\",\"FileUrlRoot\":\"" + url + "/f/\"}";
			routes["/list"] = "{\"AssetNodeList_39.txt\":[2,\"l\"]}";
			routes["/f/AssetNodeList_39.txt"] = "39";
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public void Dispose()
		{
			web.Stop();
			front.Stop();
			(LogicModule.ip, LogicModule.PORT, LogicModule.SERVERLIST_IP, LogicModule.SERVERLIST_PORT) = settings;
			StandIn.Player.SceneBuilder = builder;
			VirtualServer.DataPath = sharedData;
		}

		/// <summary>A data file of the test's own for the game-server stand-in: the shared ServerData.json with these replies'
		/// fields set (JSON: reply -> field -> value); Dispose points the server back at the shared file.</summary>
		internal void ServerData(string replies)
		{
			JsonData data = JsonMapper.ToObject(File.ReadAllText(sharedData));
			JsonData set = JsonMapper.ToObject(replies);
			foreach (string reply in set.Keys)
			{
				if (!data["replies"].ContainsKey(reply))
					data["replies"][reply] = JsonMapper.ToObject("{}");
				foreach (string field in set[reply].Keys)
					data["replies"][reply][field] = set[reply][field];
			}
			string file = Path.Combine(StandIn.Player.DataPath, VirtualServer.DataFileName);
			Directory.CreateDirectory(StandIn.Player.DataPath);
			File.WriteAllText(file, data.ToJson());
			VirtualServer.DataPath = file;
		}

		/// <summary>The login screen behind the licence check, with the UrlSetting pointed at this test's web server and the
		/// storage folder as a soft update leaves it (an empty asset table: every table is read from Resources).</summary>
		internal void Begin()
		{
			StartTests.BehindTheLicenceCheck();
			UnityPlayer.Program.UseUrlRoot(url);	// as the player's --url-root does
			string soft = TordaRixUpdatesConfig.STORAGE_PATH + "/Teldatia/SoftUpdates/";
			if (Directory.Exists(soft)) Directory.Delete(soft, true);
			Engine.EmptyAssetTable();
		}

		/// <summary>The open view of that name (the newest, while a slot changes over), or null.</summary>
		internal static Transform View(string name)
		{
			return UnityEngine.Object.FindObjectsOfType<TeldatiaViewBase>().Where(v => v.name == name).Select(v => v.transform).LastOrDefault();
		}

		/// <summary>The text of the object at the path under t.</summary>
		internal static string Text(Transform t, string path)
		{
			return t.Find(path).GetComponent<TextMesh>().text;
		}

		/// <summary>The text of the object at the path under the open view of that name.</summary>
		internal static string Text(string view, string path)
		{
			return Text(View(view), path);
		}

		/// <summary>Waits (real time) for the object at the path under the view to be active, then presses it.</summary>
		internal static void Press(string view, string path)
		{
			Until(() => View(view) != null && View(view).Find(path) != null && View(view).Find(path).gameObject.activeInHierarchy);
			Engine.Frames(3);
			View(view).Find(path).gameObject.SendMessage("ButtonUp");
		}

		internal static void Until(Func<bool> condition)
		{
			var end = DateTime.Now.AddSeconds(60);
			Engine.Until(() => { Thread.Sleep(2); return condition() || DateTime.Now > end; }, int.MaxValue);
			Assert.True(condition(), string.Join("\n", StandIn.Player.LoggedExceptions));
		}

		/// <summary>The home page opens in TMain within the global frame (TAll) showing the player; nothing threw on the way.</summary>
		internal static void HomePageOpens()
		{
			Until(() => View("V_Home_TMain") != null && View("V_Global_TAll") != null);
			Engine.Frames(30);
			Assert.Equal("TMain", View("V_Home_TMain").GetComponent<TeldatiaViewBase>().tagName);
			Assert.Contains("Player", View("V_Global_TAll").Find("V_Global_PayerInfo/playerName").GetComponent<TextMesh>().text);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		[Fact]
		public void StartGameReachesTheServerListAndTheGuestLoginTheHomePageOverTheFront()
		{
			front.Start();
			LogicModule.ip = LogicModule.SERVERLIST_IP = front.Address;
			LogicModule.PORT = LogicModule.SERVERLIST_PORT = front.Port;
			Begin();
			GuestLogin();
			Assert.Equal(front.Port, BeforeGameManager.instance.GetNowChoiceServer().server_port);
			HomePageOpens();
			Assert.IsType<NetworkModule>(TeldatiaModuleManager.Instance.FindModule("NetworkModule")).Disconnect();
		}

		/// <summary>From the login screen, once the server is chosen: the LINE adapter (Java, absent here) answers its terms status by
		/// UnitySendMessage (not signed in); then start game as a guest.</summary>
		internal static void StartAsGuest()
		{
			var status = typeof(LineSDK_PORPG).GetField("mGet_LINEGameTermsOfService_Status_CallBack", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			Until(() => status.GetValue(LineSDK_PORPG.instance) != null);
			LineSDK_PORPG.instance.SendMessage("OnGet_LINEGameTermsOfService_Status_Res", "1");
			Assert.True(View("V_Login_TMain").Find("Login/L_Login_FBLogin").gameObject.activeSelf);
			Press("V_Login_TMain", "Login/L_Login_FBLogin/gameBtn");
		}

		/// <summary>A first guest login: start game as a guest, the guest tip, the terms page.</summary>
		internal static void GuestLogin()
		{
			StartAsGuest();
			Press("V_Global_Mono_TMessage", "V_Global_Mono_MessageAll/L_Global_MsgBtn/noBtn");
			Press("V_Global_Mono_TMessage", "V_Global_Mono_MessageAll/L_Global_MsgBtn/yesBtn");
			Press("V_Login_TMessage", "L_Login_Web/ONBtn");
		}

		/// <summary>The start with the offline server, to the home page: where the screens' tests begin (this class is their
		/// fixture: its web server answers the version check; dispose it after).</summary>
		internal void HomeOffline()
		{
			LogicModule.ip = "";
			Begin();
			HomePageOpens();
		}

		[Fact]
		public void StartGameWithTheOfflineServerReachesTheHomePage()
		{
			HomeOffline();
			Assert.IsType<VirtualServerModule>(TeldatiaModuleManager.Instance.FindModule("NetworkModule"));
		}

		[Fact]
		public void ADataTxtThatCannotBeFetchedShowsTheConnectionFailureDialog()
		{
			routes.Remove("/data.txt");
			Begin();
			Until(() => View("V_Global_Mono_TMessage") != null);
			Engine.Frames(3);
			Assert.Contains(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_T_SERVER_CONNECTION_FAIL),
				View("V_Global_Mono_TMessage").Find("V_Global_Mono_MessageAll/L_Global_TitleInfo/title").GetComponent<TextMesh>().text);
		}

		/// <summary>The server list can't be reached: its dialog goes back to the title (the scenes are played again, up to the
		/// licence check); behind the check, the next start game reaches the server list.</summary>
		[Fact]
		public void AServerListFailureGoesBackToTitleAndTheNextStartReachesTheServerList()
		{
			var closed = new TcpListener(IPAddress.Loopback, 0);
			closed.Start();
			LogicModule.ip = LogicModule.SERVERLIST_IP = "127.0.0.1";
			LogicModule.PORT = LogicModule.SERVERLIST_PORT = ((IPEndPoint)closed.LocalEndpoint).Port;
			closed.Stop();
			MonoDialogMsg.targetMsg = null;
			Begin();
			StandIn.Player.SceneBuilder = UnityPlayer.Program.BuildScene;
			// The connect's retry is reported first (the dialog opens); the list's failure comes when the connect gives up.
			Until(() => MonoDialogMsg.targetMsg != null && MonoDialogMsg.targetMsg.title == BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_T_SERVER_LIST_GET_FAIL));
			Press("V_Global_Mono_TMessage", "V_Global_Mono_MessageAll/L_Global_MsgBtn/confirmBtn");
			Until(() => StandIn.Player.QuitRequested);
			Assert.Equal(GameManager.FirstSceneName, Application.loadedLevelName);

			front.Start();
			LogicModule.SERVERLIST_PORT = front.Port;
			GameManager manager = UnityEngine.Object.FindObjectOfType<GameManager>();
			typeof(GameManager).GetMethod("AfterStart", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(manager, null);
			Until(() => manager.chooseServer != null && LogicModule.PORT == front.Port);
			Assert.Empty(StandIn.Player.LoggedExceptions);
			TeldatiaModuleManager.Instance.FindModule<NetworkModule>().Disconnect();
		}

		/// <summary>Answers each GET from the routes (404 otherwise).</summary>
		void Serve()
		{
			while (true)
			{
				try
				{
					using (TcpClient c = web.AcceptTcpClient())
					{
						NetworkStream s = c.GetStream();
						var reader = new StreamReader(s, Encoding.ASCII);
						string path = reader.ReadLine().Split(' ')[1];
						while (!string.IsNullOrEmpty(reader.ReadLine())) { }
						string body;
						lock (routes) if (!routes.TryGetValue(path, out body)) body = null;
						byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
						s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + (body == null ? 404 : 200) + " X\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n"));
						s.Write(bytes);
					}
				}
				catch (IOException) { }
				catch (Exception) { return; }
			}
		}
	}
}
