/*
 * Coordinates a Unity GUI layer as a lazily created singleton. Callers queue view changes with
 * ChangeView, and a coroutine started on the first call works through the queue at the end of each
 * frame. For each entry it rebuilds an index of the scene's TeldatiaViewBase objects, swaps the
 * target view for a newly instantiated one, and waits until every registered effect has gone
 * before taking the next entry. Masked changes wrap the swap in a camera fade and block touches
 * through the TeldatiaGUI_Raycast on the MainCamera object. The same instance routes slide
 * gestures to registered touch ranges, keeps an escape stack and a robot command table, caches
 * modules found through TeldatiaModuleManager, and offers line-breaking helpers;
 * ResetAllManagerData replaces most of this state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 * 這個class為自研GUI系統的主軸
 * 使用時派發式效果將被拿掉
 * 由特效去註冊在這的list中，直到所有特效結束才會切換畫面
 */
public class TeldatiaGUIManager {

    #region ===============================Parameter===============================

    // Singleton
    static TeldatiaGUIManager _Instance = null;

    // 記錄切換畫面的堆疊
    private List<string> ChangeViewStorge = new List<string>();

    // 記錄當前遊戲畫面的hash
    static Hashtable InGameViewHash;

    // 程式運作必須接收的參數為 "tagName、xmlName、viewName"
    static List<UIChangeViewMember> ViewList = new List<UIChangeViewMember>();
    /// <summary>
    /// Guards the single start of ChangeViewPolling; it is only ever set to false, so the coroutine
    /// starts at most once per instance.
    /// </summary>
    private bool isFirstThread = true;
    /// <summary>
    /// Stack of escape entries with the newest last; CallLastestEscape pops from the end.
    /// </summary>
    private List<UIChangeViewMember> escapeViewList = new List<UIChangeViewMember>();

    // 存放可滑動的觸碰範圍
    private ArrayList touchRangeList = new ArrayList();
    /// <summary>
    /// Areas currently holding a drag, so that each one can be sent an Ended when the touch no
    /// longer starts inside it.
    /// </summary>
    private ArrayList nowTouchRange = new ArrayList();

    // 存放目前運作的Effect
    private List<TeldatiaEffectBase> runningEffectList = new List<TeldatiaEffectBase>();

    // 確認是否正在等待切換新的xml
    private bool isChange = false;
    /// <summary>
    /// Set once a queued change has been handled; ChangeViewPolling clears it only after all
    /// effects have ended.
    /// </summary>
    private bool isChangeFinish = false;
    /// <summary>
    /// When false, CheckTouchRange ignores all input.
    /// </summary>
    private bool isSlide = true;
    /// <summary>
    /// Only stored and returned through SetAnyTouch and GetAnyTouch.
    /// </summary>
    private bool anyTouch = false;
    /// <summary>
    /// False while ResetInGameViewHash rebuilds the index and true after the rebuild.
    /// </summary>
    static bool isChanging = false;

    // 引導
    public bool isTutorials = false;

    // 移動滑動時間，用於觸發下一個拿好的物件
    public float touchTime = 0f;

    // Robot Command
    private Dictionary<string, ButtonExternBase> RobotCommand = new Dictionary<string, ButtonExternBase>();

    // 用於比對cmd
    private ICommandSystem _commandSys;

    // 用於獲取主要攝影機
    private Camera tempMainCamera;

    // 用於記錄場景物件
    private AudioModule audioModule;
    private TeldatiaAssetModule teldatiaAssetModule;
    /// <summary>
    /// Shared cache of the MainCamera raycast component, filled lazily by Instance, SetTouchStatus
    /// and GetTouchStatus.
    /// </summary>
    static TeldatiaGUI_Raycast tempRayCast = null;

    // 基準寬度與高度
    private const float defWidth = 480f;
    private const float defHeight = 800f;
    /// <summary>
    /// Cap on the change history kept by AddViewStorge.
    /// </summary>
    private const int storgeLimit = 10;
    static float findObjectLimitTime = 10f;

    /// <summary>
    /// Plain flags that the manager only stores and returns for callers.
    /// </summary>
    private bool isDialogOn = false;
    private bool isCameraEffectOn = false; // 是否有泡泡的出現

