using System;
using System.Linq;
using UnityEngine;
using Xunit;
using StandIn = UnityEngine.StandIn;

namespace Game.Tests
{
	/// <summary>The story (books, chapters, sections), a PVE stage's fight and its result, and a replay in the fight's views,
	/// from the home page, against the offline server's ServerData.json.</summary>
	public class StoryTests : IDisposable
	{
		readonly StartFlowTests start = new StartFlowTests();

		public void Dispose()
		{
			start.Dispose();
		}

		static Transform View(string name)
		{
			return StartFlowTests.View(name);
		}

		/// <summary>ReplayDemo's Replay button (drawn by OnGUI, which the engine stand-in never presses) opens the fight's
		/// frame and asks for a fight's replay; the reply's two teams fight it out in V_Fighting_TAll, then the global frame
		/// comes back.</summary>
		[Fact]
		public void AReplayPlaysItsReplyInTheFightViews()
		{
			start.HomeOffline();
			TeldatiaGUIManager.Instance.ChangeView("TAll", string.Empty, string.Empty, "Fighting", "V_Fighting_TAll", false, false);
			TeldatiaModuleManager.Instance.FindModule<GUICommandModule>().ExecuteCommand("FuYingWagerPlayerDetailCommand", 1, FuYingReplayPacket.MODE_WUYING, (byte)1);
			ReplayStageModule stage = null;
			StartFlowTests.Until(() => (stage = TeldatiaModuleManager.Instance.FindModule<StageModule>() as ReplayStageModule) != null);
			// Both teams' fighters take their status slots (team * 3 + weight) in the fight's frame.
			StartFlowTests.Until(() => View("V_Fighting_TAll") != null && View("V_Fighting_TAll").Find("L_Fighting_3D/L_Fighting_status4").gameObject.activeSelf);
			Assert.True(View("V_Fighting_TAll").Find("L_Fighting_3D/L_Fighting_status0").gameObject.activeSelf);
			StartFlowTests.Until(() => TeldatiaModuleManager.Instance.FindModule<StageModule>() == null && View("V_Global_TAll") != null);
			Assert.Equal(Team.Player, stage.winTeam);
			Assert.Null(View("V_Fighting_TAll"));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}
	}
}
