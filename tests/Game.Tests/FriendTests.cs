using System;
using System.Linq;
using UnityEngine;
using StandIn = UnityEngine.StandIn;
using Xunit;
using static Game.Tests.StartFlowTests;

namespace Game.Tests
{
	/// <summary>The friend screens from the home page through the menu: the list, a friend's info and delete, find and invite,
	/// the friends' login reward, the invite codes, share and LINE (the SDK stand-ins never signed in). Friends, found players
	/// and the replies come from ServerData.json.</summary>
	public class FriendTests : IDisposable
	{
		const string Main = "V_Friend_TInfo1", Rows = "L_Friend_List/V_Friend_SearchList/movingTarget/", Dialog = "V_Global_TMessage";
		readonly StartFlowTests start = new StartFlowTests();

		public void Dispose()
		{
			start.Dispose();
		}

		static IDataForGUI DC { get { return DataModule.GetDataCenterForGUI(); } }

		/// <summary>The home page, the menu, the friend button: the friend screen with the server's two friends.</summary>
		void OpenFriends()
		{
			start.HomeOffline();
			Press("V_Global_TAll", "L_Global_Menu");
			Press("V_Global_Menu_TInfo1", "friendBtnN/friendBtn");
			Until(() => Names().SequenceEqual(new[] { "Friend A", "Friend B" }));
		}

