/*
 * Keeps the state shared by the screens shown before the game starts. It holds the server list,
 * the chosen server and page, update, loading and dialog flags, the download size, and a built-in
 * text table, all on one lazily created instance. Named callbacks are registered per event and run
 * on request. Saved account values and bool arrays are read through PlayerPrefs and PlayerPrefsX.
 * The dialog, license, loading and audio helpers prepare static fields or cached objects and then
 * switch or show the GUI view.
 */
using UnityEngine;
using System.Collections.Generic;

public class BeforeGameManager {

	/// <summary>
	/// Event callbacks keyed by the enum member's name string; the dictionary is created on the
	/// first AddGameHandler.
	/// </summary>
	private Dictionary<string, System.Action> AllHandler;
	/// <summary>
	/// Filled once in the constructor, so GetGameText works from the first access of the instance.
	/// </summary>
	private Dictionary<string, string> GameTextList;
	private string _announcement_url;
	public static BeforeGameManager _instance = null;
	private uint needDownloadBytes;
	private bool nowUpdateStatus;
	private bool nowLoadingDataStatus;
	private AccountLoginResPacket serverList;
	private ServerList nowChoiceServer;
	private ServerList lastChoiceServer;
	private int nowPage;
	private int allServernowPage;
	private bool DailogShowFlag;
	private bool LINELisenseAgreeFlag;
	private static GameObject mLoadingGameObject;

	private bool canUseEscape = true;
	/// <summary>
	/// Starts at int.MinValue and keeps that value until SetNowChoiceServerNum is called.
	/// </summary>
	private int nowServerNum = int.MinValue;

	/// <summary>
	/// Clips already loaded from Resources, by clip name; GetClip fills it and rebuilds it if it is
	/// null.
	/// </summary>
	private Dictionary<string, AudioClip> audioStorge = new Dictionary<string, AudioClip>();

	/// <summary>
	/// Private, so the only way to get an instance is the instance property, which builds the text
	/// table on creation.
	/// </summary>
	private BeforeGameManager() {
		SetGameUseText();
	}

