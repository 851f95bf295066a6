using UnityEngine;
using System.Collections.Generic;

/// <summary> 邀請朋友 </summary>
public class Evnenia_Friend_New_ShareFrame : Evnenia_Base_Display, IDataCenterAdhesives
{
    private static Dictionary<string, int> mEnumStringMap;
    /// <summary> object name type </summary>
    public enum eObjName
    {
        None = -1,
        /// <summary> 返回按鈕graphic </summary>
        backBtn,
        /// <summary> 返回按鈕TEXT </summary>
        backBtnText,
        titleName,
        titleNameShadow,
        V_Friend_BtnGroup,
        L_Friend_Invite1,
        L_Friend_Invite2,
        MAX,
    }

    /// <summary>object table </summary>
    public GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];

    // Use this for initialization
    void IDataCenterAdhesives.DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        SetUpData(datacenter, attentionData, targetObject);
        FindGameObject(ref this.ObjectList, this.gameObject);
        SetObject();
    }

    void IDataCenterAdhesives.DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
    }

    void IDataCenterAdhesives.DoDestroy()
    {
    }

    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "backBtn":
                return (int)eObjName.backBtn;
            case "backBtnText":
                return (int)eObjName.backBtnText;
            case "titleName":
                return (int)eObjName.titleName;
            case "titleNameShadow":
                return (int)eObjName.titleNameShadow;
            case "V_Friend_BtnGroup":
                return (int)eObjName.V_Friend_BtnGroup;
            case "L_Friend_Invite1":
                return (int)eObjName.L_Friend_Invite1;
            case "L_Friend_Invite2":
                return (int)eObjName.L_Friend_Invite2;
        }
        return (int)eObjName.None;
    }

    public enum BtnChild
    {
        Null = -1,

        iconText = 0,
        iconTextShadow,

        Max,
    }

    /// <summary>
    /// SetObject
    /// </summary>
    void SetObject()
    {
        ChangeText(DC.GetGameText(eGameText.BACK), ref this.ObjectList[(int)eObjName.backBtnText]);
        ChangeText("招待碼", ref this.ObjectList[(int)eObjName.titleName]);
        ChangeText("招待碼", ref this.ObjectList[(int)eObjName.titleNameShadow]);

        ChangeChild(ObjectList[(int)eObjName.L_Friend_Invite1],"發佈邀請");
        ChangeChild(ObjectList[(int)eObjName.L_Friend_Invite2],"直接邀請");

        ButtonGroup temp = this.ObjectList[(int)eObjName.V_Friend_BtnGroup].GetComponent<ButtonGroup>();

        if (temp == null)
        {
            return;
        }

        this.ObjectList[(int)eObjName.L_Friend_Invite1].GetComponent<ButtonExternBase>().command = typeof(GUIFriend_Share).ToString();
        this.ObjectList[(int)eObjName.L_Friend_Invite2].GetComponent<ButtonExternBase>().command = typeof(GUIFriend_Invite).ToString();
        
        GroupMember[] groupArray = new GroupMember[2] { 
            new GroupMember 
            {
                groupObject = this.ObjectList[(int)eObjName.L_Friend_Invite1],
                groupStatus = true,
            },
            new GroupMember 
            {
                groupObject = this.ObjectList[(int)eObjName.L_Friend_Invite2],
            } 
        };
        temp.SetGroupObject(groupArray);

        ExceCommand(typeof(GUIFriend_Share).ToString());

        // 隱藏發送邀請TAB
        this.ObjectList[(int)eObjName.V_Friend_BtnGroup].SetActive(false);
    }

    /// <summary>
    /// 修改btn 文字
    /// </summary>
    private void ChangeChild(GameObject tempO, string str)
    {
        for (int i = 0; i < tempO.transform.childCount; i++)
        {
            GameObject go = null;

            if (tempO.transform.GetChild(i).name == BtnChild.iconText.ToString())
            {
                go = tempO.transform.GetChild(i).gameObject;
            }
            if (tempO.transform.GetChild(i).name == BtnChild.iconTextShadow.ToString())
            {
                go = tempO.transform.GetChild(i).gameObject;
            }
            if (go != null)
            {
                ChangeText(str, ref go);
            }
        }
    }

    #region For builder
#if UNITY_EDITOR
    public static string[] GetButtionNameList()
    {
        return new[]
        {
            "L_Friend_Invite1"
        };
    }
#endif
    #endregion
}
