using UnityEngine;
using System.Collections.Generic;

public class Evnenia_Friend_SearchFrom : Evnenia_Base_Display, IDataCenterAdhesives
{
    private static Dictionary<string, int> mEnumStringMap;
    /// <summary> object name type </summary>
    public enum eObjName
    {
        None = -1,

        title,
        enter,
        btn,

        btnTitle,
        btnTitleShadow,

        MAX,
    }

    /// <summary>object table </summary>
    public GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];
    private string keyWord = string.Empty;

    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "title":
                return (int)eObjName.title;
            case "enter":
                return (int)eObjName.enter;
            case "btn":
                return (int)eObjName.btn;
            case "btnTitle":
                return (int)eObjName.btnTitle;
            case "btnTitleShadow":
                return (int)eObjName.btnTitleShadow;
        }

        return (int)eObjName.None;
    }

    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        SetUpData(datacenter, attentionData, targetObject);
        FindGameObject(ref this.ObjectList, gameObject);
        SetObject();
    }

    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
        keyWord = this.ObjectList[(int)eObjName.enter].GetComponent<TeldatiaUIText>().textMember[0].attentionData;    

        SafeManager.Instance.Set("BE_Friend_SearchName", keyWord);
        
    }

    public void DoDestroy()
    {
    }

    /// <summary>
    /// set text or shader
    /// </summary>
    public void SetObject()
    {
        // 標題
        ChangeText(DC.GetGameText(eGameText.ENTER_PLAYER_NAME), ref this.ObjectList[(int)eObjName.title]);
        ChangeText(DC.GetGameText(eGameText.FRIEND_FIND), ref this.ObjectList[(int)eObjName.btnTitle]);
        ChangeText(DC.GetGameText(eGameText.FRIEND_FIND), ref this.ObjectList[(int)eObjName.btnTitleShadow]);
        
        this.ObjectList[(int)eObjName.btn].GetComponent<ButtonExternBase>().command = typeof(GUIFriend_FriendSearch).ToString();

        this.gameObject.SendMessage(EffectStatus.ButtonOver.ToString());
    }

    #region For builder
    #if UNITY_EDITOR
    public static string[] GetButtionNameList()
    {
        return new[]
        {
            "back",
            "right"
        };
    }

    public static string GetLanguageName()
    {
        return "Friend_FriendSearch";
    }
    #endif
    #endregion
    
}
