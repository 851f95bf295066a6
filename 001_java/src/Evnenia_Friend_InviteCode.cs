/// <summary>
/// 此腳本控制注册后及首页添加好友界面的交互
/// 两部分: 1.输入好友邀请码 2.查看自己邀请码 描述Sprite
/// </summary>
public class Evnenia_Friend_InviteCode : Evnenia_Base_Display, IDataCenterAdhesives
{
    #region variable

    /// <summary>
    /// Slot indices into ObjectList: friendInvite is the code input, enterLayer its key-in layer,
    /// and bound with boundShadow hold the bound-friend message.
    /// </summary>
    public enum eObjName
    {
        None = -1,
        sendInviteTitle,      //輸入標題提示
        sendInviteGoods,   //提交獎勵圖標
        friendInvite,//输入旬友的邀请码
        sendInviteBtn,       //提交好友邀請碼按鈕
        btnTitle,        //添加
        btnTitleShadow, //添加
        enterLayer,
        bound,
        boundShadow,
        MAX,
    }

    #region OverrideBase
    override protected int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "sendInviteTitle":
                return (int)eObjName.sendInviteTitle;
            case "sendInviteGoods":
                return (int)eObjName.sendInviteGoods;
            case "friendInvite":
                return (int)eObjName.friendInvite;
            case "sendInviteBtn":
                return (int)eObjName.sendInviteBtn;
            case "btnTitle":
                return (int)eObjName.btnTitle;
            case "btnTitleShadow":
                return (int)eObjName.btnTitleShadow;
            case "enterLayer":
                return (int)eObjName.enterLayer;
            case "bound":
                return (int)eObjName.bound;
            case "boundShadow":
                return (int)eObjName.boundShadow;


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

        // Captions, the button command and the reward icon are set once here; DoGetMethod only
        // updates the input state.
        SetObject();
    }

    public void DoGetMethod(UnityEngine.GameObject targetObject, object datacenter, string attentionData)
    {
        // Once a bound friend name is known, the row is locked: key input is disabled, the name is
        // shown in the input field, the submit button is hidden, and the binding message goes to
        // both label and shadow.
        if (DC.goodFriendName != string.Empty || DC.goodFriendName != string.Empty)
        {
            ObjectList[(int)eObjName.enterLayer].GetComponent<TeldatiaLayerKeyInText>().enabled = false;
            ChangeText(DC.goodFriendName, ref ObjectList[(int)eObjName.friendInvite], false);
            ObjectList[(int)eObjName.sendInviteBtn].SetActive(false);

            ChangeText(DC.GetGameText(eGameText.BINDING_FRIEND, DC.goodFriendName), ref ObjectList[(int)eObjName.bound], false);
            ChangeText(DC.GetGameText(eGameText.BINDING_FRIEND, DC.goodFriendName), ref ObjectList[(int)eObjName.boundShadow], false);

        }
        else
        {
            // Otherwise the typed code, held as the first text member's attention data, is copied
            // into BE_FriendsInviteID on every call, so the stored value follows the latest input.
            SafeManager.Instance.Set(SafeStringType.BE_FriendsInviteID, ObjectList[(int)eObjName.friendInvite].GetComponent<TeldatiaUIText>().textMember[0].attentionData);
        }
    }

    public void DoDestroy()
    {

    }

    /// <summary>
    /// 设置相关的文本及按鈕
    /// </summary>
    public void SetObject()
    {
        ChangeText(DC.GetGameText(eGameText.FIREND_MSG), ref ObjectList[(int)eObjName.sendInviteTitle], false);
        ChangeText(DC.GetGameText(eGameText.FRIEND_ENTER_INVITE_CODE), ref ObjectList[(int)eObjName.btnTitle], false);
        ChangeText(DC.GetGameText(eGameText.FRIEND_ENTER_INVITE_CODE), ref ObjectList[(int)eObjName.btnTitleShadow], false);

        // The submit button runs the GUIFriend_SendInviteBtn command, looked up by its type name.
        ObjectList[(int)eObjName.sendInviteBtn].GetComponent<ButtonExternBase>().command = typeof(GUIFriend_SendInviteBtn).ToString();

        // The reward icon comes from the FriendBounsData entry under [1]; when that entry is null,
        // no icon is loaded.
        FriendBounsData tempfriendBonus = DC.LoadSourceData<FriendBounsData>()[1];

        if (tempfriendBonus != null)
        {
            string[] tempPicStringArray = new string[] { tempfriendBonus.item.assetLittleIcon.ToString() };
            UnityEngine.GameObject[] tempPicId = new UnityEngine.GameObject[] { ObjectList[(int)eObjName.sendInviteGoods] };
            // The icon loads in a coroutine started through TeldatiaThread, so it may appear after
            // SetObject returns.
            TeldatiaThread.Start(ChangeIconList(tempPicStringArray, tempPicId, false));
        }
    }
}
