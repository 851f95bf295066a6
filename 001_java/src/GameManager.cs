/*
 * Drives the start-up flow before the game proper: a splash, a client version check against a
 * downloaded text list, optional soft updates, fetching the server list, choosing a server,
 * Facebook or LINE login or binding, and finally creating the data, logic and GUI modules. Most
 * steps end by asking BeforeGameManager to show a dialog or to call a handler by type, and the
 * handlers registered in AfterStart are how the start UI calls back into this class, so control
 * passes back and forth between the two. State shared between steps lives in the static
 * versionMember and NowVersion and in fields such as allServerList, chooseServer, fbMsg and _Data.
 * The usual order is version check, then a soft update when the status asks for one, then
 * CheckServerStatus, CheckServerList, ChoiceServer, a login, StartModule and
 * StartModuleForGUIAndLOGIC. Most failures show a dialog whose confirm goes through
 * ResSoftUpdateFail back to PreFirstSceneName.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using P31RestKit;
using UnityEngine;
using System.Linq;
using H13CustomUnit;

public class GameManager : MonoBehaviour
{
	// 版本號記錄
	public static VersionMember versionMember = null;

    // 記錄當前版本號
    public static string NowVersion = string.Empty;

	/// <summary>
	/// PreFirstSceneName is the scene loaded by BackToGameManagerScene and ReStartGame, while
	/// FirstSceneName is loaded only by ExitGame from the no-network dialog.
	/// </summary>
	public const string PreFirstSceneName = "ToGameManagerScene";
	public const string FirstSceneName = "GameManager";

    /// <summary>
    /// Passed to TordaRixUpdatesConfig.GetUrlSetting together with the "ServerCheckUrl" key when
    /// LoadingServerVersion builds its request.
    /// </summary>
    public const string ServerCheckURL = "http://softupdate.example/data.txt";

    /// <summary>
    /// Both flags are cleared in AfterStart and handed to BeforeGameManager there; later status
    /// changes reach BeforeGameManager as literal true or false values rather than through these
    /// fields.
    /// </summary>
    bool softUpdateFinish = false;
    bool loadingDataFinish = false;

    //START 記錄帳號資料
    public const string ACCOUNT_PREFS = "ZH_ACCOUNT";
    /// <summary>
    /// These keys name the values stored through BeforeGameManager.SetLoginPlayerStr: ACCOUNT_PREFS
    /// gets the account name or the bound social ID, ACCOUNT_TYPE gets BindingType.FB or is cleared
    /// to empty, and ACCOUNT_ID gets the numeric account ID as text.
    /// </summary>
    public const string ACCOUNT_TYPE = "ZH_ACCOUNT_TYPE";
    public const string ACCOUNT_ID = "ZH_ACCOUNT_ID";
    /// <summary>
    /// Filled by the AccountLoginResPacket handler in CheckServerList; ChoiceServer(int) indexes
    /// its serverlist and sends its account_id, so that reply must have arrived before a server is
    /// chosen.
    /// </summary>
    public AccountLoginResPacket allServerList;
	/// <summary>
	/// Set by the lookup loop in ChoiceServer(int) and read again when the login-notification reply
	/// arrives, to copy the server address and port into LogicModule.
	/// </summary>
	public ServerList chooseServer;
    //END 記錄帳號資料

    private CommandSystem mCMDSys;
    /// <summary>
    /// The DataModule created by StartModule; StartModuleForGUIAndLOGIC hands it to the logic,
    /// camera-effect and GUI modules as their dataCenter.
    /// </summary>
    private DataModule _Data;
    public volatile System.Int32 i = 0;

    /// <summary>
    /// Written only by the LINE init callback, which is requested only on iPhone.
    /// </summary>
    private bool isLineSDKInit = false;
    /// <summary>
    /// Holds the message string returned by a successful Facebook or LINE login; BindingFBAccount
    /// sends it as bundle_account and FB_BindingAndChange stores it as the account name.
    /// </summary>
    private string fbMsg = string.Empty;
    /// <summary>
    /// The splash image, loaded once in LoadTexture_andStartSplashByStatus and set back to null
    /// when the countdown ends.
    /// </summary>
    private Texture m_SplashTexture = null;
    /// <summary>
    /// Seconds of splash left; OnGUI subtracts Time.deltaTime from it on each call and ends the
    /// splash once it reaches zero or below.
    /// </summary>
    private float m_SplashTime = 2.5f;
    /// <summary>
    /// Gate for OnGUI: while false nothing is drawn, and it is cleared in the same step that calls
    /// AfterStart, so one splash leads to one AfterStart call.
    /// </summary>
    private bool m_Start_ShowProcess = false;
    /// <summary>
    /// Checked before showing the splash: when true, the splash is skipped and AfterStart runs at
    /// once.
    /// </summary>
    private bool m_isSplashShowed = false;
    /// <summary>
    /// Set only when the device has no first-run record in PlayerPrefs; it decides whether a
    /// successful account binding sends the new-account tracking event.
    /// </summary>
    private bool m_isNewRegistAcc = false;

	/// <summary>
	/// Marks a server pick made from the UI through ChoiceServer(); the login-notification reply
	/// clears it and shows the change-server dialog.
	/// </summary>
	private bool isChangeServer = false;

    /// <summary>
    /// Account ID that ChangeAccount and SetLocalAccount store as the login name; nothing in this
    /// class assigns it, so it keeps its initial empty value unless other code sets it.
    /// </summary>
    public string FBID = string.Empty;

    // Use this for initialization
    void Start()
	{
        // Runs before the plugin check below; on Android or iPhone it schedules the splash, whose
        // end calls AfterStart, so the rest of start-up continues from OnGUI rather than from
        // here.
        SdkSendAdTracking_ApkStartUp();

        // The current activity is read from UnityPlayer and passed to the plugin's static method;
        // the using block disposes the Java object reference afterwards.
        using (AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"))
        {
            AndroidJavaClass pluginClass = new AndroidJavaClass("com.teldatia.lgplugin.lite");
            int checkResult = pluginClass.CallStatic<int>("isGoodToEat", activity);
            // Any result other than this exact value makes the application quit.
            if(checkResult != 346369018)
            {
                Application.Quit();
            }
        }
    }

    /// <summary>
    /// Start-up proper after the splash: it resets per-run state, reads the client version,
    /// registers the handlers the start UI calls back into and creates the thread, command and
    /// module infrastructure before instantiating that UI.
    /// </summary>
    void AfterStart()
    {
        // The splash set Skybox on white; Depth and black are set here for the normal scene.
        GameObject.Find("Main Camera").GetComponent<Camera>().clearFlags = CameraClearFlags.Depth;
        GameObject.Find("Main Camera").GetComponent<Camera>().backgroundColor = Color.black;

        // Stops any coroutine this behaviour is still running before the flow starts again.
        StopAllCoroutines();
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the screen may rotate only between the two portrait orientations.
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = false;
            Screen.autorotateToPortrait = true;
            Screen.autorotateToPortraitUpsideDown = true;
        }
        // Keeps the device screen from dimming or sleeping while the app runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        softUpdateFinish = false;
        loadingDataFinish = false;
        isChangeServer = false;
        // versionMember and NowVersion are static, so they survive a scene reload; NowVersion must
        // be set again before GetVersionMember runs, because its lookup matches entries against
        // it.
        NowVersion = string.Empty;
        versionMember = null;

        //取得client版號
        NowVersion = BundleVersionBindings.GetVersionInfo();

        //開聲音
        MonoSoundManager.getInstance();

        // BeforeGameManager receives both flags as false and Escape enabled for the start screens;
        // StartModule later disables Escape.
        BeforeGameManager.instance.SetUpdateStatus(softUpdateFinish);
        BeforeGameManager.instance.SetLoadingDataStatus(loadingDataFinish);
        BeforeGameManager.instance.SetCanUseEscape(true);

        // Each handler type maps a UI or flow event to a method of this instance; they are
        // registered before InstatiateGUI, so they are in place by the time the GUI exists.
        BeforeGameManager.instance.AddGameHandler(eBerforeGameHandleType.StartGame, GameStart);
        BeforeGameManager.instance.AddGameHandler(eBerforeGameHandleType.UpdateAllSoftData, UpdateAllNode);
        BeforeGameManager.instance.AddGameHandler(eBerforeGameHandleType.ChoiceServer, ChoiceServer);
        BeforeGameManager.instance.AddGameHandler(eBerforeGameHandleType.StartLogin, StartLogin);
        BeforeGameManager.instance.AddGameHandler(eBerforeGameHandleType.StartFB_Login, StartFB_Login);
        BeforeGameManager.instance.AddGameHandler(eBerforeGameHandleType.StartAnySDK_Login, StartAnySDK_Login);
        BeforeGameManager.instance.AddGameHandler(eBerforeGameHandleType.StartModuleForGUIAndLOGIC, StartModuleForGUIAndLOGIC);
        BeforeGameManager.instance.AddGameHandler(eBerforeGameHandleType.StartLINE_Login, StartLINE_Login);
        BeforeGameManager.instance.AddGameHandler(eBerforeGameHandleType.StartLINE_BindingLogin, StartLINE_BindingLogin);
        BeforeGameManager.instance.AddGameHandler(eBerforeGameHandleType.BackToGameManagerScene, BackToGameManagerScene);
        BeforeGameManager.instance.AddGameHandler(eBerforeGameHandleType.BackToGameManagerSceneMsg, BackToGameManagerSceneMsg);

        // Dialog and camera effects are switched off and the thread helper is set up before the
        // start GUI is created at the end of this method.
        TeldatiaGUIManager.Instance.SetDialogOn(false);

        TeldatiaGUIManager.Instance.SetCameraEffectOn(false);

        TeldatiaThread.InitTeldatiaThread();

        // A CommandSystem is made here and replaced by a fresh one in StartModuleForGUIAndLOGIC,
        // which is the instance the logic and GUI modules receive.
        mCMDSys = new CommandSystem();

        TeldatiaModuleManager.CreateInstance();

        BeforeGameManager.instance.InstatiateGUI();
    }

    /// <summary>
    /// Mobile-only start hooks: Facebook init, the splash, an install-tracking registration with an
    /// empty callback, and on iPhone only LINE init. Other platforms return before the splash is
    /// scheduled, so the splash and AfterStart are not reached through this method there.
    /// </summary>
    void SdkSendAdTracking_ApkStartUp()
    {
        if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }

        TeldatiaFacebook_PORPG.instance.Init();
        LoadTexture_andStartSplashByStatus();
        Party_Track_PORPG.instance.StartUpRegister_installEvent(() =>
            {

            });
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            LineSDK_PORPG.instance.Init((bool iResult) =>
                {
                    isLineSDKInit = iResult;
                });
        }
    }

    /// <summary>
    /// Entry for the StartGame handler: with no network reachability, or if the check throws, it
    /// shows a dialog whose confirm reloads FirstSceneName; otherwise it starts the version check.
    /// </summary>
    public void GameStart()
    {
        try
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                BeforeGameManager.instance.SetDialogUI(string.Empty,
                                                       BeforeGameManager.instance.GetGameText(eNotSystemGameText.CHECK_NOW_INTERNENT_STATUS),
                                                       BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM),
                                                       ExitGame,
                                                       string.Empty);
            }
            else
            {
                // Started by name, so StopCoroutine("LoadingServerVersion") or StopAllCoroutines
                // can stop it.
                StartCoroutine("LoadingServerVersion");
            }
        }
        catch(System.Exception er)
        {
            BeforeGameManager.instance.SetDialogUI(string.Empty,
                                                   BeforeGameManager.instance.GetGameText(eNotSystemGameText.CHECK_NOW_INTERNENT_STATUS),
                                                   BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM),
                                                   ExitGame,
                                                   string.Empty);
            Debug.LogError("NetWorkError : " + er.ToString());
        }
    }

    /// <summary>
    /// Confirm action of the no-network dialog; it reloads the FirstSceneName scene.
    /// </summary>
    public void ExitGame()
    {
        Application.LoadLevel(GameManager.FirstSceneName);
    }

    /// <summary>
    /// Step 1: downloads the version list, picks the entry for this platform and client version
    /// through GetVersionMember and branches on it. No entry asks the player to update; a version
    /// mismatch with a type other than 2 also asks for an update; otherwise status 1 or -1 starts
    /// the soft update, status 0 goes to the official-URL check, and any other status takes no
    /// branch.
    /// </summary>
    IEnumerator LoadingServerVersion()
    {
        //Step_1 開啟抓data.text讀取版號
        TeldatiaDebug.Log("Step_1 LoadingServerVersion - data.txt");

		WWW _www = new WWW(TordaRixUpdatesConfig.GetUrlSetting("ServerCheckUrl", ServerCheckURL));
		// Yielding the WWW object suspends the coroutine until the download completes or fails.
		yield return _www;
        TeldatiaDebug.LogWarning(_www.text);
		// Success needs both an empty error and non-null text; anything else closes the loading
		// indicator and shows the connection-failure dialog, whose confirm returns to
		// PreFirstSceneName.
		if (string.IsNullOrEmpty(_www.error) && _www.text != null)
		{
            //切解data.txt
            versionMember = GetVersionMember(_www.text);
			TeldatiaDebug.Log(versionMember);

            // 如果取得的版本資訊是null
			if(versionMember == null)
			{
                // 詢問使用者前往下載
                BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.NeedUpdateGame);
                BeforeGameManager.instance.CloseLoading();

				TeldatiaDebug.Log("=====versionMember is null======");
				yield break;
			}

            //公告畫面的網址
            string nodeUrl = versionMember.url;
            TeldatiaDebug.Log("公告頁網址：" + nodeUrl);
            // The entry's url is handed to BeforeGameManager as the announcement page address.
            BeforeGameManager.instance.SetAnnouceURL(nodeUrl);

			TeldatiaDebug.Log("nodeUrl======>" + nodeUrl);

            // 如果抓不到Type==2 而且 當前告知的Client版號不等於當前Client版號號 則詢問使用者前往下載
			if(NowVersion != versionMember.version && versionMember.type != 2 )
			{
                // 詢問使用者前往下載
                BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.NeedUpdateGame);
                BeforeGameManager.instance.CloseLoading();
            }
            else if (versionMember.status == 1 || versionMember.status == -1)
			{
                //進行軟性更新
                LoadingSoftUpdateData();
            }
            else if (versionMember.status == 0)
			{
                //判斷是否需要開啟官網頁
                BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.NeedCheckOfficialUrl);
                BeforeGameManager.instance.CloseLoading();
            }
        }
        else
        {
            //檢查異常
            TeldatiaDebug.LogError("ServerCheck_Error : " + _www.error);
            BeforeGameManager.instance.CloseLoading();
            BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_T_SERVER_CONNECTION_FAIL),BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_SERVER_CONNECTION_FAIL),BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM),BackToGameManagerScene);
        }
    }

    /// <summary>
    /// Step 2: shows loading and asks the updates module to refresh its list; true continues with
    /// CheckIsNeedDownload, false shows the soft-update failure dialog, whose confirm returns to
    /// PreFirstSceneName through ResSoftUpdateFail.
    /// </summary>
    void LoadingSoftUpdateData()
    {
        BeforeGameManager.instance.ShowLoading();
        TeldatiaDebug.LogWarning("Step_2 LoadingSoftUpdateData");

        var _module = TeldatiaModuleManager.Instance.AddModule<TordaRixUpdatesModule>();
        System.Action<Boolean> CallBack = (iRes) =>
        {
            TeldatiaDebug.Log("主節點更新結果:" + iRes);
            if (iRes == true)
            {
                //check 更新要不要更新？ 要！則INTO 不要則 CheckServer
                CheckIsNeedDownload();
            }
            else
            {
                TeldatiaDebug.LogError("更新異常，無法正常開始遊戲");
                BeforeGameManager.instance.CloseLoading();
                BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_T_SOFTUPDATE_FAIL), BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_SOFTUPDATE_FAIL), BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM), ResSoftUpdateFail);
            }
        };
        _module.UpdateList(CallBack);
    }

    /////// <summary>Checks the is need download.</summary>
    public void CheckIsNeedDownload()
    {
        // Step 2.5: the callback reports whether a download is needed and its size in bytes. When
        // one is needed, the size goes to BeforeGameManager and the NeedSoftUpdate handler runs;
        // the UpdateAllSoftData handler registered in AfterStart maps to UpdateAllNode. When none
        // is needed, the flow moves straight to CheckServerStatus.
        TeldatiaDebug.LogWarning("Step_2.5 LoadingSoftUpdateData");

        var _module = TeldatiaModuleManager.Instance.AddModule<TordaRixUpdatesModule>();
        System.Action<bool, uint> CallBack = (iRes, iDownload) =>
        {
            if (iRes == true)
            {
                //開啟確認視窗

                BeforeGameManager.instance.SetNeedDownloadBytes(iDownload);
                BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.NeedSoftUpdate);
                BeforeGameManager.instance.CloseLoading();
            }
            else
            {
                CheckServerStatus();
            }
        };
        // The module outlives a return to the title: its check cursor starts again, as DataModule's re-login does.
        _module.ReSetNodeNum();
        _module.IsNeedDownload(CallBack);
    }

    /////// <summary>Updates all node.</summary>
    public void UpdateAllNode()
    {
        // Step 2.99: marks the update as running, asks BeforeGameManager to show progress and
        // downloads every node; the running mark is cleared in the callback on both outcomes, and
        // success continues with CheckServerStatus.
        BeforeGameManager.instance.CloseLoading();
        BeforeGameManager.instance.SetUpdateStatus(true);
        TeldatiaDebug.LogWarning("Step_2.99 LoadingSoftUpdateData");
        BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.NeedDisplaySoftUpdateProgress);
        var _module = TeldatiaModuleManager.Instance.AddModule<TordaRixUpdatesModule>();
        System.Action<Boolean> CallBack = (iRes) =>
        {
            BeforeGameManager.instance.SetUpdateStatus(false);
            if (iRes == true)
            {
                TeldatiaDebug.Log("所有節點更新成功");
                CheckServerStatus();
            }
            else
            {
                TeldatiaDebug.LogError("更新異常，無法正常開始遊戲");
                BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_T_SOFTUPDATE_FAIL), BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_SOFTUPDATE_FAIL), BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM), ResSoftUpdateFail);
            }
        };
        _module.UpdateAllNode(CallBack);
    }

    /// <summary>
    /// Routes after the version check or update: with no version entry or with status 1 it fetches
    /// the server list; any other status, such as 0 or -1, runs the official-URL check instead.
    /// </summary>
    public void CheckServerStatus()
    {
		if(versionMember == null)
		{
			CheckServerList();
			return;
		}
        else if (versionMember.status == 1)
        {
            //檢查伺服器列表
            CheckServerList();
        }
        else
        {
            //checkOfficial Link
            BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.NeedCheckOfficialUrl);
            BeforeGameManager.instance.CloseLoading();
        }
    }

    /// <summary>
    /// Shows the splash at most once per instance: if it was already shown this calls AfterStart
    /// directly; otherwise it switches the camera to Skybox on white, loads the texture if not yet
    /// loaded and lets OnGUI take over.
    /// </summary>
    void LoadTexture_andStartSplashByStatus()
    {
        // Fist Time Run splash , back to GameManger scene not need run splash Again.
        if (m_isSplashShowed)
        {
            AfterStart();
            return;
        }

        GameObject.Find("Main Camera").GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;
        GameObject.Find("Main Camera").GetComponent<Camera>().backgroundColor = Color.white;

        if (m_SplashTexture == null)
        {
            m_SplashTexture = Resources.Load("Baidu_zenvinia_logo_texture_640x960") as Texture;
        }

        m_Start_ShowProcess = true;
    }

    /// <summary>
    /// Draws the splash full-screen, scaled to fit, and counts it down; with one call per frame at
    /// 60 fps each call subtracts about 0.0167, so the 2.5 seconds last about 150 calls.
    /// </summary>
    void OnGUI()
    {
        if (m_Start_ShowProcess == false)
        {
            return;
        }

        // Set as soon as the splash is drawn, so a later call to
        // LoadTexture_andStartSplashByStatus on this instance skips straight to AfterStart.
        m_isSplashShowed = true;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), m_SplashTexture, ScaleMode.ScaleToFit);

        m_SplashTime -= Time.deltaTime;
        if (m_SplashTime <= 0)
        {
            m_SplashTexture = null;
            m_Start_ShowProcess = false;
            AfterStart();
        }
    }

    /// <summary>
    /// On the first run recorded on this device the PlayerPrefs key is still 0: it is set to 1 and
    /// m_isNewRegistAcc marks this session's account as new. On later runs the key is 1 and the
    /// field keeps its default false.
    /// </summary>
    void SdkAdTrack_CheckIfNewAcc(string iAcc)
    {
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }

        if (PlayerPrefs.GetInt("werwerSdkPartyTrack_NewAcc", 0) == 0)
        {
            m_isNewRegistAcc = true;
            PlayerPrefs.SetInt("werwerSdkPartyTrack_NewAcc", 1);
            return;
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Sends the new-account tracking event on mobile when CheckIfNewAcc marked this run as the
    /// first; BindingFBAccount calls it only when no binding had been recorded before.
    /// </summary>
    void SdkSendAdTrack_RegistAcc(string iAcc)
    {
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }

        if (m_isNewRegistAcc)
        {
            Party_Track_PORPG.instance.Send_NewAccount();
            return;
        }

    }

    /// <summary>
    /// Step 3: with no LogicModule.ip set, a packet from the in-process virtual server becomes the
    /// server list and the modules start at once. Otherwise it connects to the server-list host
    /// and, once connected, sends the client-info login; the reply selects a server and goes on to
    /// ChoiceServer.
    /// </summary>
    public void CheckServerList()
    {
        BeforeGameManager.instance.CloseLoading();
        TeldatiaDebug.LogWarning("Step_3 CheckServerList");

        //如果GameManager裡沒設定的話
        if (string.IsNullOrEmpty(LogicModule.ip))
        {
            // No server-list server offline: the in-process server's list stands in, so a server is chosen as online.
            BeforeGameManager.instance.SetServerList((AccountLoginResPacket)new Teldatia.ProjExpand.VirtualServer.VirtualServer().CreatePacket(typeof(AccountLoginResPacket)));
            StartCoroutine(StartModule());
        }
        else
        {
            var _module = TeldatiaModuleManager.Instance.AddModule<NetworkModule>();
            var network = (NetworkModule)TeldatiaModuleManager.Instance.FindModule(NetworkModule.ModuleName);
            // The callback is assigned with =, so a later assignment replaces it.
            network.OnConnectResponse = iResult =>
            {
                TeldatiaDebug.Log("OnConnectResponse");
                if (iResult == true)
                {
                    //連接SERVER
                    string DeviceUID = string.Empty;

                    // The account identifier is the Facebook ID when there is one, else the
                    // device's unique identifier, else empty.
                    DeviceUID = BeforeGameManager.instance.GetFB_ID();

                    if (string.IsNullOrEmpty(DeviceUID))
                    {
                        DeviceUID = SystemInfo.deviceUniqueIdentifier;
                    }
                    if (string.IsNullOrEmpty(DeviceUID))
                    {
                        DeviceUID = string.Empty;
                    }

                    AccountClientInfoLoginPacket _packet = new AccountClientInfoLoginPacket
                    {
                        account = DeviceUID,
                        login_intent = (sbyte)ClientVersionInfo.GetLoginIntent(),
						version = BundleVersionBindings.GetVersionInfo(),
						channel_platform_type = (sbyte)ClientVersionInfo.GetChannel_CurrentPlatform_type()
                    };

                    //組判斷login_intent
					if (versionMember != null)
					{
						// The type from the version entry overrides the login intent from
						// ClientVersionInfo. Without a version entry no packet is sent; the
						// list-failure dialog appears instead and its confirm returns to
						// PreFirstSceneName.
						_packet.login_intent = (sbyte)versionMember.type;
					}                    
					else
					{
						BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_T_SERVER_LIST_GET_FAIL),
							BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_SERVER_LIST_GET_FAIL),
							BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM),
							ResSoftUpdateFail);
						return;
					}

                    // The reply handler is registered before the packet is sent, so it is already
                    // in place when the reply arrives.
                    network.AddPacketHandler(PacketType.AccountLoginResPacket, iPacket =>
                    {
                        allServerList = (AccountLoginResPacket)iPacket;

                        TeldatiaDebug.Log("allServerList.logined_serverlist.Length : " + allServerList.logined_serverlist.Length);

                        //設定登入server
                        if (allServerList.logined_serverlist.Length > 0)
                        {
                            TeldatiaDebug.Log("IP : " + allServerList.logined_serverlist[0].server_ip);
                            TeldatiaDebug.Log("server_port : " + allServerList.logined_serverlist[0].server_port);
                            BeforeGameManager.instance.SetNowChoiceServerNum(allServerList.logined_serverlist[0].server_id);
                        }
                        else
                        {
                            ServerList[] _list = allServerList.serverlist;
                            BeforeGameManager.instance.SetNowChoiceServerNum(_list[_list.Length - 1].server_id);
                        }

                        // Account name and ID are stored as login strings before ChoiceServer
                        // runs, which reads the chosen number back from BeforeGameManager.
                        BeforeGameManager.instance.SetLoginPlayerStr(GameManager.ACCOUNT_PREFS, allServerList.account_name.ToString());
                        BeforeGameManager.instance.SetLoginPlayerStr(GameManager.ACCOUNT_ID, allServerList.account_id.ToString());
                        BeforeGameManager.instance.SetServerList(allServerList);
                        ChoiceServer(BeforeGameManager.instance.GetNowChoiceServerNum());
                    });

                    // The first-run flag is set here, before any binding reply can read
                    // m_isNewRegistAcc.
                    SdkAdTrack_CheckIfNewAcc(DeviceUID);
                    network.SendPacket(_packet);
                }
                else
                {
                    BeforeGameManager.instance.CloseLoading();
                    TeldatiaDebug.Log("無法連接至伺服器");

                    BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_T_SERVER_LIST_GET_FAIL),
                                                           BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_SERVER_LIST_GET_FAIL),
                                                           BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM),
                                                           ResSoftUpdateFail);
                }
            };

            // DisConnection is added with +=; ReStartGame and StartLogin_Progerss detach it again
            // before leaving this connection.
            network.OnErrorHandler += DisConnection;
			network.Connect(LogicModule.SERVERLIST_IP, LogicModule.SERVERLIST_PORT);
        }
    }

    /// <summary>
    /// Error handler for the network module: it closes loading and shows the connection-failure
    /// dialog without inspecting the code or object, and the confirm returns to PreFirstSceneName.
    /// </summary>
    public void DisConnection(int iCode, object iObject)
    {
        BeforeGameManager.instance.CloseLoading();
        BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_T_SERVER_CONNECTION_FAIL),
       		BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_SERVER_CONNECTION_FAIL),
       		BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM),
       		ResSoftUpdateFail);
    }

    /// <summary>
    /// UI path for picking a server: shows loading, marks the pick as a change so the reply shows
    /// the change-server dialog, and reuses the number BeforeGameManager already holds.
    /// </summary>
    public void ChoiceServer()
    {
        BeforeGameManager.instance.ShowLoading();

		isChangeServer = true;

        ChoiceServer(BeforeGameManager.instance.GetNowChoiceServerNum());
    }

    /// <summary>
    /// Checks the number against allServerList, keeps the match in chooseServer and tells the
    /// server-list host which server the account picks. Without a NetworkModule it does nothing,
    /// and int.MinValue is replaced by the ID of the last listed server.
    /// </summary>
    public void ChoiceServer(int num)
    {
        bool serverCheck = false;

        var network = (NetworkModule)TeldatiaModuleManager.Instance.FindModule(NetworkModule.ModuleName);

        if (network != null)
        {
            if(num == int.MinValue)
            {
                num = allServerList.serverlist[allServerList.serverlist.Length - 1].server_id;
            }

            //判斷SERVER所選資料是否正確
            for (int i = 0; i < allServerList.serverlist.Length; i++)
            {
                if (allServerList.serverlist[i].server_id == num)
                {
                    chooseServer = allServerList.serverlist[i];
                    serverCheck = true;
                }
            }

            // A number not found in the list shows the list-failure dialog, whose confirm returns
            // to PreFirstSceneName, and nothing is sent.
            if(!serverCheck)
            {
                BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_T_SERVER_LIST_GET_FAIL),
                                                       BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_SERVER_LIST_GET_FAIL),
                                                       BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM),
                                                       ResSoftUpdateFail);
                return;
            }

            network.AddPacketHandler(PacketType.ServerLoginNotificationResPacket, iPacket =>
            {
                ServerLoginNotificationResPacket tempResPacket = (ServerLoginNotificationResPacket)iPacket;
                TeldatiaDebug.LogWarning("tempResPacket.error_code : " + tempResPacket.error_code);
                // error_code 0 means the pick is accepted: the chosen server's address and port go
                // into LogicModule's static ip and PORT. Any non-zero code shows the list-failure
                // dialog.
                if (tempResPacket.error_code == 0)
                {
                    if (chooseServer != null)
                    {
						LogicModule.ip = chooseServer.server_ip;
						LogicModule.PORT = chooseServer.server_port;
						BeforeGameManager.instance.SetnNowChoiceServer(chooseServer);
						BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.ResetLoginSetting);
                    }

                    BeforeGameManager.instance.ShowLoading();
                    // The next screen depends on whether LINE still needs to show its terms and
                    // whether a binding was recorded. Example: terms already accepted and
                    // Account_Binding 1 lead to the bound-account server screen; terms pending or
                    // a flag of 0 clear the stored account type and lead to the unbound screen.
                    LineSDK_PORPG.instance.Get_LINEGameTermsOfService_Status((iNeedShow) =>
                        {
                            int _lineFlag = PlayerPrefs.GetInt("Account_Binding", 0);
                            Debug.Log("LINE_NeedShow_CallBack=" + iNeedShow);

                            if ((iNeedShow == false) && (_lineFlag == 1))
                            {
                        		BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.NeedChoiceServer_Binding);
                        		BeforeGameManager.instance.CloseLoading();
                            }
                            else
                            {
                                BeforeGameManager.instance.SetLoginPlayerStr(ACCOUNT_TYPE, string.Empty);
                                BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.NeedChoiceServer_NoBinding);
                                BeforeGameManager.instance.CloseLoading();
                            }
                        });

					// Only a pick made through ChoiceServer() arrives here with the flag set; it
					// is cleared before the dialog so the next reply does not show it again.
					if(isChangeServer)
					{
						isChangeServer = false;
						BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_CHANGE_SERVER)
							                                   , BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_T_CHANGE_SERVER)
						                                       ,BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM)
						                                       , ChangeServerSuccess);
					}
					BeforeGameManager.instance.CloseLoading();
                }
                else
                {
                    BeforeGameManager.instance.CloseLoading();
                    BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_T_SERVER_LIST_GET_FAIL),
                                                                  BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_SERVER_LIST_GET_FAIL),
                                                                  BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM),
                                                                  ResSoftUpdateFail);
                }
            });
            // Sends chooseServer's ID, the entry matched by the loop above, together with the
            // account ID from the server-list reply.
            network.SendPacket(new ServerLoginNotificationPacket { account_id = allServerList.account_id, server_id = chooseServer.server_id });
        }
    }

    /// <summary>
    /// Shows a server-closed dialog when the chosen server's state is 1; in any other state the
    /// method returns without further action.
    /// </summary>
    public void StartAnySDK_Login()
    {
        if (BeforeGameManager.instance.GetNowChoiceServer().server_state == 1)
        {
            BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_T_SERVER_CONNECTION_FAIL),
                BeforeGameManager.instance.GetGameText(eNotSystemGameText.SERVER_CLOSE),
                BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM));
            return;
        }
    }

    /// <summary>
    /// Asks the Facebook wrapper for the user's ID; on success the message is kept in fbMsg and a
    /// confirm dialog with the user's name leads to BindingFBAccount. On failure a login-failure
    /// dialog appears.
    /// </summary>
    public void StartFB_Login()
    {
        TeldatiaDebug.Log("GO FB");
        BeforeGameManager.instance.ShowLoading();
        TeldatiaFacebook_PORPG.instance.GetFbid((fbStatus, Msg, Name) =>
            {
                if (fbStatus == true)
                {
                    fbMsg = Msg;
                    BeforeGameManager.instance.CloseLoading();

                    BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.FACEBOOK_LOGIN),
                                                           BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_FACEBOOK_NAME_CHECK) + Name,
                                                           BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM),
                                                           BindingFBAccount,
                                                           BeforeGameManager.instance.GetGameText(eNotSystemGameText.CANCEL));
                }
                else
                {
                    BeforeGameManager.instance.CloseLoading();
                    BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_LOGIN_FAIL),
                                                           BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_LOGIN_FAIL),
                                                           BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM));
                }
            });
    }
        
    /// <summary>
    /// Shows the LINE terms first when required, with the login as the accept action; otherwise it
    /// logs in directly. Both paths end in the same binding confirmation that Facebook uses.
    /// </summary>
    public void StartLINE_Login()
    {
        // 判斷是否是之前綁定過LINE帳號的使用者
        LineSDK_PORPG.instance.Get_LINEGameTermsOfService_Status((iNeedShow) =>
            {
                Debug.Log("LINE_NeedShow_CallBack ddd=" + iNeedShow);

                if (iNeedShow == true)
                {
                    // 顯示聲明文件
                    BeforeGameManager.instance.SetLINELisenseUI(LineFirstLogin_AndShowLineAccountInfo);
                }
                else
                {
                    LineFirstLogin_AndShowLineAccountInfo();
                }
            });

    }

    private void LineFirstLogin_AndShowLineAccountInfo()
    {
        BeforeGameManager.instance.ShowLoading();
        StartCoroutine(StartLINESDK_Login());
    }

    /// <summary>
    /// Waits half a second after loading is shown before calling LINE. The success dialog reuses
    /// the Facebook texts and stores the LINE message in fbMsg for BindingFBAccount; error code 12
    /// gets no dialog, while every other failure shows the login-failure dialog.
    /// </summary>
    IEnumerator StartLINESDK_Login()
    {
        yield return new WaitForSeconds(0.5f);
        LineSDK_PORPG.instance.Login((iLoginResult, Msg, Name, ErrorCode) =>
            {
                BeforeGameManager.instance.CloseLoading();
                if (iLoginResult == true)
                {
                    fbMsg = Msg;
                    BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.FACEBOOK_LOGIN),
                                                           BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_FACEBOOK_NAME_CHECK) + Name,
                                                           BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM),
                                                           BindingFBAccount,
                                                           BeforeGameManager.instance.GetGameText(eNotSystemGameText.CANCEL));
                }
                else
                {
                    Debug.Log("Error code =" + ErrorCode);
                    if (ErrorCode != 12)
                    {
                        BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_LOGIN_FAIL)
                            , BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_LOGIN_FAIL)
                            , BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM));
                    }
                }
            });
    }

    /// <summary>
    /// Sends a bind request pairing the stored account ID with fbMsg. Reply 0 records the binding,
    /// sends the tracking event if none was recorded before, stores the ID as account name with
    /// type FB and then opens server choice; 1 offers to switch to the already-bound account; 2 and
    /// 3 show the bind-failure dialog, and only 2 records the binding flag. Other codes only close
    /// loading.
    /// </summary>
    void BindingFBAccount()
    {
        Debug.Log("BindingFBAccount");
        var network = (NetworkModule)TeldatiaModuleManager.Instance.FindModule<NetworkModule>();
        if (network != null)
        {
            int iAccountID = BeforeGameManager.instance.GetAccount_ID();
            BundleAccountPacket _packet = new BundleAccountPacket();
            _packet.account_id = iAccountID;
            _packet.bundle_account = fbMsg;
            TeldatiaDebug.Log("SendBindingPacket~~~~~~~~ : " + _packet.account_id + " : " + _packet.bundle_account);

            BeforeGameManager.instance.ShowLoading();
            network.AddPacketHandler(PacketType.BundleAccountResPacket, iPacket =>
                {
                    BeforeGameManager.instance.CloseLoading();
                    BundleAccountResPacket _Packet = (BundleAccountResPacket)iPacket;

                    TeldatiaDebug.Log("_Packet.error_code x: " + _Packet.error_code);
                    if (_Packet.error_code == 0)
                    {
                        //成功綁定
                        if (PlayerPrefs.GetInt("Account_Binding", 0) == 0)
                        {
                            SdkSendAdTrack_RegistAcc(string.Empty);
                        }
                        PlayerPrefs.SetInt("Account_Binding", 1);

                        BeforeGameManager.instance.SetLoginPlayerStr(GameManager.ACCOUNT_PREFS, fbMsg);
                        BeforeGameManager.instance.SetLoginPlayerStr(GameManager.ACCOUNT_TYPE, BindingType.FB.ToString());
                        BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_T_BUNDLE_SUCCESS)
                            , BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_BUNDLE_SUCCESS)
                            , BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM)
                            , SelectServer);
                    }
                    else if (_Packet.error_code == 1)
                    {
                        PlayerPrefs.SetInt("Account_Binding", 1);
                        BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_T_BUNDLE_SUCCESS)
                            , BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_BUNDLE_CHANGE_ACCOUNT)
                            , BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM)
                            , FB_BindingAndChange
                            , BeforeGameManager.instance.GetGameText(eNotSystemGameText.CANCEL));
                    }
                    else if (_Packet.error_code == 2)
                    {
                        PlayerPrefs.SetInt("Account_Binding", 1);
                        BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_T_BUNDLE_FAIL)
                            , BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_BUNDLE_FAIL)
                            , BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM));
                    }
                    else if (_Packet.error_code == 3)
                    {
                        BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_T_BUNDLE_FAIL)
                            , BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_BUNDLE_FAIL)
                            , BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM));
                    }
                });
            network.SendPacket(_packet);
        }
        else
        {
            BeforeGameManager.instance.CloseLoading();
            BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_LOGIN_FAIL)
                , BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_LOGIN_FAIL)
                                                       , BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM));
        }
    }

    /// <summary>
    /// Runs the ChoiceServer handler, which AfterStart maps to ChoiceServer(), so the pick is
    /// treated as a server change.
    /// </summary>
    void SelectServer()
    {
        BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.ChoiceServer);
    }

    /// <summary>
    /// Stores the social ID as account name with type FB, then shows a success dialog whose confirm
    /// restarts through ReStartGame.
    /// </summary>
    public void FB_BindingAndChange()
    {
        Debug.Log("FB_BindingAndChange");

        BeforeGameManager.instance.SetLoginPlayerStr(ACCOUNT_PREFS, fbMsg);
        BeforeGameManager.instance.SetLoginPlayerStr(ACCOUNT_TYPE, BindingType.FB.ToString());
        BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_T_BUNDLE_SUCCESS)
            , BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_BUNDLE_CHANGE_ACCOUNT_SUSCESS)
            , BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM), ReStartGame);
    }

    /// <summary>
    /// Detaches DisConnection from any NetworkModule still present, sends the logout event and
    /// loads PreFirstSceneName; BackToGameManagerScene does the same without the detaching step.
    /// </summary>
    public void ReStartGame()
    {
        var network = (NetworkModule)TeldatiaModuleManager.Instance.FindModule(NetworkModule.ModuleName);
        if (network != null)
        {
            network.OnErrorHandler -= DisConnection;
        }
        
        BISDK.instance.LogOut_SendEvent(null);
		Application.LoadLevel(GameManager.PreFirstSceneName);
    }

    /// <summary>
    /// LINE login for an account already bound: terms are shown first when required, then after a
    /// 0.2 second delay the login runs, and success goes straight to StartLogin_Progerss with no
    /// binding request.
    /// </summary>
    public void StartLINE_BindingLogin()
    {
        Debug.Log("BtnFunction StartLINE_BindingLogin");

        BeforeGameManager.instance.ShowLoading();

        LineSDK_PORPG.instance.Get_LINEGameTermsOfService_Status((iNeedShow) =>
            {
                if (iNeedShow == true)
                {
                    BeforeGameManager.instance.SetLINELisenseUI(LineSDKLoginPorcess);
                }
                else
                {
                    LineSDKLoginPorcess();
                }
            });
    }

    void LineSDKLoginPorcess()
    {
        StartCoroutine(LINESDKLoginConoutine());
    }

    IEnumerator LINESDKLoginConoutine()
    {
        yield return new WaitForSeconds(0.2f);
        LineSDK_PORPG.instance.Login((iResult, iMid, iLineNickName, ErrorCode) =>
            {
                BeforeGameManager.instance.CloseLoading();
                if (iResult == true)
                {
                    StartLogin_Progerss();
                }
                else
                {
                    BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_LOGIN_FAIL)
                        , BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_LOGIN_FAIL)
                        , BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM));
                }
            });
    }

    public void StartLogin()
    {
        Debug.Log("BtnFunction StartLogin");
        StartLogin_Progerss();
    }

    /// <summary>
    /// Leaves the server-list connection: DisConnection is detached before Disconnect, so errors
    /// from this module no longer open the failure dialog, and the module is then removed before
    /// StartModule begins. If StartCoroutine throws, the exception is logged and the application
    /// quits.
    /// </summary>
    void StartLogin_Progerss()
    {
        var network = (NetworkModule)TeldatiaModuleManager.Instance.FindModule(NetworkModule.ModuleName);
        network.OnErrorHandler -= DisConnection;
        network.Disconnect();
        TeldatiaModuleManager.Instance.RemoveModule<NetworkModule>();

        try
        {
            StartCoroutine("StartModule");
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
            Application.Quit();
        }
    }

    /// <summary>
    /// Step 4: blocks Escape, marks data loading, closes loading if a dialog is showing, shows the
    /// announcement GUI, then adds the asset and data modules and waits one frame at a time until
    /// the data module reports initFinish.
    /// </summary>
    IEnumerator StartModule()
    {
        TeldatiaDebug.Log("##Start ALL Module ##");

        BeforeGameManager.instance.SetCanUseEscape(false);
        BeforeGameManager.instance.SetLoadingDataStatus(true);
		if(BeforeGameManager.instance.GetDialogShowFlag())
		{
			BeforeGameManager.instance.CloseLoading();
		}

        BeforeGameManager.instance.InstantiateAnnouncemenetGUI();

		TeldatiaDebug.Log("Step_4 StartModule");
		TeldatiaModuleManager.Instance.AddModule<TeldatiaAssetModule>();
        _Data = TeldatiaModuleManager.Instance.AddModule<DataModule>();
		while(_Data.initFinish == false)
		{
            yield return null;
        }

        yield return null;
    }

    /// <summary>
    /// Builds the gameplay layer once data is ready: a cleared SafeManager, a fresh CommandSystem,
    /// and the logic, camera-effect and GUI modules. Logic and GUI share the same data, command
    /// system and safe module; _Data comes from StartModule and is still null if that has not run.
    /// </summary>
    public void StartModuleForGUIAndLOGIC()
    {
        var safeModule = SafeManager.CreateInstnace();
        safeModule.Clear();

        mCMDSys = new CommandSystem();

        var logicModule = TeldatiaModuleManager.Instance.AddModule<LogicModule>();
        logicModule.dataCenter = _Data;
        logicModule.commandSystem = mCMDSys;
        logicModule.safeModule = safeModule;

        var cameraEffectModule = TeldatiaModuleManager.Instance.AddModule<CameraEffectModule>();
        cameraEffectModule.dataCenter = _Data;

        var guiModule = TeldatiaModuleManager.Instance.AddModule<GUIModule>();
        guiModule.dataCenter = _Data;
        guiModule.commandSystem = mCMDSys;
        guiModule.safeModule = safeModule;
    }

    /// <summary>
    /// Target of most failure dialogs, directly or through ResSoftUpdateFail: it sends the logout
    /// event, then loads PreFirstSceneName.
    /// </summary>
    public void BackToGameManagerScene()
    {
		BISDK.instance.LogOut_SendEvent(null);
		Debug.Log ("BackToGameManagerScene被呼叫！");
		Application.LoadLevel (GameManager.PreFirstSceneName);
    }

    /// <summary>
    /// Closes loading, instantiates the cancel-announcement GUI and shows the connection-failure
    /// dialog whose confirm calls BackToGameManagerScene.
    /// </summary>
    public void BackToGameManagerSceneMsg()
    {        
        BeforeGameManager.instance.CloseLoading();
        BeforeGameManager.instance.InstaitateCancelAnnouncementGUI();
        BeforeGameManager.instance.SetDialogUI(BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_T_SERVER_CONNECTION_FAIL),BeforeGameManager.instance.GetGameText(eNotSystemGameText.MSG_C_SERVER_CONNECTION_FAIL),BeforeGameManager.instance.GetGameText(eNotSystemGameText.CONFIRM),BackToGameManagerScene);
    }

    /// <summary>
    /// Shared confirm action for the failure dialogs; it only forwards to BackToGameManagerScene.
    /// </summary>
    void ResSoftUpdateFail()
    {
        BackToGameManagerScene();
    }

    /// <summary>
    /// Stores FBID as the account with type FB, then returns to PreFirstSceneName; SetLocalAccount
    /// stores the same values without leaving.
    /// </summary>
    void ChangeAccount()
    {
        Debug.Log("ChangeAccount");
        BeforeGameManager.instance.SetLoginPlayerStr(ACCOUNT_PREFS, FBID);
        BeforeGameManager.instance.SetLoginPlayerStr(ACCOUNT_TYPE, BindingType.FB.ToString());
        ResSoftUpdateFail();
    }

    void SetLocalAccount()
    {
        Debug.Log("SetLocalAccount");
        BeforeGameManager.instance.SetLoginPlayerStr(ACCOUNT_PREFS, FBID);
        BeforeGameManager.instance.SetLoginPlayerStr(ACCOUNT_TYPE, BindingType.FB.ToString());
    }

	/// <summary>
	/// After a server change, switches the two login-info views in the Global area, TInfo2 first
	/// and then TInfo1.
	/// </summary>
	private void ChangeServerSuccess()
	{
        TeldatiaGUIManager.Instance.ChangeView("TInfo2", "", "", "Global", "V_Global__TLoginInfo2", false, false);
        TeldatiaGUIManager.Instance.ChangeView("TInfo1", "", "", "Global", "V_Global__TLoginInfo1", false, false);
	}

    /// <summary>Gets the version info.</summary>
    /// <returns>The version info.</returns>
    public static VersionMember GetVersionMember(string _t)
    {
        // Parses the version list: one entry per line, fields separated by ';' and each field
        // written as key=value. Example: the line platform=P;status=1;type=0;version=1.2 fills
        // those four fields. Unknown keys and segments without '=', such as an empty line, fall to
        // the default case; a known key must be followed by '=', and only the text between the
        // first and second '=' is kept.
        VersionMember[] versionMembers = null;
        string nowPlatform = ClientVersionInfo.GetChannel_CurrentPlatform_String();
        string[] _s = _t.Split('\n');
        TeldatiaDebug.Log(_s.Length);
        versionMembers = new VersionMember[_s.Length];
        for (int i = 0; i < _s.Length; i++)
        {
            versionMembers[i] = new VersionMember();
            string[] _sc = _s[i].Split(';');
            for (int j = 0; j < _sc.Length; j++)
            {
                string[] key = _sc[j].Split('=');
                switch (key[0])
                {
                    case "platform":
                        versionMembers[i].platform = key[1];
                        break;
                    case "status":
                        // status and type must be integers, or int.Parse throws FormatException
                        // out of this method.
                        versionMembers[i].status = int.Parse(key[1]);
                        break;
                    case "msg":
                        versionMembers[i].msg = key[1];
                        break;
                    case "type":
                        versionMembers[i].type = int.Parse(key[1]);
                        break;
                    case "version":
                        versionMembers[i].version = key[1];
                        break;
                    case "assetbundlenode":
                        versionMembers[i].assetbundlenode = key[1];
                        break;
                    case "url":
                       versionMembers[i].url = key[1];
                        break;
                    default:
                        break;
                }
            }

			TeldatiaDebug.Log(versionMembers[i].ToString());
        }

        TeldatiaDebug.Log(nowPlatform + " : " + NowVersion);
           
        // Returns the first line whose platform equals the channel platform string and whose
        // version equals NowVersion, or null when none matches. Example: with NowVersion 1.2 and
        // lines for (P, 1.1) and (P, 1.2), the second line is returned; lines for other platforms
        // never match.
        VersionMember custMy = versionMembers.Where(_data => _data.platform == nowPlatform && _data.version == NowVersion).FirstOrDefault();

        return custMy;
    }

    /// <summary>
    /// Removes by type the start-flow handlers listed below, so BeforeGameManager no longer calls
    /// into this destroyed object through them.
    /// </summary>
    void OnDestroy()
    {
        BeforeGameManager.instance.RemoveGameHandler(eBerforeGameHandleType.StartGame);
        BeforeGameManager.instance.RemoveGameHandler(eBerforeGameHandleType.UpdateAllSoftData);
        BeforeGameManager.instance.RemoveGameHandler(eBerforeGameHandleType.ChoiceServer);
        BeforeGameManager.instance.RemoveGameHandler(eBerforeGameHandleType.StartLogin);
        BeforeGameManager.instance.RemoveGameHandler(eBerforeGameHandleType.StartFB_Login);
        BeforeGameManager.instance.RemoveGameHandler(eBerforeGameHandleType.StartModuleForGUIAndLOGIC);
        BeforeGameManager.instance.RemoveGameHandler(eBerforeGameHandleType.StartLINE_Login);
        BeforeGameManager.instance.RemoveGameHandler(eBerforeGameHandleType.StartLINE_BindingLogin);
        BeforeGameManager.instance.RemoveGameHandler(eBerforeGameHandleType.BackToGameManagerScene);
        BeforeGameManager.instance.RemoveGameHandler(eBerforeGameHandleType.BackToGameManagerSceneMsg);

    }

    /// <summary>
    /// Application.RegisterLogCallback holds a single callback: enabling installs HandleLog and
    /// disabling clears it with null.
    /// </summary>
    void OnEnable()
    {
        Application.RegisterLogCallback(HandleLog);
    }
    
    void OnDisable()
    {
        Application.RegisterLogCallback(null);
    }
    
    /// <summary>
    /// Only LogType.Exception messages are forwarded, with the stack trace joined by a CRLF line
    /// break; errors, warnings and plain logs are ignored.
    /// </summary>
    void HandleLog(string logString, string stackTrace , LogType type)
    {
        if (type == LogType.Exception)
        {
            TeldatiaDebug.LogError(string.Format("{0}\r\n{1}", logString, stackTrace));
        }
    }           
}
