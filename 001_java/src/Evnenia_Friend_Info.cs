/*
 * Fills one row of a paged friend list from state shared through SafeManager. Each row reads its
 * slot num from TeldatiaExtenGameItemBase, plus the current page and the FriendStruct[] list. The
 * absolute index is page times 4 plus slot. CheckFriendInfo fills the row when that index exists
 * and hides every child otherwise. SetObject writes the texts and picks the button caption and
 * review action by list type. It gives the absolute index to an Evnenia_Friend_InfoBtn on the
 * button and starts the icon load.
 */
using System;

/// <summary>
/// 显示好友列表里单个好友的信息
/// </summary>
public class Evnenia_Friend_Info : Evnenia_Base_Display, IDataCenterAdhesives
{
    #region variable
    //好友的类型
    private eFriendListType nowType = eFriendListType.Null;

    //上一个的类型
    private eFriendListType temp_Type = eFriendListType.Null;

    //存储单个符服对象
    private FriendStruct nowFriend;


    /// <summary>
    /// Slot of this row within a page; stays -1 until DoStart reads it from the item component.
    /// </summary>
    int num = -1;
    int nowPage;
    /// <summary>
    /// Length of the shared friend list; it keeps its previous value when the stored list is null.
    /// </summary>
    int limitCount;

    public enum eObjName
    {
        None = -1,
        icon,            //显示的玩家头像
        name,            //玩家的名字
        activity,        //玩家的AttackValue 活跃值
        level,           //玩家的等级              
        date,            //玩家的最后登录时間
        btn,             //删除或添加按钮
        btnTitle,        //删除或添加按钮的文本
        btnTitleShadow,  //删除或添加按钮的文本阴影
        Global_IconBase, //头像底框
        listBtn,         //把整個好友資料用按鈕包起來 
        MAX,
    }

    #region OverrideBase
    override protected int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "icon":
                return (int)eObjName.icon;
            case "name":
                return (int)eObjName.name;
            case "activity":
                return (int)eObjName.activity;
            case "level":
                return (int)eObjName.level;
            case "date":
                return (int)eObjName.date;
            case "btn":
                return (int)eObjName.btn;
            case "btnTitle":
                return (int)eObjName.btnTitle;
            case "btnTitleShadow":
                return (int)eObjName.btnTitleShadow;
            case "Global_IconBase":
                return (int)eObjName.Global_IconBase;
            case "listBtn":
                return (int)eObjName.listBtn;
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


        // The target must carry a TeldatiaExtenGameItemBase, whose num becomes this row's slot.
        num = targetObject.GetComponent<TeldatiaExtenGameItemBase>().num;

        // The page must already be stored in SafeManager as a boxed int, or the cast fails.
        nowPage = (int)SafeManager.Instance.Get(SafeStringType.BE_FriendPage);

        if (SafeManager.Instance.Get(SafeStringType.BE_Friend_List) != null)
            limitCount = (SafeManager.Instance.Get(SafeStringType.BE_Friend_List) as FriendStruct[]).Length;

