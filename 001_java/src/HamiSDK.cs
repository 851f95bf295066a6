/*
 * A lazily created singleton MonoBehaviour that runs HTTP GETs as coroutines with Unity's WWW and
 * hands the raw response text to callbacks. GetLoginURL fetches a nonce, keeps it in Nonce and
 * builds the login URL with it. GetHamiMemberData reuses the stored Nonce with the redeem code
 * from SafeManager, so it depends on an earlier GetLoginURL having filled Nonce.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;

using System.Collections.Generic;

public class HamiSDK : MonoBehaviour
{
    const string urlInfo = "2141";
    const string lang = "safari";
    const string App_id = "YOUR_APP_ID";

    const string GetNonceURL = "http://gameservice.example/servlet/GetNonce";    
    const string LoginURL = "http://hamifans.emome.net/member/Login.jsp?urlInfo={0}&lang={1}&app_id={2}&account={3}&gs_id={4}&nonce={5}";
    const string GetHamiMemberURL = "http://gameservice.example/hami_game/servlet/GetHamiMemberVerification?app_id={0}&account={1}&gs_id={2}&redeem_code={3}&nonce={4}";

    private string Nonce = string.Empty;

    private static HamiSDK m_inst;
	/// <summary>
	/// The first access creates a new GameObject carrying this component; later accesses return the
	/// same one.
	/// </summary>
	public static HamiSDK instance
	{
        get
        {
            if (m_inst == null)
            {
                m_inst = new GameObject("HamiSDK_PORPG").AddComponent<HamiSDK>();
            }
            return m_inst;
        }
	}

    public void GetLoginURL(string playerid, string gs_id, Action<string> iCallBack)
    {
        StartCoroutine(GetNonceAndSetURL(playerid, gs_id, iCallBack));
    }

    IEnumerator GetNonceAndSetURL(string playerid, string gs_id, Action<string> iCallBack)
    {
        WWW www = new WWW(GetNonceURL);
        yield return www;
        // The whole response body is taken as the nonce without checks, and replaces any earlier
        // value.
        Nonce = www.text;

        string _url = string.Format(LoginURL, urlInfo, lang, App_id, playerid, gs_id, Nonce);
        iCallBack(_url);
    }

    public void GetHamiMemberData(string account, Action<string> iCallBack)
    {
        StartCoroutine(GetHamiMember(account, iCallBack));
    }

    IEnumerator GetHamiMember(string account, Action<string> iCallBack)
    {
        string _number = (string)SafeManager.Instance.Get("Store_Hami_Number");
        // gs_id is passed as the fixed string "0" here, unlike the login URL, which gets the
        // chosen server id.
        string _url = string.Format(GetHamiMemberURL, App_id, account, "0", _number, Nonce);
        WWW www = new WWW(_url);
        yield return www;
        iCallBack(www.text);
    }

}