    /// <summary>
    /// Data module looked up and cached by DoUWantToGoStore.
    /// </summary>
    private IDataForGUI tempDataForGUI;
    #endregion
    //-------------------------------------------------------------------------
    //===============================START=====================================
    #region ===============================START===============================
    public static TeldatiaGUIManager Instance {
        // The first access creates the singleton and makes sure the MainCamera object carries a
        // TeldatiaGUI_Raycast. SetTouchStatus and GetTouchStatus rely on that component for touch
        // blocking.
        get {
            if (_Instance == null) {
                _Instance = new TeldatiaGUIManager();
                GameObject tempObj = GameObject.FindGameObjectWithTag("MainCamera");
                if (tempObj != null) {
                    if (tempObj.GetComponent<TeldatiaGUI_Raycast>() != null) {
                        tempRayCast = tempObj.GetComponent<TeldatiaGUI_Raycast>();
                    }
                    else {
                        tempRayCast = tempObj.AddComponent<TeldatiaGUI_Raycast>();
                    }
                }

            }
            return _Instance;
        }
    }
    #endregion

    /// <summary>
    /// Only logs a fixed message; the title, content and button text are not shown.
    /// </summary>
    public void ShowEditorDialog(string _title, string _content, string _press)
    {
        TeldatiaDebug.Log("ShowEditorDialog");
    }

    #region ===============================字串分割-文字斷行=========================
    #region String set new Line
	public string SetStringLine(string s, int max, out int line)
	{
		var result = string.Empty;
		var l = 1;
		if (max > 0)
		{
			if (s != null && s.Length > 0)
			{
				for (int i = 0; i < Mathf.Ceil(s.Length / max) + 1; ++i)
				{
					if ((i + 1) * max <= s.Length)
					{
						if ((i + 1) * max != s.Length)
						{
							result += s.Substring(i * max, max) + "\n";
						}
						else
						{
							result += s.Substring(i * max, max);
						}
					}
					else
						result += s.Substring(i * max, s.Length - i * max) + "\n";

					++l;
				}
			}
			line = l;
			return result;
		}
		else
		{
			line = l;
			return s;
		}
	}
	public string SetStringLine(string s, string specialWord, out int line)
	{
		string result = string.Empty;
		int l = 1;
		if (!string.IsNullOrEmpty(specialWord))
		{
			if (!string.IsNullOrEmpty(s))
			{
				for (int i = 0; i < s.Length; ++i)
				{
					if (s.Substring(i, 1) == specialWord)
					{
						result += "\n";
						++l;
					}
					else
						result += s.Substring(i, 1);
				}
			}
			line = l;
			return result;
		}
		else
		{
			line = l;
			return s;
		}
	}

	// remember need to set font type.
	public string GetAutoNewLineString(string iString, float iPixLimit, Font iFont, out int oLineCount)
	{
		// Wraps by measured pixel width. Characters are appended to gt and measured with
		// gs.CalcSize after each one. When the width passes iPixLimit, the current line is closed
		// with "\r\n" and the overflowing character starts the next line. An existing "\n" closes
		// a line and resets the measurement. oLineCount counts the closed lines plus the final
		// one, so an empty input returns an empty string with a count of 1.
		oLineCount = 0;
		GUIStyle gs = new GUIStyle();
		GUIContent gt = new GUIContent();
		gs.font = iFont;


		string oAutoNewLineStr = string.Empty;
		string temp_str = string.Empty;
		string deal_str = string.Empty;

		for (int i = 0; i < iString.Length; i++)
		{
			deal_str = iString.Substring(i, 1);
			if (deal_str == "\r\n" || deal_str == "\n")
			{
				temp_str += deal_str;
				oLineCount++;
				oAutoNewLineStr += temp_str;
				temp_str = string.Empty;
				gt.text = string.Empty;
			}
			else
			{
				gt.text += deal_str;
				if (gs.CalcSize(gt).x > iPixLimit)
				{
					temp_str += "\r\n";
					oLineCount++;
					oAutoNewLineStr += temp_str;
					temp_str = deal_str;
					gt.text = deal_str;
				}
				else
				{
					temp_str += deal_str;
				}
			}
		}
		oAutoNewLineStr += temp_str;
		oLineCount++;
		return oAutoNewLineStr;
    }
	#endregion
	#endregion

    #region ===============================開關碰撞Object=================================
    /// <summary>
    /// Enables or disables every MeshRenderer on targetObject and on the children returned by
    /// GetComponentsInChildren. This hides or shows the meshes without deactivating the objects;
    /// other renderer types are left alone.
    /// </summary>
    public void SetMeshStatus(GameObject targetObject, bool status)
    {
        TeldatiaDebug.Log(targetObject.transform.name);
        GameObject tempObj = targetObject;
        if (tempObj == null) { return; }
        List<MeshRenderer> renderList = new List<MeshRenderer>();
        Transform[] targetTrans = tempObj.GetComponentsInChildren<Transform>();
        foreach (Transform t in targetTrans)
        {
            MeshRenderer renderer = t.GetComponent<MeshRenderer>();
            if (renderer != null) renderList.Add(renderer);
        }
        if (renderList.Count == 0)
            return;
        else
        {
            bool hideStatus = status;
            foreach (MeshRenderer MR in renderList)
            {
                MR.enabled = hideStatus;
            }
        }
    }
    #endregion