	public static BeforeGameManager instance {
		get {
			if (_instance == null) {
				_instance = new BeforeGameManager();
			}
			return _instance;				
		}
	}
	/// <summary>
	/// A second registration for the same event is not added: the first callback stays and a
	/// warning is logged.
	/// </summary>
	public void AddGameHandler(eBerforeGameHandleType _e,System.Action _a)
	{
		if(AllHandler == null)
		{
			AllHandler = new Dictionary<string, System.Action>();
		}
		if(!AllHandler.ContainsKey(_e.ToString()))
		{
			AllHandler.Add(_e.ToString(),_a);
		}
		else
		{
			TeldatiaDebug.LogWarning(string.Format("GameHandler {0} is Repeat",_e.ToString()));
		}
	}
	public void RemoveGameHandler(eBerforeGameHandleType _e)
	{
		if(AllHandler != null && AllHandler.ContainsKey(_e.ToString()))
		{
			AllHandler.Remove(_e.ToString());
		}	
		
	}
	/// <summary>
	/// Runs the callback registered for the event; if none is registered, or nothing was ever
	/// added, it only logs a warning.
	/// </summary>
	public void CallGameHandler(eBerforeGameHandleType _e)
	{
		if(AllHandler != null && AllHandler.ContainsKey(_e.ToString()))
		{
			AllHandler[_e.ToString()]();
		}
		else
		{
			TeldatiaDebug.LogWarning(string.Format("GameHandler {0} does'nt exist",_e.ToString()));
		}
	}
	/// <summary>
	/// The Global XML is loaded before the Global view is instantiated; the login view is then
	/// shown.
	/// </summary>
	public void InstatiateGUI()
	{
		TeldatiaViewTool.Instance.LoadingXml("Global");
		TeldatiaViewTool.Instance.InstantiateGUI("Global","V_Global_TGlobal");		
		InstatiateLoginGUI();
	}
	public void InstatiateLoginGUI()
	{
		TeldatiaGUIManager.Instance.ChangeView("TMain",string.Empty,string.Empty,"Login","V_Login_TMain");
	}
	public void InstantiateAnnouncemenetGUI(){
		TeldatiaGUIManager.Instance.ChangeView("TInfo2",string.Empty,string.Empty,"Login","V_Login_TInfo2");		
	}
	public void InstaitateCancelAnnouncementGUI(){
		TeldatiaGUIManager.Instance.ChangeView("TInfo2",string.Empty,string.Empty,"Global","V_Global__TLoginInfo2");		
	}
	public void InstaitateLINELisence(){
		TeldatiaGUIManager.Instance.ChangeView("TMessage",string.Empty,string.Empty,"Login","V_Login_TMessage");		

	}
	public void InstaitateCancelLINELisence(){
		TeldatiaGUIManager.Instance.ChangeView("TMessage",string.Empty,string.Empty,"Global","V_Global__TMessage");		
	}
	/// <summary>
	/// With a non-empty cancel text, the dialog gets both a confirm label and a cancel label. With
	/// the default empty cancel text, _btnText becomes the cancel label and no confirm label is
	/// set. The action is passed as the confirm action either way.
	/// </summary>
	public void SetDialogUI(string _title,string _content,string _btnText,System.Action action = null,string _cancelText = "")
	{
		if(_cancelText != string.Empty || _cancelText != string.Empty){
			MsgMember member = new MsgMember{
				title = _title,
				content = _content,
				cancelText = _cancelText,
				buttonText = _btnText
			};	   
			ShowDialogUI(member,action);			
		}
		else{
			MsgMember member = new MsgMember{
				title = _title,
				content = _content,
				cancelText = _btnText
			};
			ShowDialogUI(member,action);
		}
	}	
	/// <summary>
	/// Always fills both labels, and passes the second action to the dialog as its cancel action.
	/// </summary>
	public void SetDialogUI(string _title,string _content,string _btnText,System.Action action,string _cancelBtnText,System.Action cancelAction)
	{
		MsgMember member = new MsgMember{
				title = _title,
				content = _content,
				cancelText = _cancelBtnText,
				buttonText = _btnText
		};
		ShowDialogUI(member,action,cancelAction);
	}
	public void SetLINELisenseUI(System.Action action,System.Action notagreeaction = null)
	{
		ShowLineLisenseUI(action,notagreeaction);
	}
	/// <summary>
	/// The message and both actions are stored in MonoDialogMsg's static fields before the view is
	/// changed, so the dialog view sees them once it opens.
	/// </summary>
	private void ShowDialogUI(MsgMember member,System.Action action,System.Action action2 = null)
	{
		MonoDialogMsg.targetMsg = member;
		MonoDialogMsg.confirmAction = action;
		MonoDialogMsg.cancelAction = action2;
		TeldatiaGUIManager.Instance.ChangeView("TMessage",string.Empty,string.Empty,"Global","V_Global_Mono_TMessage");
	}
	/// <summary>
	/// Stores the agree and not-agree actions on MonoLoginLINELisenceWeb's static fields before the
	/// license view is shown.
	/// </summary>
	private void ShowLineLisenseUI(System.Action action,System.Action action2 = null)
	{
		MonoLoginLINELisenceWeb.AgreeAction = action;
		MonoLoginLINELisenceWeb.NotAgreeAction = action2;
		TeldatiaGUIManager.Instance.ChangeView("TMessage",string.Empty,string.Empty,"Login","V_Login_TMessage");
	}
	public string GetFB_ID()
	{
		string FBStr = string.Empty;
		// The stored key is read with an empty-string default, so this returns an empty string
		// when nothing was saved.
		FBStr = GetLoginPlayerStr("ZH_ACCOUNT");
		return FBStr;
	}
	public string GetAnySDK_ID()
	{
		string AnySdkStr = string.Empty;
		AnySdkStr = PlayerPrefs.GetString("AnySDK_Account",string.Empty);
		return AnySdkStr;
	}
	/// <summary>
	/// Any non-empty stored account type counts as FB binding; only a missing or empty value gives
	/// NONE.
	/// </summary>
	public BindingType GetBindingType()
	{
		if(GetLoginPlayerStr("ZH_ACCOUNT_TYPE") != string.Empty)
		{
			return BindingType.FB;
		}
		return BindingType.NONE;
	}
	/// <summary>
	/// Returns -1 when the stored ID is missing, empty or not a valid Int32. A stored "0" parses
	/// and returns 0.
	/// </summary>
	public int GetAccount_ID(){
		int Account_ID = 0;
		if(System.Int32.TryParse(instance.GetLoginPlayerStr("ZH_ACCOUNT_ID"),out Account_ID))
		{
			return Account_ID;
		}else
		{
			return -1;
		}
	}
	public void SetAnnouceURL(string _url)
	{
		_announcement_url = _url;
	}
	public string GetAnnouceURL()
	{
		if(_announcement_url != null)
		{
			return _announcement_url;
		}
		else
		{
			Debug.Log("AnnouceMentURL is NULL!");
			return null;
		}
	}
	public void SetNeedDownloadBytes(uint tempDownload)
	{
		needDownloadBytes = tempDownload;
	}
	/// <summary>
	/// Picks a unit by size using decimal thresholds and rounds to a whole number. For example,
	/// 3,400,000 gives 3.4, which is rounded to 3 and shown as "3Mb". Exactly 1,000,000 is not
	/// above the first threshold, so it shows as "1000Kb". 800 gives "800bytes".
	/// </summary>
	public string GetNeedDownloadBytes()
	{
		if(needDownloadBytes > 1000000)
		{
			return string.Format(GetGameText(eNotSystemGameText.MBYTES_2),Mathf.RoundToInt(needDownloadBytes/1000000f));
		}
		else if(needDownloadBytes > 1000)
		{
			return string.Format(GetGameText(eNotSystemGameText.KBYTES_2),Mathf.RoundToInt(needDownloadBytes/1000f));
		}
		else
		{
			return string.Format(GetGameText(eNotSystemGameText.BYTES_2),Mathf.RoundToInt((float)needDownloadBytes));
		}
	}
	public void SetLoginPlayerStr(string _key,string _s)
	{
		PlayerPrefs.SetString(_key,_s);
	}
	/// <summary>
	/// Returns an empty string when the key is not in PlayerPrefs.
	/// </summary>
	string GetLoginPlayerStr(string _key)
	{				
		return PlayerPrefs.GetString(_key,string.Empty);	
	}
	public void SetUpdateStatus(bool _status)
	{
		nowUpdateStatus = _status;
	}
	public bool isUpdateAllNode()
	{
		return nowUpdateStatus;
	}
	public void SetLoadingDataStatus(bool _status)
	{
		nowLoadingDataStatus = _status;
	}
	public bool isLoadingData()
	{
		return nowLoadingDataStatus;
	}
	public void SetCanUseEscape(bool _status)
	{
		canUseEscape = _status;
	}
	public bool GetCanUseEscape()
	{
		return canUseEscape;
	}
	public void SetServerList(AccountLoginResPacket _serverList)
	{
		serverList = _serverList;
	}
	public AccountLoginResPacket GetServerList()
	{
		return serverList;
	}
	public int GetNowChoiceServerNum()
	{
		return nowServerNum;
	}
	public void SetNowChoiceServerNum(int num)
	{
		nowServerNum = num;
	}
	public void SetNowPage(int _nowPage)
	{
		nowPage = _nowPage;
	}
	public void SetNowAllServerPage(int _allServernowPage)
	{
		allServernowPage = _allServernowPage;
	}
	public void SetDialogShowFlag(bool _flag)
	{
		DailogShowFlag = _flag;
	}
	public bool GetDialogShowFlag()
	{
		if(DailogShowFlag){
			return true;
		}
		return false;
	}
	public int GetNowPage()
	{
		return nowPage;
	}
	/// <summary>
	/// A null argument is ignored, so this method can never clear the current choice.
	/// </summary>
	public void SetnNowChoiceServer(ServerList tempS)
	{
		if(tempS != null)
		{
			nowChoiceServer = tempS;
		}
	}
	/// <summary>
	/// When no server has been chosen, this takes the first entry of the logged-in server list and
	/// keeps it as the choice. SetServerList must therefore have been called with a non-empty
	/// logined_serverlist before this runs.
	/// </summary>
	public ServerList GetNowChoiceServer()
	{
		if(nowChoiceServer == null)
		{
			nowChoiceServer = serverList.logined_serverlist[0];
			Debug.Log("最近選擇的伺服器：" + nowChoiceServer.server_name);
			return nowChoiceServer;
		}
		return nowChoiceServer;
	}
	public void SetLINELisenseAgreeFlag(bool _isAgree)
	{
		LINELisenseAgreeFlag = _isAgree;
	}
	public bool GetLINELisenseAgreeFlag()
	{
		if(LINELisenseAgreeFlag){
			return true;
		}
		return false;
	}

