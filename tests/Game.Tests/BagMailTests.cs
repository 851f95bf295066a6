using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using StandIn = UnityEngine.StandIn;
using Teldatia.ProjExpand.VirtualServer;
using Xunit;
using static Game.Tests.StartFlowTests;

namespace Game.Tests
{
	/// <summary>The bag, mail, achievement and chat room screens, from the home page by presses, on ServerData.json's rows.</summary>
	public class BagMailTests : IDisposable
	{
		readonly StartFlowTests start = new StartFlowTests();

		public BagMailTests()
		{
			start.HomeOffline();
		}

		public void Dispose()
		{
			start.Dispose();
		}

		/// <summary>The texts (without their colour tags) of the objects of that name under the view's object at the path, in order.</summary>
		internal static string[] Texts(string view, string path, string name)
		{
			return View(view).Find(path).GetComponentsInChildren<TextMesh>(true).Where(t => t.name == name).Select(t => Regex.Replace(t.text, "<[^>]*>", "")).ToArray();
		}

		/// <summary>Opens the home page's menu and presses its icon.</summary>
		static void HomeIcon(string icon)
		{
			Press("V_Home_TMain", "L_Home_Animation/icon00");
			Press("V_Home_TMain", "L_Home_Animation/" + icon);
		}

		const string BagList = "V_Bag_List/V_Bag_Content_ListBox";

		/// <summary>The count the bag's page shows for the item of that name.</summary>
		static string Count(string item)
		{
			return Texts("V_Bag_TInfo1", BagList, "number")[Array.IndexOf(Texts("V_Bag_TInfo1", BagList, "name"), item)];
		}

