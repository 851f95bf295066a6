/*
 * Asks the player to rate the app in a native dialog and reports the outcome through a stored
 * callback. Agreeing sets a pending flag and opens the Android store page for the app's package.
 * When the app next resumes, the pause handler clears the flag and either shows a thank-you window
 * or reports true. Declining reports false at once.
 */
using UnityEngine;

public class AppRating_PORPG : MonoBehaviour {
	private static AppRating_PORPG m_inst = null;
	private System.Action<bool> m_ResultCallBack = null;

	/// <summary>
	/// Set only after the player agrees, so that ordinary pause and resume cycles never fire the
	/// callback.
	/// </summary>
	private bool PlayerClickRating_Waitting_Do_OutCallBack = false;
	
	string m_Apple_appid= "YOUR_APPLE_APP_ID";
	string m_ThxMsgTitle= string.Empty;
	string m_ThxMsg= string.Empty;

	bool m_NeedShowMsgWindow = true;

	public static AppRating_PORPG instance {
		get {
			if(m_inst == null) {
				m_inst = new GameObject ("AppRating_PORPG").AddComponent<AppRating_PORPG> ();
			}
			return m_inst;
		}
	}
	string GetBundleID()
	{
		// Reads the package name from the current Unity Android activity through JNI.
		AndroidJavaClass obj_class =  new AndroidJavaClass("com.unity3d.player.UnityPlayer");    
		AndroidJavaObject obj_Activity = obj_class.GetStatic<AndroidJavaObject>("currentActivity");    
		string PackageName = obj_Activity.Call<string>("getPackageName");  
		return PackageName;
	}
	/// <summary>
	/// 呼叫評價 iResult[true:評價完成/false:尚未評價]
	/// </summary>
	public void OpenAppRatingUI(string iTitle,string iMsg,string iThxMsgTitle,string iThxMsg, System.Action<bool> iResult , bool iNeedShowMsgWindow = true)
	{
		m_ResultCallBack = iResult;
		m_ThxMsgTitle = iThxMsgTitle;
		m_ThxMsg = iThxMsg;
		m_NeedShowMsgWindow = iNeedShowMsgWindow;
		UtilityNativeWindow_PORPG.instance.OpenNativeWindowsView(
			iTitle,iMsg,"OK","Cancel",
			delegate (bool iRe)
		{
			if(iRe)
			{
				PlayerClickRating_Waitting_Do_OutCallBack = true;

				Application.OpenURL("market://details?id="+GetBundleID());
			}
			else
			{
				m_ResultCallBack(false);
			}
		});
	}

	void OnApplicationPause(bool focusStatus) {
		// Unity passes false when the app resumes, so this runs on returning from the store.
		if (!focusStatus && PlayerClickRating_Waitting_Do_OutCallBack)
		{
			PlayerClickRating_Waitting_Do_OutCallBack = false;

			if(m_NeedShowMsgWindow)
				ShowEndMsgWindows();
			else
				m_ResultCallBack(true);
		}
	}

	void ShowEndMsgWindows()
	{
		UtilityNativeWindow_PORPG.instance.OpenNativeWindowsView(
			m_ThxMsgTitle,m_ThxMsg
			,"OK",
			delegate (bool iResult)
			{
				m_ResultCallBack(true);
			});
	}
}