    #region ===============================開關點選=========================
    /// <summary>
    /// Forwards to the cached raycast component. When the cache is empty, as after
    /// ResetAllManagerData, it finds the component on the MainCamera-tagged object, adding one if
    /// missing. With no MainCamera object the call does nothing.
    /// </summary>
    public void SetTouchStatus(bool status){
        if (tempRayCast != null) {
            tempRayCast.SetStatus(status);
        } else { 
            GameObject tempObj = GameObject.FindGameObjectWithTag("MainCamera");
            if (tempObj != null) {
                tempRayCast = tempObj.GetComponent<TeldatiaGUI_Raycast>();
                if (tempRayCast == null) {
                    tempRayCast = tempObj.AddComponent<TeldatiaGUI_Raycast>();
                }
                tempRayCast.SetStatus(status);
            }
        }
    }
    /// <summary>
    /// Uses the same lazy lookup as SetTouchStatus and returns the component's current status.
    /// </summary>
    public bool GetTouchStatus() {
        if (tempRayCast != null) {
            return tempRayCast.GetStatus();
        }
        GameObject tempObj = GameObject.FindGameObjectWithTag("MainCamera");
        tempRayCast = tempObj.GetComponent<TeldatiaGUI_Raycast>();
        if (tempRayCast == null) {
            tempRayCast = tempObj.AddComponent<TeldatiaGUI_Raycast>();
        }
        return tempRayCast.GetStatus();
    }
    #endregion

    #region =====================================抓取螢幕縮放比例=============================
    /// <summary>
    /// Scales by screen height only: both components are Screen.height / 800, so a 1600-pixel-high
    /// screen gives (2, 2) whatever its width.
    /// </summary>
    public Vector2 GetScreenRate() {
        float tempH = Screen.height / defHeight;
        return new Vector2(tempH, tempH);
    }
    #endregion

    #region 儲存外部存取資料

    public void SetCommandSys(ICommandSystem _tempCommandSys) {
        _commandSys = _tempCommandSys;
    }
    public ICommandSystem GetCommandSys() {
        return _commandSys;
    }
    #endregion

    #region ====================================針對場景設定與機能切換======================
    /// <summary>
    /// Caches the Camera of the MainCamera-tagged object on the first call; ResetAllManagerData
    /// clears the cache, so the next call looks it up again.
    /// </summary>
    public Camera GetMainCamera() {
        if (tempMainCamera != null) {
            return tempMainCamera;
        } else {
            tempMainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
            return tempMainCamera;
        }
    }
    /// <summary>
    /// A GUI object by its name or hierarchy path (GameObject.Find); null when absent or inactive.
    /// </summary>
    public GameObject GetGUIObject(string iKey) {
        return GameObject.Find(iKey);
    }
    public void Set2DCamera(bool status) {
        Camera tempCam = GetMainCamera();
        if (tempCam != null) {
            tempCam.enabled = status;
        }
    }
    public void SetAudioModule(AudioModule _audioModule) {
        audioModule = _audioModule;
    }
    /// <summary>
    /// Fetches the AudioModule from TeldatiaModuleManager on first use and keeps it until
    /// SetAudioModule or ResetAllManagerData replaces it.
    /// </summary>
    public IAudioModule GetAudioModule() {
        if (audioModule == null) {
            SetAudioModule(TeldatiaModuleManager.Instance.FindModule<AudioModule>() as AudioModule);
        }
        return audioModule;
    }
    public void SetAssetModule(TeldatiaAssetModule _assetModule) {
        teldatiaAssetModule = _assetModule;
    }
    /// <summary>
    /// Looks up the asset module on first use, the same way GetAudioModule does.
    /// </summary>
    public TeldatiaAssetModule GetAssetModule() {
        if (teldatiaAssetModule == null) {
            SetAssetModule(TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>() as TeldatiaAssetModule);
        }
        return teldatiaAssetModule;
    }
    #endregion

