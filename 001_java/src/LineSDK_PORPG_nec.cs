using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#if UNITY_ANDROID
#if UNITY_5

#elif UNITY_4_6

#else
#error your unity is too old
#endif
#endif


public class LineSDK_PORPG : MonoBehaviour
{
    private class Debug
    {
        public static void Log(object o)
        {
        }
    }
    #region Other Statement And Action CallBack
    public LineFriend myProfile;
    
    private static LineSDK_PORPG m_inst;

    System.Action<bool> m_initCallBack;
    System.Action<bool, string, string, int> mLoginCallBack;
    System.Action<int> mGetFriendsNumCallBack;
    System.Action<bool, List<LineFriend>> mGetFriendsCallBack;
    System.Action<int> mGetGameFriendsNumCallBack;
    System.Action<bool, List<LineFriend>> mGetGameFriendsCallBack;
    System.Action<bool> mSendLineMessageCallBack;
    System.Action<bool, LineFriend> mGetMyProfileCallBack;
    System.Action<bool> mGet_LINEGameTermsOfService_Status_CallBack;

    //info
    public string mid = string.Empty;
    public string AccessToken = string.Empty;
    public string UserName = string.Empty;

    private int timeoutInterval = 15;

    //picture cache
    private Dictionary<string, Material> LineFriendPics = new Dictionary<string, Material>();
    private Dictionary<string, System.Action<Material>> DownLoadWahtToDo = new Dictionary<string, System.Action<Material>>();
    private List<string> DownLoadList = new List<string>();
    private bool DownLoading = false;

    #endregion



    #region Public API
    public static LineSDK_PORPG instance
    {
        get
        {
            if (m_inst == null)
            {
                m_inst = new GameObject(typeof(LineSDK_PORPG).ToString()).AddComponent<LineSDK_PORPG>();
            }
            return m_inst;
        }
    }

