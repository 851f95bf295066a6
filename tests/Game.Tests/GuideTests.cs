using System;
using System.Text.RegularExpressions;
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

		/// <summary>A typed text's colour tags are paired: as many open as close.</summary>
		internal static void AssertColourTagsPaired(string text)
		{
			Assert.Equal(Regex.Matches(text, "<color=").Count, Regex.Matches(text, "</color>").Count);
		}

		/// <summary>The chat view shows each line in turn, as typed (its colour tags paired: a stray closing tag would show as text),
		/// with its speaker; a tap on the line asks for the next.</summary>
		internal static void ChatThrough(string view, string display, params string[] lines)
		{
			Func<string> content = () => StartFlowTests.Text(view, display + "L_Fighting_Chat/content");
			foreach (string line in lines)
			{
				StartFlowTests.Until(() => StartFlowTests.View(view) != null && Regex.Replace(content(), "<[^>]*>", "") == line);
				AssertColourTagsPaired(content());
				Assert.NotEqual("", StartFlowTests.Text(view, display + "L_Fighting_Chat/characterName"));
				StartFlowTests.Press(view, display + "L_Fighting_Chat");
			}
		}

		static IDataForGUI DC { get { return DataModule.GetDataCenterForGUI(); } }

		/// <summary>A tap on the hero's skill button, once the fight has bound it (its skill's icon shown) and its collider takes a tap.</summary>
		static void PressSkill()
		{
			Func<Transform> button = () => StartFlowTests.View("V_Fighting_TAll").Find("L_Fighting_3D/L_Fighting_ui1p");
			StartFlowTests.Until(() => button().Find("button_skill").renderer.sharedMaterial != null && button().GetComponent<BoxCollider>().enabled);
			StartFlowTests.Press("V_Fighting_TAll", "L_Fighting_3D/L_Fighting_ui1p");
		}

		/// <summary>A new player, by presses to the guide's end: the guide's chat (each line with its speaker), the name step
		/// sends the name; the first fight (GuideStageModule1, three partners against five; a falling enemy leaves a soul stone)
		/// ends as the fifth enemy's life bar falls below half, the opening story's chats, the second fight (GuideStageModule2) with its chats and its pauses in rounds 3
		/// and 4 (released by the hero's skill button; in round 3 the pointer tutorial_ui_fighting_07 shows until the press); on
		/// the home page, closing the activities opens the guide's chat and step (unlock function 80), which save the last
		/// progress value (3).</summary>
		[Fact]
		public void ANewPlayerGoesThroughTheGuideToTheHomePage()
		{
			start.ServerData("{ \"PlayerInitPacket\": { \"guide_progress\": 0 }, \"SetUserNameResPacket\": { \"errorCode\": 1 } }");
			LogicModule.ip = "";
			start.Begin();
			ChatThrough("V_Guide_ChatOP1_TGUI", "L_Guide_Chat/", "Welcome.", "Tell me your name.");
			SettingsTests.Type("V_Guide_Name_TGUI", "L_Guide_Name/enterLayer", "Tester");
			StartFlowTests.Press("V_Guide_Name_TGUI", "L_Guide_Name/yesBtn");
			StartFlowTests.Until(() => DC.playerName == "Tester" && UnityEngine.Object.FindObjectOfType<GuideStageModule1>() != null);
			GuideStageModule1 fight = UnityEngine.Object.FindObjectOfType<GuideStageModule1>();
			StartFlowTests.Until(() => fight.director != null && fight.director.FindActors(Team.Opponent).Length == 5);
			Assert.Equal(3, fight.director.FindActors(Team.Player).Length);
			// Its section (1590001) drops soul stones (500003, its first reward set): a falling enemy leaves a stone.
			StartFlowTests.Until(() => fight.stageRoot.Find("stone") != null);
			ChatThrough("V_Fighting_Chat_TGUI", "", "The bandits ran.", "They will come back.", "Take this sword.", "The village is ahead.", "Go and hold it.", "The bandits are back.", "Press your skill.");
			Func<bool> pointer = () => StartFlowTests.View("V_Fighting_TAll").Find("L_Fighting_3D/tutorial_ui_fighting_07").gameObject.activeSelf;
			StartFlowTests.Until(pointer);
			PressSkill();
			StartFlowTests.Until(() => !pointer());
			ChatThrough("V_Fighting_Chat_TGUI", "", "Your skill is full: press it.");
			PressSkill();
			StartFlowTests.Press("V_Activity_TInfo2", "Global_ExitBtn");
			ChatThrough("V_Guide_ChatOP1_TGUI", "L_Guide_Chat/", "This is your home.");
			StartFlowTests.Press("V_Guide_Step_TGUI", "tutorial_ui_home_01");
			StartFlowTests.Until(() => StartFlowTests.View("V_Guide_Step_TGUI") == null && StartFlowTests.View("V_Home_TMain") != null);
			Assert.Equal(3, DC.guideService.progress);
			Assert.Contains("Tester", StartFlowTests.Text("V_Global_TAll", "V_Global_PayerInfo/playerName"));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}
	}
}
