/*
 * Builds the invite-code panel. SetShareCode sets up a share button and icon for each unlocked
 * social platform, the player's own invite code, and the sharing reward icon. SetInviteCode sets
 * the entry title, the button labels, the send command, and the entry reward icon. DoStart then
 * runs GUIFriend_InviiteList. Each DoGetMethod call refreshes the title with leftTimes. If a
 * friend is already bound, it locks and hides the code entry; otherwise it copies the typed code
 * to BE_FriendsInviteID.
 */
using System;
using UnityEngine;


public class Evnenia_Friend_New_Share : Evnenia_Base_Display, IDataCenterAdhesives
{
	public enum eObjName
	{
		None            = -1,
		myInvite        ,   //我的邀請碼
        shareInviteBtn1 ,   //社群分享 按鈕1
        fbIcon          ,   //FBlogo
        helperIcon      ,   //資訊小天使
        shareInviteTitle,   //分享邀請碼 標題
        shareInviteGoods,   //分享邀請碼 獎勵物品
        gifNumber       ,   //分享邀請碼 獎勵物數量
        enterLayer      ,   //輸入框背景
        friendInvite    ,   //朋友邀請碼
        sendInviteTitle ,   //送出邀請碼 標題
        sendInviteGoods ,   //送出邀請碼 獎勵物品
        bound           ,   //已與某人綁定
        sendInviteBtn   ,   //送出邀請碼 按鈕
        btnText         ,
        btnTitleShadow  ,
        MAX
	}
	public GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];


	#region IDataCenterAdhesives 成员

	void IDataCenterAdhesives.DoStart(GameObject targetObject, object datacenter, String attentionData)
	{
		SetUpData(datacenter, attentionData, targetObject);
		FindGameObject(ref ObjectList, TargetObject);
        SetObject();
        ExceCommand(typeof(GUIFriend_InviiteList).ToString());
		
	}

	void IDataCenterAdhesives.DoGetMethod(GameObject targetObject, object datacenter, String attentionData)
	{
        //已與某人綁定
        ChangeText(DC.GetGameText(eGameText.FRIEND_REWARD_BY_INVITE_CODE,DC.leftTimes),ref ObjectList[(int)eObjName.shareInviteTitle]);
        // A non-empty goodFriendName means a friend is already bound, so input is disabled and the
        // entry field and send button are hidden.
        if (DC.goodFriendName != string.Empty && DC.goodFriendName != string.Empty)
        {
            ObjectList[(int)eObjName.enterLayer].GetComponent<TeldatiaLayerKeyInText>().enabled = false;
            ChangeText(DC.goodFriendName, ref ObjectList[(int)eObjName.friendInvite]);
            ObjectList[(int)eObjName.sendInviteBtn].SetActive(false);
            ObjectList[(int)eObjName.enterLayer].SetActive(false);
            ChangeText(DC.GetGameText(eGameText.BINDING_FRIEND, DC.goodFriendName), ref ObjectList[(int)eObjName.bound]);
        }
        else
        {
            // Without a binding, the entered text is copied to SafeManager on every call, keeping
            // the stored code current with the input.
            SafeManager.Instance.Set("BE_FriendsInviteID", ObjectList[(int)eObjName.friendInvite].GetComponent<TeldatiaUIText>().textMember[0].attentionData);
        }
	}

	void IDataCenterAdhesives.DoDestroy()
	{
		
	}



	protected override int GetEnumFromString(string iObjectName)
    {
		switch (iObjectName)
		{
			case "myInvite":
				return (int)eObjName.myInvite;
            case "shareInviteBtn1":
                return (int)eObjName.shareInviteBtn1;
            case "fbIcon":
                return (int)eObjName.fbIcon;
            case "helperIcon":
                return (int)eObjName.helperIcon;
            case "shareInviteTitle":
                return (int)eObjName.shareInviteTitle;
            case "shareInviteGoods":
                return (int)eObjName.shareInviteGoods;
            case "gifNumber":
                return (int)eObjName.gifNumber;
            case "enterLayer":
                return (int)eObjName.enterLayer;
            case "friendInvite":
                return (int)eObjName.friendInvite;
            case "sendInviteTitle":
                return (int)eObjName.sendInviteTitle;
            case "sendInviteGoods":
                return (int)eObjName.sendInviteGoods;
			case "bound":
                return (int)eObjName.bound;
			case "sendInviteBtn":
                return (int)eObjName.sendInviteBtn;
			case "btnText":
                return (int)eObjName.btnText;
			case "btnTitleShadow":
                return (int)eObjName.btnTitleShadow;				
            default:
				return (int)eObjName.None;
		}
	}

	#endregion

    //設置物件文字狀態
    public void SetObject()
    {
        SetShareCode();
        SetInviteCode();
    }

    public void SetShareCode() 
    {
        UnlockSocialPlatform[] plan = DC.LoadSourceData<UnlockSocialPlatform>();
        SocialPlatformData[] source = DC.LoadSourceData<SocialPlatformData>();
        // All platform data is stored under BE_FriendListPlatform.
        SafeManager.Instance.Set("BE_FriendListPlatform", source);
        for (int i = 0; i < plan.Length; i++)
        {
            SocialPlatformData socialData = null;
            // Takes the first source entry whose platform matches the unlocked one.
            for (int j = 0; j < source.Length; j++)
            {
                if (source[j].socialPlatform == plan[i].unlockPlatform)
                {
                    socialData = source[j];
                    break;
                }
            }
            // Unlock entry i uses ObjectList[1 + i], starting at shareInviteBtn1. The button gets
            // an Evnenia_Friend_ShareBtn with the platform number, and its first child gets the
            // platform icon.
            ObjectList[1 + i].AddComponent<Evnenia_Friend_ShareBtn>().socialNum = socialData.socialPlatform;
            string[] iconId = new string[] { socialData.assetID };
            GameObject[] tempObject = new GameObject[] { ObjectList[1 + i].transform.GetChild(0).gameObject };
            TeldatiaThread.Start(ChangeIconList(iconId, tempObject));
        }
        // The own-code line combines the MY_INVITE_CODE label with selfInviteCode through the
        // TIME_FORMAT_MINUTE text.
        ChangeText(DC.GetGameText(eGameText.TIME_FORMAT_MINUTE, DC.GetGameText(eGameText.MY_INVITE_CODE), DC.selfInviteCode), ref ObjectList[(int)eObjName.myInvite]);
        // Bonus entry 0 is used as the sharing reward, and entry 1 in SetInviteCode as the
        // code-entry reward.
        FriendBounsData bonu = DC.LoadSourceData<FriendBounsData>()[0];
        ChangeText(DC.GetGameText( eGameText.FRIEND_REWARD_BY_INVITE_CODE,DC.leftTimes),ref ObjectList[(int)eObjName.shareInviteTitle]);
		if( bonu!=null )
		{
			string[] iconId = new string[] { bonu.item.assetLittleIcon.ToString() };
			GameObject[] tempObject = new GameObject[] { ObjectList[(int)eObjName.shareInviteGoods] };
			TeldatiaThread.Start(ChangeIconList(iconId, tempObject));
		}
		// Slot 3 is helperIcon, which always gets this fixed icon asset.
		TeldatiaThread.Start(ChangeIconList(new String[] { "covergirl_n035" },new GameObject[]{ObjectList[3]}) );
	}

    public void SetInviteCode()
    {
        ChangeText(DC.GetGameText(eGameText.FIREND_MSG), ref ObjectList[(int)eObjName.sendInviteTitle]);
        ChangeText(DC.GetGameText(eGameText.FRIEND_ENTER_INVITE_CODE), ref ObjectList[(int)eObjName.btnText]);
        ChangeText(DC.GetGameText(eGameText.FRIEND_ENTER_INVITE_CODE), ref ObjectList[(int)eObjName.btnTitleShadow]);
        // Pressing the send button runs the GUIFriend_SendInviteBtn command.
        ObjectList[(int)eObjName.sendInviteBtn].GetComponent<ButtonExternBase>().command = typeof(GUIFriend_SendInviteBtn).ToString();
        FriendBounsData bonu = DC.LoadSourceData<FriendBounsData>()[1];
        if (bonu != null)
        {
            string[] iconId = new string[] { bonu.item.assetLittleIcon.ToString() };
            GameObject[] tempObject = new GameObject[] { ObjectList[(int)eObjName.sendInviteGoods] };
            TeldatiaThread.Start(ChangeIconList(iconId, tempObject));
        }
    }

}
