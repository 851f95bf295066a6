using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;

/// <summary>
/// Wraps the Prime31 Facebook plugin: sign-in, feed and app-request dialogs, the friend list, photo posts
/// and friends' profile pictures. Every call that needs a session signs in first and reports false when
/// that fails. Callbacks are held in single fields, so only one sign-in and one dialog can be pending.
/// </summary>
public class TeldatiaFacebook_PORPG : MonoBehaviour {

	/// <summary>
	/// A friend as me/friends lists it.
	/// </summary>
	public class FBFrindeInfo {
		public string id = string.Empty;
		public string name = string.Empty;
	}

	private static TeldatiaFacebook_PORPG m_inst;
	public static TeldatiaFacebook_PORPG instance {
		get {
			if (m_inst == null)
				m_inst = new GameObject ("TeldatiaFacebook_PORPG").AddComponent<TeldatiaFacebook_PORPG> ();
			return m_inst;
		}
	}

	private static readonly string[] m_ReadPermissions = new string[] { "public_profile", "user_friends" };

	private bool m_IsInit = false;
	private System.Action<bool> m_Login_CallBack;
	private System.Action<bool, string> m_Dialog_CallBack;

	//default picture, shown until a friend's own picture arrives
	private Texture2D m_DefaultPic;
	private Shader m_PicShader;
	private Color m_PicColor = Color.white;
	private int m_PicWidth;
	private int m_PicHeight;
	private bool m_isSet_DefaultPic = false;

	void Awake(){
		DontDestroyOnLoad(gameObject);

		// Handlers are added once; the object survives scene loads.
		FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
		FacebookManager.loginFailedEvent += loginFailedEvent;
		FacebookManager.dialogCompletedWithUrlEvent += dialogCompletedWithUrlEvent;
		FacebookManager.dialogFailedEvent += dialogFailedEvent;
	}

	public void Init(){
		if (m_IsInit)
			return;
		m_IsInit = true;
		FacebookAndroid.init();
	}

	public bool is_Login {
		get { return FacebookAndroid.isSessionValid(); }
	}

	public bool isSet_DefaultPic {
		get { return m_isSet_DefaultPic; }
	}

	public void Logout(){
		FacebookAndroid.logout();
	}

	/// <summary>
	/// iCallBack(true) at once with a session, else after the sign-in dialog answers.
	/// </summary>
	void Login(System.Action<bool> iCallBack){
		Init();
		if (is_Login) {
			iCallBack(true);
			return;
		}
		m_Login_CallBack = iCallBack;
		FacebookAndroid.loginWithReadPermissions(m_ReadPermissions);
	}

	/// <summary>
	/// iCallBack(ok, fbId, name) of the signed-in user.
	/// </summary>
	public void GetFbid(System.Action<bool, string, string> iCallBack){
		Login((iResult) => {
			if (!iResult) {
				iCallBack(false, string.Empty, string.Empty);
				return;
			}
			Facebook.instance.graphRequest("me", (string iError, object iObj) => {
				Dictionary<string, object> _me = iObj as Dictionary<string, object>;
				if (iError != null || _me == null || !_me.ContainsKey("id")) {
					Debug.LogWarning("TeldatiaFacebook_PORPG - GetFbid: " + iError);
					iCallBack(false, string.Empty, string.Empty);
					return;
				}
				iCallBack(true, _me["id"].ToString(), _me.ContainsKey("name") ? _me["name"].ToString() : string.Empty);
			});
		});
	}

	/// <summary>
	/// Feed dialog; iCallBack(true) only when a post was made (the result URL holds a post_id).
	/// </summary>
	public void Feed(string iLink, string iLinkName, string iLinkCaption, string iLinkDescription, string iPicture, System.Action<bool> iCallBack){
		Dictionary<string, string> _params = new Dictionary<string, string>();
		_params["link"] = iLink;
		_params["name"] = iLinkName;
		_params["caption"] = iLinkCaption;
		_params["description"] = iLinkDescription;
		_params["picture"] = iPicture;
		ShowDialog("feed", _params, (iResult, iUrl) => {
			iCallBack(iResult && iUrl.Contains("post_id="));
		});
	}

	/// <summary>
	/// App-request dialog to the friends in iFriendIDs (comma-separated); iCallBack(true, ids) with the
	/// comma-separated ids the request was sent to.
	/// </summary>
	public void AppRequestTo(string iMessage, string iFriendIDs, System.Action<bool, string> iCallBack){
		Dictionary<string, string> _params = new Dictionary<string, string>();
		_params["message"] = iMessage;
		_params["to"] = iFriendIDs;
		ShowDialog("apprequests", _params, (iResult, iUrl) => {
			List<string> _to = new List<string>();
			bool _isSent = false;
			int _query = iUrl.IndexOf('?');
			if (iResult && _query >= 0) {
				// e.g. fbconnect://success?request=123&to%5B0%5D=456&to%5B1%5D=789
				foreach (string _pair in iUrl.Substring(_query + 1).Split('&')) {
					string[] _kv = Uri.UnescapeDataString(_pair).Split('=');
					if (_kv.Length != 2)
						continue;
					if (_kv[0] == "request")
						_isSent = true;
					else if (_kv[0].StartsWith("to["))
						_to.Add(_kv[1]);
				}
			}
			if (_isSent && _to.Count > 0)
				iCallBack(true, string.Join(",", _to.ToArray()));
			else
				iCallBack(false, string.Empty);
		});
	}

