using UnityEngine;
#if UNITY_ANDROID

public class SAMSUNGClient_PORPG : MonoBehaviour {

    static SAMSUNGClient_PORPG m_inst;
    public static SAMSUNGClient_PORPG instance
    {
        get
        {
            if (m_inst == null)
            {
                m_inst = new GameObject("SAMSUNGClient_PORPG").AddComponent<SAMSUNGClient_PORPG>() as SAMSUNGClient_PORPG;
            }
            return m_inst;
        }
    }


    System.Action m_CallBack;

    bool m_NeedShowNativeWindows = true;

    string m_MessageTitle = "交易須知";
    string m_Message = "如果你已經把交易的資訊提交，請等待10~25分鐘，到飛鴿系統信，確認最後交易結果。";

    public void OpenThirdTransactionWebView(string iURL, System.Action iCallBack, params string[] iParamsStr)
    {
        OpenThirdTransactionWebView(iURL, true, iCallBack, iParamsStr);
    }

    public void OpenThirdTransactionWebView(string iURL, bool iNeedShowNativeWindows, System.Action iCallBack, params string[] iParamsStr)
    {
        m_CallBack = iCallBack;
        m_NeedShowNativeWindows = iNeedShowNativeWindows;
        string m_URL = string.Format(iURL, iParamsStr);

        EtceteraAndroidManager.webViewCancelledEvent += webViewCancelledEvent;
        EtceteraAndroid.showWebView(m_URL);
    }

    void webViewCancelledEvent()
    {
        EtceteraAndroidManager.webViewCancelledEvent -= webViewCancelledEvent;
        if (m_NeedShowNativeWindows)
        {
            ShowEndMsgWindows();
        }
        else
        {
            m_CallBack();
        }
    }

    void ShowEndMsgWindows()
    {
        UtilityNativeWindow_PORPG.instance.OpenNativeWindowsView(m_MessageTitle, m_Message, "OK", (bool iResult) =>
        {
            m_CallBack();
        });
    }

    public void ShowEndMsgWindows_TradMsg()
    {
        UtilityNativeWindow_PORPG.instance.OpenNativeWindowsView(m_MessageTitle, m_Message, "OK", (bool iResult) =>
        {
       
        });
    }
}
#endif
