/*
 * Fills one row of a paged LINE friend ranking and lets the player send that friend a gift. As in
 * the plain friend row, the absolute index is page times 4 plus slot, into a LineFriendStruct[]
 * kept in SafeManager. CheckFriendInfo fills the texts, rank badge, LINE name and picture, or
 * hides the row past the end of the list. DoGetMethod refreshes only when the stored page changes.
 * A successful gift adds the friend's MID to DC.SendGiftLineFriendList, saves that list to player
 * prefs and sends a LINE message. GiftBtnCheck then swaps the button for the sent mark.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// 显示LINE好友列表里单个好友的信息
/// </summary>
public class Evnenia_Friend_Info_Line : Evnenia_Base_Display, IDataCenterAdhesives
{
    #region variable
    //好友的类型
    private eFriendListType nowType = eFriendListType.Null;

    //上一个的类型
    private eFriendListType temp_Type = eFriendListType.Null;

    //存储单个符服对象
    private LineFriendStruct nowLineFriend;


    /// <summary>
    /// Slot of this row within a page; stays -1 until DoStart reads it from the item component.
    /// </summary>
    int num = -1;
    int nowPage;
    int limitCount;

    /// <summary>
    /// Child that shows a downloaded LINE avatar; it stays hidden until a picture arrives.
    /// </summary>
    private GameObject PlayerPic;

    public enum eObjName
    {
        None = -1,
        Text_Line_Name,
        Text_Line_PlayerName,
        Text_Line_PlayerLevel,
        Text_Line_FightingForce,
        Btn_Line_SendGift,
        Btn_Line_SendGift1,
        Pic_Line_PlayerPic,
        Pic_Line_PlayerPic2,
        Text_Line_Rank,
        Pic_Line_RankTip,
        Pic_Line_RankTip1,
        Pic_Line_RankTip2,
        Pic_Line_RankTip3,
        Friend_Gift_A,
        MAX,
    }

    #region OverrideBase

    //根据名字索引 GameObject 物件在陣列中的位置
    override protected int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "Text_Line_Name":
                return (int)eObjName.Text_Line_Name;
            case "Text_Line_PlayerName":
                return (int)eObjName.Text_Line_PlayerName;
            case "Text_Line_PlayerLevel":
                return (int)eObjName.Text_Line_PlayerLevel;
            case "Text_Line_FightingForce":
                return (int)eObjName.Text_Line_FightingForce;
            case "Btn_Line_SendGift":
                return (int)eObjName.Btn_Line_SendGift;
            case "Btn_Line_SendGift1":
                return (int)eObjName.Btn_Line_SendGift1;
            case "Pic_Line_RlayerPic":
                return (int)eObjName.Pic_Line_PlayerPic;
            case "Pic_Line_RlayerPic2":
                return (int)eObjName.Pic_Line_PlayerPic2;
            case "Text_Line_Rank":
                return (int)eObjName.Text_Line_Rank;
            case "Pic_Line_RankTip":
                return (int)eObjName.Pic_Line_RankTip;
            case "Pic_Line_RankTip1":
                return (int)eObjName.Pic_Line_RankTip1;
            case "Pic_Line_RankTip2":
                return (int)eObjName.Pic_Line_RankTip2;
            case "Pic_Line_RankTip3":
                return (int)eObjName.Pic_Line_RankTip3;
            case "Friend_Gift_A":
                return (int)eObjName.Friend_Gift_A;
            default:
                return (int)eObjName.None;
        }
    }
    #endregion OverrideBase

    /// <summary>
    /// 管理物件集合
    /// </summary>
    public UnityEngine.GameObject[] ObjectList = new UnityEngine.GameObject[(int)eObjName.MAX];
    #endregion

    public void DoStart(UnityEngine.GameObject targetObject, object datacenter, string attentionData)
    {
        SetUpData(datacenter, attentionData, targetObject);
        FindGameObject(ref ObjectList, TargetObject);    //寻找物件  

        num = targetObject.GetComponent<TeldatiaExtenGameItemBase>().num;

        nowPage = (int)SafeManager.Instance.Get(SafeStringType.BE_FriendPage);

        if (SafeManager.Instance.Get(SafeStringType.BE_Friend_List) != null)
            limitCount = (SafeManager.Instance.Get(SafeStringType.BE_Friend_List) as LineFriendStruct[]).Length;

        // Slot 6 is Pic_Line_PlayerPic in eObjName; the avatar renderer is its child of the same
        // name, hidden until a download finishes.
        PlayerPic = ObjectList[6].transform.Find("Pic_Line_PlayerPic").gameObject;
        PlayerPic.SetActive(false);
        // Row content is set first because SetBtnLogic reads nowPage and limitCount, and
        // GiftBtnCheck reads nowLineFriend.
        CheckFriendInfo();
        SetBtnLogic();
        GiftBtnCheck();

        DC.OnMessageHandle += OnMessageHandler;

    }

    public void DoGetMethod(UnityEngine.GameObject targetObject, object datacenter, string attentionData)
    {
        int tempPage = (int)SafeManager.Instance.Get(SafeStringType.BE_FriendPage);
        // Only a page change triggers a refresh; on the same page the row keeps its current
        // content.
        if (nowPage != tempPage)
        {
            CheckFriendInfo();
            GiftBtnCheck();
        }

    }

    public void DoDestroy()
    {

    }

    private void SetBtnLogic()
    {
        // Visible only when the web switch is on and this row holds a friend, e.g. index 6 with 5
        // friends hides it.
        ObjectList[(int)eObjName.Btn_Line_SendGift].SetActive(DC.functionStateService.isAllWeb_Switch && nowPage * 4 + num < limitCount);        

        //傳送禮物給好友
        OnButtonUpDelegateBtnLogic logic = this.AddComponent<OnButtonUpDelegateBtnLogic>(ObjectList[(int)eObjName.Btn_Line_SendGift]);
        logic.OnButtonUpHandle = () =>
        {
            //傳送禮物
            LineFriendGiftPacket tempPacket = new LineFriendGiftPacket() { lineMid = nowLineFriend.playerMID };

            // A friend already in the sent list gets no packet; the row only refreshes its gift
            // state.
            if (DC.SendGiftLineFriendList.Contains(nowLineFriend.playerMID))
            {
                GiftBtnCheck();
                return;
            }

            INetworkModule tempModule = TeldatiaModuleManager.Instance.FindModule("NetworkModule") as INetworkModule;
            // The handler runs on the server reply: 0 is success, 1 a failed send and 2 over the
            // limit, and each of these closes the loading dialog.
            tempModule.AddPacketHandler(PacketType.LineFriendGiftPacketRes, (iPacket) =>
                {
                    LineFriendGiftPacketRes tempRes = iPacket as LineFriendGiftPacketRes;
                    switch (tempRes.errorCode)
                    {
                        case 0:
                            // Uses nowLineFriend as it stands when the reply arrives.
                            DC.SendGiftLineFriendList.Add(nowLineFriend.playerMID);

                            PlayerPrefsModule tempModule1 = TeldatiaModuleManager.Instance.FindModule<PlayerPrefsModule>() as PlayerPrefsModule;
                            string tempString = string.Empty;
                            // Joins all sent MIDs with commas, e.g. A then B become "A,B", and
                            // saves the whole list under LineFriendGiftList each time.
                            foreach (string ID in DC.SendGiftLineFriendList)
                            {
                                if (tempString == string.Empty)
                                {
                                    tempString += ID;
                                }
                                else
                                {
                                    tempString = tempString + "," + ID;
                                }
                            }
                            tempModule1.SetString("LineFriendGiftList", tempString);

                            // SendLineMessage takes a list of recipients; here it holds only this
                            // friend.
                            List<string> temp = new List<string>();
                            temp.Add(nowLineFriend.playerMID);

                            GiftBtnCheck();

                            // The LINE message is skipped in the Windows editor. On a device the
                            // loading dialog closes once the send reports back.
                            if (Application.platform != RuntimePlatform.WindowsEditor)
                            {
                                LineSDK_PORPG.instance.SendLineMessage(temp, (b) =>
                                {
                                    if (b)
                                    {
                                        Debug.Log("----------Send Line Message To Friend--------------" + nowLineFriend.playerMID + "   "
                                                    + nowLineFriend.playerName);
                                    }
                                    DC.GetDialogController().CloseLoading();
                                }, "Line_Send_Ecoin_Msg");
                            }
                            else
                            {
                                DC.GetDialogController().CloseLoading();
                            }
                            break;
                        case 1:
                            Debug.Log("---------Line Gift Send Fail--------");
                            DC.GetDialogController().CloseLoading();
                            break;
                        case 2:
                            Debug.Log("---------Line Gift Over Limit-------");
                            DC.GetDialogController().CloseLoading();
                            break;
                    }
                });

            // The loading text is a random NPC tip, or empty when none is returned.
            NpcChatData tempData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
            string tempString1 = tempData == null ? string.Empty : tempData.context;

            DC.GetDialogController().ShowLoading(tempString1);

            

            // The reply handler is registered before the packet is sent.
            tempModule.SendPacket(tempPacket);
        };
    }

    void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
    }

    private void GiftBtnCheck()
    {
        // Both markers start hidden; the sent mark takes priority and returns before the
        // own-profile check.
        ObjectList[(int)eObjName.Friend_Gift_A].SetActive(false);
        ObjectList[(int)eObjName.Btn_Line_SendGift1].SetActive(false);

        if (DC.SendGiftLineFriendList.Contains(nowLineFriend.playerMID))
        {
            ObjectList[(int)eObjName.Friend_Gift_A].SetActive(true);
            ObjectList[(int)eObjName.Btn_Line_SendGift].SetActive(false);
            return;
        }

        // The second send button appears only on the row for the player's own LINE profile; the
        // first button keeps the state set by SetBtnLogic or CheckFriendInfo.
        if (LineSDK_PORPG.instance.myProfile != null && nowLineFriend.playerMID == LineSDK_PORPG.instance.myProfile.mid)
        {
            ObjectList[(int)eObjName.Btn_Line_SendGift1].SetActive(true);
        }
    }

    /// <summary>
    /// Check Friend Info if have LineFriend Show,or show null
    /// </summary>
    public void CheckFriendInfo()
    {
        nowPage = (int)SafeManager.Instance.Get(SafeStringType.BE_FriendPage);

        if (SafeManager.Instance.Get(SafeStringType.BE_Friend_List) != null)
            limitCount = (SafeManager.Instance.Get(SafeStringType.BE_Friend_List) as LineFriendStruct[]).Length;

        FindGameObject(ref ObjectList, TargetObject);

        // Same paging as the plain list: page 1 with slot 2 gives index 6.
        int index = nowPage * 4 + num;
        if (index < limitCount)
        {
            nowLineFriend = (SafeManager.Instance.Get(SafeStringType.BE_Friend_List) as LineFriendStruct[])[index];
            SetObjectStatus(true);
            // SetObjectStatus(true) just turned every child on, so the web switch is applied to
            // the send button again.
            ObjectList[(int)eObjName.Btn_Line_SendGift].SetActive(DC.functionStateService.isAllWeb_Switch);
            SetObject();
            SetRankPic(index);
        }
        else
        {
            SetObjectStatus(false);
        }
    }

    /// <summary>
    /// i is the absolute list index, so the displayed rank is i + 1.
    /// </summary>
    private void SetRankPic(int i)
    {
        for (int RankIndex = 0; RankIndex < 3; RankIndex++)
        {
            // Clears RankTip1 to RankTip3 only; Pic_Line_RankTip keeps the state SetObjectStatus
            // gave it.
            ObjectList[(int)eObjName.Pic_Line_RankTip1 + RankIndex].SetActive(false);
        }

        // Indexes 0 to 2 show one of the three rank badges instead of a number; index 5 writes the
        // text "6".
        if (i < 3)
            ObjectList[(int)eObjName.Pic_Line_RankTip1 + i].SetActive(true);
        else
            ChangeText((i + 1).ToString(), ref ObjectList[(int)eObjName.Text_Line_Rank],false);
    }

    /// <summary>
    /// 设置相关的文本及按鈕
    /// </summary>
    public void SetObject()
    {
        //按钮的類型 Type  //搜索和被邀请的列表通过上一个界面的点击，将类型传进来使用
        nowType = (eFriendListType)(int)SafeManager.Instance.Get(SafeStringType.BE_Friend_ListType);

        ChangeText(DC.GetGameText(eGameText.LEVEL, nowLineFriend.lv.ToString()), ref ObjectList[(int)eObjName.Text_Line_PlayerLevel], false);
        ChangeText(nowLineFriend.playerName, ref ObjectList[(int)eObjName.Text_Line_PlayerName], false);
        ChangeText(DC.GetGameText(eGameText.POWER, nowLineFriend.fightingForce.ToString()), ref ObjectList[(int)eObjName.Text_Line_FightingForce], false);

        if (PlayerPic != null)
        {
            SetLinePic();
        }

    }

    private void SetLinePic()
    {
        #region LINE名字，头像

        PlayerPic.SetActive(false);
        ObjectList[(int)eObjName.Pic_Line_PlayerPic2].SetActive(false);

        string picurl = string.Empty;
        string name = string.Empty;

        LineFriend self = LineSDK_PORPG.instance.myProfile;

        // The name and picture come from DC.ID2LineFriend when it knows the MID, and the player's
        // own profile overrides both on the player's own row. If neither matches, the name stays
        // empty and an empty URL is requested.
        if (DC.ID2LineFriend.ContainsKey(nowLineFriend.playerMID))
        {
            name = GetName(DC.ID2LineFriend[nowLineFriend.playerMID].Name);
            picurl = DC.ID2LineFriend[nowLineFriend.playerMID].PicURL;
        }

        if (self != null && nowLineFriend.playerMID == self.mid)
        {
            picurl = self.PicURL;

            name = GetName(self.Name);
        }

        ChangeText(name, ref ObjectList[(int)eObjName.Text_Line_Name], false);
        LineFriendStruct requestFriend = nowLineFriend;
        LineSDK_PORPG.instance.GetLineFriendPic(picurl, (m) =>
        {
            // The download is asynchronous, so a result that arrives after the row has moved to
            // another friend, such as after a page change, is dropped.
            if (requestFriend != nowLineFriend) return;
            // A material without a texture means no picture was obtained, so the default card icon
            // is loaded into the second picture slot instead.
            if (m.mainTexture != null)
            {
                if (PlayerPic == null)
                {
                    return;
                }
                PlayerPic.renderer.material = m;
                PlayerPic.SetActive(true);
            }
            else
            {
                if (ObjectList[(int)eObjName.Pic_Line_PlayerPic2] == null)
                {
                    return;
                }

                string[] tempPicStringArray = new string[] { "soulcard_icon_default" };
                GameObject[] tempPicId = new GameObject[] { ObjectList[(int)eObjName.Pic_Line_PlayerPic2] };
                TeldatiaThread.Start(ChangeIconList(tempPicStringArray, tempPicId, false));

                ObjectList[(int)eObjName.Pic_Line_PlayerPic2].SetActive(true);
            }
        });

        #endregion
    }

    /// <summary>
    /// Cuts the name to a width of 20, counting each char below 128 as 1 and any other as 2. The
    /// char that reaches or passes 20 is kept, so ten wide chars end at 20 and 19 ASCII chars plus
    /// one wide char end at 21. The result is converted with the name label's font.
    /// </summary>
    private string GetName(string name_)
    {
        string result = string.Empty;

        // An empty name returns at once without reading the label's font.
        if (name_ == string.Empty)
        {
            return result;
        }


        int length = 0;
        foreach (char c in name_)
        {
            length += c < 128 ? 1 : 2;

            result = result + c;

            if (length >= 20)
            {
                break;
            }
        }

        Font font = ObjectList[(int)eObjName.Text_Line_Name].GetComponent<TextMesh>().font;

        result = LineSDK_PORPG.InvisibleString_ToVisible(result, font);

        return result;

    }

    /// <summary>
    /// change all objectlist state
    /// </summary>
    /// <param name="status"></param>
    public void SetObjectStatus(bool status)
    {
        // Null slots are skipped; all other children are switched together.
        foreach (UnityEngine.GameObject go in ObjectList)
        {
            if (go != null)
                go.SetActive(status);
        }
    }
}
