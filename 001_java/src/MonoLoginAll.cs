/*
 * Drives the login screen by showing one of four panels at a time: a download progress bar, the FB
 * login panel, the game login panel and an update prompt. Start first fills ObjectList from this
 * object's children, then fills each panel's own array from under that panel, sets the version
 * label and registers handlers with BeforeGameManager. From then on, the manager's events choose
 * which panel is visible, and Update polls the manager each frame to refresh progress and to
 * handle Escape. Logging in goes from SelectLoginType or the guest dialog, through a LINE licence
 * prompt remembered in PlayerPrefs, to PlayZhenShen, which fires the login event that fits the
 * chosen server and binding type. OnDestroy removes every handler type that Start registered.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Login界面控制
/// </summary>
public partial class MonoLoginAll : MonoBaseDisplay
{
	#region Const String
	/// <summary>
	/// PlayerPrefs key for the first-time flag; while it is absent or empty, SelectLoginType shows
	/// the LINE/guest choice, and GuestsLoginAct_AgreeLineTerm sets it to "Yes".
	/// </summary>
	private const string IsFirstTimeToPlay = "IsFirstTimeToPlay";
	#endregion

	#region UI Object

    #region UI Object Enum
    /// <summary>
    /// UI物件列舉 本頁
    /// </summary>
    public enum eObjName
    {
        /// <summary>
        /// None is what the name lookup returns for a child it does not know, and MAX is the count
        /// that sizes ObjectList, so a new entry must go before MAX and needs a matching case in
        /// GetEnumFromString.
        /// </summary>
        None = -1,
        L_Login_3D = 0,
        L_Login_Bar,
        L_Login_FBLogin,
        L_Login_Game,
        L_Login_Update,
        versionText,
        MAX
    }

    /// <summary>
    /// Login用 下載階層物件
    /// </summary>
    public enum eL_Login_Bar
    {
        /// <summary>
        /// Each panel enum starts at 0 and ends at MAX so that its values index the matching _List
        /// array directly; the panel's _GetEnum method must return these same numbers.
        /// </summary>
        bar = 0,
        barText,
        loginBar,
        numText,
        yesBtn,
        btnText,
        btnTextShadow,
        MAX
    }

    /// <summary>
    /// Login用 FB Login階層物件
    /// </summary>
    public enum eL_Login_FBLogin
    {
        /// <summary>
        /// gameBtn, selectBtn and the text names repeat in eL_Login_Game but with other values
        /// (gameBtn is 1 here and 0 there), so each panel is looked up with its own mapper into its
        /// own array.
        /// </summary>
        fbBtn = 0,
        gameBtn,
        severNameText,
        selectBtn,
        btnText,
        btnTextShadow,
        black,
        MAX
    }

    /// <summary>
    /// Login用 GameServer Login階層物件
    /// </summary>
    public enum eL_Login_Game
    {
        gameBtn = 0,
        severNameText,
        selectBtn,
        btnText,
        btnTextShadow,
        MAX
    }

    /// <summary>
    /// Login用 Update階層物件
    /// </summary>
    public enum eL_Login_Update
    {
        updateText = 0,
        updateBtn,
        btnText,
        btnTextShadow,
        MAX
    }
    #endregion

    #region UI Object String Dictionary

    /// <summary>
    /// L_Login 3d login
    /// </summary>
    private static Dictionary<string, int> C_uiObjStrDic_L_Login_3D = new Dictionary<string, int>(){};

    /// <summary>
    /// Login用 下載階層物件
    /// </summary>
    private static Dictionary<string, int> C_BarUiObjStrDic_L_Login_Bar = new Dictionary<string, int>()
    {
        {"bar",(int)eL_Login_Bar.bar},
        {"barText",(int)eL_Login_Bar.barText},
        {"loginBar",(int)eL_Login_Bar.loginBar},
        {"numText",(int)eL_Login_Bar.numText},
        {"yesBtn",(int)eL_Login_Bar.yesBtn},
        {"btnText",(int)eL_Login_Bar.btnText},
        {"btnTextShadow",(int)eL_Login_Bar.btnTextShadow}
    };

    /// <summary>
    /// Login用 Fb階層物件
    /// </summary>
    private static Dictionary<string, int> C_BarUiObjStrDic_L_Login_FBLogin = new Dictionary<string, int>()
    {
        {"fbBtn",(int)eL_Login_FBLogin.fbBtn},
        {"gameBtn",(int)eL_Login_FBLogin.gameBtn},
        {"severNameText",(int)eL_Login_FBLogin.severNameText},
        {"selectBtn",(int)eL_Login_FBLogin.selectBtn},
        {"btnText",(int)eL_Login_FBLogin.btnText},
        {"btnTextShadow",(int)eL_Login_FBLogin.btnTextShadow},
        {"black",(int)eL_Login_FBLogin.black}
    };

    /// <summary>
    /// Login用 GameServer階層物件
    /// </summary>
    private static Dictionary<string, int> C_BarUiObjStrDic_L_Login_Game = new Dictionary<string, int>()
    {
        {"gameBtn",(int)eL_Login_Game.gameBtn},
        {"severNameText",(int)eL_Login_Game.severNameText},
        {"selectBtn",(int)eL_Login_Game.selectBtn},
        {"btnText",(int)eL_Login_Game.btnText},
        {"btnTextShadow",(int)eL_Login_Game.btnTextShadow}
    };

    /// <summary>
    /// Login用 Update階層物件
    /// </summary>
    private static Dictionary<string, int> C_BarUiObjStrDic_L_Login_Update = new Dictionary<string, int>()
    {
        {"updateText",(int)eL_Login_Update.updateText},
        {"updateBtn",(int)eL_Login_Update.updateBtn},
        {"btnText",(int)eL_Login_Update.btnText},
        {"btnTextShadow",(int)eL_Login_Update.btnTextShadow}
    };
    #endregion

    #region UI Object Array
    /// <summary>
    /// UI物件陣列
    /// </summary>
    private GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];

    /// <summary>
    /// L_Login_Bar階層物件陣列
    /// </summary>
    private GameObject[] L_Login_Bar_List = new GameObject[(int)eL_Login_Bar.MAX];

    /// <summary>
    /// L_Login_FBLogin階層物件陣列
    /// </summary>
    private GameObject[] L_Login_FBLogin_List = new GameObject[(int)eL_Login_FBLogin.MAX];

    /// <summary>
    /// L_Login_Game階層物件陣列
    /// </summary>
    private GameObject[] L_Login_Game_List = new GameObject[(int)eL_Login_Game.MAX];

    /// <summary>
    /// L_Login_Update階層物件陣列
    /// </summary>
    private GameObject[] L_Login_Update_List = new GameObject[(int)eL_Login_Update.MAX];
    #endregion

	#endregion

	#region Enum -> String

	/// <summary>
	/// Matches exact, case-sensitive child names to ObjectList slots for FindGameObject; any other
	/// name returns None (-1), which is not a valid array index, so that child gets no slot.
	/// </summary>
	protected override int GetEnumFromString(string iObjectName)
	{
		switch (iObjectName)
		{
			case "L_Login_3D": return (int)eObjName.L_Login_3D;
			
			case "L_Login_Bar": return (int)eObjName.L_Login_Bar;
			
			case "L_Login_FBLogin": return (int)eObjName.L_Login_FBLogin;
			
			case "L_Login_Game": return (int)eObjName.L_Login_Game;
			
			case "L_Login_Update": return (int)eObjName.L_Login_Update;
			
			case "versionText": return (int)eObjName.versionText;
		}
		return (int)eObjName.None;
	}

    /// <summary>
    /// Same mapping for children of the bar panel into L_Login_Bar_List; unknown names return -1
    /// rather than an enum value.
    /// </summary>
    protected int eL_Login_Bar_GetEnum(string iObjectName)
    {
        switch (iObjectName)
        {
            case "bar": return (int)eL_Login_Bar.bar;
			
            case "barText": return (int)eL_Login_Bar.barText;
			
            case "loginBar": return (int)eL_Login_Bar.loginBar;
			
            case "numText": return (int)eL_Login_Bar.numText;
			
            case "yesBtn": return (int)eL_Login_Bar.yesBtn;
			
            case "btnText": return (int)eL_Login_Bar.btnText;
			
            case "btnTextShadow": return (int)eL_Login_Bar.btnTextShadow;
        }
        return -1;
    }

    protected int eL_Login_FBLogin_GetEnum(string iObjectName)
    {
        switch (iObjectName)
        {
            case "fbBtn": return (int)eL_Login_FBLogin.fbBtn;
			
            case "gameBtn": return (int)eL_Login_FBLogin.gameBtn;
			
            case "severNameText": return (int)eL_Login_FBLogin.severNameText;
			
            case "selectBtn": return (int)eL_Login_FBLogin.selectBtn;
			
            case "btnText": return (int)eL_Login_FBLogin.btnText;
			
            case "btnTextShadow": return (int)eL_Login_FBLogin.btnTextShadow;
			
            case "black": return (int)eL_Login_FBLogin.black;
        }
        return -1;
    }

    /// <summary>
    /// For a shared name such as btnText, this returns the game panel's index (3), while the FB
    /// login mapper returns 4 for the same name.
    /// </summary>
    protected int eL_Login_Game_GetEnum(string iObjectName)
    {
        switch (iObjectName)
        {
            case "gameBtn": return (int)eL_Login_Game.gameBtn;
			
            case "severNameText": return (int)eL_Login_Game.severNameText;
			
            case "selectBtn": return (int)eL_Login_Game.selectBtn;
			
            case "btnText": return (int)eL_Login_Game.btnText;
			
            case "btnTextShadow": return (int)eL_Login_Game.btnTextShadow;
        }
        return -1;
    }

    protected int eL_Login_Update_GetEnum(string iObjectName)
    {
        switch (iObjectName)
        {
            case "updateText": return (int)eL_Login_Update.updateText;
			
            case "updateBtn": return (int)eL_Login_Update.updateBtn;
			
            case "btnText": return (int)eL_Login_Update.btnText;
			
            case "btnTextShadow": return (int)eL_Login_Update.btnTextShadow;
        }
        return -1;
    }

	#endregion
	
    /// <summary>
    /// Awake and Use string should wait
    /// </summary>
    void Start()
    {
        // 設置自己的UI物件
        FindGameObject(ref ObjectList, gameObject);
        // 設置Bar物件
        FindGameObject(ref L_Login_Bar_List, ObjectList[(int)eObjName.L_Login_Bar], eL_Login_Bar_GetEnum);
        // 設置FBGameserver物件
        FindGameObject(ref L_Login_FBLogin_List, ObjectList[(int)eObjName.L_Login_FBLogin], eL_Login_FBLogin_GetEnum);
        // 設置Gameserver物件
        FindGameObject(ref L_Login_Game_List, ObjectList[(int)eObjName.L_Login_Game], eL_Login_Game_GetEnum);
        // 設置Update物件
        FindGameObject(ref L_Login_Update_List, ObjectList[(int)eObjName.L_Login_Update], eL_Login_Update_GetEnum);
        //設置版本號
        ChangeText(string.Format(BeforeGameManager.instance.GetGameText(eNotSystemGameText.VERSION),GameManager.NowVersion),ref ObjectList[(int)eObjName.versionText]);

        // 遊戲事件HANDLE註冊
        BeforeGameManager.instance.AddGameHandler(eBerforeGameHandleType.NeedUpdateGame, NeedUpdateGame);
        // Each handler type registered here is removed one by one in OnDestroy; the two
        // NeedChoiceServer events choose between the unbound and bound login setups, and
        // SetGameLoginObject is the bound one.
        BeforeGameManager.instance.AddGameHandler(eBerforeGameHandleType.NeedSoftUpdate, NeedSoftUpdate);
        BeforeGameManager.instance.AddGameHandler(eBerforeGameHandleType.NeedCheckOfficialUrl, NeedCheckOfficialUrl);
        BeforeGameManager.instance.AddGameHandler(eBerforeGameHandleType.NeedDisplaySoftUpdateProgress, NeedDisplaySoftUpdateProgress);
        BeforeGameManager.instance.AddGameHandler(eBerforeGameHandleType.NeedChoiceServer_NoBinding, SetFBLoginObject);
        BeforeGameManager.instance.AddGameHandler(eBerforeGameHandleType.NeedChoiceServer_Binding, SetGameLoginObject);
        BeforeGameManager.instance.AddGameHandler(eBerforeGameHandleType.CloseAll2DUI, CloseAll2DUI);
    }
    #region String Change And Get

    /// <summary>
    /// The Escape checks are nested and short-circuit left to right, so CallLastestEscape runs only
    /// when every earlier check passes, and if it returns true the exit dialog is not shown.
    /// </summary>
    void Update()
    {
        // Esc退出
        if (Input.GetKeyDown(KeyCode.Escape))
            if (TeldatiaGUIManager.Instance.IsEffectEnding() && TeldatiaGUIManager.Instance.GetTouchStatus() && 
                BeforeGameManager.instance.GetCanUseEscape() && !TeldatiaGUIManager.Instance.GetIsTutorials()
                && !TeldatiaGUIManager.Instance.CallLastestEscape())
                Exit();
        // The bar is refreshed by polling every frame while the manager reports a node update, so
        // there is no separate progress event; each call also switches the bar panel back on
        // through SetBarObject.
        if (BeforeGameManager.instance.isUpdateAllNode())
        {
            NeedDisplaySoftUpdateProgress();
        }
        // Loading progress is polled in the same way, and in the same frame it can follow the
        // update progress call.
        if (BeforeGameManager.instance.isLoadingData())
        {
            NeedDisplayLoadingDataProgress();
        }
    }

    /// <summary>
    /// 退出
    /// </summary>
    public void Exit()
    {
        // Only the confirm button gets a callback (ExitGame); cancel just closes the dialog.
        BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.EXIT_GAME),
            BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_ARE_U_EXIT_GAME),
            BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM),
            ExitGame,
            BeforeGameManager.instance.GetGameText(eNotSystemGameText.CANCEL));
    }

    /// <summary>
    /// Process Kill
    /// </summary>
    public void ExitGame()
    {
        // Ends the process at once instead of through Application.Quit, so Unity's quit and
        // destroy callbacks, including OnDestroy here, do not get to run.
        System.Diagnostics.Process.GetCurrentProcess().Kill();
    }
    #endregion

    #region Game Handle
    void OnDestroy()
    {
        // 遊戲事件HANDLE釋放
        BeforeGameManager.instance.RemoveGameHandler(eBerforeGameHandleType.NeedUpdateGame);
        BeforeGameManager.instance.RemoveGameHandler(eBerforeGameHandleType.NeedSoftUpdate);
        BeforeGameManager.instance.RemoveGameHandler(eBerforeGameHandleType.NeedCheckOfficialUrl);
        BeforeGameManager.instance.RemoveGameHandler(eBerforeGameHandleType.NeedDisplaySoftUpdateProgress);
        BeforeGameManager.instance.RemoveGameHandler(eBerforeGameHandleType.NeedChoiceServer_NoBinding);
        BeforeGameManager.instance.RemoveGameHandler(eBerforeGameHandleType.NeedChoiceServer_Binding);
        BeforeGameManager.instance.RemoveGameHandler(eBerforeGameHandleType.CloseAll2DUI);
    }
    #endregion

    #region Game Event Handle
    /// <summary>
    /// 需要更新遊戲
    /// </summary>
    public void NeedUpdateGame()
    {
        string tempS = BeforeGameManager.instance.GetGameText(eNotSystemGameText.GAME_APPLICATION_NEED_UPDATE);
        string btnS = string.Empty;

        #region 平台切換
        // The button label and, below, the download URL both come from the Android store entries
        // whatever the runtime platform is.
        btnS = BeforeGameManager.instance.GetGameText(eNotSystemGameText.GO_TO_GOOGLE_PLAY_SHOP);
        #endregion

        // The update panel shows the message, and a click opens the store URL, which is read from
        // game text only when the button is pressed.
        SetSoftUpdateObject(tempS, btnS, delegate
        {
            string url = string.Empty;

            #region 切換下載平台
            url = BeforeGameManager.instance.GetGameText(eNotSystemGameText.ANDROID_DownloadURL);
            #endregion

            Application.OpenURL(url);
        } );
    }

    /// <summary>
    /// 需要進行軟性更新
    /// </summary>
    public void NeedSoftUpdate()
    {
        // 重打公告
        BeforeGameManager.instance.InstantiateAnnouncemenetGUI();

        // The download size from GetNeedDownloadBytes is appended straight after the
        // resource-update text, with no separator added here.
        string tempS = BeforeGameManager.instance.GetGameText(eNotSystemGameText.GAME_RESOURCE_NEED_UPDATE) + BeforeGameManager.instance.GetNeedDownloadBytes();
        string btnS = string.Empty;

        // Only the button label depends on the network: carrier data gives the 3G text, a local
        // network gives the Wi-Fi text, and anything else asks the player to check the connection;
        // every case fires UpdateAllSoftData when clicked.
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            btnS = BeforeGameManager.instance.GetGameText(eNotSystemGameText.USE_3G_UPDATE);
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            btnS = BeforeGameManager.instance.GetGameText(eNotSystemGameText.USE_WIFI_UPDATE);
        else
            btnS = BeforeGameManager.instance.GetGameText(eNotSystemGameText.CHECK_NOW_INTERNENT_STATUS);

        SetSoftUpdateObject(tempS, btnS, delegate {
            BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.UpdateAllSoftData);
        } );
    }

    /// <summary>
    /// 需要官方連接
    /// </summary>
    public void NeedCheckOfficialUrl()
    {
        string tempS = string.Empty;

        // A message sent with the version data takes priority; without versionMember, the generic
        // server-closed text is shown.
        if(GameManager.versionMember != null)
        {
            tempS = GameManager.versionMember.msg;
        }
        else
        {
            tempS = BeforeGameManager.instance.GetGameText(eNotSystemGameText.SERVER_CLOSE);
        }

        string btnS = BeforeGameManager.instance.GetGameText(eNotSystemGameText.GO_TO_ANNOUNCEMENT_PAGE);

        SetSoftUpdateObject(tempS, btnS, delegate {
            Application.OpenURL(BeforeGameManager.instance.GetGameText(eNotSystemGameText.ANNOUNCEMENT_URL));
        } );
    }

    /// <summary>
    /// 設置軟性更新物件
    /// </summary>
    private void SetSoftUpdateObject( string title,string btnText , Action tempA)
    {
        // All four panels are set on every call, so whichever panel method runs last decides what
        // is visible; here only the update prompt stays on.
        ObjectList[(int)eObjName.L_Login_Bar].SetActive(false);
        ObjectList[(int)eObjName.L_Login_FBLogin].SetActive(false);
        ObjectList[(int)eObjName.L_Login_Game].SetActive(false);
        ObjectList[(int)eObjName.L_Login_Update].SetActive(true);

        ChangeText(title, ref L_Login_Update_List[(int)eL_Login_Update.updateText]);
        // The label and its shadow get the same text so that they stay in sync.
        ChangeText(btnText, ref L_Login_Update_List[(int)eL_Login_Update.btnText]);
        ChangeText(btnText, ref L_Login_Update_List[(int)eL_Login_Update.btnTextShadow]);

        AddBtnHandler(ref L_Login_Update_List[(int)eL_Login_Update.updateBtn], tempA);
    }

    /// <summary>
    /// 需要播放軟性更新進度條
    /// </summary>
    public void NeedDisplaySoftUpdateProgress()
    {
        // These defaults (downloading, waiting, 0 progress) are what the bar shows when there is
        // no TordaRixUpdates instance.
        string tempS = BeforeGameManager.instance.GetGameText(eNotSystemGameText.DOWNLOADING);
        string numS  = BeforeGameManager.instance.GetGameText(eNotSystemGameText.WAITING);
        float tempF  = 0.00f;

        //進度條
        if (TordaRixUpdates.Instance != null)
        {
            ProgressData info = TordaRixUpdates.Instance.ProgressInfo;
            // When there is no progress info, the announcement is cancelled and the bar still
            // shows the defaults.
            if (info != null)
            {
                // A TotalCount of 0 shows a full bar (1) with the waiting text instead of
                // computing a ratio.
                if(info.TotalCount > 0)
                {
                    string tempMD5 = TordaRixUpdatesData.Instance.NodeMd5;
                    string nodeMD5 = GetSoftDate(TordaRixUpdatesData.Instance.NodeId);
                    //總資料 大小
                    uint totalSize = info.TotalSize;
                    uint nodeTotalSize = info.NodeTotalSize;
                    //顯示文字 下載
                    string speed = string.Empty;
                    // Convert.ToUInt32 rounds the float speed to the nearest whole number and
                    // throws an OverflowException if it is negative or too large for a uint.
                    speed = SetDownLoadSpeedToString(Convert.ToUInt32(info.Speed));

                    string tempFileSize = string.Empty;
                    tempFileSize = SetDownLoadSpeedToString(totalSize);

                    string tempCurrentFileSize = string.Empty;
                    tempCurrentFileSize = SetDownLoadSpeedToString(info.CurrentSize);

                    //顯示文字 下載
                    tempS = BeforeGameManager.instance.GetGameText(eNotSystemGameText.DOWNLOADING) + 
                        string.Format(BeforeGameManager.instance.GetGameText(eNotSystemGameText.DOWNLOAD_DESCROPTION), tempCurrentFileSize, tempFileSize) +
                        BeforeGameManager.instance.GetGameText(eNotSystemGameText.CHANGE_LINE) +
                        BeforeGameManager.instance.GetGameText(eNotSystemGameText.DOWNLOADING_SPEED) + speed;

                    //顯示文字 百分比 0 ~ 1;
                    tempF = info.CurrentSize / (float)totalSize;
                    // Progress is CurrentSize/TotalSize, floored as a percentage: 250 of 1000
                    // bytes gives 0.25 and "25" plus the percent text, and 999 of 1000 shows 99,
                    // not 100.
                    numS = Mathf.FloorToInt(tempF * 100) + BeforeGameManager.instance.GetGameText(eNotSystemGameText.PERCENT);
                }
                else
                {
                    tempS = BeforeGameManager.instance.GetGameText(eNotSystemGameText.DOWNLOADING);
                    numS = BeforeGameManager.instance.GetGameText(eNotSystemGameText.WAITING);
                    tempF = 1f;
                }
            }
            else
            {
                BeforeGameManager.instance.InstaitateCancelAnnouncementGUI();
            }
        }
        SetBarObject(tempS, numS, tempF);
    }

    /// <summary>
    /// 顯示速度
    /// </summary>
    private string SetDownLoadSpeedToString(uint speed)
    {
        string kb;
        // Uses decimal units with strict comparisons: 1,500,000 gives the MB text with 1.5, 2,500
        // gives the KB text with 2.5, and exactly 1,000 stays in the bytes branch.
        if (speed > 1000000) {
            kb = string.Format(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MBYTES), speed / 1000000f);
            
		} else if (speed > 1000) {
            kb = string.Format(BeforeGameManager.instance.GetGameText(eNotSystemGameText.KBYTES), speed / 1000f);
		} else {
			kb = string.Format(BeforeGameManager.instance.GetGameText(eNotSystemGameText.BYTES), speed);
		}
		return kb;
    }

    /// <summary>
    /// 設置Bar物件
    /// </summary>
    private void SetBarObject(string title,string numText,float progess)
    {
        // Only the bar panel stays visible; the title and number labels and the bar fill are then
        // written into it.
        ObjectList[(int)eObjName.L_Login_Bar].SetActive(true);
        ObjectList[(int)eObjName.L_Login_FBLogin].SetActive(false);
        ObjectList[(int)eObjName.L_Login_Game].SetActive(false);
        ObjectList[(int)eObjName.L_Login_Update].SetActive(false);

        ChangeText(title, ref L_Login_Bar_List[(int)eL_Login_Bar.barText]);
        ChangeText(numText, ref L_Login_Bar_List[(int)eL_Login_Bar.numText]);
        SetBarProgess(L_Login_Bar_List[(int)eL_Login_Bar.loginBar],progess);
    }

    /// <summary>
    /// Writes the 0-to-1 progress into barThumb when the object has a TeldatiaLayerDefaultBar
    /// component.
    /// </summary>
    public void SetBarProgess( GameObject tempO , float progess)
    {
        // Does nothing if the object has no TeldatiaLayerDefaultBar.
        if (tempO.GetComponent<TeldatiaLayerDefaultBar>())
            tempO.GetComponent<TeldatiaLayerDefaultBar>().barThumb = progess;
    }
    #endregion
    #region other
    #region Fb and normal
    /// <summary>
    /// 開啟LINE登入
    /// </summary>
    private void StartLineLogin()
    {
        // Fires the same StartLINE_Login event as CallLineLogin, but from an instance method so
        // that it can be passed as a dialog callback.
        BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.StartLINE_Login);
    }

    /// <summary>
    /// 開啟一般登入
    /// </summary>
    private void PlayZhenShen()
    {
        // On iPhone only, the new-account tracking event is sent the first time this runs (flag 0
        // by default), after which the flag is set to 1 so it is not sent again.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if(PlayerPrefs.GetInt("NoScoailAccStartGame",0) == 0)
            {
                Party_Track_PORPG.instance.Send_NewAccount();
            }
            PlayerPrefs.SetInt("NoScoailAccStartGame",1);
        }
        Debug.Log("Call Function PlayZhenShen");
        // A server_state of 1 shows a connection-failed dialog and stops there, so no login event
        // fires.
        if (BeforeGameManager.instance.GetNowChoiceServer().server_state == 1)
        {
            BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_T_SERVER_CONNECTION_FAIL),
                    BeforeGameManager.instance.GetGameText(eNotSystemGameText.SERVER_CLOSE),
                    BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM)
                );
        }
        else
        {
            // Guest binding fires the plain StartLogin event; any other binding type fires the
            // LINE binding login.
            if(BeforeGameManager.instance.GetBindingType() == BindingType.BTYPE_GUEST)
            {
                //開啟一般登入的會做使用者註冊
                BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.StartLogin);
            }
            else
            {
                //開啟LINE登入
                BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.StartLINE_BindingLogin);
            }
        }

    }

    /// <summary>
    /// 訪客登入 Act
    /// </summary>
    private void GuestsLoginAct()
    {
        // Invoke looks the method up by its name string, so renaming Delay_GuestsLoginAct without
        // updating this string stops the call without a compile error.
        Invoke("Delay_GuestsLoginAct",0.1f);
    }

    private void Delay_GuestsLoginAct()
    {
        // The licence prompt appears only while the agreement flag is 0; agreeing runs
        // GuestsLoginAct_AgreeLineTerm, and declining runs CloseLoading.
        if (PlayerPrefs.GetInt("GuestsLoginAct_AgreeLineTerm", 0) == 0)
        {
            BeforeGameManager.instance.SetLINELisenseUI(GuestsLoginAct_AgreeLineTerm, CloseLoading);
        }

        L_Login_FBLogin_List[(int)eObjName.L_Login_FBLogin].SetActive(true);
        L_Login_FBLogin_List[(int)eL_Login_FBLogin.selectBtn].SetActive(true);
        L_Login_FBLogin_List[(int)eL_Login_FBLogin.black].SetActive(true);

        // The game button reopens the licence prompt while the player has still not agreed, so a
        // declined prompt can be brought back.
        AddBtnHandler(ref L_Login_FBLogin_List[(int)eL_Login_FBLogin.gameBtn], () =>
        {
            if (PlayerPrefs.GetInt("GuestsLoginAct_AgreeLineTerm", 0) == 0)
            {
                BeforeGameManager.instance.SetLINELisenseUI(GuestsLoginAct_AgreeLineTerm, CloseLoading);
            }

        });

    }

    private void CloseLoading()
    {
        BeforeGameManager.instance.CloseLoading();
    }

    private void GuestsLoginAct_AgreeLineTerm()
    {
        // Setting both keys means later launches skip the login-type choice and the licence
        // prompt, then the login carries on through PlayZhenShen.
        PlayerPrefs.SetString(IsFirstTimeToPlay, "Yes");
        PlayerPrefs.SetInt("GuestsLoginAct_AgreeLineTerm", 1);

        PlayZhenShen();
    }

    /// <summary>
    /// 訪客登入 Text
    /// </summary>
    private void GuestsLoginText()
    {
        // Switches to the shared message view before showing the dialog; confirm starts
        // GuestsLoginAct, and return has no callback.
        TeldatiaGUIManager.Instance.ChangeView("TMessage", string.Empty, string.Empty,
            "Global", "V_Global__TMessage", false, false);

        BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.GAME_TIP),
            BeforeGameManager.instance.GetGameText(eNotSystemGameText.AUTO_LOGIN_DESCRIPTION),
            BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM),
            GuestsLoginAct,
            BeforeGameManager.instance.GetGameText(eNotSystemGameText.RETURN)
            );
    }
    #endregion

    #region object
    /// <summary>
    /// 設置遊戲登入物件
    /// </summary>
    private void SetGameLoginObject()
    {
        L_Login_FBLogin_List[(int)eObjName.L_Login_FBLogin].SetActive(true);
        L_Login_FBLogin_List[(int)eL_Login_FBLogin.selectBtn].SetActive(true);
        L_Login_FBLogin_List[(int)eL_Login_FBLogin.black].SetActive(true);

        ObjectList[(int)eObjName.L_Login_Bar].SetActive(false);
        ObjectList[(int)eObjName.L_Login_FBLogin].SetActive(false);
        // Only the game login panel stays visible after these toggles.
        ObjectList[(int)eObjName.L_Login_Game].SetActive(true);
        ObjectList[(int)eObjName.L_Login_Update].SetActive(false);

        BeforeGameManager.instance.InstaitateCancelAnnouncementGUI();

        // The chosen server can be null; in that case the server name label keeps whatever text it
        // already had.
        var tempS = BeforeGameManager.instance.GetNowChoiceServer();

        ChangeText(BeforeGameManager.instance.GetGameText(eNotSystemGameText.LOGIN_OPTION), ref L_Login_Game_List[(int)eL_Login_Game.btnText]);
        ChangeText(BeforeGameManager.instance.GetGameText(eNotSystemGameText.LOGIN_OPTION), ref L_Login_Game_List[(int)eL_Login_Game.btnTextShadow]);

        if (tempS != null)
            ChangeText(tempS.server_name, ref L_Login_Game_List[(int)eL_Login_Game.severNameText]);

        // The game button always goes through PlayZhenShen, so the server-state check runs on
        // every press.
        AddBtnHandler(ref L_Login_Game_List[(int)eL_Login_Game.gameBtn], () =>
        {
            PlayZhenShen();
        });
    }

    /// <summary>
    /// 關閉大UI
    /// </summary>
    private void CloseAll2DUI()
    {
        // Hides all four panels; the version label and the 3D object are not touched.
        ObjectList[(int)eObjName.L_Login_Bar].SetActive(false);
        ObjectList[(int)eObjName.L_Login_FBLogin].SetActive(false);
        ObjectList[(int)eObjName.L_Login_Game].SetActive(false);
        ObjectList[(int)eObjName.L_Login_Update].SetActive(false);
    }
    #endregion

    /// <summary>
    /// Soft date
    /// </summary>
    private void SetSoftDate(string _key, string _value)
    {
        // Thin wrapper over PlayerPrefs.SetString using the caller's key.
        PlayerPrefs.SetString(_key, _value);
    }

    /// <summary>
    /// Soft date
    /// </summary>
    private string GetSoftDate(string _key)
    {
        // A missing key returns an empty string; the progress display reads it with NodeId as the
        // key.
        return PlayerPrefs.GetString(_key, string.Empty);
    }

    /// <summary>
    /// 進入書本並關閉公告
    /// </summary>
    private static void GoIntoBook()
    {
        // Fires the book transition first and then cancels the announcement.
        BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.PlayGoingInToBook);
        BeforeGameManager.instance.InstaitateCancelAnnouncementGUI();
    }

    /// <summary>
    /// 首次遊玩選擇登入方式
    /// </summary>
    private void SelectLoginType()
    {
        // An empty result means the first-time flag was never written, so the LINE or guest choice
        // is shown; otherwise login goes straight to PlayZhenShen.
        if (PlayerPrefs.GetString(IsFirstTimeToPlay, string.Empty) == string.Empty)
        {
            BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.GAME_TIP),
                BeforeGameManager.instance.GetGameText(eNotSystemGameText.SELECT_LOGIN_DESCRIPTION),
                BeforeGameManager.instance.GetGameText(eNotSystemGameText.LINE_LOGIN),
                StartLineLogin,
                BeforeGameManager.instance.GetGameText(eNotSystemGameText.GUESTS_LOGIN),
                GuestsLoginText);
        }
        else
        {
            PlayZhenShen();
        }
    }

    /// <summary>
    /// 呼叫LINE登入
    /// </summary>
    private static void CallLineLogin()
    {
        BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.StartLINE_Login);
    }
    #endregion
}
