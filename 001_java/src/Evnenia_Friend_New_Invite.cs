/*
 * Drives the Facebook friend invite page: a slide of pages, 15 friend icons per page, a counter of
 * invites already sent, and a send button. DoStart builds the grid at once if the module already
 * has uninvited friends. Otherwise it shows a loading dialog and rebuilds when
 * FriendOnEndRequestFBInfo arrives. DoGetMethod tracks the current page and requests that page's
 * pictures only after the user stays on it longer than SEND_GAP seconds. Selected IDs are shared
 * with the icons and ConfirmInviteFBFriendCommand through SafeManager key BE_FriendFBInviteIDs,
 * which DoDestroy removes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Evnenia_Friend_New_Invite : Evnenia_Base_Display, IDataCenterAdhesives
{
    public enum eObjName
    {
        None = -1,
        sendGifText,
        sendGifGetText,
        numName,
        numText,
        leftArrow,
        rightArrow,
        pageLayer,
        prePageBtn,
        nextPageBtn,
        progressPage,
        sendBtn,
        sendBtnText,
        sendBtnTextShadow,
        V_Friend_IconListContentTop, //只有一個在此Sub之下，取排列值
        MAX
    }
    private GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];
    /// <summary>
    /// Outer slide container with one page object per 15 friends; each page holds an inner slide of
    /// icons.
    /// </summary>
    private TeldatiaLayerSlideAndExtern tempSlide;
    /// <summary>
    /// Last page index seen by DoGetMethod; PageSetting reads it for the page counter and arrows.
    /// </summary>
    private int tempNowPage;
    private const float SEND_GAP = 0.5f;    //發送編號封包間隔
    private DateTime requestPicTime = DateTime.MinValue;
    /// <summary>
    /// True while no picture request is pending for the current page; a page change sets it false
    /// and RequestFriendPicMat sets it back.
    /// </summary>
    private bool isOverTime = true;

    #region IDataCenterAdhesives 成员

    void IDataCenterAdhesives.DoStart(GameObject targetObject, object datacenter, String attentionData)
    {
        SetUpData(datacenter, attentionData, targetObject);
        FindGameObject(ref ObjectList, TargetObject);
        // SetObject must run before UpdateList and PageSetting because it assigns tempSlide, which
        // both read.
        SetObject();
        SetBtnLogic();
        DC.OnMessageHandle += OnMessageHandle;

        if (!GetGUIModule<GUIFacebookModule>().RequestUnInviteFriends())    //如果沒有偃存的FB朋友，就忘Server要
        {
            NpcChatData npcChatData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText);
            string text = (npcChatData == null) ? string.Empty : npcChatData.context;
            DC.GetDialogController().ShowLoading(text);
        }
        else
        {
            // With friends already available the grid is built immediately; otherwise it is built
            // later in OnMessageHandle.
            UpdateList();
        }
        PageSetting();
    }

    void IDataCenterAdhesives.DoGetMethod(GameObject targetObject, object datacenter, String attentionData)
    {
        // A page change only records the new page and the time. Pictures come on a later call,
        // once more than SEND_GAP has passed. Example: swipe to page 2 at t=0; a call at 0.3 s
        // does nothing, and a call at 0.6 s requests page 2's pictures.
        int iPage = (int)tempSlide.SendReviceObjectSlidePage();
        if (tempNowPage != iPage)
        {
            isOverTime = false;
            requestPicTime = DateTime.Now;
            tempNowPage = iPage;
            PageSetting();
        }
        else if (!isOverTime)
        {
            if ((DateTime.Now - requestPicTime).TotalSeconds > SEND_GAP)
            {
                RequestFriendPicMat(iPage);
            }
        }

        // The send button is shown only while at least one friend is selected.
        if (GetSelectedFriendCount() < 1)
        {
            ObjectList[(int)eObjName.sendBtn].SetActive(false);
        }
        else
        {
            ObjectList[(int)eObjName.sendBtn].SetActive(true);
        }
    }

    void IDataCenterAdhesives.DoDestroy()
    {
        // Dropping the selection here means the next opening starts with no friends selected.
        SafeManager.Instance.Remove("BE_FriendFBInviteIDs");
        DC.OnMessageHandle -= OnMessageHandle;
    }

    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "sendGifText":
                return (int)eObjName.sendGifText;
            case "sendGifGetText":
                return (int)eObjName.sendGifGetText;
            case "numName":
                return (int)eObjName.numName;
            case "numText":
                return (int)eObjName.numText;
            case "leftArrow":
                return (int)eObjName.leftArrow;
            case "rightArrow":
                return (int)eObjName.rightArrow;
            case "pageLayer":
                return (int)eObjName.pageLayer;
            case "prePageBtn":
                return (int)eObjName.prePageBtn;
            case "nextPageBtn":
                return (int)eObjName.nextPageBtn;
            case "progressPage":
                return (int)eObjName.progressPage;
            case "sendBtn":
                return (int)eObjName.sendBtn;
            case "sendBtnText":
                return (int)eObjName.sendBtnText;
            case "sendBtnTextShadow":
                return (int)eObjName.sendBtnTextShadow;
            case "V_Friend_IconListContentTop":
                return (int)eObjName.V_Friend_IconListContentTop;
            default:
                return (int)eObjName.None;
        }
    }

    #endregion

    //接收訊息
    public void OnMessageHandle(int iMsgCode, String iSender, params System.Object[] iObject)
    {
        // The friend list was rebuilt, so old selections are cleared before the grid is rebuilt
        // and the page controls are reset.
        if (iMsgCode == (int)eUIMsgCode.FriendOnEndRequestFBInfo)
        {
            DC.GetDialogController().CloseLoading();
            ClearSelectedFriendCount();
            UpdateList();
            PageSetting();
        }
    }

    //設置物件文字狀態
    public void SetObject()
    {
        tempSlide = ObjectList[(int)eObjName.V_Friend_IconListContentTop].GetComponent<TeldatiaLayerSlideAndExtern>();
        FriendBounsData friendBonus = DC.friendsService.GetFriendBounsFormSourceData(eFriendBonus.OneByOneShareCode);
        ChangeText(DC.GetGameText(eGameText.INVITE_FRIEND_RAWED), ref ObjectList[(int)eObjName.sendGifText]);
        // The reward line fills in the amount and item name of the OneByOneShareCode bonus.
        ChangeText(DC.GetGameText(eGameText.FRIEND_REWARD_BY_INVITE_FRIEND, friendBonus.amount, friendBonus.item.name), ref ObjectList[(int)eObjName.sendGifGetText]);
        ChangeText(DC.GetGameText(eGameText.INVITED_FRIEND_NUMBER), ref ObjectList[(int)eObjName.numName]);

        ChangeText(DC.GetGameText(eGameText.SEND), ref ObjectList[(int)eObjName.sendBtnText]);
        ChangeText(DC.GetGameText(eGameText.SEND), ref ObjectList[(int)eObjName.sendBtnTextShadow]);
    }

    //設置按鈕事件
    void SetBtnLogic()
    {
        // The arrow buttons move one page back or forward through MoveList.
        AddComponent<OnButtonUpDelegateBtnLogic>(ObjectList[(int)eObjName.prePageBtn]).OnButtonUpHandle = () => MoveList(-1);
        AddComponent<OnButtonUpDelegateBtnLogic>(ObjectList[(int)eObjName.nextPageBtn]).OnButtonUpHandle = () => MoveList(1);

        AddComponent<OnButtonUpDelegateBtnLogic>(ObjectList[(int)eObjName.sendBtn]).OnButtonUpHandle = () =>
        {
            FriendBounsData friendBonus = DC.friendsService.GetFriendBounsFormSourceData(eFriendBonus.OneByOneShareCode);
            int bonusAmount = friendBonus.count;//獎勵總數量
            int selectedFriend = GetSelectedFriendCount();//目前邀請的人數
            int invatedFB = GetGUIModule<GUIFacebookModule>().InvitedFBFriendCount;//已經邀請的次數
            int eachInvitedLimited = DC.GetOtherSettings(eOtherSettings.INVATE_FRIEND_LIMIT);//一次邀請上限
            int realInvite = 0;
            //這一次邀請幾個
            if (selectedFriend > eachInvitedLimited)
            {
                realInvite = eachInvitedLimited;
            }
            else
            {
                realInvite = selectedFriend;
            }

            // Example: a bonus count of 30 with 28 invites already sent leaves 2, so the
            // confirmation dialog appears. With 30 sent, leftTimes is 0 and only the limit message
            // is shown.
            int leftTimes = bonusAmount - invatedFB;//剩餘次數
            if (leftTimes <= 0)//達到次數上限
            {
                DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.INVITE_FRIEND_RAWED), DC.GetGameText(eGameText.MSG_C_INVITE_LIMIT_REACH, friendBonus.item.name, friendBonus.count), DC.GetGameText(eGameText.CANCEL), string.Empty, DC.GetGameText(eGameText.CONFIRM));
            }
            else//尚未達到次數上限
            {
                string message = DC.GetGameText(eGameText.MSG_C_INVITE_RAWED_LIMIT30, eachInvitedLimited);
                message += friendBonus.amount.ToString() + friendBonus.item.name + DC.GetGameText(eGameText.CROSS, DC.GetGameText(eGameText.COLOR_YELLOW, realInvite));
                // The confirmation dialog is given the ConfirmInviteFBFriendCommand type name.
                DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.INVITE_FRIEND_RAWED), message, DC.GetGameText(eGameText.CANCEL), string.Empty, DC.GetGameText(eGameText.CONFIRM), typeof(ConfirmInviteFBFriendCommand).ToString());
            }
        };
    }

    private int GetSelectedFriendCount()//取出選擇的FB朋友
    {
        // Returns 0 when no selection list has been stored yet.
        List<string> ids = (List<string>)SafeManager.Instance.Get("BE_FriendFBInviteIDs");
        if (ids == null)
        {
            return 0;
        }
        return ids.Count;
    }

    private void ClearSelectedFriendCount()
    {
        List<string> ids = (List<string>)SafeManager.Instance.Get("BE_FriendFBInviteIDs");
        if (ids != null)
        {
            // Clears the list in place, so the same instance stays stored under the key.
            ids.Clear();
        }
    }

    private void RequestFriendPicMat(int page)//要求朋友頭像
    {
        GUIFacebookModule facebookModule = GetGUIModule<GUIFacebookModule>();
        var allFriends = facebookModule.UnInviteFBFriends;
        // Fixed 15 friends per page. Example: page 2 with 37 friends gives indices 30 to 36,
        // because endIndex 45 is clamped to 37.
        int startIndex = page * 15;
        int endIndex = startIndex + 15;
        endIndex = (endIndex > allFriends.Length) ? allFriends.Length : endIndex;

        List<string> ids = new List<string>();
        for (int i = startIndex; i < endIndex; i++)
        {
            ids.Add(allFriends[i].id);
        }
        string[] idArray = ids.ToArray();
        facebookModule.RequestFriendPicMaterial(idArray);
        // Broadcasts the page number so that icons on that page call SetMaterial, which applies
        // only pictures that are already available.
        TeldatiaModuleManager.Instance.SendMessage(typeof(Evnenia_Friend_New_Invite).ToString(), (int)eUIMsgCode.Friend_EndRequestFBPic, page);
        isOverTime = true;
    }


    private void UpdateList()
    {
        // The counter shows how many friends have already been invited.
        ChangeText(GetGUIModule<GUIFacebookModule>().InvitedFBFriendCount.ToString(), ref ObjectList[(int)eObjName.numText]);
        tempSlide.MovingToStart(true);
        var allFriends = GetGUIModule<GUIFacebookModule>().UnInviteFBFriends;
        // Example: 37 friends give CeilToInt(2.47) = 3 pages, and a null list gives 0 pages.
        int pageAmount = Mathf.CeilToInt(allFriends == null ? 0 : allFriends.Length / 15f); //取得頁數
        tempSlide.exampleExternObjectCount = pageAmount;                                            //以頁數設置物件
        tempSlide.SetExternObjectPosition();                                                        //設置頁面的位置
        for (int i = 0; i < tempSlide.exampleExternObjectCount; i++)                                //設置icon列表在各頁面的屬性們
        {
            TeldatiaLayerSlideAndExtern pageComponent = tempSlide.externObjects[i].GetComponentInChildren<TeldatiaLayerSlideAndExtern>();
            int iconAmount = 15;
            // Only the last page is partial; with 37 friends it gets 37 - 2*15 = 7 icons.
            if (i == tempSlide.exampleExternObjectCount - 1)
            {
                iconAmount = allFriends.Length - i * 15;
            }
            pageComponent.exampleExternObjectCount = iconAmount;
            pageComponent.SetExternObjectPosition();
            for (int j = 0; j < pageComponent.exampleExternObjectCount; j++)
            {
                TeldatiaAdhesives icon = pageComponent.externObjects[j].GetComponent<TeldatiaAdhesives>();
                int totIndex = i * 15 + j;
                // Each icon's attentionData is "page,overall index,friend id", which the icon
                // parses in SetFriend. For example, page 2 and j 1 give overall index 31.
                icon.attentionData = i.ToString() + ',' + totIndex.ToString() + ',' + allFriends[totIndex].id;
            }
        }
        isOverTime = false;
        // Requests the current page's pictures immediately instead of waiting for the SEND_GAP
        // delay.
        RequestFriendPicMat((int)tempSlide.SendReviceObjectSlidePage());    //要求當頁圖片
    }


    private void MoveList(int movePage)
    {
        int iPage = (int)tempSlide.SendReviceObjectSlidePage();
        int targetPage = iPage + movePage;
        // Moves only when GetSlideStatus is true and the target stays within the page objects. For
        // example, page 0 with -1 gives -1 and is ignored.
        if (tempSlide.GetSlideStatus() && targetPage >= 0 && targetPage <= tempSlide.externObjects.Length - 1)
        {
            tempSlide.MovingToTargetPage(targetPage);
        }
    }

    public void PageSetting()//設置按鈕狀態
    {
        int totalPage = tempSlide.exampleExternObjectCount;
        // Shows a 1-based page counter, such as "3/3" when tempNowPage is 2.
        ChangeText(DC.GetGameText(eGameText.DIVIDE, tempNowPage + 1, totalPage), ref ObjectList[(int)eObjName.progressPage]);
        // With one page or none, the page layer and both arrows are hidden.
        if (totalPage <= 1)
        {
            ObjectList[(int)eObjName.pageLayer].SetActive(false);
            ObjectList[(int)eObjName.leftArrow].SetActive(false);
            ObjectList[(int)eObjName.rightArrow].SetActive(false);
        }
        else
        {
            ObjectList[(int)eObjName.pageLayer].SetActive(true);
            if (tempNowPage == 0)
            {
                ObjectList[(int)eObjName.prePageBtn].SetActive(false);
                ObjectList[(int)eObjName.nextPageBtn].SetActive(true);
                ObjectList[(int)eObjName.leftArrow].SetActive(false);
                ObjectList[(int)eObjName.rightArrow].SetActive(true);
            }
            else if (tempNowPage >= totalPage - 1)
            {
                ObjectList[(int)eObjName.prePageBtn].SetActive(true);
                ObjectList[(int)eObjName.nextPageBtn].SetActive(false);
                ObjectList[(int)eObjName.leftArrow].SetActive(true);
                ObjectList[(int)eObjName.rightArrow].SetActive(false);
            }
            else
            {
                ObjectList[(int)eObjName.prePageBtn].SetActive(true);
                ObjectList[(int)eObjName.nextPageBtn].SetActive(true);
                ObjectList[(int)eObjName.leftArrow].SetActive(true);
                ObjectList[(int)eObjName.rightArrow].SetActive(true);
            }
        }
    }
}
