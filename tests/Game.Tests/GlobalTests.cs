using System;
using UnityEngine;
using StandIn = UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
	/// <summary>The global frame, the home page and the shared views (issue 18), from the home page by presses.</summary>
	public class GlobalTests : IDisposable
	{
		readonly StartFlowTests start = new StartFlowTests();

		public void Dispose() { start.Dispose(); }

		/// <summary>The menu icon of the global frame opens the menu; each of its buttons carries its option's command.</summary>
		[Fact]
		public void TheMenuOpensFromTheGlobalFrameAndItsButtonsCarryTheirCommands()
		{
			start.HomeOffline();
			StartFlowTests.Press("V_Global_TAll", "L_Global_Menu");
			StartFlowTests.Until(() => StartFlowTests.View("V_Global_Menu_TInfo1") != null);
			Engine.Frames(3);
			Transform menu = StartFlowTests.View("V_Global_Menu_TInfo1");
			Assert.Equal(typeof(UI_Global_Option_Item).ToString(), menu.Find("bagBtnN/bagBtn").GetComponent<ButtonExternBase>().command);
			Assert.Equal(typeof(UI_Global_Option_Mail).ToString(), menu.Find("mailBtnN/mailBtn").GetComponent<ButtonExternBase>().command);
			Assert.Equal(typeof(UI_Global_Option_Store_AndSetKeyFromMenu).ToString(), menu.Find("moneyBtnN/moneyBtn").GetComponent<ButtonExternBase>().command);
			Assert.Equal(typeof(UI_Global_Option_Setting).ToString(), menu.Find("settingsBtnN/settingsBtn").GetComponent<ButtonExternBase>().command);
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
			StartFlowTests.View("V_View_Player_Name_TGUI").Find("L_View_Player_Name_TGUI/player").GetComponent<TeldatiaLayerKeyInText>().SetText("");
			StartFlowTests.Press("V_View_Player_Name_TGUI", "L_View_Player_Name_TGUI/Yesbtn");
			StartFlowTests.Until(() => StartFlowTests.View("V_Global_TMessage") != null);
			Engine.Frames(3);
			Assert.Contains(dc.GetGameText(eGameText.MSG_C_NICKNAME_NOT_KEY_IN), StartFlowTests.View("V_Global_TMessage").Find("V_Global_MessageAll/L_Global_MsgInfo/content").GetComponent<TextMesh>().text);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}
	}
}