    #region ====================================切換畫面==================================
    /// <summary>
    /// Resets the in game view hash.
    /// Called After ChangeXml
    /// </summary>
    public void ResetInGameViewHash() {
        isChanging = false;
        // A fresh table is built on each call, so entries for views destroyed since the last
        // rebuild disappear.
        InGameViewHash = new Hashtable();
        // Every TeldatiaViewBase in the scene is indexed under two keys: "@" + tagName and xmlName +
        // "#" + name. When two views share a key, the one found later replaces the earlier.
        UnityEngine.Object[] viewObject = UnityEngine.Object.FindObjectsOfType(typeof(TeldatiaViewBase));
        foreach (TeldatiaViewBase v in viewObject) {
            if (v.tagName != string.Empty && v.tagName.Length > 0) {
                if (InGameViewHash.Contains("@" + v.tagName)) {
                    InGameViewHash["@" + v.tagName] = v;
                } else {
                    InGameViewHash.Add("@" + v.tagName, v);
                }
            }
            if (v.xmlName.Length > 0 && v.name.Length > 0) {
                if (InGameViewHash.Contains(v.xmlName + "#" + v.name)) {
                    InGameViewHash[v.xmlName + "#" + v.name] = v;
                } else {
                    InGameViewHash.Add(v.xmlName + "#" + v.name, v);
                }
            }
        }
        isChanging = true;
    }
    public void ClearOnGameViewHash() {
        // Empties the index but keeps the same Hashtable; DoCheckAndChange then finds no target
        // until ResetInGameViewHash runs again.
        if (InGameViewHash != null) {
            InGameViewHash.Clear();
        }
    }
    /// <summary>
    /// Adds the view storge.
    /// </summary>
    /// <param name="tempStr">Temp string.</param>
    public void AddViewStorge(string tempStr) {
        // The oldest entry is dropped only when the count already exceeds storgeLimit, so the list
        // tops out at 11 entries: at 11, one is removed and one is added.
        if (ChangeViewStorge.Count > storgeLimit) {
            ChangeViewStorge.RemoveAt(0);
        }
        ChangeViewStorge.Add(tempStr);
    }
    public string GetViewStorge() {
        string viewString = string.Empty;
        if (ChangeViewStorge != null && ChangeViewStorge.Count > 0) {
            // Builds the history newest first, with each entry followed by a newline; an empty
            // history gives an empty string.
            for (int i = ChangeViewStorge.Count; i > 0; --i) {
                viewString += ChangeViewStorge[i - 1] + "\n";
            }
        }
        return viewString;
    }
    #endregion
    #region ================================處理切換視覺=================================
    /// <summary>
    /// Changes the view.
    /// </summary>
    public void ChangeView(string _tagName, string _targetXml, string _targetView, string _changingXml, string _changingView, bool _isMask = false, bool _enforceChangeView = false) {
        UIChangeViewMember newView = new UIChangeViewMember {
            tagName = _tagName,
            targetXml = _targetXml,
            targetView = _targetView,
            changingXml = _changingXml,
            changingView = _changingView,
            isMask = _isMask,
            enforceChangeView =  _enforceChangeView,
        };

        // The polling coroutine keeps running after this first start and reads the static ViewList
        // on each pass, so it also serves a list replaced by ResetAllManagerData.
        if (isFirstThread) { //目前程式僅可啟動一次
            isFirstThread = false;
            TeldatiaThread.Start(ChangeViewPolling());
        }
        // A request whose changingView is already queued is dropped, even if its other fields
        // differ.
        if (!ViewList.Exists(elementOfUIChangeViewMember => elementOfUIChangeViewMember.changingView == _changingView)) {
            ViewList.Add(newView);
        }
    }
    IEnumerator ChangeViewPolling() {
        // Runs when a masked fade-out finishes and changes to whatever entry is then at the head
        // of ViewList.
        Action _EffectFadeOutEnd = () => {
            CheckAndChange(ViewList[0]);
        };

        // Runs when the fade-in after a masked change finishes, and restores touches.
        Action _EffectFadeInEnd = () => {
            SetTouchStatus(true);
            if (ViewList.Count > 0) {
                isChange = Switch.Close;
            }
        };

        while (true) {

            // Waiting for the end of the frame makes each pass run once per frame, after the scene
            // has updated.
            yield return new WaitForEndOfFrame();

            // Each change goes through these states: isChange blocks new starts, the change sets
            // isChangeFinish, polling waits until IsEffectEnding reports no running effects, and
            // then the entry is dequeued and isChange cleared.
            if(!isChange && ViewList.Count > 0) {
                isChange = true;
                // For a masked entry, the swap is deferred to the fade-out callback, so isChange
                // stays set and nothing else starts during the 2-second fade.
                if (ViewList[0].isMask) {  // mask 為必須保留舊視覺時啟動的項目，預設為false
                    SetTouchStatus(false);
                    ICameraEffectModule _CameraEffect = TeldatiaModuleManager.Instance.FindModule<CameraEffectModule>() as ICameraEffectModule;
                    _CameraEffect.FadOut(2f, _EffectFadeOutEnd);
                } else {
                    CheckAndChange(ViewList[0]);
                }
            }
            if(isChangeFinish) {
                // The entry is dequeued only once IsEffectEnding reports no running effects, so the
                // next change never starts mid-effect.
                if (IsEffectEnding()) {
                    isChangeFinish = false;

                    if (ViewList.Count > 0) {
                        // The fade-in starts before the entry is removed, and touches stay blocked
                        // until its callback runs.
                        if (ViewList[0].isMask) {  // mask 為必須保留舊視覺時啟動的項目，預設為false
                            SetTouchStatus(false);
                            ICameraEffectModule _CameraEffect = TeldatiaModuleManager.Instance.FindModule<CameraEffectModule>() as ICameraEffectModule;
                            _CameraEffect.FadIn(2f, _EffectFadeInEnd);
                        }
                        ViewList.RemoveAt(0);
                    }
                    isChange = false;
                }
            }
        }
    }
    #region 將變動畫面完成
    /// <summary>
    /// Checks the and change.
    /// 如果找不到當前物件，最後會進入超時判斷並斷開連線
    /// </summary>
    /// <param name="tempView">Temp view.</param>
    public void CheckAndChange(UIChangeViewMember tempView) {
        float timeLimit = Time.time;
        isChanging = false;
        ResetInGameViewHash(); //重新配置遊戲畫面物件
        if (timeLimit - Time.time > findObjectLimitTime) {
            isChanging = true;
            INetworkModule _networkModule = TeldatiaModuleManager.Instance.FindModule<NetworkModule>() as INetworkModule;
            _networkModule.Disconnect();
        }
        // DoCheckAndChange reads InGameViewHash, so it must run after the rebuild above.
        DoCheckAndChange(tempView);
    }
    public void DoCheckAndChange(UIChangeViewMember tempView) {

        string checkTag = string.Empty;
        if (tempView.tagName != string.Empty && tempView.tagName.Length > 0) {
            checkTag = "@" + tempView.tagName;
        } else {
            checkTag = tempView.targetXml + "#" + tempView.targetView;
        }

        if (InGameViewHash.Contains(checkTag)) { //比對畫面是否存在 存在則則進行轉換
            TeldatiaViewBase targetView = InGameViewHash[checkTag] as TeldatiaViewBase;
            // A hash entry whose view object has been destroyed compares as null, so the change is
            // treated as finished with nothing swapped.
            if (targetView == null) {
                isChangeFinish = true;
                return;
            }
            if (TeldatiaViewTool.Instance.GetXmlisAble(tempView.changingXml)) {//確定要轉換的畫面是否存在
                // A change to the view already shown is skipped unless enforceChangeView is set.
                if (targetView.xmlName != tempView.changingXml || targetView.name != tempView.changingView || tempView.enforceChangeView) {//不允許相同畫面體轉換
                    if (TeldatiaViewTool.Instance.GetView(tempView.changingXml, tempView.changingView) != null) {//確定畫面是否存在

                        String storgeString = tempView.tagName + " : " + tempView.targetXml + " : " + tempView.targetView + " : " + tempView.changingXml + " : " + tempView.changingView;
						AddViewStorge(storgeString);
						// The old view object is renamed to the new xml and view and kept under
						// checkTag until the next index rebuild.
						targetView.xmlName = tempView.changingXml;
						targetView.name = tempView.changingView;
						InGameViewHash[checkTag] = targetView;
                        GameObject g = TeldatiaViewTool.Instance.InstantiateGUI(tempView.changingXml, tempView.changingView);
                        // The new GUI takes the old view's parent, so it sits at the same place in
                        // the hierarchy; if the old view is at the root, the new one stays at the
                        // root.
                        if (targetView.transform.parent != null) {
							g.transform.parent = targetView.transform.parent;
						}
						// The old view is told to exit by message rather than destroyed here; a
						// view without an Exit receiver is left as it is.
						targetView.transform.gameObject.SendMessage(EffectStatus.Exit.ToString(), SendMessageOptions.DontRequireReceiver);
						isChangeFinish = true;
					} else {
                        if (tempView.isMask) {//Ｙ:必須點擊特效移除才轉場  Ｎ:不用
                            SetTouchStatus(true);
                        }
                        //如果不是，要檢查xml and name
						ShowEditorDialog("Change view'name is disapper", "Check View'name", "Press");
						isChangeFinish = true;
					}
				}
				else {
                    if (tempView.isMask) {//Ｙ:必須點擊特效移除才轉場  Ｎ:不用
						SetTouchStatus(true);
					}
                    String storgeString = tempView.tagName + " : " + tempView.targetXml + " : " + tempView.targetView + " : " + tempView.changingXml + " : " + tempView.changingView;
					isChangeFinish = true;
                }
			} else if (TeldatiaViewTool.Instance.LoadingXml(tempView.changingXml) == Switch.Open) {
                CheckAndChange(tempView);
			} else {
                if (tempView.isMask) {//Ｙ:必須點擊特效移除才轉場  Ｎ:不用
					SetTouchStatus(true);
				}
				ShowEditorDialog("Change view'name is disapper", "Check View'name", "Press");
                isChangeFinish = true;

            }
        } else {
            // No view matches checkTag: touches are re-enabled whatever isMask is, and the change
            // is marked finished so the queue moves on.
            SetTouchStatus(true);
            String storgeString = tempView.tagName + " : " + tempView.targetXml + " : " + tempView.targetView + " : " + tempView.changingXml + " : " + tempView.changingView;
            ShowEditorDialog("Change view'name is disapper", "Check View'name", "Press");
            isChangeFinish = true;
		}
    }
    #endregion
    #endregion