	/// <summary>
	/// The loading object is static and is loaded from Resources only once, then reused and
	/// re-shown. The dialog flag is raised so other code can tell an overlay is showing.
	/// </summary>
	public void ShowLoading() {
		if(mLoadingGameObject == null) {
			mLoadingGameObject = GameObject.Instantiate(
				Resources.Load("TeldatiaGUI/Prefabs/Global/V_Global_TLoading_NonChangeView")
				) as GameObject;
		}
		mLoadingGameObject.SetActive(true);
		instance.SetDialogShowFlag(true);
	}

	/// <summary>
	/// Hides the loading object without destroying it and always clears the dialog flag, even if no
	/// loading object exists.
	/// </summary>
	public void CloseLoading() {
		if(mLoadingGameObject != null) {
			mLoadingGameObject.SetActive(false);
		}
		instance.SetDialogShowFlag(false);
	}

	/// <summary>
	/// Setting the field to null means the next ShowLoading loads the prefab again.
	/// </summary>
	public void DestoryLoadingObject() {
		if(mLoadingGameObject != null) {
			GameObject.Destroy(mLoadingGameObject);
			mLoadingGameObject = null;
		}
	}

	/// <summary>
	/// Keys are the enum member names, so GetGameText finds an entry by calling ToString on the
	/// same enum. Adding a key twice would make Dictionary.Add throw. Some entries are format
	/// strings with {0} or {1} placeholders, and the # character appears inside several messages.
	/// </summary>
	void SetGameUseText()
	{
		GameTextList = 	new Dictionary<string, string>();
		//下載網址
		GameTextList.Add(eNotSystemGameText.ANDROID_DownloadURL.ToString(),"http://download.game.example/online");
		GameTextList.Add(eNotSystemGameText.IOS_DownloadURL.ToString(),"http://download.game.example/online");
		//line User 條款網址
		GameTextList.Add(eNotSystemGameText.LINE_Lisence.ToString(),"http://terms2.line.me/LGAPP_term/sp?lang=zh-Hant");
		//讀值uint
		GameTextList.Add(eNotSystemGameText.MBYTES_2.ToString(), "{0}Mb");
		GameTextList.Add(eNotSystemGameText.KBYTES_2.ToString(), "{0}Kb");
		GameTextList.Add(eNotSystemGameText.BYTES_2.ToString(), "{0}bytes");
		//成功切換伺服器
		GameTextList.Add(eNotSystemGameText.MSG_C_CHANGE_SERVER.ToString(), "切換成功");
		//成功切換伺服器	標題
		GameTextList.Add(eNotSystemGameText.MSG_T_CHANGE_SERVER.ToString(), "恭喜您切換成功");
		//帳號驗證失敗
		GameTextList.Add(eNotSystemGameText.MSG_C_ACCANDPWERROR.ToString(), "帳號驗證失敗，請重新登入");
		//離開遊戲文字
		GameTextList.Add(eNotSystemGameText.EXIT_GAME.ToString(), "離開遊戲");
		//詢問使用者是否離開遊戲
		GameTextList.Add(eNotSystemGameText.MSG_C_ARE_U_EXIT_GAME.ToString(), "是否離開遊戲？");
		//FB登入成功
		GameTextList.Add(eNotSystemGameText.FACEBOOK_LOGIN.ToString(), "LINE登入成功");
		//確認FB登入顯示的用戶名稱為真
		GameTextList.Add(eNotSystemGameText.MSG_C_FACEBOOK_NAME_CHECK.ToString(), "您現在的遊戲進度將與LINE帳號綁定#請確認您是LINE帳號的使用者:#");
		//確認 取消
		GameTextList.Add(eNotSystemGameText.CONFIRM.ToString(),"確認");
		GameTextList.Add(eNotSystemGameText.CANCEL.ToString(),"取消");
		//版本更新錯誤
		GameTextList.Add(eNotSystemGameText.MSG_T_VERSION_CHECK_ERROR.ToString(), "版本確認錯誤");
		GameTextList.Add(eNotSystemGameText.MSG_C_VERSION_CHECK_ERROR.ToString(), "目前有更新的版本提供下載了");
		//伺服器維護文字
		GameTextList.Add(eNotSystemGameText.MSG_C_SERVER_MAINTAIN.ToString(), "伺服器維護中");
		//伺服器連線失敗
		GameTextList.Add(eNotSystemGameText.MSG_T_SERVER_CONNECTION_FAIL.ToString(), "伺服器連線失敗");
		GameTextList.Add(eNotSystemGameText.MSG_C_SERVER_CONNECTION_FAIL.ToString(), "伺服器連線失敗，請重新連線");
		//檔案下載失敗
		GameTextList.Add(eNotSystemGameText.MSG_T_SOFTUPDATE_FAIL.ToString(),"資料下載錯誤");
		GameTextList.Add(eNotSystemGameText.MSG_C_SOFTUPDATE_FAIL.ToString(),"資料下載錯誤，請重新下載");
		//FB綁定成功
		GameTextList.Add(eNotSystemGameText.MSG_T_BUNDLE_SUCCESS.ToString(),"綁定帳號成功");
		GameTextList.Add(eNotSystemGameText.MSG_C_BUNDLE_SUCCESS.ToString(),"恭喜您成功將遊戲帳號綁定LINE！#祝您遊戲愉快！");
		//FB綁定不成功 連動另一個帳號
		GameTextList.Add(eNotSystemGameText.MSG_C_BUNDLE_SUCCESS_CHANGE_ACCOUNT.ToString(),"<color=#ff6699>您的LINE帳號已有綁定的遊戲資料！</color>#是否要還原資料接續原進度呢？#(進行還原的話，將會重新取回#原LINE帳號遊戲資料，#您目前的資料將會被<color=#ff6699>覆蓋刪除</color>！)");
		//伺服器清單無法接收
		GameTextList.Add(eNotSystemGameText.MSG_T_SERVER_LIST_GET_FAIL.ToString(),"伺服器清單錯誤");
		GameTextList.Add(eNotSystemGameText.MSG_C_SERVER_LIST_GET_FAIL.ToString(),"拿取伺服器清單時發生錯誤");
		//切換
		GameTextList.Add(eNotSystemGameText.CHANGE.ToString(),"切換");
		//伺服器關閉
		GameTextList.Add(eNotSystemGameText.SERVER_CLOSE.ToString(),"伺服器關閉中");
		//伺服器列表
		GameTextList.Add(eNotSystemGameText.SERVER_LIST.ToString(),"伺服器列表");
		//所有伺服器列表
		GameTextList.Add(eNotSystemGameText.ALL_SERVER.ToString(),"所有伺服器");
		//返回
		GameTextList.Add(eNotSystemGameText.RETURN.ToString(),"返回");
		//登入選項
		GameTextList.Add(eNotSystemGameText.LOGIN_OPTION.ToString(),"登入選項");
		//帳號設定
		GameTextList.Add(eNotSystemGameText.ACCOUNT_SETTING.ToString(),"帳號設定");
		//已使用FB綁定歷史記錄
		GameTextList.Add(eNotSystemGameText.FB_BINDING_DESCRIPTION.ToString(),"帳號已完成LINE綁定");
		//尚未使用FB綁定歷史記錄
		GameTextList.Add(eNotSystemGameText.FB_NOBINGING_DESCRIPTION.ToString(),"建議立即從LINE綁定遊戲記錄，可有下列好處#1.記錄保存，並可轉換裝置");
		//伺服器設定
		GameTextList.Add(eNotSystemGameText.SERVER_OPTION.ToString(),"伺服器設定");
		//等待中
		GameTextList.Add(eNotSystemGameText.WAITING.ToString(),"等待中");
		//目前選擇的伺服器
		GameTextList.Add(eNotSystemGameText.NOW_CHOICE_SERVER.ToString(),"目前選擇的伺服器");
		//下載描述
		GameTextList.Add(eNotSystemGameText.DOWNLOAD_DESCROPTION.ToString()," ( {0:# Mb} / {1:# Mb} ) ");
		//檔案下載中
		GameTextList.Add(eNotSystemGameText.DOWNLOADING.ToString(),"檔案下載中...");
		//進度條％%與／（斜線）
		GameTextList.Add(eNotSystemGameText.PERCENT.ToString(),"%");
		GameTextList.Add(eNotSystemGameText.DRIVE.ToString(),"/");
		//檔案讀取中
		GameTextList.Add(eNotSystemGameText.FILE_LOADING.ToString(),"檔案讀取中");
		//速度欄位
		GameTextList.Add(eNotSystemGameText.MBYTES.ToString(),"{0:#,0.##} Mb/s");
		GameTextList.Add(eNotSystemGameText.KBYTES.ToString(),"{0:#} Kb/s");
		GameTextList.Add(eNotSystemGameText.BYTES.ToString(),"{0} b/s");
		GameTextList.Add(eNotSystemGameText.DOWNLOADING_SPEED.ToString(),"目前下載速度: ");
		//換行事件
		GameTextList.Add(eNotSystemGameText.CHANGE_LINE.ToString(),"\n");
		//利用line登入會繼續使用上次的資料，但是如果您使用訪客登入的話，遊戲的資料有可能丟失。您確定要使用訪客繼續遊戲嗎？
		GameTextList.Add(eNotSystemGameText.AUTO_LOGIN_DESCRIPTION.ToString(),"利用LINE登入可繼續使用上次的資料，#若選擇遊客登入，遊戲的資料有可能丟失，#您確定要以遊客身分登入嗎？");
		//遊戲提示
		GameTextList.Add(eNotSystemGameText.GAME_TIP.ToString(),"遊戲提示");
		//繼續遊戲
		GameTextList.Add(eNotSystemGameText.GO_TO_GAME.ToString(),"確\u3000認");
		//公告網址
		GameTextList.Add(eNotSystemGameText.ANNOUNCEMENT_URL.ToString(),"http://web.game.example/banner/announcement_line.html");
		
		//IOS公告網址
		GameTextList.Add(eNotSystemGameText.ANNOUNCEMENT_URL_IOS.ToString(),"http://web.game.example/banner/announcement_ios_line.html");
		//FB綁定失敗
		GameTextList.Add(eNotSystemGameText.MSG_FB_BINDING_FAIL.ToString(),"LINE綁定失敗");
		//遊戲主程式需要更新
		GameTextList.Add(eNotSystemGameText.GAME_APPLICATION_NEED_UPDATE.ToString(),"遊戲主程式需要更新");
		//GO TO DOWNLOND SHOP
		GameTextList.Add(eNotSystemGameText.GO_TO_GOOGLE_PLAY_SHOP.ToString(),"前往下載");
		//GO TO DOWNLOND SHOP
		GameTextList.Add(eNotSystemGameText.GO_TO_APP_STORE_SHOP.ToString(),"前往下載");
		//遊戲資源需要更新
		GameTextList.Add(eNotSystemGameText.GAME_RESOURCE_NEED_UPDATE.ToString(),"遊戲資源需要更新");
		//用3G
		GameTextList.Add(eNotSystemGameText.USE_3G_UPDATE.ToString(),"立即更新(使用3G)");
		//用WIFI
		GameTextList.Add(eNotSystemGameText.USE_WIFI_UPDATE.ToString(),"立即更新(使用WiFi)");
		//請檢查網路連線
		GameTextList.Add(eNotSystemGameText.CHECK_NOW_INTERNENT_STATUS.ToString(),"請確認目前的網路連線");
		//公告
		GameTextList.Add(eNotSystemGameText.GO_TO_ANNOUNCEMENT_PAGE.ToString(),"前往遊戲公告網頁");
		//您的LINE帳號已有綁定遊戲資料！是否要還原資料接續原進度呢？（進行還原的話，將會重新取回原LINE帳號遊戲資料，您目前的資料將會被覆蓋刪除！）
		GameTextList.Add(eNotSystemGameText.MSG_C_BUNDLE_CHANGE_ACCOUNT.ToString(),"<color=#ff6699>您的LINE帳號已有綁定遊戲資料！</color>#是否要還原資料接續原進度呢？#（進行還原的話，將會重新取回#原LINE帳號遊戲資料，#您目前的資料將會被<color=#ff6699>覆蓋刪除</color>！）");
		//切換LINE帳號成功
		GameTextList.Add(eNotSystemGameText.MSG_C_BUNDLE_CHANGE_ACCOUNT_SUSCESS.ToString(),"恭喜您切換成功，請重新登入！");
		
		GameTextList.Add(eNotSystemGameText.MSG_T_BUNDLE_FAIL.ToString(), "綁定失敗");
		GameTextList.Add(eNotSystemGameText.MSG_C_BUNDLE_FAIL.ToString(), "目前遊戲帳號已經綁定");
		GameTextList.Add(eNotSystemGameText.MSG_C_LOGIN_FAIL.ToString(), "登入失敗");
		GameTextList.Add(eNotSystemGameText.VERSION.ToString(), "<color=#cccccc>v{0}</color>");
		GameTextList.Add(eNotSystemGameText.GUESTS_LOGIN.ToString(), "訪客登入");
		GameTextList.Add(eNotSystemGameText.LINE_LOGIN.ToString(), "LINE登入");
		GameTextList.Add(eNotSystemGameText.SELECT_LOGIN_DESCRIPTION.ToString(), "以訪客帳戶開始，若已有LINE帳戶，#請使用LINE登入");
		GameTextList.Add(eNotSystemGameText.LINE_AGREE.ToString(), "同意事項");
		GameTextList.Add(eNotSystemGameText.AGREE.ToString(), "同意");
		GameTextList.Add(eNotSystemGameText.NOT_AGREE.ToString(), "不同意");
	}