		/// <summary>The names on the list's rows that show.</summary>
		static string[] Names()
		{
			Transform list = View(Main) == null ? null : View(Main).Find(Rows);
			if (list == null)
				return new string[0];
			return Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).Find("name"))
				.Where(n => n != null && n.gameObject.activeSelf).Select(n => n.GetComponent<TeldatiaUIText>().textMember[0].attentionData).ToArray();
		}

		/// <summary>Waits for the dialog showing the game text.</summary>
		static void Says(eGameText text)
		{
			Until(() => View(Dialog) != null && View(Dialog).Find("V_Global_MessageAll/L_Global_MsgInfo/content").GetComponent<TextMesh>().text.Contains(DC.GetGameText(text)));
			Assert.NotEmpty(DC.GetGameText(text));
		}

		/// <summary>Closes the dialog that shows.</summary>
		static void Confirm()
		{
			Press(Dialog, "V_Global_MessageAll/L_Global_MsgBtn/confirmBtn");
			Until(() => View(Dialog) == null);
		}

		[Fact]
		public void AFriendsInfoOpensFromTheListAndDeletingDropsTheFriend()
		{
			OpenFriends();
			Press(Main, Rows + "L_Friend_Info(Clone)");
			Until(() => View("V_View_Player_TInfo2") != null);
			Engine.Frames(3);
			Assert.Contains("Friend A", View("V_View_Player_TInfo2").Find("playerName").GetComponent<TextMesh>().text);
			// Delete, confirmed: the reply takes the friend off the player's friends (the server is asked for the list again).
			string[] left = null;
			DataModuleMsgHandle deleted = (code, sender, args) => { if (code == (int)MessageUISEnum.Friend_error) left = DC.friendList.Select(f => f.playerName).ToArray(); };
			DC.OnMessageHandle += deleted;
			Press("V_View_Player_TInfo2", "confirmBtn");
			Until(() => View(Dialog) != null);
			Press(Dialog, "V_Global_MessageAll/L_Global_MsgBtn/yesBtn");
			Says(eGameText.SUCCESSFULLY_REMOVED);
			DC.OnMessageHandle -= deleted;
			Assert.Equal(new[] { "Friend B" }, left);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		[Fact]
		public void AFoundPlayerIsShownAndInvited()
		{
			OpenFriends();
			Press(Main, "V_Friend_Tab/L_Btn_SearchFriend");
			View(Main).Find("L_Friend_Search/enterLayer").GetComponent<TeldatiaLayerKeyInText>().SetText("201");
			Press(Main, "L_Friend_Search/btn");
			Until(() => Names().SequenceEqual(new[] { "Player C", "Player D" }));
			Assert.Equal("201", SafeManager.Instance.Get("BE_Friend_SearchName"));	// what the search sent
			// The first row's invite button: the request goes, the invited player leaves the list.
			Press(Main, Rows + "L_Friend_Info(Clone)/btn");
			Says(eGameText.HAS_BEEN_ISSUED);
			Assert.Equal(new[] { "Player D" }, Names());
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>A friend's invitation comes as a friend mail: its sender's info, accepted; the answered mail goes.</summary>
		[Fact]
		public void AReceivedInvitationIsAcceptedFromTheFriendMails()
		{
			start.HomeOffline();
			Press("V_Home_TMain", "L_Home_Animation/icon00");
			Press("V_Home_TMain", "L_Home_Animation/icon01");
			Press("V_Mail_TInfo1", "V_Mail_Tab/V_Mail_FriendTab");
			Func<int> mails = () => View("V_Mail_Friend_TList") == null ? 0 : View("V_Mail_Friend_TList").GetComponentsInChildren<TextMesh>().Count(t => t.name == "mailTitle");
			Until(() => mails() == 2);
			Press("V_Mail_Friend_TList", "movingTarget/L_Mail_FriendList(Clone)/L_Mail_ListBtnFriend2/responseBtn");
			Until(() => View("V_View_Player_TInfo2") != null);
			Engine.Frames(3);
			Assert.Equal(PlayerReviewBtnLogic.eTarget.Mail_FriendAccept, View("V_View_Player_TInfo2").Find("yesBtn").GetComponent<PlayerReviewBtnLogic>().Target);
			Press("V_View_Player_TInfo2", "yesBtn");
			Until(() => mails() == 1);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		[Fact]
		public void TheFriendsLoginRewardIsClaimedOnceADay()
		{
			OpenFriends();
			// The share page asks for the reward state; back on the friend screen the reward is claimed.
			Press(Main, "shareBtn");
			Until(() => DC.friendRewardLeftTimes == 1);
			Press("V_Friend_Share_TInfo2", "backBtn");
			Until(() => View("V_Friend_Share_TInfo2") == null);
			Press(Main, "L_Friend_LoginReward/friendLoginBtn");
			Until(() => DC.GetItem(500201) != null);
			Assert.Equal(-1, DC.friendRewardLeftTimes);
			Until(() => View(Dialog) != null);
			Confirm();
			// Claimed again the same day: the code's own message.
			Press(Main, "L_Friend_LoginReward/friendLoginBtn");
			Says(eGameText.FRIEND_TODAY_RECIVE_FULL);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		[Fact]
		public void TheInviteCodeIsShownAndAFriendsCodeIsSent()
		{
			OpenFriends();
			Assert.Contains(DC.playerID.ToString(), View(Main).Find("L_Friend_ShareCode/myInvite").GetComponent<TextMesh>().text);
			View(Main).Find("L_Friend_InviteCode/enterLayer").GetComponent<TeldatiaLayerKeyInText>().SetText("ABC123");
			Press(Main, "L_Friend_InviteCode/sendInviteBtn");
			Says(eGameText.INVITE_CODE_ENTER_OK_MSG);
			Assert.Equal("ABC123", SafeManager.Instance.Get("BE_FriendsInviteID"));	// what was sent
			// The reply binds the friend: the entry closes and shows the friend's name.
			Assert.False(View(Main).Find("L_Friend_InviteCode/sendInviteBtn").gameObject.activeSelf);
			Assert.Contains("Friend A", View(Main).Find("L_Friend_InviteCode/bound").GetComponent<TextMesh>().text);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		[Fact]
		public void ShareAndLineFindNoSignedInAccount()
		{
			OpenFriends();
			Press(Main, "L_Friend_ShareCode/shareInviteBtn1");
			Says(eGameText.MSG_C_PUBLISH_FAILED);
			Confirm();
			Press(Main, "V_Friend_Tab/L_Btn_Line_Friend");
			Says(eGameText.MSG_C_NO_LINK_LINE_ACCOUNT);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}
	}
}