        // CheckFriendInfo re-reads the page and list itself, so it can also be called later to
        // refresh the row.
        CheckFriendInfo();
    }

    public void DoGetMethod(UnityEngine.GameObject targetObject, object datacenter, string attentionData)
    {

    }

    public void DoDestroy()
    {

    }

    public void CheckFriendInfo()
    {
        nowPage = (int)SafeManager.Instance.Get(SafeStringType.BE_FriendPage);

        if (SafeManager.Instance.Get(SafeStringType.BE_Friend_List) != null)
            limitCount = (SafeManager.Instance.Get(SafeStringType.BE_Friend_List) as FriendStruct[]).Length;

        FindGameObject(ref ObjectList, TargetObject);

        // Example: page 2 with slot 3 gives index 11, shown only if the list holds at least 12
        // friends; with 9 friends, page 2 shows slot 0 (index 8) and hides slots 1 to 3.
        if ((nowPage * 4 + num) < limitCount)
        {
            nowFriend = (SafeManager.Instance.Get(SafeStringType.BE_Friend_List) as FriendStruct[])[nowPage * 4 + num];
            SetObjectStatus(true);
            SetObject();
        }
        else
        {
            SetObjectStatus(false);
        }
    }


    /// <summary>
    /// 设置相关的文本及按鈕
    /// </summary>
    public void SetObject()
    {
        //按钮的類型 Type  //搜索和被邀请的列表通过上一个界面的点击，将类型传进来使用
        nowType = (eFriendListType)(int)SafeManager.Instance.Get(SafeStringType.BE_Friend_ListType);

        // logic is used in every list-type branch below, so those branches need OpenReviewBtnLogic
        // on TargetObject.
        OpenReviewBtnLogic logic = TargetObject.GetComponent<OpenReviewBtnLogic>();
        // Every row's review logic targets the player review, whatever the list type.
        if (logic != null) logic.Target = OpenReviewBtnLogic.eTarget.GoToPlayerReview;

        ChangeText(DC.GetGameText(eGameText.LEVEL, nowFriend.lv.ToString()), ref ObjectList[(int)eObjName.level], false);
        ChangeText(nowFriend.playerName.ToString(), ref ObjectList[(int)eObjName.name], false);
        ChangeText(nowFriend.GetLastLoginTime(), ref ObjectList[(int)eObjName.date], false);
        ChangeText(DC.GetGameText(eGameText.ACTIVITY) + nowFriend.activeScore.ToString(), ref ObjectList[(int)eObjName.activity], false);

        #region 判斷好友列表的類型
        // In the plain friend list the action button is hidden and its captions cleared, while the
        // review logic is still given the delete caption.
        if (nowType == eFriendListType.Friend)//说明是好友列表
        {
            ChangeText(string.Empty, ref ObjectList[(int)eObjName.btnTitle], false);
            ChangeText(string.Empty, ref ObjectList[(int)eObjName.btnTitleShadow], false);
            ObjectList[(int)eObjName.btn].SetActive(false);

            logic.SetObjects(nowFriend.playerID, eSubFunction.Friend, eGameText.FRIEND_DELETE);

        }
        else if (nowType == eFriendListType.Delete)//说明是刪除列表列表
        {
            ChangeText(DC.GetGameText(eGameText.FRIEND_DELETE), ref ObjectList[(int)eObjName.btnTitle], false);
            ChangeText(DC.GetGameText(eGameText.FRIEND_DELETE), ref ObjectList[(int)eObjName.btnTitleShadow], false);
            ObjectList[(int)eObjName.btn].SetActive(true);

            logic.SetObjects(nowFriend.playerID, eSubFunction.Friend, eGameText.FRIEND_DELETE);

        }
        else if (nowType == eFriendListType.Search || nowType == eFriendListType.Recommend) //说明是搜索列表列表
        {
            ChangeText(DC.GetGameText(eGameText.FRIEND_INVITE), ref ObjectList[(int)eObjName.btnTitle], false);
            ChangeText(DC.GetGameText(eGameText.FRIEND_INVITE), ref ObjectList[(int)eObjName.btnTitleShadow], false);
            ObjectList[(int)eObjName.btn].SetActive(true);

            logic.SetObjects(nowFriend.playerID, eSubFunction.Friend, eGameText.FRIEND_INVITE);

        }
        #endregion

        //按钮的index对应单个玩家的信息
        if (ObjectList[(int)eObjName.btn].GetComponent<Evnenia_Friend_InfoBtn>() == false)
            ObjectList[(int)eObjName.btn].AddComponent<Evnenia_Friend_InfoBtn>();
        ObjectList[(int)eObjName.btn].GetComponent<Evnenia_Friend_InfoBtn>().num = nowPage * 4 + num;

        #region 玩家頭像
        string spriteName = string.Empty;
        // The partner's small icon is used when partnerID is positive and the goods lookup finds
        // it; otherwise the default card icon name is used.
        if (nowFriend.partnerID > 0)
        {
            BagGoods item = EquipItemProxy.GetGoods(nowFriend.partnerID);
            if(item != null)
            {
                spriteName = item.GetDetailProxy().assetLittleIcon;
            }
            else
            {
                spriteName = "soulcard_icon_default";
            }
        }
        else
            spriteName = "soulcard_icon_default";

        if (spriteName != string.Empty)
        {
            string[] tempPicStringArray = new string[] { spriteName };
            UnityEngine.GameObject[] tempPicId = new UnityEngine.GameObject[] { ObjectList[(int)eObjName.icon] };
            if (ObjectList[(int)eObjName.icon] != null)
            {
                // The icon loads in a coroutine started through TeldatiaThread, so it may appear
                // after SetObject returns.
                TeldatiaThread.Start(ChangeIconList(tempPicStringArray, tempPicId, false));
            }
        }
        #endregion
    }

    /// <summary>
    /// change all objectlist state
    /// </summary>
    /// <param name="status"></param>
    public void SetObjectStatus(bool status)
    {
        // Shows or hides every child in ObjectList together; rows past the end of the list are
        // blanked this way.
        foreach (UnityEngine.GameObject go in ObjectList)
        {
            go.SetActive(status);
        }
    }
}
