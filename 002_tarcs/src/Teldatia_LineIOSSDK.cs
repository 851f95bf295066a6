#if UNITY_IOS
using System.Collections.Generic;
using UnityEngine;

public class Teldatia_LineIOSSDK: MonoBehaviour 
{
	private static Teldatia_LineIOSSDK m_inst = null;
	
	// Use this for initialization
	void Awake () { 
		DontDestroyOnLoad(this.gameObject);// DontDestroyOnLoad
	}

	public static Teldatia_LineIOSSDK instance {
		get {
			if(m_inst == null) {
				m_inst = new GameObject ("Teldatia_LineIOSSDK").AddComponent<Teldatia_LineIOSSDK> ();
			}
			return m_inst;
		}
	}

	public void LGCoreInit()
	{
	}

	public void LGLogin()
	{
	}

	public void LGDeleteAuthInfo()
	{
	}
	/// <summary>
	/// Contains user information of current authenticated user.
	/// </summary>
	public void LGGetProfile()
	{
	}

	public void Get_LINEGameTermsOfService_Status()
	{
	}

	public void LGGetFriendsNum()
	{
	}
	/// <summary>
	/// The parameter "startIndex" and "display" must fulfill this condition:
	/// 0 <= startIndex < total number of friends and 1 <= display <=100.
	/// </summary>
	public void LGGetFriends( int startIndex ,int display)
	{
	}

	public void LGGetGameFriendsNum()
	{
	}
	/// <summary>
	/// The parameter "startIndex" and "display" must fulfill this condition:
	/// 0 <= startIndex < Total number of friends and 1 <= display <=100.
	/// </summary>
	public void LGGetGameFriends( int startIndex ,int display)
	{
	}

	/// <summary>
	/// CToUesrIds ： 發送給那些人 Max 150
	/// CTemplateId : 模版ID
	/// CTextMessage : (bodyText)標題 
	/// CSubTextMessage : (bodyContents.text)副標題
	/// CAltTextMessage : 無顯示時的文字
	/// CLinkTextMessage : 訊息裡一個自訂的按鈕
	/// </summary>
    public void LGSendMessage( List<string> cToUesrIds, string cTemplateId, 
		Dictionary<string, string> cTextMessage, Dictionary<string, string> cSubTextMessage, 
		Dictionary<string, string> cAltTextMessage, Dictionary<string, string> cLinkTextMessage)
	{
	}
}
#endif
