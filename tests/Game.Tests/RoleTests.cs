using System;
using System.Linq;
using UnityEngine;
using StandIn = UnityEngine.StandIn;
using Xunit;
using static Game.Tests.StartFlowTests;

namespace Game.Tests
{
	/// <summary>Roles, lineup, skills, gifts and equipment, from the home page by presses, against ServerData.json's partners
	/// (pack ids 101 and 102), equipment (201 on 101, 202 in the bag) and gift items.</summary>
	public class RoleTests : IDisposable
	{
		readonly StartFlowTests start = new StartFlowTests();

		public void Dispose()
		{
			start.Dispose();
		}

		static IDataForGUI DC { get { return DataModule.GetDataCenterForGUI(); } }

		static string Text(Transform t) { return t.GetComponent<TextMesh>().text; }

		/// <summary>The home page, the global frame's role button, then one of the role hub's buttons.</summary>
		void RoleHub(string button)
		{
			start.HomeOffline();
			Press("V_Global_TAll", "V_Global_MainBtn/L_Global_Role");
			Press("V_Role_TMain", button);
		}

		[Fact]
		public void TheRoleListShowsThePartnersAndARowOpensItsReview()
		{
			RoleHub("btn_View");
			Until(() => View("V_Role_List_TListView") != null && View("V_Role_List_TListView").Find("V_Role_ListBox/movingTarget") != null
				&& View("V_Role_List_TListView").Find("V_Role_ListBox/movingTarget").childCount == 2);
			Transform list = View("V_Role_List_TListView").Find("V_Role_ListBox/movingTarget");
			Until(() => Text(list.GetChild(0).Find("name")) != "");
			string names = Text(list.GetChild(0).Find("name")) + Text(list.GetChild(1).Find("name"));
			Assert.Contains(">Hero<", names);
			Assert.Contains(">Archer<", names);
			list.GetChild(1).gameObject.SendMessage("ButtonUp");
			// The row's review: the partner is handed to the review pop-up (View.xml).
			Until(() => SafeManager.Instance.Get("Global_RoleReview", null) is object[] review && review[0] is Partner p
				&& Text(list.GetChild(1).Find("name")).Contains(">" + p.detail.name + "<"));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}
	}
}
