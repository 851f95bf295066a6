/*
 * Turns friend-related server replies into UI state and dialogs. FriendPacketHandler is subscribed
 * to dataCenter.OnMessageHandle in Start and removed in OnDestroy, so it only runs while the
 * module exists. List replies replace BE_Friend_List in the shared store and raise
 * BE_FriendListChange. Result replies close the loading indicator and pick a localized dialog from
 * a signed status code. Some branches start follow-up commands through the GUI command system,
 * such as reloading the friend list after a removal or claiming the share gift after a publish.
 */
using System.Collections;

/// <summary>
/// 好友模組
/// </summary>
public class GUIFriendModule : GUIBaseModule
{
	public GUIFriendModule() { }

	/// <summary>
	/// Dispatches on iMsgCode. iObject carries the reply payload, and its layout depends on the
	/// code. Codes not listed fall to default and are ignored.
	/// </summary>
	public void FriendPacketHandler(int iMsgCode, string iSender, params object[] iObject)
	{
		switch (iMsgCode)
		{
			case (int)MessageUISEnum.Friend_list:

				// The full friend list is taken from dataCenter.friendList, so the payload for
				// this code is not read.
				this.safeModule.Set("BE_Friend_List", this.dataCenter.friendList);

				this.dataCenter.GetDialogController().CloseLoading();
				// Each list replacement is paired with BE_FriendListChange = true. Start resets
				// the flag to false.
				this.safeModule.Set("BE_FriendListChange", true); 
				break;

			// The status byte is unboxed and then reinterpreted as signed, so a raw 255 arrives as
			// -1, 254 as -2 and 253 as -3. The unbox needs iObject[0] to be a boxed byte.
			case (int)MessageUISEnum.Friend_error:
				//從好友名單中刪除好友時
				sbyte result = (sbyte)(byte)iObject[0];

				this.dataCenter.GetDialogController().CloseLoading();
				// 0 means removed: the dialog names DelFriendAndCloePlayerReview as its command,
				// and FriendsListCommand runs to fetch a fresh list. -1, -2 and -3 only show a
				// message. Any other value closes loading and shows nothing.
				if(result == 0)
				{
					this.dataCenter.GetDialogController().ShowDialog(this.dataCenter.GetGameText(eGameText.FRIEND_DELETE_FRIEND), this.dataCenter.GetGameText(eGameText.SUCCESSFULLY_REMOVED), this.dataCenter.GetGameText(eGameText.CONFIRM), typeof(DelFriendAndCloePlayerReview).ToString());

					TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FriendsListCommand).ToString(), new object[0]);
				}
				else if(result == -1)
				{
					this.dataCenter.GetDialogController().ShowDialog(this.dataCenter.GetGameText(eGameText.FRIEND_DELETE_FRIEND), this.dataCenter.GetGameText(eGameText.MSG_T_NOT_ON_UR_FRIENDLIST), this.dataCenter.GetGameText(eGameText.CONFIRM));
				}
				else if (result == -2)
				{
					this.dataCenter.GetDialogController().ShowDialog(this.dataCenter.GetGameText(eGameText.FRIEND_DELETE_FRIEND), this.dataCenter.GetGameText(eGameText.MSG_T_NOT_EXIST_MAN), this.dataCenter.GetGameText(eGameText.CONFIRM));
				}
				else if (result == -3)
				{
					this.dataCenter.GetDialogController().ShowDialog(this.dataCenter.GetGameText(eGameText.FRIEND_DELETE_FRIEND), this.dataCenter.GetGameText(eGameText.MSG_T_REMOVE_LIMIT), this.dataCenter.GetGameText(eGameText.CONFIRM));
				}
				break;

			case (int)MessageUISEnum.Friend_recommendList:

				// as yields null when the payload is not a FriendStruct array, and that null is
				// then stored as the list.
				FriendStruct[] friendStructs = iObject[0] as FriendStruct[];
				
				safeModule.Set("BE_Friend_List", friendStructs);

				this.dataCenter.GetDialogController().CloseLoading();
				this.safeModule.Set("BE_FriendListChange", true);
				break;

			// The payload is again a byte read as signed, for example 250 becomes -6. The invited
			// player is taken from BE_TargetFriend, which GUIFriend_Btn_Invite read when sending
			// the request.
			case (int)MessageUISEnum.Friend_ask_join:
				this.dataCenter.GetDialogController().CloseLoading();
				//自己向對方送出邀請
				sbyte result2 = (sbyte)(byte)iObject[0];
				FriendStruct tagetFriend = (FriendStruct)SafeManager.Instance.Get("BE_TargetFriend");
				FriendStruct[] oldFriendList = SafeManager.Instance.Get("BE_Friend_List") as FriendStruct[];

