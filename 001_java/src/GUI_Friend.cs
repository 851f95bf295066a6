/// <summary>
/// Commands for the friend screen, each run by type name through the GUI command system. Tab
/// commands set BE_Friend_ListType and clear BE_Friend_List. Request commands pick a random NPC tip
/// line (empty if none) for the loading indicator and start a server command, whose reply
/// GUIFriendModule turns into list updates or dialogs. Button commands read the chosen player from
/// BE_TargetFriend, and paging moves BE_FriendPage up or down by one. GUIFriend_Recommend only
/// resets state and starts no request.
/// </summary>
public class GUIFriend_Recommend : GUICommandBase
{
	public GUIFriend_Recommend(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }
	public override void Execute(params object[] iArgs)
	{
		//BE
		SafeManager.Instance.Set("BE_Friend_ListType", eFriendListType.Recommend);
		// The list is nulled so no entries from the previous tab remain in the store.
		SafeManager.Instance.Set("BE_Friend_List", null);

		//EndBE
	}
}

public class GUIFriend_Line : GUICommandBase
{
	public GUIFriend_Line(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }
	public override void Execute(params object[] iArgs)
	{
		//BE
		SafeManager.Instance.Set("BE_Friend_ListType", eFriendListType.LineFriend);
		SafeManager.Instance.Set("BE_Friend_List", null);

		// Loading text is a random tips line, or empty when the service returns none.
		// GUIFriendModule closes loading when a list reply arrives.
		NpcChatData data = this.dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText);
		string npcWord = data == null ? string.Empty : data.context;

		this.dataCenter.GetDialogController().ShowLoading(npcWord);
		TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(LineFriendsListCommand).ToString(), new object[0]);
		//EndBE
	}
}

public class GUIFriend_InviiteList : GUICommandBase
{
	public GUIFriend_InviiteList(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }
	public override void Execute(params object[] iArgs)
	{
		//BE
		NpcChatData data = this.dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText);
		string npcWord = data == null ? string.Empty : data.context;

		this.dataCenter.GetDialogController().ShowLoading(npcWord);
		// Unlike the tab commands above, BE_Friend_List is left as it is. Only the list type is
		// switched before FriendsRewordStatusCommand runs.
		SafeManager.Instance.Set("BE_Friend_ListType", eFriendListType.Invite);
		TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FriendsRewordStatusCommand).ToString(), new object[0]);

		//EndBE
	}
}

public class GUIFriend_RandomSearch : GUICommandBase
{
	public GUIFriend_RandomSearch(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }
	public override void Execute(params object[] iArgs)
	{
		//BE
		NpcChatData data = this.dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText);
		string npcWord = data == null ? string.Empty : data.context;

		this.dataCenter.GetDialogController().ShowLoading(npcWord);

		// Same find command as GUIFriend_FriendSearch, but with an empty string in place of a
		// typed name.
		TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FriendsFindCommand).ToString(), new object[] { string.Empty });
		//EndBE
	}
}

public class GUIFriend_FriendSearch : GUICommandBase
{
	public GUIFriend_FriendSearch(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }
	public override void Execute(params object[] iArgs)
	{
		//BE
		NpcChatData data = this.dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText);
		string npcWord = data == null ? string.Empty : data.context;

		this.dataCenter.GetDialogController().ShowLoading(npcWord);

		// BE_Friend_SearchName must be set before this runs, and its value is sent through
		// ToString.
		string searchName = SafeManager.Instance.Get("BE_Friend_SearchName").ToString();
		TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FriendsFindCommand).ToString(), new object[] { searchName });
		//EndBE
	}
}

public class GUIFriend_Btn_Check : GUICommandBase
{
	public GUIFriend_Btn_Check(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }
	public override void Execute(params object[] iArgs)
	{
		//BE
		FriendStruct target = (FriendStruct)SafeManager.Instance.Get("BE_TargetFriend");
		//EndBE
	}
}

public class GUIFriend_Btn_Invite : GUICommandBase
{
	public GUIFriend_Btn_Invite(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }
	public override void Execute(params object[] iArgs)
	{
		//BE
		NpcChatData data = this.dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText);
		string npcWord = data == null ? string.Empty : data.context;

		this.dataCenter.GetDialogController().ShowLoading(npcWord);

		// GUIFriendModule reads BE_TargetFriend again when the Friend_ask_join reply arrives, so
		// it must still hold this player while the request is pending.
		FriendStruct target = (FriendStruct)SafeManager.Instance.Get("BE_TargetFriend");
		TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FriendsAskToJoinCommand).ToString(), new object[] { target.playerID });
	
		//EndBE
	}
}

public class GUIFriend_Btn_DeleteCallDiaLog : GUICommandBase
{
	public GUIFriend_Btn_DeleteCallDiaLog(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }
	public override void Execute(params object[] iArgs)
	{
		//BE
		FriendStruct target = (FriendStruct)SafeManager.Instance.Get("BE_TargetFriend");

		// Only asks for confirmation; no request is sent here. The dialog's second button carries
		// the delete label and names GUIFriend_Btn_Delete as its command.
		this.dataCenter.GetDialogController().ShowDialog(this.dataCenter.GetGameText(eGameText.FRIEND_DELETE_FRIEND),
			this.dataCenter.GetGameText(eGameText.FRIEND_DELETE_CONFIRM, new object[] { target.playerName }),
			this.dataCenter.GetGameText(eGameText.THINK_AGAIN),
			string.Empty,
			this.dataCenter.GetGameText(eGameText.FRIEND_DELETE_FRIEND),
			typeof(GUIFriend_Btn_Delete).ToString());
		//EndBE
	}
}