	/// <summary>
	/// iCallBack(ok, friends) with the user's friends; null when the request fails.
	/// </summary>
	public void GetFriendList(System.Action<bool, FBFrindeInfo[]> iCallBack){
		Login((iResult) => {
			if (!iResult) {
				iCallBack(false, null);
				return;
			}
			Facebook.instance.graphRequest("me/friends", (string iError, object iObj) => {
				Dictionary<string, object> _res = iObj as Dictionary<string, object>;
				List<object> _data = (_res != null && _res.ContainsKey("data")) ? _res["data"] as List<object> : null;
				if (iError != null || _data == null) {
					Debug.LogWarning("TeldatiaFacebook_PORPG - GetFriendList: " + iError);
					iCallBack(false, null);
					return;
				}
				List<FBFrindeInfo> _friends = new List<FBFrindeInfo>();
				foreach (object _item in _data) {
					Dictionary<string, object> _friend = _item as Dictionary<string, object>;
					if (_friend == null || !_friend.ContainsKey("id"))
						continue;
					_friends.Add(new FBFrindeInfo {
						id = _friend["id"].ToString(),
						name = _friend.ContainsKey("name") ? _friend["name"].ToString() : string.Empty
					});
				}
				iCallBack(true, _friends.ToArray());
			});
		});
	}

	/// <summary>
	/// Takes a screenshot at the end of this frame, calls iTakeScreenShotCallBack (may be null), then posts
	/// the picture with iText; iCallBack(true) when posted.
	/// </summary>
	public void TakeScreenShotAndPost(string iText, System.Action iTakeScreenShotCallBack, System.Action<bool> iCallBack){
		StartCoroutine(DoTakeScreenShotAndPost(iText, iTakeScreenShotCallBack, iCallBack));
	}

	IEnumerator DoTakeScreenShotAndPost(string iText, System.Action iTakeScreenShotCallBack, System.Action<bool> iCallBack){
		yield return new WaitForEndOfFrame();

		Texture2D _shot = new Texture2D(Screen.width, Screen.height);
		_shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		byte[] _png = _shot.EncodeToPNG();
		Destroy(_shot);

		if (iTakeScreenShotCallBack != null)
			iTakeScreenShotCallBack();

		Login((iResult) => {
			if (!iResult) {
				iCallBack(false);
				return;
			}
			Facebook.instance.postImage(_png, iText, (string iError, object iObj) => {
				if (iError != null)
					Debug.LogWarning("TeldatiaFacebook_PORPG - TakeScreenShotAndPost: " + iError);
				iCallBack(iError == null);
			});
		});
	}

	/// <summary>
	/// Sets the picture, shader and colour of the friend-picture materials, and the picture size asked of
	/// Facebook (at most iMaxPicSize pixels a side).
	/// </summary>
	public void SetFbDefaultPic_Shader_And_PicSizeFromNetWork(Texture2D iDefaultPic, Shader iShader, int iPicHeight, int iPicWidth, Color iColor, int iMaxPicSize){
		m_DefaultPic = iDefaultPic;
		m_PicShader = iShader;
		m_PicColor = iColor;
		m_PicHeight = Mathf.Min(iPicHeight, iMaxPicSize);
		m_PicWidth = Mathf.Min(iPicWidth, iMaxPicSize);
		m_isSet_DefaultPic = true;
	}

	/// <summary>
	/// One material per id in iFBIDs (comma-separated), showing the default picture until the friend's
	/// own picture arrives.
	/// </summary>
	public Dictionary<string, Material> GetFbPicMaterialDic(string iFBIDs){
		Dictionary<string, Material> _dic = new Dictionary<string, Material>();
		foreach (string _id in iFBIDs.Split(',')) {
			string _fbid = _id.Trim();
			if (_fbid == string.Empty || _dic.ContainsKey(_fbid))
				continue;
			Material _mat = new Material(m_PicShader);
			_mat.mainTexture = m_DefaultPic;
			_mat.color = m_PicColor;
			_dic[_fbid] = _mat;
			Facebook.instance.fetchProfileImageForUserId(_fbid, m_PicWidth, m_PicHeight, (Texture2D iTexture) => {
				if (iTexture != null)
					_mat.mainTexture = iTexture;
			});
		}
		return _dic;
	}

	//*********************************************
	void ShowDialog(string iDialogType, Dictionary<string, string> iParams, System.Action<bool, string> iCallBack){
		Login((iResult) => {
			if (!iResult) {
				iCallBack(false, string.Empty);
				return;
			}
			m_Dialog_CallBack = iCallBack;
			FacebookAndroid.showDialog(iDialogType, iParams);
		});
	}

	void sessionOpenedEvent(){
		DoLoginCallBack(true);
	}

	void loginFailedEvent(string error){
		Debug.LogWarning("TeldatiaFacebook_PORPG - loginFailedEvent: " + error);
		DoLoginCallBack(false);
	}

	void DoLoginCallBack(bool iResult){
		System.Action<bool> _callBack = m_Login_CallBack;
		m_Login_CallBack = null;
		if (_callBack != null)
			_callBack(iResult);
	}

	void dialogCompletedWithUrlEvent(string url){
		DoDialogCallBack(true, url ?? string.Empty);
	}

	void dialogFailedEvent(string error){
		Debug.LogWarning("TeldatiaFacebook_PORPG - dialogFailedEvent: " + error);
		DoDialogCallBack(false, string.Empty);
	}

	void DoDialogCallBack(bool iResult, string iUrl){
		System.Action<bool, string> _callBack = m_Dialog_CallBack;
		m_Dialog_CallBack = null;
		if (_callBack != null)
			_callBack(iResult, iUrl);
	}
}
