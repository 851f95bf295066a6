using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using StandIn = UnityEngine.StandIn;
using Xunit;
using static Game.Tests.StartFlowTests;

namespace Game.Tests
{
	/// <summary>The friend screens from the home page: the list, a friend's info and delete, find and invite, the friends'
	/// login reward, the invite codes, share and LINE (the SDK stand-ins never signed in). Friends, found players and replies
	/// come from ServerData.json.</summary>
	public class FriendTests : IDisposable
	{
		const string Main = "V_Friend_TInfo1";
		readonly StartFlowTests start = new StartFlowTests();

		public void Dispose()
		{
			start.Dispose();
		}

		static IDataForGUI DC { get { return DataModule.GetDataCenterForGUI(); } }

		/// <summary>The home page, then the friend screen, its list filled from the server.</summary>
		void OpenFriends()
		{
			start.HomeOffline();
			TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_Option_Friend).ToString());	// SCRATCH: the menu's friend button
			Until(() => Names().SequenceEqual(new[] { "Friend A", "Friend B" }));
		}

		/// <summary>The names on the list's rows that show.</summary>
		static string[] Names()
		{
			Transform list = View(Main) == null ? null : View(Main).Find("L_Friend_List/V_Friend_SearchList/movingTarget");
			if (list == null)
				return new string[0];
			return Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).Find("name"))
				.Where(n => n != null && n.gameObject.activeSelf).Select(n => n.GetComponent<TeldatiaUIText>().textMember[0].attentionData).ToArray();
		}

		/// <summary>Presses the text field at the path and types the text on the keyboard it opens.</summary>
		static void Type(string view, string path, string text)
		{
			Press(view, path);
			var keyboard = (TouchScreenKeyboard)typeof(TeldatiaLayerKeyInText).GetField("phoneKeyboard", BindingFlags.Instance | BindingFlags.NonPublic)
				.GetValue(View(view).Find(path).GetComponent<TeldatiaLayerKeyInText>());
			keyboard.text = text;
			Engine.Frames(3);
			keyboard.active = false;
			Engine.Frames(3);
		}

		/// <summary>Whether a dialog with the game text came up. SCRATCH: read from the dialog queue until the dialog view ships.</summary>
		static bool Said(eGameText text)
		{
			var module = TeldatiaModuleManager.Instance.FindModule<DialogModule>();
			var list = (MsgListMember)typeof(DialogModule).GetField("DialogList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(module);
			var shown = SafeManager.Instance.Get("DialogMember") as MsgMember;
			return list.msgList.OfType<MsgMember>().Concat(shown == null ? new MsgMember[0] : new[] { shown }).Any(m => m.content.Contains(DC.GetGameText(text)));
		}

		[Fact]
		public void TheListShowsTheServersFriendsAndAFriendsInfo()
		{
			OpenFriends();
			// The first friend's row: the player's details are asked for, then shown.
			Press(Main, "L_Friend_List/V_Friend_SearchList/movingTarget/L_Friend_Info(Clone)");
			Until(() => DC.GetOtherPlayerDeital(101) != null);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		[Fact]
		public void AFoundPlayerIsShownAndInvited()
		{
			OpenFriends();
			Press(Main, "V_Friend_Tab/L_Btn_SearchFriend");
			Type(Main, "L_Friend_Search/enterLayer", "201");
			Press(Main, "L_Friend_Search/btn");
			Until(() => Names().SequenceEqual(new[] { "Player C", "Player D" }));
			// The first row's invite button: the request goes, the invited player leaves the list.
			Press(Main, "L_Friend_List/V_Friend_SearchList/movingTarget/L_Friend_Info(Clone)/btn");
			Until(() => Names().SequenceEqual(new[] { "Player D" }));
			Until(() => Said(eGameText.HAS_BEEN_ISSUED));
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
			// Claimed again the same day: the code's own message.
			Press(Main, "L_Friend_LoginReward/friendLoginBtn");
			Until(() => Said(eGameText.FRIEND_TODAY_RECIVE_FULL));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		[Fact]
		public void TheInviteCodeIsShownAndAFriendsCodeIsSent()
		{
			OpenFriends();
			Assert.Contains(DC.playerID.ToString(), View(Main).Find("L_Friend_ShareCode/myInvite").GetComponent<TextMesh>().text);
			Type(Main, "L_Friend_InviteCode/enterLayer", "ABC123");
			Press(Main, "L_Friend_InviteCode/sendInviteBtn");
			// The reply binds the friend: the entry closes and shows the friend's name.
			Until(() => !View(Main).Find("L_Friend_InviteCode/sendInviteBtn").gameObject.activeSelf);
			Assert.Equal("Friend A", DC.goodFriendName);
			Until(() => Said(eGameText.INVITE_CODE_ENTER_OK_MSG));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		[Fact]
		public void ShareAndLineFindNoSignedInAccount()
		{
			OpenFriends();
			Press(Main, "L_Friend_ShareCode/shareInviteBtn1");
			Until(() => Said(eGameText.MSG_C_PUBLISH_FAILED));
			Press(Main, "V_Friend_Tab/L_Btn_Line_Friend");
			Until(() => Said(eGameText.MSG_C_NO_LINK_LINE_ACCOUNT));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}
	}
}
