using System;
using UnityEngine;
using StandIn = UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
	/// <summary>The new player's guide, from guide progress 0, by presses.</summary>
	public class GuideTests : IDisposable
	{
		readonly StartFlowTests start = new StartFlowTests();

		public void Dispose()
		{
			start.Dispose();
		}

		/// <summary>The chat view shows each line in turn, with its speaker; a tap on the line asks for the next.</summary>
		internal static void ChatThrough(string view, string display, params string[] lines)
		{
			foreach (string line in lines)
			{
				StartFlowTests.Until(() => StartFlowTests.View(view) != null && StartFlowTests.Text(view, display + "L_Fighting_Chat/content").Contains(line + "<"));
				Assert.NotEqual("", StartFlowTests.Text(view, display + "L_Fighting_Chat/characterName"));
				StartFlowTests.Press(view, display + "L_Fighting_Chat");
			}
		}

		static IDataForGUI DC { get { return DataModule.GetDataCenterForGUI(); } }

		/// <summary>A new player: the guide's chat shows its lines with their speaker, the name step sends the name, and the
		/// guide's fight (GuideStageModule1, section 1590001) sets its three partners against its five enemies.</summary>
		[Fact]
		public void ANewPlayerGetsTheGuideChatTheNameStepAndTheGuideFight()
		{
			start.ServerData("{ \"PlayerInitPacket\": { \"guide_progress\": 0 }, \"SetUserNameResPacket\": { \"errorCode\": 1 } }");
			LogicModule.ip = "";
			start.Begin();
			ChatThrough("V_Guide_ChatOP1_TGUI", "L_Guide_Chat/", "Welcome.", "Tell me your name.");
			SettingsTests.Type("V_Guide_Name_TGUI", "L_Guide_Name/enterLayer", "Tester");
			StartFlowTests.Press("V_Guide_Name_TGUI", "L_Guide_Name/yesBtn");
			StartFlowTests.Until(() => DC.playerName == "Tester");
			StartFlowTests.Until(() => UnityEngine.Object.FindObjectOfType<GuideStageModule1>() != null);
			GuideStageModule1 fight = UnityEngine.Object.FindObjectOfType<GuideStageModule1>();	// section 1590001: three partners against five
			StartFlowTests.Until(() => fight.director != null && fight.director.FindActors(Team.Opponent).Length == 5);
			Assert.Equal(3, fight.director.FindActors(Team.Player).Length);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}
	}
}