				//如果有好友名單,就清除名單中要邀請的玩家
				if (oldFriendList != null && oldFriendList.Length > 0)
				{
					// The invited player is dropped from the shown list by playerID match before
					// any result is reported, whatever the code. With no list or an empty one,
					// nothing is stored and the change flag is left as it was.
					ArrayList newFriendList = new ArrayList();

					foreach (FriendStruct f in oldFriendList)
					{
						if (f.playerID != tagetFriend.playerID)
						{
							newFriendList.Add(f);
						}
					}
					safeModule.Set("BE_Friend_List", newFriendList.ToArray(typeof(FriendStruct)) as FriendStruct[]);
					safeModule.Set("BE_FriendListChange", true);
				}


				// Codes 0 to -6 each map to one message, and -5 puts the target's playerName into
				// its text. Any other code ends with loading closed and no dialog.
				if (result2 == 0)
				{	
					this.dataCenter.GetDialogController().ShowDialog(
						this.dataCenter.GetSubFunctionData(eSubFunction.Friend).name,
						this.dataCenter.GetGameText(eGameText.HAS_BEEN_ISSUED),
						this.dataCenter.GetGameText(eGameText.CONFIRM));
				}
				else if (result2 == -1)
				{
					this.dataCenter.GetDialogController().ShowDialog(
						this.dataCenter.GetSubFunctionData(eSubFunction.Friend).name,
						this.dataCenter.GetGameText(eGameText.MSG_OTHERSIDE_FRIEND_FULL),
						this.dataCenter.GetGameText(eGameText.CONFIRM));
				}
				else if (result2 == -2)
				{
					this.dataCenter.GetDialogController().ShowDialog(
						this.dataCenter.GetSubFunctionData(eSubFunction.Friend).name,
						this.dataCenter.GetGameText(eGameText.MSG_C_FRIEND_FULL),
						this.dataCenter.GetGameText(eGameText.CONFIRM));
				}
				else if (result2 == -3)
				{
					this.dataCenter.GetDialogController().ShowDialog(
						this.dataCenter.GetSubFunctionData(eSubFunction.Friend).name,
						this.dataCenter.GetGameText(eGameText.DOES_NOT_EXIST),
						this.dataCenter.GetGameText(eGameText.CONFIRM));
				}
				else if (result2 == -4)
				{
					this.dataCenter.GetDialogController().ShowDialog(
						this.dataCenter.GetSubFunctionData(eSubFunction.Friend).name,
						this.dataCenter.GetGameText(eGameText.BECOME_FRIEND),
						this.dataCenter.GetGameText(eGameText.CONFIRM));
				}
				else if (result2 == -5)
				{
					this.dataCenter.GetDialogController().ShowDialog(
						this.dataCenter.GetSubFunctionData(eSubFunction.Friend).name,
						this.dataCenter.GetGameText(eGameText.FRIEND_ASK_FRIEND, new object[] { tagetFriend.playerName }),
						this.dataCenter.GetGameText(eGameText.CONFIRM));
				}
				else if (result2 == -6)
				{
					this.dataCenter.GetDialogController().ShowDialog(
						this.dataCenter.GetSubFunctionData(eSubFunction.Friend).name,
						this.dataCenter.GetGameText(eGameText.OTHER_HAS_BEEN_ISSUED),
						this.dataCenter.GetGameText(eGameText.CONFIRM));
				}
				
				break;

			case (int)MessageUISEnum.Friend_join_invite_code:
				this.dataCenter.GetDialogController().CloseLoading();
				// A non-empty string counts as accepted. An empty one shows the player-not-found
				// message.
				string resultString = iObject[0].ToString();

				if (resultString != string.Empty && resultString != string.Empty)
				{
					this.dataCenter.GetDialogController().ShowDialog(this.dataCenter.GetSubFunctionData(eSubFunction.Friend).name, this.dataCenter.GetGameText(eGameText.INVITE_CODE_ENTER_OK_MSG), this.dataCenter.GetGameText(eGameText.CONFIRM));
				}
				else 
				{
					this.dataCenter.GetDialogController().ShowDialog(this.dataCenter.GetSubFunctionData(eSubFunction.Friend).name, this.dataCenter.GetGameText(eGameText.PLAYER_NOT_FOUND), this.dataCenter.GetGameText(eGameText.CONFIRM));
				}
				break;

