/*
 * Sets up the main menu's eight feature buttons plus a service button. Each feature button is a
 * container object, whose name ends in "N", with children found by name: an inner button, a "dark"
 * cover, a "tip" badge and a "tipLight" marker. DoStart finds the containers and gives each inner
 * button the type name of the screen it opens. It also locks or unlocks buttons by
 * DC.CanUseSubFunction, sets badges and markers, subscribes to DC messages and gives the service
 * button a handler that opens a web view. Later messages refresh only the badges or the markers,
 * while locks and commands are set once at start.
 */
using UnityEngine;
using System;

/// <summary>
/// 主選單
/// </summary>
public class Evnenia_Global_Menu : Evnenia_Base_Display, IDataCenterAdhesives
{
    #region 自訂Enum
    /// <summary>
    /// 圖示文字物件列舉
    /// </summary>
    private enum eIconObjName
    {
        None = -1,
        text,
        Max
    }

    /// <summary>
    /// 物件列舉
    /// </summary>
    private enum eObjName
    {
        None = -1,
        activityBtn,
        storeBtn,
        friendBtn,
        mailBtn,
        bagBtn,
        settingBtn,
        accountSetBtn,
        fbFansBtn,
        serviceBtn,
        MAX
    }
    #endregion

    /// <summary>
    /// 物件群
    /// </summary>
    private GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];

    #region Start、Destroy
    /// <summary>
    /// Start
    /// </summary>
    /// <param name="iTargetObject">根物件</param>
    /// <param name="iDataCenter">數據中心</param>
    /// <param name="iAttentionData">特別資料字串(格式：參數，參數...)</param>
    public void DoStart(GameObject iTargetObject, System.Object iDataCenter, string iAttentionData)
    {
        // 設置共通UI
        SetUpData(iDataCenter);

        // 尋找物件
        FindGameObject(ref m_objectList, iTargetObject);

        // 設置執行的下個階層
        SetCommand();

        // 設置按鈕鎖
        UpdateBtnLock();

        // 設置頭像與等級
        UpdateTip();

        // 設置教學Tip
        UpdateTipLight();

        // 添加訊息吃到事件
        DC.OnMessageHandle += new DataModuleMsgHandle(OnMessageHandle);

        // 服務按鈕
        m_objectList[(int)eObjName.serviceBtn].AddComponent<OnButtonUpDelegateBtnLogic>().OnButtonUpHandle = delegate()
        {
            // Looks up the DataModule for its business type and the chosen server. It passes the
            // MAIL_URL text, player id, server id and business type as strings to the web view
            // call, whose callback does nothing.
            IDataForLogic dataModule = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
            int businesseType = dataModule.storeService.GetBusinesseType();
            ServerList l_serverList = BeforeGameManager.instance.GetNowChoiceServer();
            SAMSUNGClient_PORPG.instance.OpenThirdTransactionWebView(DC.GetGameText(eGameText.MAIL_URL), false, delegate() { }, DC.playerID.ToString(), l_serverList.server_id.ToString(), businesseType.ToString());
        };
    }

    public void DoGetMethod(GameObject iTargetObject, System.Object iDataCenter, string iAttentionData) { }

    /// <summary>
    /// Destroy
    /// </summary>
    public void DoDestroy()
    {
        // Removes the handler added in DoStart. Without this, the event would still reference this
        // object after destruction.
        DC.OnMessageHandle -= OnMessageHandle;
    }
    #endregion
    #region - OnDCMessageHandler -
    /// <summary>
    /// 處理數據中心發射的訊息
    /// </summary>
    /// <param name="iMsgCode">訊息代號</param>
    /// <param name="iSender">訊息發送者名字</param>
    /// <param name="iObject">額外物件</param>
    public void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        // Message codes other than these two are ignored.
        switch ((eMsgCode)iMsgCode)
        {
            case eMsgCode.UpdateHomePageMessageCount:
                UpdateTip();
                break;
            case eMsgCode.TeachingTips:
                UpdateTipLight();
                break;
        }
    }
    #endregion

    #region - UpdateBtnLock -
    /// <summary>
    /// 更新按鈕鎖
    /// </summary>
    private void UpdateBtnLock()
    {
        // A usable feature enables the inner button's collider and hides "dark". A locked one
        // enables the container's collider instead and shows "dark". For storeBtn the container is
        // "moneyBtnN" and the inner button "moneyBtn". The service button is not in this list and
        // is never locked here.
        Action<eObjName, eSubFunction> change = delegate(eObjName iEObjName, eSubFunction iESubFunc)
        {
            bool isUse = DC.CanUseSubFunction(iESubFunc);
            m_objectList[(int)iEObjName].GetComponent<BoxCollider>().enabled = !isUse;
            m_objectList[(int)iEObjName].transform.FindTransform(GetNameFromEnum(iEObjName)).GetComponent<BoxCollider>().enabled = isUse;
            m_objectList[(int)iEObjName].transform.FindTransform("dark").gameObject.SetActive(!isUse);
        };

        change(eObjName.activityBtn, eSubFunction.Action);
        change(eObjName.storeBtn, eSubFunction.Billing);
        change(eObjName.friendBtn, eSubFunction.Friend);
        change(eObjName.mailBtn, eSubFunction.Mail);
        change(eObjName.bagBtn, eSubFunction.Backpack);
        change(eObjName.settingBtn, eSubFunction.Setting);
        change(eObjName.accountSetBtn, eSubFunction.AccountSet);
        change(eObjName.fbFansBtn, eSubFunction.FBFans);
    }
    #endregion

    #region - UpdateTip -
    /// <summary>
    /// 更新Tip
    /// </summary>
    private void UpdateTip()
    {
        Action<eObjName, eSubFunction> change = delegate(eObjName iEObjName, eSubFunction iESubFunc)
        {
            // Backpack is the only button whose badge shows a number. The others just show or hide
            // "tip" depending on whether the count is above zero.
            if (iESubFunc != eSubFunction.Backpack)
            {
                bool isShow = DC.homePageService.GetFunctionExclamation(iESubFunc) > 0;
                m_objectList[(int)iEObjName].transform.FindTransform("tip").gameObject.SetActive(isShow);
            }
            else
            {
                int count = DC.homePageService.GetFunctionExclamation(iESubFunc);
                // With a count of 7, the "text" child under "tip" is found through GetIconText and
                // set to "7" before the badge is shown. If that child is missing, the badge is
                // left as it was.
                if (count == 0) { m_objectList[(int)iEObjName].transform.FindTransform("tip").gameObject.SetActive(false); }
                else
                {
                    GameObject[] objs = new GameObject[(int)eIconObjName.Max];
                    FindGameObject(ref objs, m_objectList[(int)iEObjName].transform.FindTransform("tip").gameObject, GetIconText);
                    if (objs[0] != null)
                    {
                        ChangeText(string.Format("{0}", count), ref objs[(int)eIconObjName.text]);
                        m_objectList[(int)iEObjName].transform.FindTransform("tip").gameObject.SetActive(true);
                    }
                }
            }
        };

        change(eObjName.activityBtn, eSubFunction.Action);
        change(eObjName.storeBtn, eSubFunction.Billing);
        change(eObjName.friendBtn, eSubFunction.Friend);
        change(eObjName.mailBtn, eSubFunction.Mail);
        change(eObjName.bagBtn, eSubFunction.Backpack);
        change(eObjName.settingBtn, eSubFunction.Setting);
        change(eObjName.accountSetBtn, eSubFunction.AccountSet);
        change(eObjName.fbFansBtn, eSubFunction.FBFans);
    }
    #endregion
    #region - UpdateTipLight -
    /// <summary>
    /// 更新Tip光
    /// </summary>
    private void UpdateTipLight()
    {
        Action<eObjName, eSubFunction> change = delegate(eObjName iEObjName, eSubFunction iESubFunc)
        {
            // The marker follows DC.homePageService.isSubFunctionInPlayerPrefs for each feature
            // and is refreshed on TeachingTips messages.
            bool isShow = DC.homePageService.isSubFunctionInPlayerPrefs(iESubFunc);
            m_objectList[(int)iEObjName].transform.FindTransform("tipLight").gameObject.SetActive(isShow);
        };

        change(eObjName.activityBtn, eSubFunction.Action);
        change(eObjName.storeBtn, eSubFunction.Billing);
        change(eObjName.friendBtn, eSubFunction.Friend);
        change(eObjName.mailBtn, eSubFunction.Mail);
        change(eObjName.bagBtn, eSubFunction.Backpack);
        change(eObjName.settingBtn, eSubFunction.Setting);
        change(eObjName.accountSetBtn, eSubFunction.AccountSet);
        change(eObjName.fbFansBtn, eSubFunction.FBFans);
    }
    #endregion

    #region - SetCommand -
    /// <summary>
    /// 設置執行的下個階層
    /// </summary>
    private void SetCommand()
    {
        // The command goes on the ButtonExternBase of the inner child, not the container. It is
        // the type name string of the target screen class, for example UI_Global_Option_Item for
        // the bag.
        Action<eObjName, string> change = delegate(eObjName iEObjName, string iCommand)
        {
            GameObject objClose = m_objectList[(int)iEObjName].transform.FindTransform(GetNameFromEnum(iEObjName)).gameObject;
            ButtonExternBase externBtn = objClose.GetComponent<ButtonExternBase>();
            externBtn.SetCommand(iCommand);
        };

        change(eObjName.activityBtn, typeof(UI_Global_Option_Activity).ToString());
        change(eObjName.storeBtn, typeof(UI_Global_Option_Store_AndSetKeyFromMenu).ToString());
        change(eObjName.friendBtn, typeof(UI_Global_Option_Friend).ToString());
        change(eObjName.mailBtn, typeof(UI_Global_Option_Mail).ToString());
        change(eObjName.bagBtn, typeof(UI_Global_Option_Item).ToString());
        change(eObjName.settingBtn, typeof(UI_Global_Option_Setting).ToString());
        change(eObjName.accountSetBtn, typeof(UI_Global_Option_AccountSet).ToString());
        change(eObjName.fbFansBtn, typeof(UI_Global_Option_FBFansBtn).ToString());
    }
    #endregion
    #region - GetIconText -
    /// <summary>
    /// 取得圖示文字
    /// </summary>
    /// <param name="iObjectEnum">物件列舉字串</param>
    /// <returns>物件列舉</returns>
    private int GetIconText(string iObjectEnum)
    {
        // "text" is the only name mapped when searching a badge. Any other name gives None.
        switch (iObjectEnum)
        {
            case "text": return (int)eIconObjName.text;
        }
        return (int)eIconObjName.None;
    }
    #endregion
    #region - GetNameFromEnum -
    /// <summary>
    /// 取得物件名稱從列舉
    /// </summary>
    /// <param name="iObjectEnum">物件列舉字串</param>
    /// <returns>物件列舉</returns>
    private string GetNameFromEnum(eObjName iObjectEnum)
    {
        // Inner child names differ from the enum in three places: storeBtn is "moneyBtn",
        // settingBtn is "settingsBtn" and fbFansBtn is "fansBtn". serviceBtn and any other value
        // get an empty string.
        switch (iObjectEnum)
        {
            case eObjName.activityBtn: return "activityBtn";
            case eObjName.storeBtn: return "moneyBtn";
            case eObjName.friendBtn: return "friendBtn";
            case eObjName.mailBtn: return "mailBtn";
            case eObjName.bagBtn: return "bagBtn";
            case eObjName.settingBtn: return "settingsBtn";
            case eObjName.accountSetBtn: return "accountSetBtn";
            case eObjName.fbFansBtn: return "fansBtn";
        }
        return string.Empty;
    }
    #endregion
    #region - GetEnumFromString -
    /// <summary>
    /// 取得處理物件代號
    /// </summary>
    /// <param name="iObjectName">處理物件名稱</param>
    /// <returns>處理物件代號</returns>
    protected override int GetEnumFromString(string iObjectName)
    {
        // Container names are the inner names with an "N" suffix. The exception is the service
        // button, found as "serviceBtn". Unknown names give None.
        switch (iObjectName)
        {
            case "activityBtnN": return (int)eObjName.activityBtn;
            case "moneyBtnN": return (int)eObjName.storeBtn;
            case "friendBtnN": return (int)eObjName.friendBtn;
            case "mailBtnN": return (int)eObjName.mailBtn;
            case "bagBtnN": return (int)eObjName.bagBtn;
            case "settingsBtnN": return (int)eObjName.settingBtn;
            case "accountSetBtnN": return (int)eObjName.accountSetBtn;
            case "fansBtnN": return (int)eObjName.fbFansBtn;
            case "serviceBtn": return (int)eObjName.serviceBtn;
        }
        return (int)eObjName.None;
    }
    #endregion
}