    #region ==================================加入逃脫指令，用於圖片繼承動畫方式==================
    /// <summary>
    /// AddEscapeView ignores an entry already present, and CallLastestEscape acts on the most
    /// recently added one.
    /// </summary>
    public void AddEscapeView(UIChangeViewMember tempView) {
        if (!escapeViewList.Contains(tempView)) {
            escapeViewList.Add(tempView);
        }
    }
    public void RemoveEscapeView(UIChangeViewMember tempView) {
        escapeViewList.Remove(tempView);
    }
    /// <summary>
    /// Pops the newest escape entry. If the entry carries an escapeObject, that object gets a
    /// ButtonUp message; otherwise the entry's change is queued again through ChangeView. Returns
    /// false only when the stack is empty.
    /// </summary>
    public bool CallLastestEscape() {
        if (escapeViewList.Count > 0) {
            UIChangeViewMember lastView = escapeViewList[escapeViewList.Count - 1];
            if (lastView.escapeObject != null) {
                lastView.escapeObject.SendMessage(EffectStatus.ButtonUp.ToString());
            } else {
                ChangeView(lastView.tagName, lastView.targetXml, lastView.targetView, lastView.changingXml, lastView.changingView, lastView.isMask, lastView.enforceChangeView);
            }
            RemoveEscapeView(lastView);
            return true;
        }
        return false;
    }
    #endregion