    static bool initStatus = false;
    public void Init(System.Action<bool> iCallBack)
    {
        m_initCallBack = iCallBack;

        using (AndroidJavaObject UnityObject = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"))
        {
            new AndroidJavaClass("com.teldatia.lineAdapter.doActionGver").CallStatic("Init",UnityObject, typeof(LineSDK_PORPG).ToString(), "OnInitRes");
        }
    }

    void OnInitRes(string iResult)
    {
        Debug.Log("OnInitRes = " + iResult);

        if (bool.Parse(iResult))
        {
            initStatus = true;
            m_initCallBack(true);
            LineSDK_PORPG.Debug.Log("LGCoreLiteAPI Initialization Success");
        }
        else
        {
            initStatus = false;
            m_initCallBack(false);
            LineSDK_PORPG.Debug.Log("LGCoreLiteAPI Initialization Failed: ");
        }
    }

    public void Login(System.Action<bool, string, string, int> iCallBack)
    {
        if (!initStatus) {
            Init((bool iResult) =>
            {
                if (iResult)
                {
                    Login_mainFunction(iCallBack);
                }
                else
                {
                    iCallBack(false, string.Empty, string.Empty , -1);
                }
            });
            return;
        }
        Login_mainFunction(iCallBack);
    }

    private void Login_mainFunction(System.Action<bool, string, string, int> iCallBack) {
        mLoginCallBack = iCallBack;

        new AndroidJavaClass("com.teldatia.lineAdapter.doActionGver").CallStatic("Login", typeof(LineSDK_PORPG).ToString(), "OnLoginRes");
    }

    void OnLoginRes(string iResult)
    {
        Debug.Log("OnLoginRes = " + iResult);

        if (mLoginCallBack == null)
        {
            Debug.Log("OnLoginRes Return");
            return;
        }

        string[] iResultAry = iResult.Split(',');
        if (Application.platform == RuntimePlatform.Android)
        {
            if (iResultAry.Length < 4)
            {
                mLoginCallBack(false, string.Empty, string.Empty, -1);
                mLoginCallBack = null;
                return;
            }
        }

        int re = int.Parse(iResultAry[0]);
        if (re == 0)
        {
            mid = iResultAry[2];
            AccessToken = iResultAry[1];
            UserName = iResultAry[3];
            Debug.Log("Line Name Length = " + UserName.Length);
            mLoginCallBack(true, mid, UserName , re);
        }
        else
        {
            mLoginCallBack(false, string.Empty, string.Empty, re);
        }
        mLoginCallBack = null;
    }

    
    public void GetFriendsNum(System.Action<int> iCallBack, bool isFakeData = false)
    {
        if (isFakeData)
        {
            Debug.Log("GetFriendsNum = fake 0");
            iCallBack(0);
            return;
        }
        Debug.Log("GetFriendsNum");
        mGetFriendsNumCallBack = iCallBack;

        new AndroidJavaClass("com.teldatia.lineAdapter.doActionGver").CallStatic("GetFriends", typeof(LineSDK_PORPG).ToString(), "OnGetFriendsNumRes",1,1);
    }

    void OnGetFriendsNumRes(string iResult)
    {
        Debug.Log("OnGetFriendsNumRes = " + iResult);

        string[] iResultAry = iResult.Split(',');
        int re = int.Parse(iResultAry[0]);
        if (re >= 0)
        {
            if (mGetFriendsNumCallBack != null)
            {
                mGetFriendsNumCallBack(int.Parse(iResultAry[0]));
            }
        }
        else
        {
            if (mGetFriendsNumCallBack != null)
            {
                mGetFriendsNumCallBack(0);
            }
        }
        mGetFriendsNumCallBack = null;
    }

    
    public void GetFriends(int iStart, int iDisplayCount, System.Action<bool, List<LineFriend>> iCallBack, bool isFakeData = false)
    {
        if (isFakeData)
        {
            Debug.Log("GetFriends = fake");
            List<LineFriend> iFak = new List<LineFriend>();
            iCallBack(true, iFak);
            return;
        }
        Debug.Log("GetFriends");
        mGetFriendsCallBack = iCallBack;

        new AndroidJavaClass("com.teldatia.lineAdapter.doActionGver").CallStatic("GetFriends", typeof(LineSDK_PORPG).ToString(), "OnGetFriendsRes", iStart, iDisplayCount);
    }

    void OnGetFriendsRes(string iResult)
    {
        Debug.Log("OnGetFriendsRes = " + iResult);

        if (mGetFriendsCallBack == null)
        {
            Debug.Log("OnGetFriendsRes Return");
            return;
        }

        string[] iResultAry = iResult.Split(',');
        int re = int.Parse(iResultAry[0]);
        if (re >= 0)
        {
            List<LineFriend> iFriendList = new List<LineFriend>();
            for (int i = 1; i < iResultAry.Length; i += 3)
            {
                LineFriend mLineFriend = new LineFriend();
                mLineFriend.mid = iResultAry[i];
                mLineFriend.Name = iResultAry[i + 1];
                mLineFriend.PicURL = iResultAry[i + 2];
                iFriendList.Add(mLineFriend);
            }
            if (mGetFriendsCallBack != null)
            {
                Debug.Log("OnGetFriendsRes Send Out SDK ");
                mGetFriendsCallBack(true, iFriendList);
            }
        }
        else
        {
            if (mGetFriendsCallBack != null)
            {
                mGetFriendsCallBack(false, null);
            }
        }
        mGetFriendsCallBack = null;
    }

    public void GetGameFriendsNum(System.Action<int> iCallBack, bool isFakeData = false)
    {
        if (isFakeData)
        {
            Debug.Log("GetGameFriendsNum = fake 0");
            iCallBack(0);
            return;
        }
        Debug.Log("GetGameFriendsNum");
        mGetGameFriendsNumCallBack = iCallBack;
        
        new AndroidJavaClass("com.teldatia.lineAdapter.doActionGver").CallStatic("GetGameFriends", typeof(LineSDK_PORPG).ToString(), "OnGetGameFriendsNumRes", 1, 1);
    }

    void OnGetGameFriendsNumRes(string iResult)
    {
        Debug.Log("OnGetGameFriendsNumRes = " + iResult);

        string[] iResultAry = iResult.Split(',');
        int re = int.Parse(iResultAry[0]);
        if (re >= 0)
        {
            if (mGetGameFriendsNumCallBack != null)
            {
                mGetGameFriendsNumCallBack(int.Parse(iResultAry[0]));
            }
        }
        else
        {
            if (mGetGameFriendsNumCallBack != null)
            {
                mGetGameFriendsNumCallBack(0);
            }
        }
        mGetGameFriendsNumCallBack = null;
    }

    public void GetGameFriends(int iStart, int iDisplayCount, System.Action<bool, List<LineFriend>> iCallBack, bool isFakeData = false)
    {
        if (isFakeData)
        {
            Debug.Log("GetGameFriends = fake");
            List<LineFriend> iFak = new List<LineFriend>();
            iCallBack(true, iFak);
            return;
        }
        Debug.Log("GetGameFriends");
        mGetGameFriendsCallBack = iCallBack;

        new AndroidJavaClass("com.teldatia.lineAdapter.doActionGver").CallStatic("GetGameFriends", typeof(LineSDK_PORPG).ToString(), "OnGetGameFriendsRes", iStart,iDisplayCount);
    }

    void OnGetGameFriendsRes(string iResult)
    {
        Debug.Log("OnGetGameFriendsRes = " + iResult);

        if (mGetGameFriendsCallBack == null)
        {
            Debug.Log("OnGetGameFriendsRes Return");
            return;
        }

        string[] iResultAry = iResult.Split(',');
        int re = int.Parse(iResultAry[0]);
        if (re >= 0)
        {
            List<LineFriend> iFriendList = new List<LineFriend>();
            for (int i = 1; i < iResultAry.Length; i += 3)
            {
                LineFriend mLineFriend = new LineFriend();
                mLineFriend.mid = iResultAry[i];
                mLineFriend.Name = iResultAry[i + 1];
                mLineFriend.PicURL = iResultAry[i + 2];
                iFriendList.Add(mLineFriend);
            }
            if (mGetGameFriendsCallBack != null)
            {
                Debug.Log("OnGetGameFriendsRes Send Out SDK ");
                mGetGameFriendsCallBack(true, iFriendList);
            }
        }
        else
        {
            if (mGetGameFriendsCallBack != null)
            {
                mGetGameFriendsCallBack(false, null);
            }
        }
        mGetGameFriendsCallBack = null;
    }

    public void SendLineMessage(List<string> iMidList, System.Action<bool> iCallBack ,string iMsgName = "msg_teldatia_game_template_1")
    {
        Debug.Log("SendLineMessage");
        mSendLineMessageCallBack = iCallBack;

        Dictionary<string, string> idsMap = new Dictionary<string, string>();
        for (int i = 0; i < iMidList.Count; i++)
        {
            idsMap[(i + 1).ToString()] = iMidList[i];
        }

        //template name  //    'msg_teldatia_game_template_1' or ' 'msg_teldatia_game_template_2' or 'msg_teldatia_game_template_3'
        string InMessageName = iMsgName;

        //title
        Dictionary<string, string> InMessage_titleMap = new Dictionary<string, string>();
        InMessage_titleMap["text"] = "mainTTest";

        //其他訊息
        Dictionary<string, string> InMessage_subtextMap = new Dictionary<string, string>();
        InMessage_subtextMap["subtext"] = "subTTest";

        //其他訊息
        Dictionary<string, string> InMessage_alttextMap = new Dictionary<string, string>();
        InMessage_alttextMap["alttext"] = "altTTest";

        //本地化(go to web page)
        Dictionary<string, string> InMessage_ltpMap = new Dictionary<string, string>();
        InMessage_ltpMap["lt_p"] = "NOW!";

        new AndroidJavaClass("com.teldatia.lineAdapter.doActionGver").CallStatic("SendMessage", typeof(LineSDK_PORPG).ToString(), "OnSendMessageRes", JarUtil.dictionary2JavaMap(idsMap), InMessageName, JarUtil.dictionary2JavaMap(InMessage_titleMap), JarUtil.dictionary2JavaMap(InMessage_subtextMap), JarUtil.dictionary2JavaMap(InMessage_alttextMap), JarUtil.dictionary2JavaMap(InMessage_ltpMap));
    }

    void OnSendMessageRes(string iResult)
    {
        Debug.Log("OnSendMessageRes = " + iResult);

        var json = MiniJSON.jsonDecode(iResult) as Hashtable;
        if (json["statusCode"].ToString() == "0")
        {
            if (mSendLineMessageCallBack != null)
            {
                mSendLineMessageCallBack(true);
            }
        }
        else
        {
            if (mSendLineMessageCallBack != null)
            {
                mSendLineMessageCallBack(false);
            }
        }
        mSendLineMessageCallBack = null;
    }

    void OnSendMessageResIOS(string iResult)
    {
        Debug.Log("OnSendMessageRes = " + iResult);

        if (bool.Parse(iResult))
        {
            if (mSendLineMessageCallBack != null)
            {
                mSendLineMessageCallBack(true);
            }
        }
        else
        {
            if (mSendLineMessageCallBack != null)
            {
                mSendLineMessageCallBack(false);
            }
        }

        mSendLineMessageCallBack = null;
    }

    public void GetMyProfile(System.Action<bool, LineFriend> iCallBack)
    {
        Debug.Log("GetMyProfile");
        mGetMyProfileCallBack = iCallBack;

        new AndroidJavaClass("com.teldatia.lineAdapter.doActionGver").CallStatic("getProfile", typeof(LineSDK_PORPG).ToString(), "OnGetMyProfileRes");
    }

    void OnGetMyProfileRes(string iResult)
    {
        Debug.Log("OnGetMyProfileRes = " + iResult);
        if (mGetMyProfileCallBack == null)
        {
            Debug.Log("OnGetMyProfileRes Return");
            return;
        }


        string[] iResultAry = iResult.Split(',');

        if (int.Parse(iResultAry[0]) == 0)
        {
            LineFriend mLineFriend = new LineFriend();
            mLineFriend.mid = iResultAry[1];
            mLineFriend.Name = iResultAry[2];
            mLineFriend.PicURL = iResultAry[3];

            if (mGetMyProfileCallBack != null)
            {
                mGetMyProfileCallBack(true, mLineFriend);
            }
            else 
            {
                Debug.Log(" 1 mGetMyProfileCallBack　== null ");
            }
            
        }
        else
        {
            if (mGetMyProfileCallBack != null)
            {
                mGetMyProfileCallBack(false, null);
            }
            else 
            {
                Debug.Log("  2 mGetMyProfileCallBack　== null ");
            }
        }


        mGetMyProfileCallBack = null;
    }

    public void Get_LINEGameTermsOfService_Status(System.Action<bool> iCallBack)
    {
        Debug.Log("Get_LINEGameTermsOfService_Status");
        mGet_LINEGameTermsOfService_Status_CallBack = iCallBack;
        new AndroidJavaClass("com.teldatia.lineAdapter.doActionGver").CallStatic("getProfile", typeof(LineSDK_PORPG).ToString(), "OnGet_LINEGameTermsOfService_Status_Res");
    }

    void OnGet_LINEGameTermsOfService_Status_Res(string iResult)
    {
        Debug.Log("OnGet_LINEGameTermsOfService_Status_Res = " + iResult);
        if (mGet_LINEGameTermsOfService_Status_CallBack == null)
        {
            Debug.Log("OnGet_LINEGameTermsOfService_Status_Res Return");
            return;
        }
        string[] iResultAry = iResult.Split(',');



        if (int.Parse(iResultAry[0]) != 0)
        {
            if (mGet_LINEGameTermsOfService_Status_CallBack != null)
            {
                mGet_LINEGameTermsOfService_Status_CallBack(true);
            }
        }
        else 
        {
            if (mGet_LINEGameTermsOfService_Status_CallBack != null)
            {
                mGet_LINEGameTermsOfService_Status_CallBack(false);
            }
        }
        mGet_LINEGameTermsOfService_Status_CallBack = null;
    }
    #endregion

    #region cake Down
    void OnGameLinkDelete_SendByJar(string iStr)
    {
        mid = string.Empty;
        AccessToken = string.Empty;
        UserName = string.Empty;
        myProfile = null;
        PlayerPrefs.SetString("BooAccount", string.Empty);
        PlayerPrefs.SetString("BooPassword", string.Empty);
        PlayerPrefs.SetString("ZH_ACCOUNT", string.Empty);
        Application.LoadLevel("GameManager");
    }


    public void GetLineFriendPic(string url, System.Action<Material> callback = null)
    {
        if (DownLoadList.Contains(url)) return;
        if (callback == null) return;
        if (LineFriendPics.ContainsKey(url)) 
        {
            if (callback != null) 
            {
                callback(LineFriendPics[url]);
            }
            return; 
        }
        DownLoadList.Add(url);
        DownLoadWahtToDo.Add(url, callback);
        if (!DownLoading)
        {
            StartCoroutine(DownLoadLinePic());
        }
    }

    IEnumerator DownLoadLinePic()
    {
        if (DownLoadList.Count != 0)
        {
            DownLoading = true;
            string url = DownLoadList[0];
            WWW www = new WWW(url);

            yield return www;

            Shader m_MaterialShader = Shader.Find("Mobile/Transparent/Vertex Color"); ;
            Material aNewMaterial = new Material(m_MaterialShader);

            aNewMaterial.color = new Color(0.65f, 0.65f, 0.65f);
            
            if(www.error == null) 
            {
                aNewMaterial.mainTexture = www.texture;
            }
            else 
            {
                aNewMaterial.mainTexture = null;
            }
            LineFriendPics.Add(url, aNewMaterial);

            System.Action<Material> WhatToDo = DownLoadWahtToDo[url];
            WhatToDo(aNewMaterial);
            DownLoadList.Remove(url);
            DownLoadWahtToDo.Remove(url);
            StartCoroutine(DownLoadLinePic());
        }
        else 
        {
            DownLoading = false;
        }
    }
    #endregion

    /// <summary>
    /// 把Line Anrid 不在Unity字型中的字轉成有的畫(口)
    /// </summary>
    public static string InvisibleString_ToVisible(string iString, Font iFont)
    {
        GUIStyle mFont = new GUIStyle();
        GUIContent mGUIContent = new GUIContent();
        mFont.font = iFont;

        string iResult = string.Empty, iOneWord = string.Empty;
        for (int i = 0; i < iString.Length; i++)
        {
            iOneWord = iString.Substring(i, 1);
            mGUIContent.text = iOneWord;
            if (mFont.CalcSize(mGUIContent).x <= 0 && iOneWord != " " && iOneWord != "　")
            {
                iOneWord = "口";
            }
            iResult += iOneWord;
        }
        return iResult;
    }
}


public class LineFriend {
    public string mid = string.Empty;
    public string PicURL = string.Empty;
    public string Name = string.Empty;
}
