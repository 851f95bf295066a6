using System;
using System.IO;
using LitJson;
using Teldatia.ProjExpand.VirtualServer;
using UnityEngine;
using StandIn = UnityEngine.StandIn;
using Xunit;
using static Game.Tests.StartFlowTests;

namespace Game.Tests
{
	/// <summary>The global frame, the home page and the shared views, from the home page by presses.</summary>
	public class GlobalTests : IDisposable
	{
		readonly StartFlowTests start = new StartFlowTests();

		public void Dispose()
		{
			start.Dispose();
		}

		/// <summary>The menu icon of the global frame opens the menu; its buttons, unlocked by the server's functions (the
		/// shared data's and friend 2, settings 5, account 7), open their screens (those shipped so far) and carry their
		/// options' commands.</summary>
		[Fact]
		public void TheMenuOpensFromTheGlobalFrameAndItsButtonsOpenTheirScreens()
		{
			JsonData functions = JsonMapper.ToObject(File.ReadAllText(VirtualServer.DataPath))["replies"]["GameFunctionInitPacket"]["functionIDs"];
			foreach (int function in new[] { 2, 5, 7 })
				functions.Add(function);
			start.ServerData("{ \"GameFunctionInitPacket\": { \"functionIDs\": " + functions.ToJson() + " } }");
			start.HomeOffline();
			foreach (var (button, view) in new[] { ("bagBtnN/bagBtn", "V_Bag_TInfo1"), ("friendBtnN/friendBtn", "V_Friend_TInfo1"),
				("settingsBtnN/settingsBtn", "V_Settings_TInfo2"), ("accountSetBtnN/accountSetBtn", "V_AccountSet_TInfo2") })
			{
				StartFlowTests.Press("V_Global_TAll", "L_Global_Menu");
				// Unlocked: the lock's collider over the button is off, so a tap reaches the button.
				StartFlowTests.Until(() => StartFlowTests.View("V_Global_Menu_TInfo1") != null && !StartFlowTests.View("V_Global_Menu_TInfo1").Find(button).parent.GetComponent<BoxCollider>().enabled);
				StartFlowTests.Press("V_Global_Menu_TInfo1", button);
				StartFlowTests.Until(() => StartFlowTests.View(view) != null);
			}
			StartFlowTests.Press("V_Global_TAll", "L_Global_Menu");
			StartFlowTests.Until(() => StartFlowTests.View("V_Global_Menu_TInfo1") != null);
			Transform menu = StartFlowTests.View("V_Global_Menu_TInfo1");
			Assert.Equal(typeof(UI_Global_Option_Mail).ToString(), menu.Find("mailBtnN/mailBtn").GetComponent<ButtonExternBase>().command);
			Assert.Equal(typeof(UI_Global_Option_Store_AndSetKeyFromMenu).ToString(), menu.Find("moneyBtnN/moneyBtn").GetComponent<ButtonExternBase>().command);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The shared data locks the home function: a tap on its lock shows its unlock hint in the caveat bar.</summary>
		[Fact]
		public void ALockedFunctionsLockShowsItsUnlockHint()
		{
			start.HomeOffline();
			StartFlowTests.Press("V_Global_TAll", "V_Global_MainBtn/L_Global_Home/lockIcon");
			StartFlowTests.Until(() => Text("V_Global_TAll", "L_Global_Caveat/barText").Contains("Clear stage 1-1 to unlock."));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The player icon opens the player's own info with the name and level the server sent; close closes it.</summary>
		[Fact]
		public void ThePlayerIconOpensThePlayersOwnInfoAndItClosesAgain()
		{
			start.HomeOffline();
			StartFlowTests.Press("V_Global_TAll", "V_Global_PayerInfo/playerIconTop");
			StartFlowTests.Until(() => StartFlowTests.View("V_View_Player_Self_TInfo2") != null);
			Engine.Frames(3);
			Transform review = StartFlowTests.View("V_View_Player_Self_TInfo2");
			Assert.Contains("Player", review.Find("playerName").GetComponent<TextMesh>().text);
			Assert.Contains("1", review.Find("playerLv").GetComponent<TextMesh>().text);
			StartFlowTests.Press("V_View_Player_Self_TInfo2", "close");
			StartFlowTests.Until(() => StartFlowTests.View("V_View_Player_Self_TInfo2") == null);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The rename button's dialog shows its text; its confirm runs ChangeNameCommand, which opens the rename, where
		/// an erased name gets the code's own message.</summary>
		[Fact]
		public void TheRenameDialogRunsItsCommandAndAnEmptyNameGetsItsMessage()
		{
			var dc = Rename("");
			Assert.Contains(dc.GetGameText(eGameText.MSG_C_NICKNAME_NOT_KEY_IN), StartFlowTests.View("V_Global_TMessage").Find("V_Global_MessageAll/L_Global_MsgInfo/content").GetComponent<TextMesh>().text);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>A name over ten letters gets the code's own message, with its title and its text.</summary>
		[Fact]
		public void ATooLongNameGetsItsMessageWithTitleAndText()
		{
			var dc = Rename("Abcdefghijk");
			Assert.Contains(dc.GetGameText(eGameText.MSG_C_ERROR_CODE), Text("V_Global_TMessage", "V_Global_MessageAll/L_Global_TitleInfo/title"));
			Assert.Contains(dc.GetGameText(eGameText.MSG_C_NICKNAME_TOO_LONG), Text("V_Global_TMessage", "V_Global_MessageAll/L_Global_MsgInfo/content"));
			Assert.NotEmpty(dc.GetGameText(eGameText.MSG_C_ERROR_CODE));
			Assert.NotEmpty(dc.GetGameText(eGameText.MSG_C_NICKNAME_TOO_LONG));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>From the home page, the player's rename (its dialog's title checked) with this name, up to the message it gets.</summary>
		IDataForGUI Rename(string name)
		{
			start.HomeOffline();
			StartFlowTests.Press("V_Global_TAll", "V_Global_PayerInfo/playerIconTop");
			StartFlowTests.Press("V_View_Player_Self_TInfo2", "changeNameBtn");
			var dc = DataModule.GetDataCenterForGUI();
			StartFlowTests.Until(() => StartFlowTests.View("V_Global_TMessage") != null);
			Engine.Frames(3);
			Assert.Contains(dc.GetGameText(eGameText.MSG_T_NAME_SET), StartFlowTests.View("V_Global_TMessage").Find("V_Global_MessageAll/L_Global_TitleInfo/title").GetComponent<TextMesh>().text);
			StartFlowTests.Press("V_Global_TMessage", "V_Global_MessageAll/L_Global_MsgBtn/yesBtn");
			StartFlowTests.Until(() => StartFlowTests.View("V_View_Player_Name_TGUI") != null);
			StartFlowTests.Until(() => StartFlowTests.View("V_Global_TMessage") == null);
			Engine.Frames(3);
			StartFlowTests.View("V_View_Player_Name_TGUI").Find("L_View_Player_Name_TGUI/player").GetComponent<TeldatiaLayerKeyInText>().SetText(name);
			StartFlowTests.Press("V_View_Player_Name_TGUI", "L_View_Player_Name_TGUI/Yesbtn");
			StartFlowTests.Until(() => StartFlowTests.View("V_Global_TMessage") != null);
			Engine.Frames(3);
			return dc;
		}

		/// <summary>The home page shows the server's activity icon and marquee lines; the menu's mail tip follows the unread mails.</summary>
		[Fact]
		public void TheHomePageShowsTheActivityIconTheMarqueeAndTheTips()
		{
			start.ServerData("{ \"MailNumberOfUnreadResPacket\": { \"numberOfUnread\": [ 0, 2, 0, 0, 0 ] }, \"GameFunctionInitPacket\": { \"functionIDs\": [ 6 ] } }");
			start.HomeOffline();
			StartFlowTests.Until(() => StartFlowTests.View("V_Home_TMain").Find("L_Home_Activity").gameObject.activeSelf);
			// The server pushes its marquee lines after the login; they scroll one after the other.
			StartFlowTests.Until(() => Text("V_Global_TMarquees", "L_Global_Marquees/text").Contains("Welcome to the game!"));
			StartFlowTests.Until(() => Text("V_Global_TMarquees", "L_Global_Marquees/text").Contains("The server restarts at noon."));
			StartFlowTests.Press("V_Global_TAll", "L_Global_Menu");
			StartFlowTests.Until(() => StartFlowTests.View("V_Global_Menu_TInfo1") != null);
			Engine.Frames(3);
			Assert.True(StartFlowTests.View("V_Global_Menu_TInfo1").Find("mailBtnN/tip").gameObject.activeSelf);
			Assert.False(StartFlowTests.View("V_Global_Menu_TInfo1").Find("friendBtnN/tip").gameObject.activeSelf);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>A login whose bonus push lists two items opens the login bonus; two boxes show the day's rewards, the claim
		/// follows, the six-frame box shows the items and its button goes on to the global frame.</summary>
		[Fact]
		public void TheLoginBonusShowsTheDaysRewardAndItsBoxesClaimIt()
		{
			start.ServerData("{ \"LoginBounsPacket\": { \"bounsItem\": [ { \"itemid\": 500101, \"itemnumber\": 3 }, { \"itemid\": 500102, \"itemnumber\": 1 } ] } }");
			LogicModule.ip = "";
			start.Begin();
			StartFlowTests.Until(() => StartFlowTests.View("V_LoginBonus_TAll") != null);
			Engine.Frames(3);
			Assert.Contains("2", Text("V_LoginBonus_TAll", "msg2/msgText"));
			StartFlowTests.Press("V_LoginBonus_TAll", "boxCollider_03");
			StartFlowTests.Until(() => Text("V_LoginBonus_TAll", "box_03/gift_box/gift_cardbc/gift_text").Contains("3"));
			StartFlowTests.Press("V_LoginBonus_TAll", "boxCollider_05");
			StartFlowTests.Until(() => StartFlowTests.View("V_Global_ItemBox_TInfo4") != null);
			Engine.Frames(3);
			Assert.Contains("Potion", Text("V_Global_ItemBox_TInfo4", "itemFile1/iconName"));
			StartFlowTests.Press("V_Global_ItemBox_TInfo4", "yesBtn");
			StartFlowTests.Until(() => StartFlowTests.View("V_Global_TAll") != null && StartFlowTests.View("V_Global_ItemBox_TInfo4") == null);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The menu's activity button opens the activities page over the web view, and its exit closes both.</summary>
		[Fact]
		public void TheActivitiesPageOpensTheWebViewAndClosesIt()
		{
			start.HomeOffline();
			StartFlowTests.Press("V_Global_TAll", "L_Global_Menu");
			StartFlowTests.Press("V_Global_Menu_TInfo1", "activityBtnN/activityBtn");
			StartFlowTests.Until(() => StartFlowTests.View("V_Activity_TInfo2") != null);
			Engine.Frames(3);
			Assert.Equal(DataModule.GetDataCenterForGUI().GetGameText(eGameText.OPTION_ACTIVITY_URL), EtceteraAndroid.inlineWebViewUrl);
			Assert.Contains("Activities", Text("V_Activity_TInfo2", "title"));
			StartFlowTests.Press("V_Activity_TInfo2", "Global_ExitBtn");
			StartFlowTests.Until(() => StartFlowTests.View("V_Activity_TInfo2") == null);
			Assert.Null(EtceteraAndroid.inlineWebViewUrl);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}
	}
}
