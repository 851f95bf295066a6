/*
 * Provides a singleton component that stays alive across scene loads. Its event methods for
 * start-up, login, level change, logout, pause, item purchase and item use all have empty bodies,
 * so calling them sends nothing. The instance getter creates a GameObject holding the component
 * the first time it is used.
 */
using UnityEngine;

public class BISDK : MonoBehaviour
{
	static bool isFlurryInit_ok=false;

	#region 定義

	bool isLogining = false;
	LoginDataStruct mLoginDataStruct;
	public struct LoginDataStruct
	{
		public string UserIDStrOnly;
		public string ChannelID_userIDStr;
		public int PlayerLV;
		public int ServerID;
	}

	#endregion

	#region Singleton

	private static BISDK m_inst = null;
	
	public static BISDK instance
	{
		get
		{
			// Creates the component on a new GameObject only on the first call. Later calls reuse
			// the stored reference.
			if(m_inst == null)
			{
				m_inst = new GameObject("BISDK").AddComponent<BISDK>();
			}
			return m_inst;
		}
	}

	#endregion

	void Awake(){
		// Keeps the singleton's object from being destroyed when a new scene loads.
		DontDestroyOnLoad (this.gameObject);
	}

    #region StartUpApk_SendEvent
    public void StartUpApk_SendEvent(string iChannelID)
	{
	}
	private void FlurrySendInit(){
	}

	#endregion

	public void Login_SendEvent(string iChannelID_userIDStr,int iPlayerLV,int iServerID)
	{
	}

	void SendLogin(LoginDataStruct iLoginDataStruct){
	}

    #region PlayerLvChange_SendEvent
    public void PlayerLvChange_SendEvent(int iPlayerLV){
	}
	#endregion

    #region LogOut_SendEvent
    System.Action LogOut_SendEvent_callback;
    public void LogOut_SendEvent(System.Action iCallBack = null)
	{
	}
    private void DoLogOut_SendEvent_callback()
    {
        // When ChinaUSE.isSendBISDK is false, this returns without invoking the stored logout
        // callback.
        if (!ChinaUSE.isSendBISDK)
        {
            return;
        }

        LogOut_SendEvent_callback();
    }
    #endregion

    #region OnApplicationPause
    void OnApplicationPause(bool iPauseStatus){
	}
	
	void OnGamePauseToBackground(){
	}

	void OnGameResumeToActive(){
	}
	#endregion    

    #region OnECoinBuyGameItem_SendEvent
    // When the user buys a game item with real money.
    public void OnECoinBuyGameItem_SendEvent(string iItemName, int iItemNum, double iPrice_PerItem)
	{
	}
	#endregion

    #region OnUseGameItem_SendEvent
    // When the virtual item is used by the user in game.
    public void OnUseGameItem_SendEvent(string iItemName, int iItemNum)
	{
	}
	#endregion
    
    #region StopFlurrySession
    void StopFlurrySession()
	{
	}
	#endregion
}
