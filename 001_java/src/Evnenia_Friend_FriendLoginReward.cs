/// <summary>
/// 此腳本控制好友登錄領取獎勵
/// </summary>
public class Evnenia_Friend_FriendLoginReward : Evnenia_Base_Display,IDataCenterAdhesives
{
    #region variable

    /// <summary>
    /// Slot indices into ObjectList; MAX is the slot count used to size the array.
    /// </summary>
    public enum eObjName
    {
        None = -1,
        friendLoginTitle,      //標題Text    
        friendLoginGoods,      //好友登錄獎勵圖標
        friendLoginTime,       //還能領取多少次
        friendLoginBtn,        //領取獎勵按鈕
        bonusTip,              //好友登錄輸入時的提示語
        MAX,
    }

    #region OverrideBase
    override protected int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "friendLoginTitle":
                return (int)eObjName.friendLoginTitle;
            case "friendLoginGoods":
                return (int)eObjName.friendLoginGoods;
            case "friendLoginTime":
                return (int)eObjName.friendLoginTime;
            case "friendLoginBtn":
                return (int)eObjName.friendLoginBtn;
            case "bonusTip":
                return (int)eObjName.bonusTip;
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
        // Order matters: the data center is bound first, then the children are found under
        // TargetObject, and only then does SetObject write into them.
        SetUpData(datacenter, attentionData, targetObject);
        FindGameObject(ref ObjectList, TargetObject);
        SetObject();
    }

    /// <summary>
    /// This runs when the screen's data refreshes, and rewrites the remaining-count line each time.
    /// </summary>
    public void DoGetMethod(UnityEngine.GameObject targetObject, object datacenter, string attentionData)
    {
        // friendRewardLeftTimes doubles as a status code: a positive count shows the bonus tip and
        // the received-to-maximum line, while zero or a negative value hides the tip and picks a
        // different message.
        if (DC.friendRewardLeftTimes > 0)
        {
            ObjectList[(int)eObjName.bonusTip].SetActive(true);
            // The DIVIDE game text is filled with the received count and the
            // MAX_FRIEND_LOGIN_REWARD_TIMES setting, e.g. 2 and 5, and appended to the reward
            // label.
            ChangeText(DC.GetGameText(eGameText.FRIEND_GOOD_FIREND_REWARD) + DC.GetGameText(eGameText.DIVIDE, DC.friendLoginReceiveTimes.ToString(), DC.GetOtherSettings(eOtherSettings.MAX_FRIEND_LOGIN_REWARD_TIMES).ToString()), ref ObjectList[(int)eObjName.friendLoginTime]);
        }
        else
        {
            ObjectList[(int)eObjName.bonusTip].SetActive(false);

            if (DC.friendRewardLeftTimes == -1)// -1 is FULL
            {
                ChangeText(DC.GetGameText(eGameText.FRIEND_TODAY_RECIVE_FULL), ref ObjectList[(int)eObjName.friendLoginTime]);
            }
            else if (DC.friendRewardLeftTimes == -2) // -2 is not have
            {
                ChangeText(DC.GetGameText(eGameText.FRIEND_NO_HAVE_LOGIN_REWARD), ref ObjectList[(int)eObjName.friendLoginTime]);
            }
            else
            {
                ChangeText(DC.GetGameText(eGameText.FRIEND_TODAY_GIFT_COUNT) + DC.GetGameText(eGameText.DIVIDE, DC.friendLoginReceiveTimes.ToString(), DC.GetOtherSettings(eOtherSettings.MAX_FRIEND_LOGIN_REWARD_TIMES).ToString()), ref ObjectList[(int)eObjName.friendLoginTime]);
            }
        }
    }

    public void DoDestroy()
    {

    }

    /// <summary>
    /// 設置相關的文本及按鈕
    /// </summary>
    public void SetObject()
    {
        //初始化領取獎勵按鈕
        ObjectList[(int)eObjName.friendLoginBtn].GetComponent<ButtonExternBase>().command = typeof(GUIFriend_GetFriendLogInGift).ToString();
        // The title shows the invite-code tip text once at start; DoGetMethod does not change it.
        ChangeText(DC.GetGameText(eGameText.FRIEND_ENTER_INVITE_CODE_TIP), ref ObjectList[(int)eObjName.friendLoginTitle]);
    }
}
