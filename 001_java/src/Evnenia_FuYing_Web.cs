/*
 * Shows a rules web page inside the game. The url comes from the FUYING_RULE_URL text, and the
 * browser is placed on the "page" child, sized from its TeldatiaPlane scaled by its transform.
 * DoStart opens it, DoGetMethod reopens or closes it when the "FuYing_In_Web_Apply" flag is
 * present, and DoDestroy sends CloseWebBrowser.
 */
using UnityEngine;
using System;

/// <summary>
/// 福英的網頁規則
/// </summary>
public class Evnenia_FuYing_Web : Evnenia_Base_Display, IDataCenterAdhesives
{
    private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];

    #region IDataCenterAdhesives 成員

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter, string.Empty, null);
        FindGameObject(ref mObjectList, iTargetObject);

        OpenWeb();
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // The flag is consumed once: true reopens, false closes, and the key is then removed, so
        // later calls do nothing until it is set again.
        if (SafeManager.Instance.Get("FuYing_In_Web_Apply") != null)
        {
            if ((bool)SafeManager.Instance.Get("FuYing_In_Web_Apply")) //說明瀏覽器已啟動
            {
                OpenWeb();
            }
            else //說明瀏覽器已關閉
            {
                ExceCommand(typeof(CloseWebBrowser).ToString());
            }
            SafeManager.Instance.Remove("FuYing_In_Web_Apply");
        }
    }

    public void DoDestroy()
    {
        ExceCommand(typeof(CloseWebBrowser).ToString());
    }

    #endregion

    public void OnMessageHandle(int iMsgCode, string iSender, params System.Object[] iObject)
    {
    }

    /// <summary>
    /// 開啟遊戲內建網頁
    /// </summary>
    private void OpenWeb()
    {
        TeldatiaPlane tempBackSize = mObjectList[(int)eObjName.page].GetComponent<TeldatiaPlane>();
        string iUrl = DC.GetGameText(eGameText.FUYING_RULE_URL);
        // Size is plane size times local scale; for example, a 400 by 300 plane at scale 0.5 gives
        // 200 by 150.
        Vector2 iBackSize = new Vector2(tempBackSize.width * mObjectList[(int)eObjName.page].transform.localScale.x,
                                        tempBackSize.height * mObjectList[(int)eObjName.page].transform.localScale.y);
        ExceCommand(typeof(OpenWebBrowser).ToString(), mObjectList[(int)eObjName.page], iUrl, iBackSize);
    }

    #region 枚舉定義

    public enum eObjName
    {
        None = -1,
        page,
        MAX
    }

    protected override Int32 GetEnumFromString(String iObjectName)
    {
        switch (iObjectName)
        {
            case "page": return (Int32)eObjName.page;
            default: return (Int32)eObjName.None;
        }
    }

    #endregion

}