	/// <summary>
	/// Returns an empty string for any enum member that has no entry in the table.
	/// </summary>
	public string GetGameText(eNotSystemGameText _e)
	{
		if(GameTextList.ContainsKey(_e.ToString()))
		{
			return GameTextList[_e.ToString()];
		}
		return string.Empty;
	}
	public void PlayBGM(string iClipName, bool iPlayOneShot = false)
	{
		MonoSoundManager.getInstance().PlayBGM(GetClip(iClipName), iPlayOneShot);
	}

	public void PlaySE(string iClipName)
	{
		MonoSoundManager.getInstance().PlaySE(GetClip(iClipName));
	}

	public void CloseMonoSoundManager()
	{
		MonoSoundManager.getInstance().RemoveMonoSoundManager();
	}

	/// <summary>
	/// An empty name returns null without loading. Other names are loaded once from
	/// TeldatiaGUI/Music/&lt;name&gt; and cached, and the cache also keeps a null result. If the
	/// cache is null, it is recreated and the call repeats once.
	/// </summary>
	public AudioClip GetClip(string iClipName)
	{
		string Ergodic_DIR = "TeldatiaGUI/Music";
		AudioClip outputResource = null;
		if(audioStorge != null)
		{
			if(iClipName != string.Empty)
			{
				if(audioStorge.ContainsKey(iClipName))
				{
					outputResource = audioStorge[iClipName];
				}
				else
				{
					outputResource = Resources.Load(string.Format(Ergodic_DIR + "/{0}",iClipName)) as AudioClip;
					audioStorge.Add(iClipName,outputResource);
				}
				return outputResource;
			}
			return null;
		}
		else
		{
			audioStorge = new Dictionary<string, AudioClip>();
			return GetClip(iClipName);
		}
	}

	/// <summary>
	/// Asks for a one-element array with the given default and returns its first element.
	/// </summary>
	public bool GetBool(string iKey, bool iDefaultValue = false, bool iIsBindAccount = true) {
		return GetBoolArray(iKey, iDefaultValue, 1, iIsBindAccount)[0];
	}

	/// <summary>
	/// With a size of 0, the stored array is returned as it is. Any other size passes the default
	/// value and size on to PlayerPrefsX.
	/// </summary>
	public bool[] GetBoolArray(string iKey, bool iDefaultValue = false, int iDefaultSize = 0, bool iIsBindAccount = true) {
		if(iDefaultSize == 0){
			return PlayerPrefsX.GetBoolArray(iKey);
		}

		return PlayerPrefsX.GetBoolArray(iKey, iDefaultValue, iDefaultSize);
	}
}
