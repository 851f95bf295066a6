/*
 * Shows one friend icon in the invite grid. DoGetMethod binds it through attentionData written by
 * the invite page, then shows the friend's picture or a default icon, the shortened name, and an
 * unselected mark. Tapping toggles the friend's ID in the shared BE_FriendFBInviteIDs list, up to
 * INVATE_FRIEND_LIMIT. Friend_EndRequestFBPic messages for this icon's page refresh its picture.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Evnenia_Friend_New_InviteFriendIcon : Evnenia_Base_Display, IDataCenterAdhesives
{
    public enum eObjName
    {
        None = -1,
        choose,
        iconEmptyPlan,
        iconName,
        MAX
    }
    private GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];
    private TeldatiaFacebook_PORPG.FBFrindeInfo friendInfo;
    /// <summary>
    /// Stays -1 until bound, so picture messages are ignored before SetFriend runs.
    /// </summary>
    private int page = -1;
    private Font font;
    /// <summary>
    /// Name width in world units, equal to the layer width times its x scale, used to shorten long
    /// names.
    /// </summary>
    private float textWidth;

    #region IDataCenterAdhesives 成员

    void IDataCenterAdhesives.DoStart(GameObject targetObject, object datacenter, String attentionData)
    {
        // An empty attention string is passed here, so binding happens in DoGetMethod.
        SetUpData(datacenter, string.Empty, targetObject);
        FindGameObject(ref ObjectList, TargetObject);
        font = ObjectList[(int)eObjName.iconName].GetComponent<TextMesh>().font;
        textWidth = TargetObject.GetComponent<TeldatiaLayerBase>().width * TargetObject.transform.localScale.x;
        SetBtnLogic();
        DC.OnMessageHandle += OnMessageHandle;
    }

    void IDataCenterAdhesives.DoGetMethod(GameObject targetObject, object datacenter, String attentionData)
    {
        // Rebinds only when new, non-empty data arrives, so repeated calls with the same data do
        // nothing.
        if (!String.IsNullOrEmpty(attentionData) && AttentionData != attentionData)
        {
            AttentionData = attentionData;
            SetFriend();
            SetObject();
        }
    }

    void IDataCenterAdhesives.DoDestroy()
    {
        DC.OnMessageHandle -= OnMessageHandle;
    }

    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "choose":
                return (int)eObjName.choose;
            case "iconEmptyPlan":
                return (int)eObjName.iconEmptyPlan;
            case "iconName":
                return (int)eObjName.iconName;
            default:
                return (int)eObjName.None;
        }
    }

    #endregion

    //接收訊息
    public void OnMessageHandle(int iMsgCode, String iSender, params System.Object[] iObject)
    {
        // iObject[0] is the page number sent by RequestFriendPicMat.
        if (iMsgCode == (int)eUIMsgCode.Friend_EndRequestFBPic && page == (int)iObject[0])
        {
            SetMaterial();
        }
    }

    //設置好友資訊
    private void SetFriend()
    {
        string[] strs = AttentionData.Split(',');
        page = int.Parse(strs[0]);
        int index = int.Parse(strs[1]);
        // The overall index selects the friend from the module's UnInviteFBFriends array; the page
        // value is used only to filter picture messages.
        friendInfo = GetGUIModule<GUIFacebookModule>().UnInviteFBFriends[index];
    }

    //設置物件文字狀態
    public void SetObject()
    {
        string[] iconId = new string[] { "soulcard_icon_default" };
        GameObject[] tempObject = new GameObject[] { ObjectList[(int)eObjName.iconEmptyPlan] };
        Material mat = GetGUIModule<GUIFacebookModule>().GetFriendPicMaterial(friendInfo.id);
        if (mat == null)
        {
            // With no picture yet, a coroutine loads the default icon, and the callback writes
            // tempObject[0] back into the iconEmptyPlan slot.
            TeldatiaThread.Start(ChangeIconList(iconId, tempObject, false, () => ObjectList[(int)eObjName.iconEmptyPlan] = tempObject[0]));
        }
        else
        {
            ObjectList[(int)eObjName.iconEmptyPlan].renderer.material = mat;
        }

        string name = Evnenia_Guide_Name.GetAutoStringWhithOmit(friendInfo.name, textWidth, font);
        ChangeText(name, ref ObjectList[(int)eObjName.iconName]);
        // Rebinding always resets the selection mark to hidden.
        ObjectList[(int)eObjName.choose].SetActive(false);
    }

    //設置按鈕事件
    void SetBtnLogic()
    {
        var onButtonUpLogic = AddComponent<OnButtonUpDelegateBtnLogic>(TargetObject);
        onButtonUpLogic.OnButtonUpHandle = () =>
        {
            bool active = !ObjectList[(int)eObjName.choose].activeSelf;
            List<System.String> ids = new List<string>();
            ids = (List<string>)SafeManager.Instance.Get("BE_FriendFBInviteIDs", ids);
            int eachInvitedLimited = DC.GetOtherSettings(eOtherSettings.INVATE_FRIEND_LIMIT);//一次邀請上限
            // Only adding is limited. For example, with a limit of 30 and 30 selected, a further
            // tap shows the limit dialog, while deselecting always works.
            if (active && ids.Count >= eachInvitedLimited)      //超過一次邀請上限
            {
                DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.INVITE_FRIEND_RAWED), DC.GetGameText(eGameText.MSG_C_SINGLE_INVITE_COUNT_LIMIT, eachInvitedLimited), DC.GetGameText(eGameText.CONFIRM));
            }
            else
            {
                if (active)
                {
                    ids.Add(friendInfo.id);
                }
                else
                {
                    ids.Remove(friendInfo.id);
                }
                // Stores the list back, which is needed the first time, when Get returned the new
                // default list.
                SafeManager.Instance.Set("BE_FriendFBInviteIDs", ids);    //Callback判斷
                ObjectList[(int)eObjName.choose].SetActive(active);
            }


        };
    }

    private void SetMaterial()
    {
        // Without a picture the current icon is left as it is.
        Material mat = GetGUIModule<GUIFacebookModule>().GetFriendPicMaterial(friendInfo.id);
        if (mat != null)
        {
            ObjectList[(int)eObjName.iconEmptyPlan].renderer.material = mat;
        }
    }
}
