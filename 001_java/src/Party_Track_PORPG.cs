using UnityEngine;
using System;

public class Party_Track_PORPG : MonoBehaviour {

	private const string Key_Send_IsNewAccount = "Send_IsTenKey_Send_IsNewAccountady";

	private const string Key_Send_IsLv2Complete = "Key_Send_IsLv2Complete";

	private const string Key_Send_IsLv4Complete = "Key_Send_IsLv4Complete";

	private const string Key_Send_IsLv6Complete = "Key_Send_IsLv6Complete";

    private const string Key_Send_IsTenLV_SendAlready = "Key_Send_IsTenLV_SendAlready";

    /*

    1. 開啟遊戲send新用戶
    2. 達到VIP2時send VIP2
    3. 達到VIP4時send VIP4
    4. 達到VIP6時send VIP6
    
    第二次進遊戲時不再uplaod，這樣會因為遊戲登入的邏輯而大量上傳數據。
    只有達到相同等級的時候再重新上傳。
    */

    int mNewAccountEventId_Android = 30599;
    int mNewAccountEventId_iOS = 30604;
	int mVip2EventId_Android = 30601;
	int mVip2EventId_iOS = 30606;
	int mVip4EventId_Android = 30602;
	int mVip4EventId_iOS = 30607;
	int mVip6EventId_Android = 30603;
	int mVip6EventId_iOS = 30608;

    int mPlayerAccountLV10EventId_Android = 30600;
    int mPlayerAccountLV10EventId_iOS = 30605;

	private static Party_Track_PORPG m_inst = null;

	public static Party_Track_PORPG instance{
		get{ 
			if(m_inst == null){
				m_inst = new GameObject(typeof(Party_Track_PORPG).ToString()).AddComponent<Party_Track_PORPG>();
			}
			return m_inst;
		}
	}

    public void StartUpRegister_installEvent(System.Action iCallBack)
    {
        m_StartUpRegisterCallBack = iCallBack;
        Partytrack.start(0, "YOUR_PARTYTRACK_APP_KEY");
        m_StartUpRegisterCallBack();
    }

    System.Action m_StartUpRegisterCallBack;

    public void Send_PayInfo(string iProductId, double iDollar_tw)
    {
        Partytrack.sendPayment(iProductId, 1, "TWD", iDollar_tw);
    }

    public void Send_I_AmTenLv()
    {
        int eventID = 0;
        #if UNITY_ANDROID
        eventID = mPlayerAccountLV10EventId_Android;
        #elif UNITY_IPHONE
        eventID = mPlayerAccountLV10EventId_iOS;
        #endif
        SendEventAndCheck(eventID,Key_Send_IsTenLV_SendAlready);
    }

    public void Send_CheckAndSendMyVipLV(int iVipLv){

        int[] prMyVipCheckList = new int[]{2,4,6};
        int upgradeVipIndex = -1;

        for(int i = prMyVipCheckList.Length-1;i>=0;i--){
            if(iVipLv >= prMyVipCheckList[i]){
                upgradeVipIndex = i;
                break;
            }
        }

        //略過
        if (upgradeVipIndex == -1) {
            return;
        }

        int eventID = 0;
        string checkKey = string.Empty;
        switch(upgradeVipIndex){
            case 0:
            #if UNITY_ANDROID
            eventID = mVip2EventId_Android;
            #elif UNITY_IPHONE
            eventID = mVip2EventId_iOS;
            #endif
            checkKey = Key_Send_IsLv2Complete;
            break;
            case 1:
            #if UNITY_ANDROID
            eventID = mVip4EventId_Android;
            #elif UNITY_IPHONE
            eventID = mVip4EventId_iOS;
            #endif
            checkKey = Key_Send_IsLv4Complete;
            break;
            case 2:
            #if UNITY_ANDROID
            eventID = mVip6EventId_Android;
            #elif UNITY_IPHONE
            eventID = mVip6EventId_iOS;
            #endif
            checkKey = Key_Send_IsLv6Complete;
            break;
        }

        if (string.IsNullOrEmpty (checkKey)) {
			return;
		}

		SendEventAndCheck (eventID, checkKey);
    }

	public void Send_NewAccount(){
        int eventID = 0;
        #if UNITY_ANDROID
        eventID = mNewAccountEventId_Android;
        #elif UNITY_IPHONE
        eventID = mNewAccountEventId_iOS;
        #endif

		SendEventAndCheck (eventID, Key_Send_IsNewAccount);
	}

	private void SendEventAndCheck(int iEventId,string iCheckKey = ""){
		if (string.IsNullOrEmpty (iCheckKey)) {
			Partytrack.sendEvent (iEventId);
		} else if(!PlayerPrefs.HasKey(iCheckKey)) {
			Partytrack.sendEvent (iEventId);
			PlayerPrefs.SetInt (iCheckKey, 1);
		} else{}
	}
}

public class Party_Track_PORPG_UITest : MonoBehaviour{

	static Action aag;

	void OnGUI(){
		if (GUILayout.Button ("StartUpRegister_installEvent")) {
            Party_Track_PORPG.instance.StartUpRegister_installEvent (() =>
                                                                     {
                Debug.Log("StartUpRegister_installEvent End");
			});
		}

		if (GUILayout.Button ("Send_PayInfo")) {
			Party_Track_PORPG.instance.Send_PayInfo("xxx.ccc",10d);
		}

		if (GUILayout.Button ("Send_I_AmTenLv")) {
			Party_Track_PORPG.instance.Send_I_AmTenLv();
		}

		if(GUILayout.Button("Send_NewAccount")){
			Party_Track_PORPG.instance.Send_NewAccount();
		}
	}
}
