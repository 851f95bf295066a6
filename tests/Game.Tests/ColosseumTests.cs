using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Game.Tests.StartFlowTests;
using StandIn = UnityEngine.StandIn;

namespace Game.Tests
{
	/// <summary>The colosseum (WuYing), the boss hunt (FuMo) and the wager (FuYing), from the global frame, against the offline
	/// server's ServerData.json.</summary>
	public class ColosseumTests : IDisposable
	{
		readonly StartFlowTests start = new StartFlowTests();

		public void Dispose()
		{
			start.Dispose();
		}

		/// <summary>The rows a list's slide made.</summary>
		static Transform[] Rows(Transform view, string list)
		{
			return view.Find(list + "/movingTarget").Cast<Transform>().ToArray();
		}

		/// <summary>The colosseum's page (the global frame's colosseum button), once it shows the player's rank (5).</summary>
		void OpenColosseum()
		{
			start.HomeOffline();
			StartFlowTests.Press("V_Global_TAll", "V_Global_MainBtn/L_Global_WuYing");
			StartFlowTests.Until(() => View("V_WuYing_TMain") != null && Text(View("V_WuYing_TMain"), "range1").Contains("5"));
		}

		/// <summary>The colosseum's reports (its page's report button): the server's two and the list's end line.</summary>
		static Transform[] OpenReports()
		{
			StartFlowTests.Press("V_WuYing_TMain", "reportBtn");
			StartFlowTests.Until(() => View("V_WuYing_Report_TSecond") != null && Rows(View("V_WuYing_Report_TSecond"), "V_WuYing_ReportContent").Length == 3);
			Engine.Frames(3);
			return Rows(View("V_WuYing_Report_TSecond"), "V_WuYing_ReportContent");
		}

		/// <summary>The wager's page (the colosseum's wager button).</summary>
		void OpenWager()
		{
			OpenColosseum();
			StartFlowTests.Press("V_WuYing_TMain", "FuYingBtn");
			StartFlowTests.Until(() => View("V_FuYing_TMain") != null);
		}

		/// <summary>The wager's fight page (its page's second tab), once its first match shows.</summary>
		internal static void OpenFightPage()
		{
			StartFlowTests.Press("V_FuYing_TMain", "V_FuYing_BtnGroup/L_FuYing_Btn1");
			StartFlowTests.Until(() => View("V_FuYing_War_TPageView") != null && Rows(View("V_FuYing_War_TPageView"), "V_FuYing_List").Length > 0
				&& Text(Rows(View("V_FuYing_War_TPageView"), "V_FuYing_List")[0], "nameTxit") != "");
		}

		/// <summary>The colosseum's challenge page (its page's challenge box) with its rows.</summary>
		Transform[] OpenChallengers()
		{
			OpenColosseum();
			StartFlowTests.Press("V_WuYing_TMain", "L_WuYing_BoxButtle");
			StartFlowTests.Until(() => View("V_WuYing_Buttle_TSecond") != null && Rows(View("V_WuYing_Buttle_TSecond"), "V_WuYing_ButtleList").Length == 2);
			Engine.Frames(3);
			return Rows(View("V_WuYing_Buttle_TSecond"), "V_WuYing_ButtleList");
		}