		[Fact]
		public void TheBagListsTheItemsByPagesAndUsingABoxSendsTheRequestAndTheCountFollowsTheReply()
		{
			HomeIcon("icon02");
			Until(() => View("V_Bag_TInfo1") != null && Texts("V_Bag_TInfo1", BagList, "name").Length == 5);
			Assert.Equal(new[] { "Gift box", "Scroll", "Potion" }, Texts("V_Bag_TInfo1", BagList, "name").Take(3));
			Assert.Contains("Elixir", Texts("V_Bag_TInfo1", BagList, "name"));
			Press("V_Bag_TInfo1", "V_Bag_List/pageLayer/nextPageBtn");
			Until(() => Texts("V_Bag_TInfo1", BagList, "name").Contains("Ticket"));
			Press("V_Bag_TInfo1", "V_Bag_List/pageLayer/prePageBtn");
			Until(() => Texts("V_Bag_TInfo1", BagList, "name").Contains("Elixir"));
			// A row shows its item's review.
			Press("V_Bag_TInfo1", BagList + "/movingTarget/L_Bag_Item(Clone)");
			Until(() => View("V_View_Item_TInfo4") != null && Texts("V_View_Item_TInfo4", "", "iconName")[0] == "Gift box");
			Press("V_View_Item_TInfo4", "close");
			Until(() => View("V_View_Item_TInfo4") == null);
			// A gift box is opened: one is used, the box plays and what it gave arrives in the six-frame box.
			int boxes = int.Parse(Count("Gift box")), elixirs = int.Parse(Count("Elixir"));
			Press("V_Bag_TInfo1", BagList + "/movingTarget/L_Bag_Item(Clone)/body/yesBtn");
			Until(() => Count("Gift box") == (boxes - 1).ToString());
			Assert.Equal((elixirs + 1).ToString(), Count("Elixir"));
			Assert.True(View("V_Bag_TInfo1").Find("V_Bag_List/V_Bag_OpenBoxView").gameObject.activeSelf);
			Until(() => View("V_Global_ItemBox_TInfo4") != null && Texts("V_Global_ItemBox_TInfo4", "", "iconName")[1] != "");
			Assert.Equal(new[] { "Potion", "Elixir" }, Texts("V_Global_ItemBox_TInfo4", "", "iconName").Take(2));
			Press("V_Global_ItemBox_TInfo4", "yesBtn");
			Until(() => View("V_Global_ItemBox_TInfo4") == null);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		[Fact]
		public void TheBagsCloseButtonClosesIt()
		{
			HomeIcon("icon02");
			Until(() => View("V_Bag_TInfo1") != null);
			Press("V_Bag_TInfo1", "V_Bag_List/close");
			Until(() => View("V_Bag_TInfo1") == null);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		[Fact]
		public void TheMailListsSystemAndFriendMailsAndAParcelsGoodsReachThePlayer()
		{
			Press("V_Home_TMain", "L_Home_Animation/icon00");
			Until(() => View("V_Home_TMain").Find("L_Home_Animation/icon01/tip").gameObject.activeSelf);	// the server's unread mails
			Press("V_Home_TMain", "L_Home_Animation/icon01");
			Until(() => View("V_Mail_TList") != null && Texts("V_Mail_TList", "", "mailTitle").Length == 2);
			Assert.Equal(new[] { "Welcome gift", "Maintenance" }, Texts("V_Mail_TList", "", "mailTitle"));
			var rows = View("V_Mail_TList").Find("movingTarget");
			Assert.Equal(new[] { true, false }, new[] { 0, 1 }.Select(i => rows.GetChild(i).Find("L_Mail_ListBtn2/new").gameObject.activeSelf));
			// The list breaks a text's lines where it joined them by '#' (after 18 letters).
			Assert.Contains("Keys for your firs\nt chests.", Text(rows.GetChild(0), "L_Mail_ListBtn2/mailContent"));
			Assert.Contains("The servers rest o\nn Tuesday.", Text(rows.GetChild(1), "L_Mail_ListBtn2/mailContent2"));
			// The gift's parcel is opened: its keys reach the player, the six-frame box shows them and the mail goes.
			Press("V_Mail_TList", "movingTarget/L_Mail_List(Clone)/L_Mail_ListBtn2/receiveBtn");
			Until(() => View("V_Global_ItemBox_TInfo4") != null && Texts("V_Global_ItemBox_TInfo4", "", "iconName")[0] != "");
			Assert.Equal("Key", Texts("V_Global_ItemBox_TInfo4", "", "iconName")[0]);
			Assert.Equal(4, DataModule.GetDataCenterForGUI().GetBagItems().Cast<Item>().Single(i => i.id == 500105).amount);
			Until(() => Texts("V_Mail_TList", "", "mailTitle").SequenceEqual(new[] { "Maintenance" }));
			Press("V_Global_ItemBox_TInfo4", "yesBtn");
			// The friends' tab lists the friend mails.
			Press("V_Mail_TInfo1", "V_Mail_Tab/V_Mail_FriendTab");
			Until(() => View("V_Mail_Friend_TList") != null && Texts("V_Mail_Friend_TList", "", "mailTitle").Length == 2);
			Assert.Equal(new[] { "The servers rest on Tuesday.", "Keys for your first chests." }, Texts("V_Mail_Friend_TList", "", "mailContent"));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>Accepting all on a page with no parcel left (the gift taken, the notice has none) closes its loading dialog
		/// again. No button of the list's view calls it, so the test calls the list's handler.</summary>
		[Fact]
		public void AcceptingAllWithNoParcelLeftClosesItsLoading()
		{
			Press("V_Home_TMain", "L_Home_Animation/icon00");
			Press("V_Home_TMain", "L_Home_Animation/icon01");
			Press("V_Mail_TList", "movingTarget/L_Mail_List(Clone)/L_Mail_ListBtn2/receiveBtn");
			Until(() => View("V_Mail_TList") != null && Texts("V_Mail_TList", "", "mailTitle").SequenceEqual(new[] { "Maintenance" }));
			Press("V_Global_ItemBox_TInfo4", "yesBtn");
			Until(() => View("V_Global_ItemBox_TInfo4") == null && View("V_Global_TLoading") == null);
			((Evnenia_Mail_MailList)View("V_Mail_TList").GetComponent<TeldatiaAdhesives>()._IDataCenterAdhesives).OnAllMailAcceptBtnClick(0);
			Engine.Frames(30);
			Assert.Null(View("V_Global_TLoading"));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		const string AchievementList = "V_Achievement_List/V_Achievement_ListBox";

		[Fact]
		public void TheAchievementsShowTheServersProgressAndClaimingAFinishedOneSendsItsRequest()
		{
			HomeIcon("icon04");
			Until(() => View("V_Achievement_TInfo1") != null && Texts("V_Achievement_TInfo1", AchievementList, "dateText").Any(t => t.EndsWith("2/5")));
			Assert.Equal(new[] { "Daily fightsKey x2", "Daily giftsTicket x1" }, Texts("V_Achievement_TInfo1", AchievementList, "nameText"));
			Assert.Equal(new[] { "Win 3 fights", "Open 5 gift boxes" }, Texts("V_Achievement_TInfo1", AchievementList, "priceText"));
			// The finished one (listed first) is claimed: it leaves the list and its reward comes in the six-frame box.
			Press("V_Achievement_TInfo1", AchievementList + "/movingTarget/L_Achievement_Item(Clone)/body/yesBtn");
			Until(() => View("V_Global_ItemBox_TInfo4") != null && Texts("V_Global_ItemBox_TInfo4", "", "iconName")[0] != "");
			Assert.Equal("Gift box", Texts("V_Global_ItemBox_TInfo4", "", "iconName")[0]);
			Until(() => Texts("V_Achievement_TInfo1", AchievementList, "nameText").SequenceEqual(new[] { "Daily giftsTicket x1" }));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		const string ChatList = "V_Chat_List";

		/// <summary>The server pushes a world chat message (its ServerData row); its bubble on the global frame opens the chat room.</summary>
		static void OpenTheWorldChat()
		{
			VirtualServer server = ((VirtualServerModule)TeldatiaModuleManager.Instance.FindModule("NetworkModule")).m_VirtualServer;
			server.virtualPacketQueue.Enqueue(server.CreatePacket(typeof(ChatRoomPacketRes)));
			Press("V_Global_TAll", "Chatbg");
			Until(() => View("V_Chat_World_TInfo2") != null && Texts("V_Chat_World_TInfo2", ChatList, "CharContent").SequenceEqual(new[] { "Anyone for the boss fight?" }));
		}

		[Fact]
		public void TheWorldChatListsThePushedMessageAndATypedMessageIsSent()
		{
			OpenTheWorldChat();
			Assert.Equal(new[] { "Rin" }, Texts("V_Chat_World_TInfo2", ChatList, "CharName"));
			// The player types on the field's keyboard and sends: the server relays the message, which comes in as the next row.
			Press("V_Chat_World_TInfo2", "V_Chat_Title/TalkingWin");
			var field = View("V_Chat_World_TInfo2").Find("V_Chat_Title/TalkingWin").GetComponent<TeldatiaLayerKeyInText>();
			var keyboard = (TouchScreenKeyboard)typeof(TeldatiaLayerKeyInText).GetField("phoneKeyboard", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(field);
			keyboard.text = "Me!";
			Engine.Frames(2);
			keyboard.active = false;
			Press("V_Chat_World_TInfo2", "V_Chat_Title/SendBtn");
			Until(() => Texts("V_Chat_World_TInfo2", ChatList, "CharContent").SequenceEqual(new[] { "Anyone for the boss fight?", "Me!" }));
			Assert.Equal(new[] { "Rin", "Player" }, Texts("V_Chat_World_TInfo2", ChatList, "CharName"));
			Assert.Equal("", field.GetText());
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		[Fact]
		public void AnEmptyChatMessageIsNotSent()
		{
			OpenTheWorldChat();
			Press("V_Chat_World_TInfo2", "V_Chat_Title/SendBtn");
			Engine.Frames(60);
			Assert.Single(Texts("V_Chat_World_TInfo2", ChatList, "CharContent"));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}
	}
}