    #region ==================================負責追蹤的Object===========================
    /// <summary>
    /// Registers a slide area only in play mode. Areas are unique by myGameObject, and the list is
    /// re-sorted with the TouchRange comparer after each add, which sets the order in which
    /// CheckTouchRange tests them.
    /// </summary>
    public void AddTouchRange(TouchRange _touchRange) {
        if (Application.isPlaying) {
            bool findSame = false;
            foreach (TouchRange oldTouchRange in touchRangeList) {
                if (oldTouchRange.myGameObject == _touchRange.myGameObject) {
                    findSame = true;
                    break;
                }
            }
            if (!findSame) {
                touchRangeList.Add(_touchRange);
                touchRangeList.Sort(new TouchRange());
            } else {
                TeldatiaDebug.Log("TouchRange Object Repeat!!!!");
            }
        }
    }
    /// <summary>
    /// Matches by myGameObject rather than by reference, so a different TouchRange for the same
    /// object also removes the entry.
    /// </summary>
    public void RemoveTouchRange(TouchRange _touchRange) {
        if (Application.isPlaying) {
            int index = -1;
            for (int i = 0; i < touchRangeList.Count; ++i) {
                if ((touchRangeList[i] as TouchRange).myGameObject == _touchRange.myGameObject) {
                    index = i;
                    break;
                }
            }

            if (index != -1) {
                touchRangeList.RemoveAt(index);
                touchRangeList.Sort(new TouchRange());
            }
        }
    }

    public void SetSlideStatus(bool status) {
        isSlide = status;
    }