		/// <summary>The colosseum's helper types its line for the player's tier (rank 5: tier 1, or the line for any tier) as
		/// Chat.txt's lines show: its colour tags paired, no stray closing tag.</summary>
		[Fact]
		public void TheHelpersLineIsTypedWithItsColourTagsPaired()
		{
			OpenColosseum();
			Func<string> line = () => Text(View("V_WuYing_TMain"), "helperMsg");
			StartFlowTests.Until(() => new[] { "Climb the ranks.", "Who will you face today?" }.Contains(Regex.Replace(line(), "<[^>]*>", "")));
			GuideTests.AssertColourTagsPaired(line());
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The ranking around the player's (rank 5) lists the two players the server sent; challenging the first sends
		/// the challenge, the PvP fight plays in the fight's frame and the colosseum result shows the reply's points.</summary>
		[Fact]
		public void AChallengeFromTheRankingPlaysThePvPFightAndShowsItsResult()
		{
			Transform[] rows = OpenChallengers();
			Assert.Equal(new[] { "Friend A", "Friend B" }, rows.Select(r => Text(r, "plalyerName").Replace("<color=#000000>", "").Replace("</color>", "")));
			Assert.Contains("3", Text(rows[0], "range1"));
			rows[0].Find("buttleBtn").gameObject.SendMessage("ButtonUp");
			StartFlowTests.Until(() => TeldatiaModuleManager.Instance.FindModule<StageModule>() is PVPStageModule && View("V_Fighting_TAll") != null);
			StartFlowTests.Until(() => View("V_Account_PVP_TAll") != null);
			Engine.Frames(5);
			var dc = DataModule.GetDataCenterForGUI();
			Assert.Equal(4, dc.wuYingChallengeAmount);
			Assert.Equal("Friend A", dc.wuYingPvPDataPacket.targetPlayerName);
			Assert.Contains("10", Text(View("V_Account_PVP_TAll"), "L_Account_PVP/amount"));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>With no challenge left today (the state the server sent), a challenge asks for an extra one with the code's
		/// own message, and sends nothing.</summary>
		[Fact]
		public void AChallengeWithNoneLeftGetsItsMessage()
		{
			start.ServerData("{ \"WuYingStatePacket\": { \"challengeAmount\": 0, \"addedChallngeCost\": 10, \"coolDownCost\": 10 } }");
			Transform[] rows = OpenChallengers();
			rows[0].Find("buttleBtn").gameObject.SendMessage("ButtonUp");
			StartFlowTests.Until(() => View("V_Global_TMessage") != null);
			Engine.Frames(3);
			var dc = DataModule.GetDataCenterForGUI();
			Assert.Contains(dc.GetGameText(eGameText.MSG_C_TODAY_CHALLENGE_OVER), Text(View("V_Global_TMessage"), "V_Global_MessageAll/L_Global_TitleInfo/title"));
			Assert.Contains("No challenges left", dc.GetGameText(eGameText.MSG_C_TODAY_CHALLENGE_OVER));
			Assert.Null(dc.wuYingPvPDataPacket);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The colosseum's top list and its reports list what the server sent.</summary>
		[Fact]
		public void TheTopListAndTheReportsListTheServersRows()
		{
			OpenColosseum();
			StartFlowTests.Press("V_WuYing_TMain", "rankBtn");
			StartFlowTests.Until(() => View("V_WuYing_Rank_TSecond") != null && Rows(View("V_WuYing_Rank_TSecond"), "V_WuYing_RankList").Length == 2);
			Engine.Frames(3);
			Transform[] top = Rows(View("V_WuYing_Rank_TSecond"), "V_WuYing_RankList");
			Assert.Contains("Champion", Text(top[0], "plalyerName"));
			Assert.Contains("Runner-up", Text(top[1], "plalyerName"));
			Assert.True(top[0].Find("crown1").gameObject.activeSelf);

			Transform[] reports = OpenReports();
			Assert.Contains("You beat Friend A.", Text(reports[0], "report/text"));
			Assert.True(reports[0].Find("winOther").gameObject.activeSelf);
			Assert.Contains("Friend B beat you.", Text(reports[1], "report/text"));
			Assert.True(reports[1].Find("lose").gameObject.activeSelf);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The info of the friends' second boss (the boss-hunt page's my-bosses button, then the boss's row).</summary>
		Transform OpenBossInfo()
		{
			start.HomeOffline();
			StartFlowTests.Press("V_Global_TAll", "V_Global_MainBtn/L_Global_FuMo");
			StartFlowTests.Press("V_FuMo_TMain", "mybossbtn");
			StartFlowTests.Until(() => View("V_FuMo_FuMoLin_TFml") != null && Rows(View("V_FuMo_FuMoLin_TFml"), "V_FuMo_KillList").Length == 2);
			Engine.Frames(3);
			Transform[] bosses = Rows(View("V_FuMo_FuMoLin_TFml"), "V_FuMo_KillList");
			Assert.Contains("Friend B", Text(bosses[1], "L_FuMo_KillListContent2/playerName"));
			bosses[1].gameObject.SendMessage("ButtonUp");
			StartFlowTests.Until(() => View("V_FuMo_BossInfo_TInfo2") != null);
			Engine.Frames(3);
			return View("V_FuMo_BossInfo_TInfo2");
		}

		/// <summary>A report's replay (its play button, replays being open) plays the PvP fight the server sends for it in the
		/// fight's frame, and the global frame comes back at its end.</summary>
		[Fact]
		public void AReportsReplayPlaysItsPvPFight()
		{
			OpenColosseum();
			Transform[] reports = OpenReports();
			Assert.False(reports[1].Find("playBtn").gameObject.activeSelf);
			reports[0].Find("playBtn").gameObject.SendMessage("ButtonUp");
			ReplayStageModule stage = null;
			StartFlowTests.Until(() => (stage = TeldatiaModuleManager.Instance.FindModule<StageModule>() as ReplayStageModule) != null);
			StartFlowTests.Until(() => View("V_Fighting_TAll") != null && View("V_Fighting_TAll").Find("L_Fighting_3D/L_Fighting_status4").gameObject.activeSelf);
			StartFlowTests.Until(() => TeldatiaModuleManager.Instance.FindModule<StageModule>() == null && View("V_Global_TAll") != null);
			Assert.Equal(Team.Player, stage.winTeam);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The boss hunt's friends' bosses (from the global frame's boss-hunt button) list the two the server sent; a
		/// boss's row shows its info, its hunt sends the challenge, the boss fight plays and the result shows the reply's damage
		/// and money.</summary>
		[Fact]
		public void AnEncounteredBossShowsItsInfoAndItsHuntPlaysTheFightAndItsResult()
		{
			Transform info = OpenBossInfo();
			Assert.Contains("Ash wyrm", Text(info, "bossName"));
			Assert.Contains("2500", Text(info, "hp"));
			StartFlowTests.Press("V_FuMo_BossInfo_TInfo2", "killBtn");
			StartFlowTests.Until(() => TeldatiaModuleManager.Instance.FindModule<StageModule>() is FuMoBossStageModule);
			StartFlowTests.Until(() => View("V_Account_FuMo_TAll") != null && Text(View("V_Account_FuMo_TAll"), "L_Account_FuMo/harmValue").Contains("1200"));
			var dc = DataModule.GetDataCenterForGUI();
			Assert.Equal(12, dc.fuMoService.fuMoBossChallenged);
			Assert.Contains("1200", Text(View("V_Account_FuMo_TAll"), "L_Account_FuMo/harmValue"));
			Assert.Contains("100", Text(View("V_Account_FuMo_TAll"), "L_Account_FuMo/money"));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>A lost hunt (the reply's winLose 1) shows the result's helper with its line and its face.</summary>
		[Fact]
		public void ALostHuntShowsItsHelpersLine()
		{
			start.ServerData("{ \"FuMoChallengeResPacket\": { \"winLose\": 1 } }");
			OpenBossInfo();
			StartFlowTests.Press("V_FuMo_BossInfo_TInfo2", "killBtn");
			StartFlowTests.Until(() => View("V_Account_FuMo_TAll") != null && Text(View("V_Account_FuMo_TAll"), "L_Account_FuMo/helper/helperMsg").Contains("The boss felt that."));
			Transform helper = View("V_Account_FuMo_TAll").Find("L_Account_FuMo/helper");
			Assert.True(helper.gameObject.activeSelf);
			Assert.True(helper.Find("helperIcon/face_0").gameObject.activeSelf);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The friends' bosses (the boss-hunt page's my-bosses button), once the list shows its rows.</summary>
		void OpenKillList(int rows)
		{
			start.HomeOffline();
			StartFlowTests.Press("V_Global_TAll", "V_Global_MainBtn/L_Global_FuMo");
			StartFlowTests.Press("V_FuMo_TMain", "mybossbtn");
			StartFlowTests.Until(() => View("V_FuMo_FuMoLin_TFml") != null && Rows(View("V_FuMo_FuMoLin_TFml"), "V_FuMo_KillList").Length == rows);
			Engine.Frames(3);
		}

		/// <summary>With a cleared boss's reward waiting, the claim-all button can be touched.</summary>
		[Fact]
		public void ClaimAllIsOpenWhileARewardWaits()
		{
			start.ServerData("{ \"FuMoFriendListResPacket\": { \"fuMoBossStruct\": [ { \"state\": 3, \"ownerName\": \"Friend A\", \"bossLV\": 10, \"fleeTime\": 4102444800000, \"bossSerialID\": 11, \"bossID\": 990001, \"ownerID\": 101 } ] } }");
			OpenKillList(1);
			Assert.True(View("V_FuMo_FuMoLin_TFml").Find("getBtn/getBtnN").GetComponent<BoxCollider>().enabled);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>Claim-all with no cleared boss in the list closes its loading dialog again.</summary>
		[Fact]
		public void ClaimAllWithNothingToClaimClosesItsLoading()
		{
			OpenKillList(2);
			StartFlowTests.Press("V_FuMo_FuMoLin_TFml", "getBtn");
			Engine.Frames(30);
			Assert.Null(View("V_Global_TLoading"));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The boss hunt's list of everyone's bosses (its page's other-bosses button) lists the two the server sent, with
		/// their owners.</summary>
		[Fact]
		public void TheHuntListListsTheServersBosses()
		{
			start.HomeOffline();
			StartFlowTests.Press("V_Global_TAll", "V_Global_MainBtn/L_Global_FuMo");
			StartFlowTests.Press("V_FuMo_TMain", "otherbossbtn");
			StartFlowTests.Until(() => View("V_FuMo_TDFuMoLin_TDfml") != null && Rows(View("V_FuMo_TDFuMoLin_TDfml"), "V_FuMo_KillHelpList").Length == 2);
			Engine.Frames(3);
			Transform[] bosses = Rows(View("V_FuMo_TDFuMoLin_TDfml"), "V_FuMo_KillHelpList");
			Assert.Contains("Stranger C", Text(bosses[0], "L_FuMo_KillListContent2/playerName"));
			Assert.Contains("Stranger D", Text(bosses[1], "L_FuMo_KillListContent2/playerName"));
			Assert.Equal(new[] { 31, 32 }, DataModule.GetDataCenterForGUI().fuMoGlobalListResPacket.fuMoBossStruct.Select(b => b.bossSerialID));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>A boss's helpers (its info's report button) list the two the server sent, each with its share of the boss's
		/// health (5000 at level 10): 1500 is 30%, 1000 is 20%.</summary>
		[Fact]
		public void ABossesHelpersListTheirShareOfItsHealth()
		{
			OpenBossInfo();
			StartFlowTests.Press("V_FuMo_BossInfo_TInfo2", "reportBtn");
			StartFlowTests.Until(() => View("V_FuMo_HurtList_TInfo3") != null && Rows(View("V_FuMo_HurtList_TInfo3"), "V_FuMo_HurtList").Length == 2
				&& Text(Rows(View("V_FuMo_HurtList_TInfo3"), "V_FuMo_HurtList")[1], "L_FuMo_HurtListContent2/hurt").Contains("%"));
			Engine.Frames(3);
			Transform[] helpers = Rows(View("V_FuMo_HurtList_TInfo3"), "V_FuMo_HurtList");
			Assert.Contains("Friend A", Text(helpers[0], "L_FuMo_HurtListContent2/plalyerName"));
			Assert.Contains("30%", Text(helpers[0], "L_FuMo_HurtListContent2/hurt"));
			Assert.Contains("Friend B", Text(helpers[1], "L_FuMo_HurtListContent2/plalyerName"));
			Assert.Contains("20%", Text(helpers[1], "L_FuMo_HurtListContent2/hurt"));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The boss hunt's prestige rewards (its page's reward-list button) list the table's two tiers, the first marked
		/// received as the server's status says.</summary>
		[Fact]
		public void TheBonusListListsTheRewardTiers()
		{
			start.HomeOffline();
			StartFlowTests.Press("V_Global_TAll", "V_Global_MainBtn/L_Global_FuMo");
			var dc = DataModule.GetDataCenterForGUI();
			StartFlowTests.Until(() => View("V_FuMo_TMain") != null && dc.fuMoRepRewardStatusResPacket != null);
			StartFlowTests.Press("V_FuMo_TMain", "bonusListBtn");
			StartFlowTests.Until(() => View("V_FuMo_BonusList_TFml") != null && Rows(View("V_FuMo_BonusList_TFml"), "V_FuMo_BonusList").Length == 2);
			Engine.Frames(3);
			Transform[] tiers = Rows(View("V_FuMo_BonusList_TFml"), "V_FuMo_BonusList");
			Assert.Contains("500", Text(tiers[0], "L_FuMo_BonusListContent2/Global_Frame19/prestige"));
			Assert.Contains("Money", Text(tiers[0], "L_FuMo_BonusListContent2/bonusContent"));
			Assert.True(tiers[0].Find("L_FuMo_BonusListContent2/goodsField/isReceive").gameObject.activeSelf);
			Assert.Contains("Activate ball", Text(tiers[1], "L_FuMo_BonusListContent2/bonusContent"));
			Assert.False(tiers[1].Find("L_FuMo_BonusListContent2/goodsField/isReceive").gameObject.activeSelf);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The boss hunt's prestige ranking (its page's ranking button) lists the two players the server sent, with
		/// their prestige.</summary>
		[Fact]
		public void TheBossHuntRankingListsTheServersPlayers()
		{
			start.HomeOffline();
			StartFlowTests.Press("V_Global_TAll", "V_Global_MainBtn/L_Global_FuMo");
			StartFlowTests.Press("V_FuMo_TMain", "rankBtn");
			StartFlowTests.Until(() => View("V_FuMo_Rank_TFml") != null && Rows(View("V_FuMo_Rank_TFml"), "V_FuMo_RankList").Length == 2);
			Engine.Frames(3);
			Transform[] rows = Rows(View("V_FuMo_Rank_TFml"), "V_FuMo_RankList");
			Assert.Contains("Friend A", Text(rows[0], "plalyerName"));
			Assert.Contains("900", Text(rows[0], "playerPower"));
			Assert.Contains("Friend B", Text(rows[1], "plalyerName"));
			Assert.True(rows[0].Find("crown1").gameObject.activeSelf);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The wager (the colosseum's wager button, then its wager page) has a button for each of the two matches the
		/// server sent, with its stage's name.</summary>
		[Fact]
		public void TheWagerPageListsTheMatches()
		{
			OpenWager();
			StartFlowTests.Press("V_FuYing_TMain", "V_FuYing_BtnGroup/L_FuYing_Btn2");
			StartFlowTests.Until(() => View("V_FuYing_Play_TPageView") != null && Text(View("V_FuYing_Play_TPageView"), "V_FuYing_Table_BtnGroup/L_FuYing_Table_Btn1/stageShadowText").Contains("Group B"));
			Transform page = View("V_FuYing_Play_TPageView").Find("V_FuYing_Table_BtnGroup");
			Assert.Contains("Semi-final Group A", Text(page, "L_FuYing_Table_Btn0/stageShadowText"));
			Assert.False(page.Find("L_FuYing_Table_Btn2").gameObject.activeSelf);
			Assert.Equal(new[] { 21, 22 }, DataModule.GetDataCenterForGUI().fuYingService.GetWagerList().Select(w => w.mSerialID));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The wager's fight page (its second tab) lists the player's own matches the server sent: the first, won, with
		/// its opponent and its reward to claim. (Between 20:00 and 21:00 the list reveals its matches one by one.)</summary>
		[Fact]
		public void TheFightPageListsThePlayersMatches()
		{
			OpenWager();
			OpenFightPage();
			Engine.Frames(3);
			Transform first = Rows(View("V_FuYing_War_TPageView"), "V_FuYing_List")[0];
			Assert.Contains("Friend A", Text(first, "nameTxit"));
			Assert.True(first.Find("Victory").gameObject.activeSelf);
			Assert.True(first.Find("receivebtn").gameObject.activeSelf);
			Assert.Equal(new[] { 41, 42 }, DataModule.GetDataCenterForGUI().fuYingService.GetBattleList().Select(b => b.mSerialID));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The login's season-end time is past (the server's 0); the tournament's end then sets one a second ahead, and at
		/// that time the new season starts: the day's wagers are given back.</summary>
		[Fact]
		public void ASeasonEndAfterAPastOneStartsTheNewSeason()
		{
			start.ServerData("{ \"FuYingLoginPacket\": { \"wagerAmount\": 2 } }");
			start.HomeOffline();
			var dc = DataModule.GetDataCenterForGUI();
			int full = dc.fuYingService.CanWagerAmount + 2;
			long fire = DataModule.ConvertDateTimeToLong(dc.Now.AddSeconds(1));
			TeldatiaModuleManager.Instance.SendMessage("LoginModule", (int)eMsgCode.RefreshBroadcast, (byte)DataModuleConstant.FUYING_MSG_TYPE.END_NEW_TOURNAMENT, 0, fire);
			Engine.Frames(60);
			Assert.Equal(full, dc.fuYingService.CanWagerAmount);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The wager page of the wager list's second match, open for wagers all day (its fight at 23:59, wagers open a
		/// day before).</summary>
		Transform OpenWagerPage()
		{
			OpenWager();
			StartFlowTests.Press("V_FuYing_TMain", "V_FuYing_BtnGroup/L_FuYing_Btn2");
			StartFlowTests.Until(() => View("V_FuYing_Play_TPageView") != null && Text(View("V_FuYing_Play_TPageView"), "V_FuYing_Table_BtnGroup/L_FuYing_Table_Btn1/stageShadowText").Contains("Group B"));
			StartFlowTests.Press("V_FuYing_Play_TPageView", "V_FuYing_Table_BtnGroup/L_FuYing_Table_Btn1");
			StartFlowTests.Until(() => Text(View("V_FuYing_Play_TPageView"), "Player0/on/NameText").Contains("Champion") && View("V_FuYing_Play_TPageView").Find("guessOn_Btn").gameObject.activeSelf);
			StartFlowTests.Press("V_FuYing_Play_TPageView", "guessOn_Btn");
			StartFlowTests.Until(() => View("V_FuYing_WagePage_TInfo2") != null);
			StartFlowTests.Until(() => Text(View("V_FuYing_WagePage_TInfo2"), "L_FuYing_Left/Player0/NameText").Contains("Champion"));
			Engine.Frames(3);
			return View("V_FuYing_WagePage_TInfo2");
		}

		/// <summary>Wagering on a match's left player (its wager page, from the wager list) sends the wager; after the reply the
		/// stake is paid and the wager list shows the wager placed.</summary>
		[Fact]
		public void AWagerIsSentAndTheWagerListShowsIt()
		{
			Transform page = OpenWagerPage();
			Assert.Contains("Runner-up", Text(page, "L_FuYing_Right/Player0/NameText"));
			Assert.True(page.Find("L_FuYing_Left/yesBtn").gameObject.activeSelf);
			var dc = DataModule.GetDataCenterForGUI();
			int coins = dc.GetItem(500006).amount;
			StartFlowTests.Press("V_FuYing_WagePage_TInfo2", "L_FuYing_Left/yesBtn");
			StartFlowTests.Until(() => dc.fuYingService.GetWagerList()[1].WagerState == WagerState.Left);
			Engine.Frames(3);
			Assert.Equal(coins - 50, dc.GetItem(500006).amount);
			Assert.True(page.Find("L_FuYing_Left/noBtn").gameObject.activeSelf);
			Transform list = View("V_FuYing_Play_TPageView");
			Assert.True(list.Find("guessoEnd_Btn").gameObject.activeSelf);
			Assert.False(list.Find("guessOn_Btn").gameObject.activeSelf);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>A wager whose stake (50) is over the player's stake coins (20) gets the code's own message, offering to make up
		/// the rest, and sends nothing.</summary>
		[Fact]
		public void AWagerOverThePlayersCoinsGetsItsMessage()
		{
			start.ServerData("{ \"ItemInitPacket\": { \"items_data\": [ { \"pack_id\": 4, \"id\": 500006, \"mAmount\": 20 } ] } }");
			OpenWagerPage();
			StartFlowTests.Press("V_FuYing_WagePage_TInfo2", "L_FuYing_Left/yesBtn");
			StartFlowTests.Until(() => View("V_Global_TMessage") != null);
			Engine.Frames(3);
			var dc = DataModule.GetDataCenterForGUI();
			Assert.NotEmpty(dc.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL_RESOURCE_NOT_ENOUGH));
			Assert.Contains(dc.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL_RESOURCE_NOT_ENOUGH), Text(View("V_Global_TMessage"), "V_Global_MessageAll/L_Global_TitleInfo/title"));
			Assert.Equal(WagerState.None, dc.fuYingService.GetWagerList()[1].WagerState);
			Assert.Equal(20, dc.GetItem(500006).amount);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}
	}
}