			case (int)MessageUISEnum.Friend_is_friends_status:
				
				this.dataCenter.GetDialogController().CloseLoading();

				// True shows the publish success message and then runs GUIFriend_GetShareGift to
				// claim the share reward. False shows the same message with a fixed suffix
				// appended and runs no command.
				bool isPub = (bool)iObject[0];
				if (isPub)
				{
					this.dataCenter.GetDialogController().ShowDialog(string.Empty, this.dataCenter.GetGameText(eGameText.MSG_C_PUBLISH_SUCCESS), this.dataCenter.GetGameText(eGameText.CONFIRM));
					TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUIFriend_GetShareGift).ToString(), new object[0]);
				}
				else 
				{
					this.dataCenter.GetDialogController().ShowDialog(string.Empty, this.dataCenter.GetGameText(eGameText.STRING_NEXT_LINE, new object[] { this.dataCenter.GetGameText(eGameText.MSG_C_PUBLISH_SUCCESS) }) + "但是已經領取過獎勵嚕", this.dataCenter.GetGameText(eGameText.CONFIRM));
				}
				break;

			case (int)MessageUISEnum.Friend_Reward:

				this.dataCenter.GetDialogController().CloseLoading();

				// A non-null Item means the sharing pack was collected. Null is shown as the daily
				// receive limit being reached.
				Item rew = (Item)iObject[0];

				if (rew != null)
				{
					this.dataCenter.GetDialogController().ShowDialog(this.dataCenter.GetGameText(eGameText.FUMO_GOT_REWARD), this.dataCenter.GetGameText(eGameText.COLLECT_SHARING_PACKS), this.dataCenter.GetGameText(eGameText.CONFIRM));
				}
				else
				{
					this.dataCenter.GetDialogController().ShowDialog(this.dataCenter.GetGameText(eGameText.FUMO_GOT_REWARD), this.dataCenter.GetGameText(eGameText.FRIEND_TODAY_RECIVE_FULL), this.dataCenter.GetGameText(eGameText.CONFIRM));
				}

				break;
			case (int)MessageUISEnum.Friend_NewRewardDes:
				this.dataCenter.GetDialogController().CloseLoading();

				// iObject[0] is the reward text put into GOT_REWARD_MSG, and iObject[1] decides
				// success. as leaves itemData null when the second entry is not an Item, which
				// shows the receive-failed message.
				string itemReward = iObject[0].ToString();
				Item itemData = iObject[1] as Item;
				TeldatiaDebug.LogWarning(itemReward);
				TeldatiaDebug.Log(itemData);
				if (itemData != null)
				{
					ItemData data = this.dataCenter.GetItemFormSoureData(itemData.id);
					this.dataCenter.GetDialogController().ShowDialog(this.dataCenter.GetGameText(eGameText.FUMO_GOT_REWARD), this.dataCenter.GetGameText(eGameText.GOT_REWARD_MSG, new object[]{itemReward}), this.dataCenter.GetGameText(eGameText.CONFIRM));
				}
				else
				{
					this.dataCenter.GetDialogController().ShowDialog(this.dataCenter.GetGameText(eGameText.FUMO_GOT_REWARD), this.dataCenter.GetGameText(eGameText.MSG_C_RECEIVE_FAILED), this.dataCenter.GetGameText(eGameText.CONFIRM));
				}
				
				break;
			// Only closes loading. No dialog or store update follows.
			case (int)MessageUISEnum.Friend_LogInFriend:
				this.dataCenter.GetDialogController().CloseLoading();

				break;

			case (int)MessageUISEnum.Friend_LineFriendList:
				// Same steps as the full list case, but the list comes from
				// dataCenter.lineFriendList.
				safeModule.Set("BE_Friend_List", this.dataCenter.lineFriendList);

				this.dataCenter.GetDialogController().CloseLoading();
				this.safeModule.Set("BE_FriendListChange", true); 
							break;
			default:
				break;
		}
	}

	/// <summary>
	/// Seeds view state before subscribing: list type Check and change flag false, so the first
	/// list reply is what raises the flag.
	/// </summary>
	void Start()
	{
		safeModule.Set("BE_Friend_ListType", eFriendListType.Check);
		safeModule.Set("BE_FriendListChange", false); 

		this.dataCenter.OnMessageHandle += FriendPacketHandler;
	}

	/// <summary>
	/// Unsubscribes so the data center no longer calls into this module after it is destroyed.
	/// </summary>
	void OnDestroy()
	{
		this.dataCenter.OnMessageHandle -= FriendPacketHandler;	
	}
}
