/*
 * Shows a friend tutorial page inside an embedded web browser. DoStart binds the named children
 * under the target object, opens a browser over the page object at the tutorial URL, and sets the
 * title and its shadow to the same text. DoDestroy closes the browser again.
 */
using UnityEngine;
using System.Collections.Generic;

public class Evnenia_Friend_Tutorial : Evnenia_Base_Display, IDataCenterAdhesives
{
    public enum eObjName
    {
        None = -1,

        close,
        page,
        title,
        titleShadow,

        MAX,
    }
    
    private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];
    private static Dictionary<string, int> mEnumStringMap;

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // Empty attention data and no target are passed here; the target is used only to search
        // for children in the next step.
        SetUpData(iDataCenter, string.Empty, null);
    this.FindGameObject(ref mObjectList, iTargetObject);
        OpenWeb();

        string gameText = DC.GetGameText(eGameText.LINE_FRIEND_TUTORIALS);
        ChangeText(gameText, ref mObjectList[(int)eObjName.title]);
        ChangeText(gameText, ref mObjectList[(int)eObjName.titleShadow]);
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
    
    }

    public void DoDestroy() 
    {
        ExceCommand(typeof(CloseWebBrowser).ToString());
    }

    //Browserplane Size
    private void OpenWeb()
    {
        TeldatiaPlane teldatiaPlane = mObjectList[(int)eObjName.page].GetComponent<TeldatiaPlane>();

        string url = DC.GetGameText(eGameText.LINE_FRIEND_TUTORIALS_URL);
        TeldatiaDebug.LogWarning("URL " + url);

        // The browser size is the plane's width and height multiplied by the page object's local
        // scale, for example width 400 at scale x 0.5 gives 200.
        ExceCommand(typeof(OpenWebBrowser).ToString(), mObjectList[(int)eObjName.page], url, new Vector2(teldatiaPlane.width * mObjectList[(int)eObjName.page].transform.localScale.x, teldatiaPlane.height * mObjectList[(int)eObjName.page].transform.localScale.y));
    }

    //---------------------Util------------------------------//
    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            // The close slot is bound from a child named Global_ExitBtn, not one named close.
            case "Global_ExitBtn":
                return (int)eObjName.close;
            case "page":
                return (int)eObjName.page;
            case "title":
                return (int)eObjName.title;
            case "titleShadow":
                return (int)eObjName.titleShadow;
        }

        return (int)eObjName.None;
    }
}
