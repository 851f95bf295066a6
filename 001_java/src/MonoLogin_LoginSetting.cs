/*
 * Fills the login settings page with the return label, the server-selection labels and the chosen
 * server's name. Start resolves the children, hides the FB button and registers SetServerList
 * under ResetLoginSetting before running it once. After that, the manager can refill the labels by
 * firing that event, and OnDestroy removes the handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonoLogin_LoginSetting : MonoBaseDisplay
{
    #region UI Object

    #region UI Object Enum
    /// <summary>
    /// UI物件列舉 本頁
    /// </summary>
    public enum eObjName
    {
        None = -1,
        title = 0,
        titleShadow,
        fbTitleText,
        contentText,
        fbBtn,
        serverTitleText,
        serverText,
        severNameText,
        selectBtn,
        btnText,
        btnTextShadow,
        backBtnText,
        MAX
    }
    #endregion

    #region UI Object String Dictionary

    private static Dictionary<string, int> C_uiObjStrDic = new Dictionary<string, int>()
    {
        {"title",(int)eObjName.title},
        {"titleShadow",(int)eObjName.titleShadow},
        {"fbTitleText",(int)eObjName.fbTitleText},
        {"contentText",(int)eObjName.contentText},
        {"fbBtn",(int)eObjName.fbBtn},
        {"serverTitleText",(int)eObjName.serverTitleText},
        {"serverText",(int)eObjName.serverText},
        {"severNameText",(int)eObjName.severNameText},
        {"selectBtn",(int)eObjName.selectBtn},
        {"btnText",(int)eObjName.btnText},
        {"btnTextShadow",(int)eObjName.btnTextShadow},
        {"backBtnText",(int)eObjName.backBtnText},
    };

    #endregion

    #region UI Object Array
    /// <summary>
    /// UI物件陣列
    /// </summary>
    GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];
    #endregion

    #endregion

    #region Enum -> String

    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "title": return (int)eObjName.title;

            case "titleShadow": return (int)eObjName.titleShadow;

            case "fbTitleText": return (int)eObjName.fbTitleText;

            case "contentText": return (int)eObjName.contentText;

            case "fbBtn": return (int)eObjName.fbBtn;

            case "serverTitleText": return (int)eObjName.serverTitleText;

            case "serverText": return (int)eObjName.serverText;

            case "severNameText": return (int)eObjName.severNameText;

            case "selectBtn": return (int)eObjName.selectBtn;

            case "btnText": return (int)eObjName.btnText;

            case "btnTextShadow": return (int)eObjName.btnTextShadow;

            case "backBtnText": return (int)eObjName.backBtnText;

        }
        return (int)eObjName.None;
    }
    #endregion

    void Start()
    {
        FindGameObject(ref ObjectList, gameObject);
        // Registering before the first SetServerList call means any later ResetLoginSetting event
        // refreshes the same labels that this first call sets.
        BeforeGameManager.instance.AddGameHandler(eBerforeGameHandleType.ResetLoginSetting,SetServerList);
        ChangeText(BeforeGameManager.instance.GetGameText(eNotSystemGameText.RETURN), ref ObjectList[(int)eObjName.backBtnText]);
        // The FB button is hidden on every start of this page.
        ObjectList[(int)eObjName.fbBtn].SetActive(false);

        SetServerList();
    }

    /// <summary>
    /// 釋放遊戲監聽事件
    /// </summary>
    void OnDestroy()
    {
        BeforeGameManager.instance.RemoveGameHandler(eBerforeGameHandleType.ResetLoginSetting);
    }

    /// <summary>
    /// Sets the static labels again on each call, then the server name; the same text goes to
    /// btnText and btnTextShadow so that they match.
    /// </summary>
    private void SetServerList()
    {
        ChangeText(BeforeGameManager.instance.GetGameText(eNotSystemGameText.SERVER_OPTION), ref ObjectList[(int)eObjName.serverTitleText]);
        ChangeText(BeforeGameManager.instance.GetGameText(eNotSystemGameText.CHANGE), ref ObjectList[(int)eObjName.btnText]);
        ChangeText(BeforeGameManager.instance.GetGameText(eNotSystemGameText.CHANGE), ref ObjectList[(int)eObjName.btnTextShadow]);
        ChangeText(BeforeGameManager.instance.GetGameText(eNotSystemGameText.NOW_CHOICE_SERVER), ref ObjectList[(int)eObjName.serverText]);

        var tempObj = BeforeGameManager.instance.GetServerList();

        // With no chosen server, the name label keeps its earlier text and is not cleared.
        var choiceServer = BeforeGameManager.instance.GetNowChoiceServer();

        //server
        if (choiceServer != null)
            ChangeText(choiceServer.server_name, ref ObjectList[(int)eObjName.severNameText]);
    }

    /// <summary>
    /// 呼叫LINE登入
    /// </summary>
    private static void CallLineLogin()
    {
        // Fires the same StartLINE_Login event as the login screen's LINE call.
        BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.StartLINE_Login);
    }
}
