using UnityEngine;
using System;
using System.Collections;

public class TordaRixUpdatesConfig
{
	private const string PATH_ROOT = "file:///";
	private const string PATH_URL_SETTING = "Teldatia/SoftUpdates/UrlSetting";
	private const string PATH_LISTS = "Teldatia/SoftUpdates/Lists/";						// 這裡配置存放Lists的資料夾(在存放下載檔案的目錄下的資料夾)
	private const string PATH_FILES = "Teldatia/SoftUpdates/Assets/";						// 這裡配置存放Assets的資料夾(在存放下載檔案的目錄下的資料夾)

	public readonly string JSON_NODE_MD5_URL_ROOT;
	private readonly string JSON_APP_ID;
	private readonly string JSON_NODE_ID;
	private readonly string JSON_NODE_TYPE;
	public readonly string JSON_NODE_MD5;
	public readonly string JSON_NODE_STATUS;
	public readonly string JSON_NODE_URL_ROOT;
	public readonly string JSON_FILE_URL_ROOT;
	private readonly string JSON_LIST_NAME;
	private readonly string JSON_LIST_EXTENSION;
	
	public TordaRixUpdatesConfig()
	{
		try
		{
			// A missing resource, section or nested table ends in a null dereference here. The
			// catch rethrows it, so CreateInstance fails and instance stays null.
			var _urlSettingTxt = UnityEngine.Resources.Load(PATH_URL_SETTING, typeof(TextAsset)) as TextAsset;
			Hashtable _urlSetting = MiniJSON.jsonDecode(_urlSettingTxt.text) as Hashtable;
			
			Hashtable _folderJson = _urlSetting["NodeMd5"] as Hashtable;
			Hashtable _requestJson = _folderJson["Post"] as Hashtable;
			Hashtable _responseJson = _folderJson["Get"] as Hashtable;
			
			Hashtable _localJson = _urlSetting["List"] as Hashtable;
			
			// Only this field has a fallback. GetUrlSetting loads and parses the resource a second
			// time.
			JSON_NODE_MD5_URL_ROOT = GetUrlSetting("NodeMd5UrlRoot", "http://updates.example/get_app_node/");
			// The 'as string' cast turns a missing or non-string value into null rather than
			// throwing.
			JSON_APP_ID = _requestJson["AppId"] as string;
			JSON_NODE_ID = _requestJson["NodeId"] as string;
			JSON_NODE_TYPE = _requestJson["NodeType"] as string;
			JSON_NODE_MD5 = _responseJson["NodeMd5"] as string;
			JSON_NODE_STATUS = _responseJson["NodeStatus"] as string;
			JSON_NODE_URL_ROOT = _responseJson["NodeUrlRoot"] as string;
			JSON_FILE_URL_ROOT = _responseJson["FileUrlRoot"] as string;

			JSON_LIST_NAME = _localJson["ListName"] as string;
			JSON_LIST_EXTENSION = _localJson["ListExtension"] as string;
		}
		catch (Exception exception)
		{
			throw exception;
		}
	}
	
	/// <summary>
	/// A top-level string of the UrlSetting resource (a setting such as "NodeMd5UrlRoot" or "ServerCheckUrl"),
	/// or iDefault when the resource, the key or its value is missing or empty.
	/// </summary>
	public static string GetUrlSetting(string iKey, string iDefault)
	{
		var _urlSettingTxt = UnityEngine.Resources.Load(PATH_URL_SETTING, typeof(TextAsset)) as TextAsset;
		Hashtable _urlSetting = (null != _urlSettingTxt) ? MiniJSON.jsonDecode(_urlSettingTxt.text) as Hashtable : null;
		// A missing key and a non-string value both produce null, so both fall back to iDefault.
		string _value = (null != _urlSetting) ? _urlSetting[iKey] as string : null;
		return string.IsNullOrEmpty(_value) ? iDefault : _value;
	}

	private static TordaRixUpdatesConfig instance = null;

	public static readonly string STORAGE_PATH = Application.persistentDataPath;

	public static void CreateInstance()
	{
		// Only the first call constructs the instance. Later calls keep it until DestroyInstance
		// clears it.
		if (instance == null)
			instance = new TordaRixUpdatesConfig();
	}
	
	public static TordaRixUpdatesConfig Instance { get { return instance; } }
	
	public static void DestroyInstance()
	{
		instance = null;
	}
	
	public string MergeLocalListPath()
	{
		// With NodeId "42" and ListExtension ".json", this gives persistentDataPath +
		// "/Teldatia/SoftUpdates/Lists/42.json".
		return STORAGE_PATH + "/" + PATH_LISTS + TordaRixUpdatesData.Instance.NodeId + JSON_LIST_EXTENSION;
	}

	public static string MergeLocalFilePath(string iFileSubPath)
	{
		// A sub path "a/b.png" becomes "<persistentDataPath>/Teldatia/SoftUpdates/Assets/a/b.png".
		return string.Format("{0}/{1}{2}", STORAGE_PATH, PATH_FILES, iFileSubPath);
	}

	public TeldatiaHttpHelper PostLoadLocalNodeList()
	{
		return new TeldatiaHttpHelper(PATH_ROOT + MergeLocalListPath());
	}

	public TeldatiaHttpHelper PostLoadLocalNodeAsset(string iFileSubPath)
	{
		return new TeldatiaHttpHelper(PATH_ROOT + MergeLocalFilePath(iFileSubPath));
	}

	public TeldatiaHttpHelper PostRequestNodeMd5AndFileUrlRoot()
	{
		// With NodeId "42" and NodeType.Develop, the URL is the configured root + "42_D".
		TeldatiaHttpHelper _httpHelper = new TeldatiaHttpHelper(JSON_NODE_MD5_URL_ROOT + string.Format("{0}_{1}", TordaRixUpdatesData.Instance.NodeId, FormatNodeType(TordaRixUpdatesData.Instance.NodeType)));
		TeldatiaDebug.Log(JSON_NODE_MD5_URL_ROOT);
		return _httpHelper;
	}

	public TeldatiaHttpHelper PostRequestNodeList()
	{
		string _url = TordaRixUpdatesData.Instance.NodeUrlRoot;
		TeldatiaDebug.Log("PostRequestNodeList _url : " + _url);
		TeldatiaHttpHelper _httpHelper = new TeldatiaHttpHelper(_url);
		return _httpHelper;
	}

	public TeldatiaHttpHelper PostRequestNodeAsset(string iFileSubPath)
	{
		// No separator is inserted, so FileUrlRoot and iFileSubPath must join correctly as they
		// are.
		string _url = TordaRixUpdatesData.Instance.FileUrlRoot + iFileSubPath;
		TeldatiaDebug.Log("PostRequestNodeAsset _url : " + _url);
		TeldatiaHttpHelper _httpHelper = new TeldatiaHttpHelper(_url);
		return _httpHelper;
	}

	private string FormatNodeType(NodeType iNodeType)
	{
		switch(iNodeType)
		{
		case NodeType.Regist: return "R";
		case NodeType.Develop: return "D";
		}
		
		// Any NodeType other than Regist or Develop leaves a trailing "_" in the md5 request URL.
		return string.Empty;
	}
}
