/*
 * Shows a web page inside the GUI. DoStart chooses a title and URL from SafeManager keys and game
 * text, wires the close button and runs OpenWebBrowser over the page object. DoDestroy clears the
 * keys, runs any stored callback and runs CloseWebBrowser.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TeldatiaRuntime;

using P31RestKit;

public class Evnenia_GlobalActivity_Web : Evnenia_Base_Display, IDataCenterAdhesives
{
    public enum eObjName { None = -1, close, title, page, MAX }
    private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];

    private string titleName = string.Empty;
    private string url = string.Empty;

    private System.Action cancelAction;

    #region IDataCenterAdhesives implementation
    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter);
        FindGameObject(ref mObjectList, iTargetObject);

        // The bonus key is used once: it is removed right after use, so the next opening shows the
        // activity page unless the key is set again.
        if (SafeManager.Instance.ContainsKey("UI_Activity_Bonus"))
        {
            // A stored title overrides the default text in both branches. Here the URL is the
            // bonus gift text formatted with GetFB_ID's value, the chosen server's id and the
            // player ID.
            titleName = SafeManager.Instance.Get("SAMSUNG_Title", DC.GetGameText(eGameText.GET_OFFICAIL_BONUS_BTN_TEXT)).ToString();
            int _serverCode = BeforeGameManager.instance.GetNowChoiceServer().server_id;
            string _fbID = BeforeGameManager.instance.GetFB_ID();
            url = DC.GetGameText(eGameText.GET_OFFICIAL_BONUS_GIFT_URL, _fbID, _serverCode, DC.playerID);
            cancelAction = SafeManager.Instance.Get("SAMSUNG_CallBack", null) as System.Action;
            
            SafeManager.Instance.Remove("UI_Activity_Bonus");
        }
        else
        {
            titleName = SafeManager.Instance.Get("SAMSUNG_Title", DC.GetSubFunctionData(eSubFunction.Action).name).ToString();

            url = DC.GetGameText(eGameText.OPTION_ACTIVITY_URL);
            cancelAction = SafeManager.Instance.Get("SAMSUNG_CallBack", null) as System.Action;
        }

        ChangeText(titleName, ref mObjectList[(int)eObjName.title], true);

        var _logic = AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.close]);
        // Close sends message 211 to the module named after this class.
        _logic.OnButtonUpHandle = () => TeldatiaModuleManager.Instance.SendMessage(typeof(Evnenia_GlobalActivity_Web).ToString(), 211);
        
        OpenWeb();
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
    }

    public void DoDestroy()
    {
        SafeManager.Instance.Remove("SAMSUNG_Title");
        SafeManager.Instance.Remove("SAMSUNG_Url");
        SafeManager.Instance.Remove("SAMSUNG_CallBack");

        // Any stored callback runs before the browser is closed.
        if (cancelAction != null) cancelAction();
        ExceCommand(typeof(CloseWebBrowser).ToString());
    }
    #endregion IDataCenterAdhesives implementation

    #region help functions

    private void OpenWeb()
    {
        var _plane = mObjectList[(int)eObjName.page].GetComponent<TeldatiaPlane>();
        var _url = url;
        // The size is the plane's size times the page's local scale; for example, 400 by 300 at
        // scale 2 by 1.5 gives 800 by 450.
        ExceCommand(typeof(OpenWebBrowser).ToString(), mObjectList[(int)eObjName.page], _url, new Vector2(_plane.width * mObjectList[(int)eObjName.page].transform.localScale.x, _plane.height * mObjectList[(int)eObjName.page].transform.localScale.y));
    }

    #endregion help functions

    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName) 
        {
            case "Global_ExitBtn": return (int)eObjName.close;
            case "title": return (int)eObjName.title;
            case "page": return (int)eObjName.page;
        }
        return -1;
    }
}
