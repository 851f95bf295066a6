/*
 * Builds the invite-code reward screen. DoStart binds the named child objects into ObjectList,
 * then SetObject loads the unlocked-platform and full social-platform tables and publishes the
 * full table to SafeManager under "BE_FriendListPlatform". For each unlocked platform with a
 * matching platform row, it attaches an Evnenia_Friend_ShareBtn to a button slot and loads that
 * platform's icon. It then writes the player's invite code and the title text, and loads the icon
 * of the first friend bonus row. DoGetMethod and DoDestroy do nothing here.
 */
using UnityEngine;
using System.Collections.Generic;

public class Evnenia_Friend_ShareCodeReward : Evnenia_Base_Display, IDataCenterAdhesives
{
    private static Dictionary<string, int> mEnumStringMap;
    public enum eObjName
    {
        None = -1,
        /// <summary> 分享邀请标题</summary>
        shareInviteTitle,
        /// <summary> 选中物品show</summary>
        shareInviteGoods,
        /// <summary> 我的邀请码</summary>
        myInvite,
        /// <summary> 顯示平台1</summary>
        shareInviteBtn1,
        /// <summary> 顯示平台1的icon</summary>
        shareInviteBtnIcon1,
        /// <summary> 顯示平台2</summary>
        shareInviteBtn2,
        /// <summary> 顯示平台2的icon</summary>
        shareInviteBtnIcon2,
        /// <summary> 顯示平台3</summary>
        shareInviteBtn3,
        /// <summary> 顯示平台3的icon</summary>
        shareInviteBtnIcon3,
        MAX
    }

    public GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];

    /// <summary>
    /// Maps a child object's name to its slot in ObjectList; any name not listed returns None (-1).
    /// </summary>
    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "shareInviteTitle":
                return (int)eObjName.shareInviteTitle;
            case "shareInviteGoods":
                return (int)eObjName.shareInviteGoods;
            case "myInvite":
                return (int)eObjName.myInvite;
            case "shareInviteBtn1":
                return (int)eObjName.shareInviteBtn1;
            case "shareInviteBtnIcon1":
                return (int)eObjName.shareInviteBtnIcon1;
            case "shareInviteBtn2":
                return (int)eObjName.shareInviteBtn2;
            case "shareInviteBtnIcon2":
                return (int)eObjName.shareInviteBtnIcon2;
            case "shareInviteBtn3":
                return (int)eObjName.shareInviteBtn3;
            case "shareInviteBtnIcon3":
                return (int)eObjName.shareInviteBtnIcon3;
        }
        return (int)eObjName.None;
    }

    /// <summary>
    /// SetObject reads ObjectList, so FindGameObject must fill it before SetObject runs.
    /// </summary>
    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        SetUpData(datacenter, attentionData, targetObject);
        FindGameObject(ref this.ObjectList, gameObject);
        SetObject();
    }

    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {

    }

    public void DoDestroy()
    {
    }

    public void SetObject()
    {   
        UnlockSocialPlatform[] unlockPlatformDatas = DC.LoadSourceData<UnlockSocialPlatform>();
        SocialPlatformData[] socialPlatformDatas = DC.LoadSourceData<SocialPlatformData>();

        // Store the full platform table so Evnenia_Friend_ShareBtn can look up every row for its
        // platform when clicked.
        SafeManager.Instance.Set("BE_FriendListPlatform", socialPlatformDatas);
        // indexCount also picks the button slot, for example indexCount 1 gives 1 * 2 + 3 = 5,
        // which is shareInviteBtn2.
        for(int indexCount = 0; indexCount < unlockPlatformDatas.Length; indexCount++)
        {
            SocialPlatformData sharePlatform = null;
            //平台
            for (int i = 0; i < socialPlatformDatas.Length; i++ )
            {
                // Takes the first platform row whose type matches. If none matches, sharePlatform
                // stays null and this slot's button gets no share component.
                if (socialPlatformDatas[i].socialPlatform == unlockPlatformDatas[indexCount].unlockPlatform)
                {
                    sharePlatform = socialPlatformDatas[i];

                    break;
                }
            }
            if (sharePlatform == null)
            {
                continue;
            }
            // The slot is reached as an offset of two entries per indexCount from shareInviteBtn1, so the enum
            // order decides which object receives the component.
            this.ObjectList[indexCount * 2 + (int)eObjName.shareInviteBtn1].AddComponent<Evnenia_Friend_ShareBtn>().socialNum = sharePlatform.socialPlatform;

            string[] iconSetup = new string[] { sharePlatform.assetID };
            // The icon goes to the button's first child rather than to a shareInviteBtnIcon slot,
            // so each button used here needs at least one child.
            GameObject[] iconTarget = new GameObject[] { this.ObjectList[indexCount * 2 + (int)eObjName.shareInviteBtn1].transform.GetChild(0).gameObject };

            // ChangeIconList runs as a coroutine through TeldatiaThread, so the icon can appear
            // after SetObject has returned.
            TeldatiaThread.Start(ChangeIconList(iconSetup, iconTarget));
        }

        // The invite code is the player ID appended to the MY_INVITE_CODE text after it is
        // formatted through STRING_NEXT_LINE.
        ChangeText(DC.GetGameText(eGameText.STRING_NEXT_LINE, 
                                  new object[]
                                  { 
                                      DC.GetGameText(eGameText.MY_INVITE_CODE)
                                  }) + DC.playerID, 
                   ref this.ObjectList[(int)eObjName.myInvite]);
        ChangeText(DC.GetGameText(eGameText.FRIEND_REWARD_BY_INVITE_CODE), ref this.ObjectList[(int)eObjName.shareInviteTitle]);
        FriendBounsData[] bounsData = DC.LoadSourceData<FriendBounsData>();

        // Only the first bonus row is shown; its little icon is loaded onto shareInviteGoods.
        if (bounsData[0] != null)
        {
            string[] iconSetup1 = new string[] { bounsData[0].item.assetLittleIcon.ToString() };
            GameObject[] iconTarget1 = new GameObject[] { this.ObjectList[(int)eObjName.shareInviteGoods] };

            TeldatiaThread.Start(ChangeIconList(iconSetup1, iconTarget1));
        }
    }

}
