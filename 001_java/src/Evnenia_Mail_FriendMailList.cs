/*
 * Shows one page of friend mails, four slots per page, in a sliding list. DoStart finds the list,
 * empties it and subscribes to DataCenter messages. DoGetMethod rebuilds the page whenever the
 * Mail_IsSlide flag is set, and OnMessageHandler reacts to reply and delete results, refreshing
 * the list after a delete. Rebuilding reads the page number from Mail_Page and fills each slot's
 * buttons, texts and icon from the mail at that position.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 好友信件列表
/// </summary>
public class Evnenia_Mail_FriendMailList : Evnenia_Base_Display, IDataCenterAdhesives
{
	public enum ObjectNameType
    {
        None = -1,
		friendMailList,
        MAX,
	}

	public GameObject[] ObjectList;

	TeldatiaLayerSlideAndExtern slideList;

	/// <summary>
	/// Runs when the move-in sequence completes and restores touch input.
	/// </summary>
	public void IsCompleteIn()
	{
		TeldatiaGUIManager.Instance.SetTouchStatus(true);
	}

	public void IsCompleteOut()
	{

	}

	/// <summary>
	/// Registered on the slide list in DoStart; it starts the move-in sequence only when slideList
	/// was found.
	/// </summary>
	public void IsCompleteExtern(bool s)
	{
		if (slideList != null)
		{
			ObjectList[0].GetComponent<TeldatiaLayerSequence>().SequenceMovingIn(new TeldatiaLayerSequence.isComplete(IsCompleteIn));
		}
	}

	public void DoStart(GameObject targetObject, object datacenter, string attentionData)
	{
		ObjectList = new GameObject[(int)ObjectNameType.MAX];
		SetUpData(datacenter, attentionData, targetObject);

		// Unsubscribed in DoDestroy.
		DC.OnMessageHandle += OnMessageHandler;

		FindGameObject(ref ObjectList, targetObject, null);

		slideList = ObjectList[0].GetComponent<TeldatiaLayerSlideAndExtern>();
		// The list starts with no slots; UpdateList fills it later.
		slideList.exampleExternObjectCount = 0;
		slideList.SetExternObjectPosition();
		slideList.MovingToStart(true);
		slideList.AddCompleteListener(IsCompleteExtern);
	}

	public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
	{
		//切換至不同的頁面時
		if (SafeManager.Instance.ContainsKey("Mail_IsSlide"))
		{
			if ((bool)SafeManager.Instance.Get("Mail_IsSlide", null))
			{
				UpdateList();
				// The flag is reset after rebuilding, so each request rebuilds once.
				SafeManager.Instance.Set("Mail_IsSlide", false);
			}
		}
	}

	public void DoDestroy()
	{
		if (DC != null)
		{
			DC.OnMessageHandle -= OnMessageHandler;
		}
	}

	void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject)
	{
		if (iMsgCode == (int)eMessageCode.MAIL_RESPONSE_RESULT) //回覆信件的結果
		{
			// The result byte is matched against ePlayerToPlayerState values.
			sbyte tempResult = (sbyte)iObject[0];
			int mailId = (int)SafeManager.Instance.Get("Mail_OpenMailID", null);

			switch (tempResult)
			{
				case (int)ePlayerToPlayerState.AGREE: //已為朋友
					// Agreeing deletes the mail, and the resulting MAIL_DELETE_RESULT refreshes
					// the list.
					TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(MailDeleteCommand).ToString(), mailId);
					break;
				case (int)ePlayerToPlayerState.MY_FRIENDS_FULL: //本身朋友欄已滿
					DC.GetDialogController().ShowDialog(string.Empty, DC.GetGameText(eGameText.MSG_C_FRIEND_FULL),
					DC.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty, 0, false);
					DC.GetDialogController().CloseLoading();
					TeldatiaGUIManager.Instance.SetTouchStatus(true);
					break;
				case (int)ePlayerToPlayerState.TARGET_FRIENDS_FULL: //對方朋友欄已滿
					DC.GetDialogController().ShowDialog(string.Empty, DC.GetGameText(eGameText.MSG_OTHERSIDE_FRIEND_FULL),
					DC.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty, 0, false);
					DC.GetDialogController().CloseLoading();
					TeldatiaGUIManager.Instance.SetTouchStatus(true);
					break;
				case (int)ePlayerToPlayerState.NICKNAME_NOT_FOUND: //對方找不到...
					DC.GetDialogController().ShowDialog(string.Empty, DC.GetGameText(eGameText.DOES_NOT_EXIST),
					DC.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty, 0, false);
					DC.GetDialogController().CloseLoading();
					TeldatiaGUIManager.Instance.SetTouchStatus(true);
					break;
			}
		}

		if (iMsgCode == (int)eMessageCode.MAIL_DELETE_RESULT) //刪除信件的結果
		{
			// Refreshes the page, then closes the loading dialog and restores touch.
			UpdateList();
			DC.GetDialogController().CloseLoading();
			TeldatiaGUIManager.Instance.SetTouchStatus(true);
		}
	}

	/// <summary>
	/// 更新list裡的item
	/// </summary>
	/// <returns></returns>
	private bool UpdateList()
	{
		// Clears existing slots before they are rebuilt.
		slideList.exampleExternObjectCount = 0;
		slideList.SetExternObjectPosition();
		slideList.MovingToStart(true);

		List<MailStruct> allMail = new List<MailStruct>();
		MailStruct[] mailArray = null;

		//取得好友信件
		if (DC.GetMail(eMailType.Friend) != null)
		{
			allMail.AddRange(DC.GetMail(eMailType.Friend));
			// Reversal puts the last mail from DC first.
			allMail.Reverse();
			mailArray = allMail.ToArray();
		}

		int mailNum = 0;
		if (mailArray != null)
		{
			mailNum = mailArray.Length;
		}

		// Page number is 1-based: slot i shows mail (page-1)*4+i.
		int pageTempNum = (int)SafeManager.Instance.Get("Mail_Page", null);

		// A full page needs total >= page*4; otherwise the remainder is shown. With 10 mails, page
		// 2 shows 4 (mails 4 to 7) and page 3 shows 10 % 4 = 2 (mails 8 and 9); with exactly 8
		// mails, page 3 shows 0.
		if (mailNum >= pageTempNum * 4)
		{
			mailNum = 4;
		}
		else
		{
			mailNum %= 4;
		}

		slideList.exampleExternObjectCount = mailNum;
		slideList.SetExternObjectPosition();

		for (int i = 0; i < mailNum; i++)
		{
			// Each slot's visible content lives under this child.
			GameObject L_Mail_ListBtnFriend = slideList.externObjects[i].transform.FindChild("L_Mail_ListBtnFriend2").gameObject;

			//信件開啟後的大頭貼跳的訊息
			OpenReviewBtnLogic tempOpenReview = slideList.externObjects[i].GetComponent<OpenReviewBtnLogic>();
			tempOpenReview.Target = OpenReviewBtnLogic.eTarget.GoToPlayerReview;
			// The whole slot opens the sender's player review.
			tempOpenReview.SetObjects(mailArray[(pageTempNum - 1) * 4 + i].senderPlayerID, 
				eSubFunction.Mail/* Mail跳消息 */, eGameText.FRIEND_AGREE,
				 eGameText.FRIEND_REJECT);
			
			Mail_FriendButtonCustomLogic tempCustomLogic = slideList.externObjects[i].GetComponent<Mail_FriendButtonCustomLogic>();
			// The slot's custom button logic receives the mail it represents.
			tempCustomLogic.mailStruct = mailArray[(pageTempNum - 1) * 4 + i];

			//是否已讀
			L_Mail_ListBtnFriend.transform.FindChild("new").gameObject.SetActive(
				mailArray[(pageTempNum - 1) * 4 + i].isRead == (sbyte)0
				);

			//寄送的時間
			GameObject tempHit = L_Mail_ListBtnFriend.transform.FindChild("time").gameObject;
			this.ChangeText(mailArray[(pageTempNum - 1) * 4 + i].GetSendTime(), ref tempHit, false);

			//信件的標題
			tempHit = L_Mail_ListBtnFriend.transform.FindChild("mailTitle").gameObject;
			this.ChangeText(mailArray[(pageTempNum - 1) * 4 + i].title, ref tempHit, false);

			//信件的內文
			tempHit = L_Mail_ListBtnFriend.transform.FindChild("mailContent").gameObject;
			this.ChangeText(mailArray[(pageTempNum - 1) * 4 + i].context, ref tempHit, false);

			//寄送者大頭貼
			tempHit = L_Mail_ListBtnFriend.transform.FindChild("playerIcon").gameObject;
			string iconAssetName = mailArray[(pageTempNum - 1) * 4 + i].GetIconAssetID();
			// A null icon asset falls back to the default icon.
			if (iconAssetName == null)
			{
				iconAssetName = "soulcard_icon_default";
			}
			TeldatiaThread.Start(
				ChangeIconList(
				new string[] 
				{
					iconAssetName
				}, 
				new GameObject[] 
				{
					tempHit
				}
				)
			);
			
			//回覆按鈕。。。鈕裡的文字
			tempHit = L_Mail_ListBtnFriend.transform.FindChild("responseBtn").gameObject;
			string tempString = DC.GetGameText(eGameText.RESPONSE);
			GameObject tempHitTitle = tempHit.transform.FindChild("btnTitle").gameObject;
			this.ChangeText(tempString, ref tempHitTitle, false);
			tempHitTitle = tempHit.transform.FindChild("btnTitleShadow").gameObject;
			this.ChangeText(tempString, ref tempHitTitle, false);

			//信件開啟後的回覆按鈕，可跳訊息或打開回覆訊息
			tempOpenReview = tempHit.GetComponent<OpenReviewBtnLogic>();
			tempOpenReview.Target = OpenReviewBtnLogic.eTarget.GoToPlayerReview;
			tempOpenReview.SetObjects(mailArray[(pageTempNum - 1) * 4 + i].senderPlayerID,
				eSubFunction.Mail/* Mail跳消息 */,
				eGameText.FRIEND_AGREE, eGameText.FRIEND_REJECT);

			tempCustomLogic = tempHit.GetComponent<Mail_FriendButtonCustomLogic>();
			tempCustomLogic.mailStruct = mailArray[(pageTempNum - 1) * 4 + i];
		}

		// Always returns true.
		return true;
	}


	/// <summary>
	/// Only the list root is mapped, into slot 0, which DoStart reads as the slide list.
	/// </summary>
	protected override int GetEnumFromString(string inStr)
	{
		switch (inStr)
		{
			case "V_Mail_Friend_TList": //好友信件列表
				return (int)ObjectNameType.friendMailList;
		}
		return (int)ObjectNameType.None;
	}
}
