/*
 * Embeds a web page inside a panel. DoStart stores the data center, fills mObjectList by matching
 * child object names through GetEnumFromString, and then opens the browser on the "page" object.
 * DoDestroy closes the browser through a command, so the two calls bracket the browser's lifetime.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Evnenia_Home_Web : Evnenia_Base_Display, IDataCenterAdhesives
{
    // 物件列舉
    public enum eObjName
    {
        None = -1,

        close,
        page,

        MAX
    }

    private static Dictionary<string, int> _stringToEnumObjName = null;
    private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];

    #region override
    /// IDataCenterAdhesive 實作
    public void DoStart(GameObject iTargetObject, System.Object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter, string.Empty);
        FindGameObject(ref this.mObjectList, iTargetObject, null);

        OpenWeb();
    }
    // 取得所需的外部值
    public void DoGetMethod(GameObject iTargetObject, System.Object iDataCenter, string iAttentionData)
    {
    }

    public void DoDestroy()
    {
        ExceCommand(typeof(CloseWebBrowser).ToString(),
            new object[] {  });
    }
    #endregion Override
    
    private void OpenWeb()
    {
        // The browser takes the page object's visible size: the plane's width and height times the
        // object's local scale. For example, a width of 10 at scale 0.5 gives 5.
        TeldatiaPlane plane = this.mObjectList[(int)eObjName.page].GetComponent<TeldatiaPlane>();
        // The URL is read from SafeManager under "Home_Web_URL", with the OPTION_ACTIVITY_URL game
        // text passed as Get's second argument.
        string webAddr = (string)SafeManager.Instance.Get("Home_Web_URL", DC.GetGameText(eGameText.OPTION_ACTIVITY_URL));
        ExceCommand(typeof(OpenWebBrowser).ToString(),
            new object[] { this.mObjectList[(int)eObjName.page], 
                        webAddr,
                        new Vector2(plane.width*this.mObjectList[(int)eObjName.page].transform.localScale.x, plane.height*this.mObjectList[(int)eObjName.page].transform.localScale.y) });
    }

    /// <summary>
    /// 取得GameObject Enum值
    /// </summary>
    /// <param name="iObjectName">遊戲物件名稱</param>
    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "Global_ExitBtn":
                return (int)eObjName.close;
            case "page":
                return (int)eObjName.page;
        }

        // Names not listed here map to None, so FindGameObject leaves those children out of
        // mObjectList.
        return (int)eObjName.None;
    }
}