    /// <summary>
    /// Tests registered areas from the end of the sorted list backwards and hands the drag to the
    /// first active area that contains the start point, then stops. An area's x and y bound the
    /// start x, and its z and w bound the start y, all exclusive. For example, an area (0, 480,
    /// 100, 300) takes a start at (240, 200) but not one at (240, 100).
    /// </summary>
    public void CheckTouchRange(Vector3 startV, Vector3 targetV, TouchPhase touchPhase) {

        if (!isSlide) {
            return;
        }

        if (touchRangeList.Count > 0) {

            for (int i = 0; i < touchRangeList.Count; ++i) {
                TouchRange eachRange = touchRangeList[touchRangeList.Count - 1 - i] as TouchRange;
                if (eachRange.myGameObject != null) {

                    if (eachRange.myGameObject.activeInHierarchy) {
                        if (startV.x > eachRange.touchRange.x && startV.x < eachRange.touchRange.y && startV.y > eachRange.touchRange.z && startV.y < eachRange.touchRange.w) {//驗證起始

                            if (!nowTouchRange.Contains(eachRange)) {
                                nowTouchRange.Add(eachRange);
                            }

                            // The drag distance is measured along the area's MovingType axis only.
                            float targetV1 = 0f;

                            if (eachRange.movingType == MovingType.Horizontal) {
                                targetV1 = targetV.x - startV.x;
                            } else {
                                targetV1 = targetV.y - startV.y;
                            }

                            // On release, the third argument is true when the last Moved event
                            // came less than one deltaTime ago and false otherwise; nowTouchRange
                            // is then cleared.
                            if (touchPhase == TouchPhase.Ended) {
                                if (Time.time - touchTime < Time.deltaTime) {
                                    if (eachRange.targetSlide != null) {
                                        eachRange.targetSlide.CallMoving(targetV1, touchPhase, true);
                                    } else {
                                        eachRange.targetRotation.CallRotation(targetV1, touchPhase, true);
                                    }
                                } else {
                                    if (eachRange.targetSlide != null) {
                                        eachRange.targetSlide.CallMoving(targetV1, touchPhase, false);
                                    } else {
                                        eachRange.targetRotation.CallRotation(targetV1, touchPhase, false);
                                    }
                                }
                                nowTouchRange.Clear();
                            } else if (targetV1 != 0 && touchPhase == TouchPhase.Moved) {
                                touchTime = Time.time;
                                if (eachRange.targetSlide != null) {
                                    eachRange.targetSlide.CallMoving(targetV1, touchPhase, false);
                                } else {
                                    eachRange.targetRotation.CallRotation(targetV1, touchPhase, false);
                                }

                            }
                            break;
                        } else {
                            //stop and clear
                            if (nowTouchRange.Contains(eachRange)) {
                                if (eachRange.targetSlide != null) {
                                    eachRange.targetSlide.CallMoving(0f, TouchPhase.Ended, false);
                                } else {
                                    eachRange.targetRotation.CallRotation(0f, TouchPhase.Ended, false);
                                }
                                nowTouchRange.Remove(eachRange);
                            }
                        }
                    }
                } else {
                    // An area whose object has been destroyed is dropped, and the loop stops after
                    // one removal, leaving the rest for later calls.
                    touchRangeList.Remove(eachRange);
                    break;
                }
            }
        }
    }

    #endregion

    #region ==================================確認是否有點選阻隔==============================
    public bool GetAnyTouch() {
        return anyTouch;
    }
    public void SetAnyTouch(bool state) {
        anyTouch = state;
    }
    #endregion

    #region ==================================加入新的特效======================================
    /// <summary>
    /// Effects register here while they run, and ChangeViewPolling waits for this list to empty; an
    /// effect already listed is not added twice.
    /// </summary>
    public void AddRuningEffect(TeldatiaEffectBase tempEffect) {
        if (!runningEffectList.Contains(tempEffect)) {
            runningEffectList.Add(tempEffect);
        }
    }
    public void RemoveRunningEffect(TeldatiaEffectBase tempEffect) {
        if (runningEffectList.Count > 0 && runningEffectList.Contains(tempEffect)) {
            runningEffectList.Remove(tempEffect);
        }
    }