public class GUIFriend_Btn_Delete : GUICommandBase
{
	public GUIFriend_Btn_Delete(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }
	public override void Execute(params object[] iArgs)
	{
		//BE
		NpcChatData data = this.dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText);
		string npcWord = data == null ? string.Empty : data.context;

		this.dataCenter.GetDialogController().ShowLoading(npcWord);

		FriendStruct target = (FriendStruct)SafeManager.Instance.Get("BE_TargetFriend");
		// Sends only the target's playerID. Handling the reply is left to GUIFriendModule.
		TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FriendsDeleteCommand).ToString(), new object[] { target.playerID });

		//EndBE
	}
}

public class GUIFriend_ShareSuccess : GUICommandBase
{
	public GUIFriend_ShareSuccess(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }
	public override void Execute(params object[] iArgs)
	{
		//BE
		TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FriendsShareSuccessCommand).ToString(), new object[0]);
		//EndBE
	}
}

public class GUIFriend_CopyBtn : GUICommandBase
{
	public GUIFriend_CopyBtn(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }
	public override void Execute(params object[] iArgs)
	{
	}
}

public class GUIFriend_SendInviteBtn : GUICommandBase
{
	public GUIFriend_SendInviteBtn(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }
	public override void Execute(params object[] iArgs)
	{
		//BE
		TeldatiaDebug.Log(SafeManager.Instance.Get("BE_FriendsInviteID"));
		// The entered code is read from BE_FriendsInviteID through ToString, and the request is
		// sent before the loading indicator is shown.
		string InviteID = SafeManager.Instance.Get("BE_FriendsInviteID").ToString();
		TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FriendJoinInviteCodeCommand).ToString(), new object[] { InviteID });


		NpcChatData data = this.dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText);
		string npcWord = data == null ? string.Empty : data.context;

		this.dataCenter.GetDialogController().ShowLoading(npcWord);
		//EndBE
	}
}

public class GUIFriend_GetShareGift : GUICommandBase
{
	public GUIFriend_GetShareGift(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }
	public override void Execute(params object[] iArgs)
	{
		//BE

		TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FriendSharedRewardCommand).ToString(), new object[0]);

		// GUIFriendModule runs this command after a successful publish. Loading is shown right
		// after FriendSharedRewardCommand is dispatched.
		NpcChatData data = this.dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText);
		string npcWord = data == null ? string.Empty : data.context;

		this.dataCenter.GetDialogController().ShowLoading(npcWord);
		//EndBE
	}
}

public class GUIFriend_GetFriendLogInGift : GUICommandBase
{
	public GUIFriend_GetFriendLogInGift(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }
	/// <summary>
	/// Only a positive friendRewardLeftTimes sends the claim. -1 reports the daily limit. -2, 0 and
	/// any other value all show the no-login-reward message; for example, 0 falls through to the
	/// last branch.
	/// </summary>
	public override void Execute(params object[] iArgs)
	{
		//BE

		if(this.dataCenter.friendRewardLeftTimes > 0)
		{
			TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FriendLoginRewardCommand).ToString(), new object[0]);

			NpcChatData data = this.dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText);
			string npcWord = data == null ? string.Empty : data.context;

			this.dataCenter.GetDialogController().ShowLoading(npcWord);
		}
		else if(this.dataCenter.friendRewardLeftTimes == -1) 
		{
			string messageText = this.dataCenter.GetGameText(eGameText.FRIEND_TODAY_RECIVE_FULL);
			this.dataCenter.GetDialogController().ShowDialog(this.dataCenter.GetGameText(eGameText.FRIEND_GOOD_FIREND_REWARD), messageText, this.dataCenter.GetGameText(eGameText.CONFIRM));
		}
		else if(this.dataCenter.friendRewardLeftTimes == -2)
		{
			this.dataCenter.GetDialogController().ShowDialog(this.dataCenter.GetGameText(eGameText.FRIEND_GOOD_FIREND_REWARD), this.dataCenter.GetGameText(eGameText.FRIEND_NO_HAVE_LOGIN_REWARD), this.dataCenter.GetGameText(eGameText.CONFIRM));

		}
		else
		{
			//无奖励
			this.dataCenter.GetDialogController().ShowDialog(this.dataCenter.GetGameText(eGameText.FRIEND_GOOD_FIREND_REWARD), this.dataCenter.GetGameText(eGameText.FRIEND_NO_HAVE_LOGIN_REWARD), this.dataCenter.GetGameText(eGameText.CONFIRM));

		}
		
		
		
		//EndBE
	}
}

public class GUIFriend_NextPage : GUICommandBase
{
	public GUIFriend_NextPage(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }
	public override void Execute(params object[] iArgs)
	{
		// BE_FriendPage must already hold an int, and the page goes up by one, for example 2
		// becomes 3.
		int page = (int)SafeManager.Instance.Get("BE_FriendPage");

		page++;

		SafeManager.Instance.Set("BE_FriendPage", page);
	}
}

public class GUIFriend_PrePage : GUICommandBase
{
	public GUIFriend_PrePage(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }
	public override void Execute(params object[] iArgs)
	{
		// Mirror of GUIFriend_NextPage: the page goes down by one, for example 1 becomes 0.
		int page = (int)SafeManager.Instance.Get("BE_FriendPage");

		page--;
		SafeManager.Instance.Set("BE_FriendPage", page);
	}
}
