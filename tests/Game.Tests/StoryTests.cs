using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.StartFlowTests;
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

		/// <summary>The replay button of the player's first match on the wager's fight page (colosseum, wager, its second tab)
		/// asks for the match's replay; the reply's two teams fight it out in V_Fighting_TAll, then the global frame comes back.</summary>
		[Fact]
		public void AReplayPlaysItsReplyInTheFightViews()
		{
			start.HomeOffline();
			Press("V_Global_TAll", "V_Global_MainBtn/L_Global_WuYing");
			Press("V_WuYing_TMain", "FuYingBtn");
			ColosseumTests.OpenFightPage();
			Press("V_FuYing_War_TPageView", "V_FuYing_List/movingTarget/L_FuYing_ListContent(Clone)/replaybtn");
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

		/// <summary>Opens the story from the global frame, a book's chapters, then a chapter's sections.</summary>
		Transform[] OpenSections()
		{
			start.HomeOffline();
			StartFlowTests.Press("V_Global_TAll", "V_Global_MainBtn/L_Global_Story");
			StartFlowTests.Press("V_Story_TMain", "L_Story_Task1");
			StartFlowTests.Press("V_Story_Chapter_TStory", "V_Story_MainChapterList/movingTarget/L_Story_Chapter(Clone)");
			StartFlowTests.Until(() => View("V_Story_Task_TStory") != null && View("V_Story_Task_TStory").GetComponentsInChildren<TianMingSectionBtnLogic>().Length == 3);
			Engine.Frames(10);
			return View("V_Story_Task_TStory").GetComponentsInChildren<TianMingSectionBtnLogic>().Select(x => x.transform).ToArray();
		}

		/// <summary>The story state's books (stories 6 and 7, the second new), story 6's chapters (601 cleared, 602 new, 603
		/// locked), its helper typing 602's tip, and chapter 601's sections (60101 cleared, 60102 new and chosen, 60103 locked).</summary>
		[Fact]
		public void TheStoryListsBooksChaptersAndSectionsAsTheStoryStateSays()
		{
			start.HomeOffline();
			StartFlowTests.Press("V_Global_TAll", "V_Global_MainBtn/L_Global_Story");
			StartFlowTests.Until(() => View("V_Story_TMain") != null && View("V_Story_TMain").Find("L_Story_Task2").gameObject.activeSelf);
			Transform books = View("V_Story_TMain");
			Assert.Equal(new[] { 6, 7 }, new[] { "L_Story_Task1", "L_Story_Task2" }.Select(b => books.Find(b).GetComponent<TianMingPartnerBtnLogic>().tianMingLastStoryID));
			Assert.False(books.Find("L_Story_Task1/new").gameObject.activeSelf);
			Assert.True(books.Find("L_Story_Task2/new").gameObject.activeSelf);

			StartFlowTests.Press("V_Story_TMain", "L_Story_Task1");
			StartFlowTests.Until(() => View("V_Story_Chapter_TStory") != null && View("V_Story_Chapter_TStory").GetComponentsInChildren<TianMingChapterBtnLogic>().Length == 3);
			Transform[] chapters = View("V_Story_Chapter_TStory").GetComponentsInChildren<TianMingChapterBtnLogic>().Select(x => x.transform.Find("L_Story_ChapterList0")).ToArray();
			Assert.Contains("The village", Text(chapters[0], "chapterName"));
			Assert.Contains("The road", Text(chapters[1], "chapterName"));
			Assert.Equal(new[] { "finish", "new", "lockIcon" }, chapters.Select(c => new[] { "finish", "new", "lockIcon" }.Single(m => c.Find(m).gameObject.activeSelf)));
			// The helper (StoryData.assetNPC) types the latest open chapter's tip, its colour closed.
			StartFlowTests.Until(() => Text("V_Story_Chapter_TStory", "L_Story_TitleFrame/content").Contains("<color=#ffffff>The road goes on.</color>"));

			StartFlowTests.Press("V_Story_Chapter_TStory", "V_Story_MainChapterList/movingTarget/L_Story_Chapter(Clone)");
			StartFlowTests.Until(() => View("V_Story_Task_TStory") != null && View("V_Story_Task_TStory").GetComponentsInChildren<TianMingSectionBtnLogic>().Length == 3);
			Engine.Frames(10);
			Transform[] sections = View("V_Story_Task_TStory").GetComponentsInChildren<TianMingSectionBtnLogic>().Select(x => x.transform).ToArray();
			Assert.Equal(new[] { false, true, false }, sections.Select(x => x.Find("new").gameObject.activeSelf));
			Assert.Equal(new[] { false, false, true }, sections.Select(x => x.GetComponent<TianMingSectionBtnLogic>().isLock));
			Assert.Contains("Square", Text(View("V_Story_Task_TStory"), "sectionDescription"));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>Section 60103 is locked until its combo skill is learnt: pressing it tells so on the global frame's tip bar.</summary>
		[Fact]
		public void ALockedSectionTellsWhatItNeeds()
		{
			Transform[] sections = OpenSections();
			sections[2].gameObject.SendMessage("ButtonUp");
			string tip = DataModule.GetDataCenterForGUI().GetGameText(eGameText.UNLOCK_TIP_ITEM, "Twin strike");
			StartFlowTests.Until(() => Text(View("V_Global_TAll"), "L_Global_Caveat/barText").Contains(tip));
			Assert.Contains("Twin strike", tip);
			Assert.Equal(1, (int)SafeManager.Instance.Get("TianMing_LastSection"));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>Entering the chosen section (60102) sends its request; its fight plays on the frames, the lineup's hero
		/// against the stage's four enemy groups, and the result shows the win with the reply's rewards; confirming goes on to
		/// the partners' experience and back to the story. A tap on an empty skill slot tells that the team is not full.</summary>
		[Fact]
		public void AStagesFightPlaysAndItsResultShowsTheRewardsThenTheStoryComesBack()
		{
			OpenSections();
			StartFlowTests.Press("V_Story_Task_TStory", "enterBtnAct/enterBtn");
			PVEStageModule stage = null;
			StartFlowTests.Until(() => (stage = TeldatiaModuleManager.Instance.FindModule<StageModule>() as PVEStageModule) != null && stage.storyRequestPacket != null);
			Assert.Equal(60102, stage.storyRequestPacket.sectionID);
			StartFlowTests.Until(() => View("V_Fighting_TAll") != null && View("V_Fighting_TAll").Find("L_Fighting_PVE_Scroll").gameObject.activeSelf);
			Assert.Contains("The village", Text(View("V_Fighting_TAll"), "L_Fighting_PVE_Scroll/chapterName"));
			// The fight: the lineup's hero (partner 1) in front of the stage's enemies, round after round.
			Assert.Equal(1, stage.director.FindActors(Team.Player).Single().memberData.getPartnerId());
			// The PVE stage shows its autoplay button: a press turns the fight to manual, the next back to auto.
			var battle = DataModule.GetDataCenterForGUI().battleService;
			bool manual = battle.isManual;
			StartFlowTests.Press("V_Fighting_TAll", "L_Fighting_3D/L_Fighting_autoplay");
			Assert.Equal(!manual, battle.isManual);
			StartFlowTests.Press("V_Fighting_TAll", "L_Fighting_3D/L_Fighting_autoplay");
			Assert.Equal(manual, battle.isManual);
			// The third skill button has no partner: a tap shows the fight's caveat that the team is not full.
			StartFlowTests.Press("V_Fighting_TAll", "L_Fighting_3D/L_Fighting_ui3p");
			StartFlowTests.Until(() => Text(View("V_Fighting_TAll"), "L_Fighting_3D/L_Fighting_Caveat/notopen_Frame/barText").Contains("Your team is not full."));
			StartFlowTests.Until(() => View("V_Account_PVE_TSub") != null);
			Engine.Frames(10);
			Transform result = View("V_Account_PVE_TSub");
			Assert.True(DataModule.GetDataCenterForGUI().battleService.winOrLose);
			Assert.True(result.Find("V_Account_Goods").gameObject.activeSelf);
			Assert.Contains("120", Text(result, "L_Account_PVE/money"));
			Assert.Contains("Potion", Text(result, "V_Account_Goods/V_Account_GoodsList/movingTarget/L_Account_Goods(Clone)/name"));
			StartFlowTests.Press("V_Account_PVE_TSub", "V_Account_Goods/L_Account_BgBottom/confirmBtn2");
			StartFlowTests.Press("V_Account_LevelUp_TSub", "L_Account_LevelUp/confirmBtn");
			StartFlowTests.Until(() => View("V_Story_Task_TStory") != null && View("V_Global_TAll") != null);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>With the line (level 1, pack 401: this test's own server data) equipped, the chosen section's fight opens with
		/// the formation's skill: the hero guards up (its slot's FormationSkillData and SkillData, on itself) and shows its halo;
		/// the fight goes on to its result.</summary>
		[Fact]
		public void AStagesFightOpensWithTheEquippedFormationsSkill()
		{
			start.ServerData("{ \"FormationInitPacket\": { \"equip_pack_id\": 401 } }");
			OpenSections();
			StartFlowTests.Press("V_Story_Task_TStory", "enterBtnAct/enterBtn");
			PVEStageModule stage = null;
			StartFlowTests.Until(() => (stage = TeldatiaModuleManager.Instance.FindModule<StageModule>() as PVEStageModule) != null && stage.director != null
				&& stage.director.FindActors(Team.Player).Length == 1);
			Actor hero = stage.director.FindActors(Team.Player).Single();
			StartFlowTests.Until(() => hero.assetHalo != null && hero.assetHalo.activeSelf);
			Assert.Equal("Guard", hero.memberData.getFormationSkill().skillID.name);
			StartFlowTests.Until(() => View("V_Account_PVE_TSub") != null);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>A VIP 3 player (this test's own server data) gets the stage's fast-play button; a press plays the fight at
		/// the level's speed.</summary>
		[Fact]
		public void AVipPlayersFightShowsFastPlayAndAPressSpeedsItUp()
		{
			start.ServerData("{ \"PlayerInitPacket\": { \"vip\": 3, \"vipExp\": 3000 } }");
			OpenSections();
			StartFlowTests.Press("V_Story_Task_TStory", "enterBtnAct/enterBtn");
			StartFlowTests.Press("V_Fighting_TAll", "L_Fighting_3D/L_Fighting_fastplay");
			Assert.Equal(3.5f, Time.timeScale);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}
	}
}