    #region Move Effect
    /// <summary>
    /// Destroyed effects compare as null in Unity and are pruned before the count is checked, so an
    /// effect destroyed without calling RemoveRunningEffect does not keep holding the view queue.
    /// </summary>
    public bool IsEffectEnding() {
        if (runningEffectList.Count > 0) {
            List<TeldatiaEffectBase> destroyList = new List<TeldatiaEffectBase>();
            for (int i = 0; i < runningEffectList.Count; ++i) {
                if (runningEffectList[i] == null) {
                    destroyList.Add(runningEffectList[i]);
                }
            }
            foreach (TeldatiaEffectBase tempEffect in destroyList) {
                runningEffectList.Remove(tempEffect);
            }
        }
        if (runningEffectList.Count == 0) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns the number of registered effects without pruning destroyed ones, unlike
    /// IsEffectEnding.
    /// </summary>
    public int CheckEffectEnding() {
        foreach (TeldatiaEffectBase tempEffect in runningEffectList) {
        }
        return runningEffectList.Count;
    }
    #endregion

    /// <summary>
    /// Clears all effect list.
    /// </summary>
    public void ClearAllEffectList() {
        // Replacing the list lets a change waiting in ChangeViewPolling proceed on its next check.
        if (runningEffectList != null) {
            runningEffectList = new List<TeldatiaEffectBase>();
        }
    }
    #endregion

    #region 註冊機器人命令
    /// <summary>
    /// Only enabled buttons are registered. An existing command of the same name is removed first
    /// so that Add does not throw on a duplicate key, and a disabled button leaves any earlier
    /// registration in place.
    /// </summary>
    public void AddCommandForRobot(string _cmd, ButtonExternBase _btnBase) {
        if (_btnBase.enabled) {
            RemoveCommandForRobot(_cmd);
            RobotCommand.Add(_cmd, _btnBase);
        }
    }
    public void RemoveCommandForRobot(string _cmd) {
        if (RobotCommand.ContainsKey(_cmd)) {
            RobotCommand.Remove(_cmd);
        }
    }
    /// <summary>
    /// Returns null for an unknown command.
    /// </summary>
    public ButtonExternBase GetCommandForRobot(string _cmd) {
        if (RobotCommand.ContainsKey(_cmd)) {
            return RobotCommand[_cmd];
        }
        return null;
    }
    #endregion

    #region 狀態判斷
    public void SetTutorials(bool status) {
        isTutorials = status;
        TeldatiaDebug.LogWarning("isTutorials : " + isTutorials);
    }
    public bool GetIsTutorials() {
        return isTutorials;
    }
    public void SetDialogOn(bool status) {
        isDialogOn = status;
    }
    public bool GetDialogOn() {
        return isDialogOn;
    }
    public void SetCameraEffectOn(bool status) {
        isCameraEffectOn = status;
    }
    public bool GetCameraEffectOn() {
        return isCameraEffectOn;
    }
    #endregion

    #region ==========================把資料clear掉(防止不同資內容存取異常)=======================
    /// <summary>
    /// Replaces the collections and caches below. isFirstThread, escapeViewList, isChange,
    /// isChangeFinish, anyTouch and isCameraEffectOn keep their values. Because tempRayCast,
    /// tempMainCamera and the two modules are cleared, their getters look them up again in the
    /// scene.
    /// </summary>
    public void ResetAllManagerData() {
        isTutorials = false;
        RobotCommand = new Dictionary<string, ButtonExternBase>();
        runningEffectList = new List<TeldatiaEffectBase>();
        touchRangeList = new ArrayList();
        nowTouchRange = new ArrayList();
        isSlide = true;

        ViewList = new List<UIChangeViewMember>();
        InGameViewHash = new Hashtable();
        ChangeViewStorge = new List<string>();

        _commandSys = null;
        tempMainCamera = null;

        audioModule = null;
        teldatiaAssetModule = null;
        tempRayCast = null;
        isDialogOn = false;
        tempDataForGUI = null;
    }
    #endregion
    #region --------------------------------
    /// <summary>
    /// 顯示前往商店的對話框
    /// </summary>
    /// <param name="callBackCmd">Call back cmd.</param>
    public void DoUWantToGoStore(string callBackCmd = "") {

        // The callback command is stored under "GoStoreCallBackCmd" on every call, so an empty or
        // null argument replaces any earlier one with an empty string.
        if (!string.IsNullOrEmpty(callBackCmd)) {
            SafeManager.Instance.Set("GoStoreCallBackCmd", callBackCmd);
        } else {
            SafeManager.Instance.Set("GoStoreCallBackCmd", string.Empty);
        }

        // The data module is looked up once and cached until ResetAllManagerData clears it;
        // without it, only an error is logged.
        if (tempDataForGUI == null) {
            tempDataForGUI = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForGUI;
        }

        if (tempDataForGUI == null) {
            TeldatiaDebug.LogError("tempDataForGUI  = null");
        } else {
            tempDataForGUI.GetDialogController().ShowDialog(
                tempDataForGUI.GetGameText(eGameText.ECOIN_SHORT),
                tempDataForGUI.GetGameText(eGameText.MSG_C_GO_TO_BILLING_PAGE),
                tempDataForGUI.GetGameText(eGameText.CLOSE),
                string.Empty,
                tempDataForGUI.GetGameText(eGameText.MSG_C_GO_TO_BILLING),

                typeof(UI_Global_Option_Store).ToString(),
                string.Empty,
                (int)UIModalPanelWindow.PopupType.Dialog,
                false,
                string.Empty, 

                string.Empty, 
                string.Empty,
                " ",
                string.Empty);
        }

    }
    #endregion
}
