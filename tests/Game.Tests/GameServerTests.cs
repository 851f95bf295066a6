/*
 * Runs the game's login from start to finish through the module manager, in two ways. In the
 * offline test, LogicModule.ip is empty and a VirtualServerModule takes the network module's
 * place. In the second test, a LoopbackServer front hands out the server list and accepts the
 * chosen server before the game connection opens. Login starts the data and logic modules, waits
 * for PlayerInit through a Probe module, and checks the player's name, clock and logged
 * exceptions. Each test puts back, in finally, the static LogicModule settings it changed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameServer;
using StandIn = UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
	public class GameServerTests
	{
		/// <summary>Records the module messages every module is sent.</summary>
		public class Probe : TeldatiaModule
		{
			public readonly List<int> codes = new List<int>();
			/// <summary>
			/// Each code is appended in arrival order, so a test can wait for a given broadcast.
			/// </summary>
			public override void MessageHandle(int iMsgCode, string iSender, params object[] iObject) { codes.Add(iMsgCode); }
		}

		/// <summary>
		/// Starts DataModule as GameManager.StartModule does and LogicModule as StartModuleForGUIAndLOGIC does, and runs until
		/// LoginModule broadcasts PlayerInit; the login job's own modules log no exception on the way.
		/// </summary>
		static DataModule Login()
		{
			DataModule data = Engine.StartDataModule();

			var safeModule = SafeManager.CreateInstnace();
			safeModule.Clear();
			var logic = TeldatiaModuleManager.Instance.AddModule<LogicModule>();
			logic.dataCenter = data;
			logic.commandSystem = new CommandSystem();
			logic.safeModule = safeModule;
			TeldatiaGUIManager.Instance.SetCommandSys(logic.commandSystem);	// as GUIModule.Start does
			var probe = TeldatiaModuleManager.Instance.AddModule<Probe>();
			NetworkTests.Until(() => probe.codes.Contains((int)eMsgCode.PlayerInit));
			// The extra frames let the modules that react to PlayerInit finish before the checks.
			Engine.Frames(30);

			Assert.Equal("Player", data.playerName);
			// Duration drops the sign, so data.Now may be up to a minute ahead of or behind the
			// local clock.
			Assert.InRange((data.Now - DateTime.Now).Duration().TotalMinutes, 0, 1);	// the clock follows the server's
			Assert.NotNull(TeldatiaModuleManager.Instance.FindModule<AutoRecoverModule>());
			// A test fails only on exceptions whose stack passes through these three modules;
			// exceptions from other modules are tolerated.
			Assert.DoesNotContain(StandIn.Player.LoggedExceptions, e => new[] { "LogicModule", "LoginModule", "AutoRecoverModule" }.Any(e.StackTrace.Contains));
			return data;
		}

		static void Start()
		{
			Engine.Fresh();
			TeldatiaThread.InitTeldatiaThread();
			TeldatiaModuleManager.CreateInstance();
		}

		[Fact]
		public void OfflineLoginCompletes()
		{
			Start();
			string ip = LogicModule.ip;
			// An empty ip selects the offline path; the old value is restored in finally so later
			// tests see it.
			LogicModule.ip = "";
			try
			{
				// The server chosen before login (GameManager.ChoiceServer), read when PlayerInit arrives.
				BeforeGameManager.instance.SetServerList(new AccountLoginResPacket { logined_serverlist = new[] { new ServerList { server_id = 1 } } });
				Login();
				Assert.IsType<VirtualServerModule>(TeldatiaModuleManager.Instance.FindModule("NetworkModule"));
			}
			finally
			{
				LogicModule.ip = ip;
			}
		}

		[Fact]
		public void ServerListAndLoginOverTheFront()
		{
			Start();
			// All four static settings are rewritten below, so they are saved as one tuple and
			// restored by tuple assignment.
			var settings = (LogicModule.ip, LogicModule.PORT, LogicModule.SERVERLIST_IP, LogicModule.SERVERLIST_PORT);
			var front = new LoopbackServer();
			// The port the front listens on becomes the server-list port.
			LogicModule.SERVERLIST_PORT = front.Start();
			LogicModule.SERVERLIST_IP = front.Address;
			try
			{
				// The server-list step as GameManager.CheckServerList and ChoiceServer take it.
				var network = TeldatiaModuleManager.Instance.AddModule<NetworkModule>();
				bool connected = false;
				AccountLoginResPacket list = null;
				ServerLoginNotificationResPacket chosen = null;
				network.OnConnectResponse = result => connected = result;
				network.Connect(LogicModule.SERVERLIST_IP, LogicModule.SERVERLIST_PORT);
				NetworkTests.Until(() => connected);
				// The handler is added before the request is sent, so the reply cannot arrive
				// unhandled.
				network.AddPacketHandler(PacketType.AccountLoginResPacket, p => list = (AccountLoginResPacket)p);
				network.SendPacket(new AccountClientInfoLoginPacket { account = "device", version = "1.0" });
				NetworkTests.Until(() => list != null);
				ServerList server = list.logined_serverlist[0];
				// The front names itself as the logged-in server, so the game connection also goes
				// to the loopback.
				Assert.Equal((front.Address, front.Port), (server.server_ip, server.server_port));
				Assert.Contains(list.serverlist, s => s.server_id == server.server_id && s.server_port == front.Port);
				network.AddPacketHandler(PacketType.ServerLoginNotificationResPacket, p => chosen = (ServerLoginNotificationResPacket)p);
				network.SendPacket(new ServerLoginNotificationPacket { account_id = list.account_id, server_id = server.server_id });
				NetworkTests.Until(() => chosen != null);
				Assert.Equal(0, chosen.error_code);
				LogicModule.ip = server.server_ip;
				LogicModule.PORT = server.server_port;
				BeforeGameManager.instance.SetServerList(list);
				// StartLogin_Progerss leaves the server-list connection before the modules start.
				network.Disconnect();
				// Removing the server-list module means the NetworkModule found after Login is the
				// game connection.
				TeldatiaModuleManager.Instance.RemoveModule<NetworkModule>();

				Login();
				var game = Assert.IsType<NetworkModule>(TeldatiaModuleManager.Instance.FindModule("NetworkModule"));
				Assert.True(game.IsConnecting);
				// The game socket is closed here, before the front stops in finally.
				game.Disconnect();
			}
			finally
			{
				front.Stop();
				(LogicModule.ip, LogicModule.PORT, LogicModule.SERVERLIST_IP, LogicModule.SERVERLIST_PORT) = settings;
			}
		}
	}
}
