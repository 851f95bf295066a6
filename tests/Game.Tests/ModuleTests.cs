using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Teldatia.ProjExpand.VirtualServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ModuleTests
	{
		/// <summary>
		/// The data center as GameManager.StartModule loads it, then GameManager.StartModuleForGUIAndLOGIC on the offline
		/// VirtualServerModule, run until the login module is in.
		/// </summary>
		internal static DataModule StartModules()
		{
			Engine.Fresh();
			new GameObject("Main Camera").AddComponent<Camera>().tag = "MainCamera";
			VirtualServer.DataPath = Path.Combine(Engine.RepoRoot, "stubs", "GameServer", VirtualServer.DataFileName);
			DataModule data = Engine.StartDataModule();

			var game = new GameObject("GameManager").AddComponent<GameManager>();
			game.enabled = false;	// its Start is the licence check, which refuses: the steps after it start here
			typeof(GameManager).GetField("_Data", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(game, data);
			LogicModule.ip = "";
			game.StartModuleForGUIAndLOGIC();
			Engine.Until(() => TeldatiaModuleManager.Instance.FindModule("LoginModule") != null, 100);
			return data;
		}

		[Fact]
		public void RegisterModulesRegisterCommandsThatRunByName()
		{
			DataModule data = StartModules();
			ICommandSystem commands = TeldatiaGUIManager.Instance.GetCommandSys();
			var logic = (LogicModule)TeldatiaModuleManager.Instance.FindModule("LogicModule");
			Assert.Same(logic.commandSystem, commands);

			// A GUI command (GUICommandRegisterModule): touch off and on again.
			commands.Execute(typeof(ScreenTouchSwitch).ToString(), false);
			Assert.False(TeldatiaGUIManager.Instance.GetTouchStatus());
			commands.Execute(typeof(ScreenTouchSwitch).ToString(), true);
			Assert.True(TeldatiaGUIManager.Instance.GetTouchStatus());

			// A logic command (LogicCommandRegisterModule): its request goes out, the server's reply clears the pending flag.
			commands.Execute("WuYingTopList");
			Assert.True(data.isLoadingWuYingTopList);
			Engine.Until(() => !data.isLoadingWuYingTopList, 30);

			// A module a logic command adds through its register module shares the register module's services.
			ILogicCommandRegisterModule register = (LogicCommandRegisterModule)TeldatiaModuleManager.Instance.FindModule("LogicCommandRegisterModule");
			Assert.Null(TeldatiaModuleManager.Instance.FindModule("TrainingCDRecoverModule"));
			TrainingCDRecoverModule added = register.AddModule<TrainingCDRecoverModule>();
			Assert.Same(data, added.dataCenter);
			Assert.Same(commands, added.commandSystem);
			Assert.Same(logic.safeModule, added.safeModule);
		}

		[Fact]
		public void LoginScreenSendsTheTypedAccount()
		{
			DataModule data = StartModules();
			Engine.Frames(10);	// the automatic login with the stored account has gone out
			SafeManager.Instance.Set("LoginAccount", "typed-account");
			SafeManager.Instance.Set("LoginPassword", "typed-password");
			TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUILoginCmd).ToString());
			Engine.Until(() => data.account == "typed-account", 30);
			Assert.Equal("typed-password", data.password);
		}

		/// <summary>Keeps what the offline server is sent.</summary>
		class Requests : Queue
		{
			public readonly List<object> Sent = new List<object>();
			public override void Enqueue(object obj) { Sent.Add(obj); base.Enqueue(obj); }
		}

		[Fact]
		public void ErrorLogsGoToTheServerThroughGameErrorCommand()
		{
			StartModules();
			var requests = new Requests();
			VirtualServer server = ((VirtualServerModule)TeldatiaModuleManager.Instance.FindModule("NetworkModule")).m_VirtualServer;
			typeof(VirtualServer).GetField("m_Requests", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(server, requests);
			var logs = new List<string>();
			Application.RegisterLogCallback((condition, stack, type) => logs.Add(condition));

			// No server chosen yet: the report itself fails, and that is only logged here (not reported again).
			TeldatiaDebug.LogError("first");
			Assert.Empty(requests.Sent);
			Assert.Contains(logs, l => l.StartsWith("Command Error. command class is GameErrorCommand"));

			BeforeGameManager.instance.SetnNowChoiceServer(new ServerList { server_id = 3 });
			TeldatiaDebug.LogError("second");
			var report = Assert.IsType<GameErrorPacket>(Assert.Single(requests.Sent));
			Assert.Equal(("second", "3"), (report.errorContext, report.serverId));
		}

		/// <summary>A module that keeps the messages it is sent.</summary>
		class Inbox : TeldatiaModule
		{
			public readonly List<(int code, string sender, object[] args)> Got = new List<(int, string, object[])>();
			public override void MessageHandle(int iMsgCode, string iSender, params object[] iObject) { Got.Add((iMsgCode, iSender, iObject)); }
			public void Send(System.Type iModule, int iMsgCode, params object[] iObject) { ModuleMessage(iModule, iMsgCode, iObject); }
			public void Broadcast(int iMsgCode) { ModuleMessage(iMsgCode); }
		}
		class OtherInbox : Inbox { }

		[Fact]
		public void ModuleMessagesReachTheModuleTheyNameAndABroadcastReachesAll()
		{
			Engine.Fresh();
			TeldatiaThread.InitTeldatiaThread();
			TeldatiaModuleManager.CreateInstance();
			var one = TeldatiaModuleManager.Instance.AddModule<Inbox>();
			var other = TeldatiaModuleManager.Instance.AddModule<OtherInbox>();

			one.Send(typeof(OtherInbox), 7, "x");
			Engine.Frames(2);
			Assert.Empty(one.Got);
			var got = Assert.Single(other.Got);
			Assert.Equal((7, "Inbox", "x"), (got.code, got.sender, got.args[0]));

			other.Broadcast(9);
			Engine.Frames(2);
			Assert.Equal(9, Assert.Single(one.Got).code);
			Assert.Equal(("OtherInbox", 9), (other.Got[1].sender, other.Got[1].code));
		}
	}
}
