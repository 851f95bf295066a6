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
	}
}
