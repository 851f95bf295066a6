/*
 * Shows a native Android alert with one or two buttons and reports the tapped button to a callback
 * as a bool. Each OpenNativeWindowsView call overwrites the stored callback and button names, so a
 * second call before the first alert is answered takes over the result.
 */
using UnityEngine;

public class UtilityNativeWindow_PORPG : MonoBehaviour {

    static UtilityNativeWindow_PORPG m_inst;
    public static UtilityNativeWindow_PORPG instance
    {
        get
        {
            if (m_inst == null)
            {
                m_inst = new GameObject("UtilityNativeWindow_PORPG").AddComponent<UtilityNativeWindow_PORPG>() as UtilityNativeWindow_PORPG;
            }
            return m_inst;
        }
    }

    System.Action<bool> m_ResultCallBack;

    public void OpenNativeWindowsView(string iTitle, string iMsg, string iBtnName, System.Action<bool> iResult)
    {
        OpenNativeWindowsView(iTitle, iMsg, iBtnName, string.Empty, iResult);
    }

    string mPositiveButtonName = string.Empty;
    string mNegativeBtnName = string.Empty;
    public void OpenNativeWindowsView(string iTitle, string iMsg, string iBtnName, string iNegativeBtnName, System.Action<bool> iResult)
    {
        m_ResultCallBack = iResult;
        mPositiveButtonName = iBtnName;
        mNegativeBtnName = iNegativeBtnName;

        // Removing before adding leaves exactly one subscription even if an earlier alert was
        // never answered, so one click fires the callback once.
        EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClicked;
        EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClicked;
        // An empty negative name, which the four-argument overload always passes, selects the
        // single-button alert.
        if (iNegativeBtnName == string.Empty)
        {
            EtceteraAndroid.showAlert(iTitle, iMsg, iBtnName);
        }
        else
        {
            EtceteraAndroid.showAlert(iTitle, iMsg, iBtnName, iNegativeBtnName);
        }
    }

    void alertButtonClicked(string text)
    {
        Debug.LogWarning("UtilityNativeWindow_PORPG   alertButtonClicked = " + text);
        EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClicked;
        // Only the clicked text is compared, so the negative button or any other text gives false.
        if (text == mPositiveButtonName)
        {
            m_ResultCallBack(true);
        }
        else
        {
            m_ResultCallBack(false);
        }
    }
}
