/*
 * Singleton front end that runs update work as chains of tasks over the shared
 * TordaRixUpdatesData. Each public call is refused while isWorking is set, resets the shared data,
 * and links tasks so that each one is built with its successor. The chain ends in an UpdateEnd
 * whose callback reports the result, resets the data and clears isWorking. The head task's own
 * OnUpdateFinish also starts that end task, so cleanup and the caller's callback run when the
 * chain stops early. LoadAsset reads a local file first and goes to the server only if that yields
 * nothing.
 */
using UnityEngine;
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Collections.Generic;

public class TordaRixUpdates
{
	/// <summary>
	/// Default resend count and timeout, which are passed to TordaRixUpdatesData.Init for each run.
	/// </summary>
	public const int RESEND_TIME = 3;
	public const float TIMEOUT = 30;

	/// <summary>
	/// Also creates the config and data singletons, so CreateInstance must run before Instance,
	/// ProgressInfo or any operation is used.
	/// </summary>
	private TordaRixUpdates(string iAppId)
	{
		TordaRixUpdatesConfig.CreateInstance();
		TordaRixUpdatesData.CreateInstance(iAppId);
	}

	private static TordaRixUpdates instance = null;

	/// <summary>
	/// Only the first call builds the instance, and an app id passed on a later call is ignored.
	/// </summary>
	public static void CreateInstance(string iAppId)
	{
		if (instance == null)
			instance = new TordaRixUpdates(iAppId);
	}

	public static TordaRixUpdates Instance { get { return instance; } }

	/// <summary>
	/// Clears only this reference; the config and data singletons stay alive.
	/// </summary>
	public static void DestroyInstance()
	{
		instance = null;
	}

	private bool isWorking = false;
	public bool IsWorking
	{
		get
		{
			return isWorking;
		}
	}

	private bool isSuccess = false;
	public bool IsSuccess
	{
		get
		{
			return isSuccess;
		}
	}

	public ProgressData ProgressInfo
	{
		get
		{
			return TordaRixUpdatesData.Instance.ProgressInfo;
		}
	}

	/// <summary>
	/// Runs the update chain only through CompareFileMd5, so nothing is downloaded. It reports the
	/// shared IsNeedUpdate flag and the total bytes that would be fetched.
	/// </summary>
	public void IsNeedUpdate(string iNodeId, NodeType iNodeType, Action<bool, uint> iFinishCallBack, int iResendTime = RESEND_TIME, float iTimeout = TIMEOUT)
	{
		// A call made while another operation runs is dropped, and its callback is never invoked.
		if (isWorking)
		{
			TeldatiaDebug.LogWarning("UpdateNode is handle, can't jump the queue.");
			return;
		}
		isWorking = true;
		
		TordaRixUpdatesData.Instance.Init(iNodeId, iNodeType, iResendTime, iTimeout);
		
		TordaRixUpdatesTask _updateEnd = new UpdateEnd(null);
		_updateEnd.OnUpdateFinish = delegate(object[] iParmas) {
			// Sums the sizes in DownloadList, so {a:1024, b:512} gives 1536. When nothing needs
			// downloading the list is null and the total stays 0.
			uint iTotalSize = 0;
			if (TordaRixUpdatesData.Instance.DownloadList != null)
			{
				foreach (KeyValuePair<string, uint> item in TordaRixUpdatesData.Instance.DownloadList)
				{
					iTotalSize += item.Value;
				}
			}
			
			Debug.LogWarning("NeedDown : " + iTotalSize);
			// Read before Init, which resets IsNeedUpdate to true and clears DownloadList.
			bool iNeedDown = TordaRixUpdatesData.Instance.IsNeedUpdate;
			TordaRixUpdatesData.Instance.Init();
			isWorking = false;
			
			if (iFinishCallBack != null)
				iFinishCallBack(iNeedDown, iTotalSize);
		};
		
		TordaRixUpdatesTask _needUpdate =
			new CheckSoftUpdatesServer(
			new RequestNodeMd5(                                                                         // 請求伺服器上真正的md5
			new CompareNodeMd5(                                                                         // 比較目前的md5，一樣就下cache，不一樣就下整個
			new LoadLocalNodeList(                                                                      // 讀取本地台端，接下來要檢查和伺服器比哪個檔案有改變
			new RequestNodeList(                                                                        // 請求伺服器上該台端的檔案清單
			new CompareFileMd5(_updateEnd))))));
		// Raised when the chain stops early, as CheckSoftUpdatesServer.Finish does with "Network
		// error". Its messages are logged, and the end task is started so the run is still closed
		// and reported.
		_needUpdate.OnUpdateFinish = delegate(object[] iParmas) {
			if (null != iParmas && 0 < iParmas.Length)
			{
				foreach (object item in iParmas)
				{
					TeldatiaDebug.LogWarning(item);
				}
			}
			
			_updateEnd.Start();
		};
		_needUpdate.Start();
	}

	public void UpdateNode(string iNodeId, NodeType iNodeType, int iResendTime = RESEND_TIME, float iTimeout = TIMEOUT)
	{
		// Runs the same full update without a completion callback.
		UpdateNode(iNodeId, iNodeType, null, iResendTime, iTimeout);
	}

	/// <summary>
	/// Runs the full chain: check the server, compare node and file lists, download, delete stale
	/// files, then write the new list and md5. Success means no error text was recorded by the time
	/// the end task runs.
	/// </summary>
	public void UpdateNode(string iNodeId, NodeType iNodeType, Action<bool> iFinishCallBack, int iResendTime = RESEND_TIME, float iTimeout = TIMEOUT)
	{
		if (isWorking)
		{
			TeldatiaDebug.LogWarning("UpdateNode is handle, can't jump the queue.");
			return;
		}
		isWorking = true;

		TordaRixUpdatesData.Instance.Init(iNodeId, iNodeType, iResendTime, iTimeout);

		TordaRixUpdatesTask _updateEnd = new UpdateEnd(null);
		_updateEnd.OnUpdateFinish = delegate(object[] iParmas) {
			// 成功更新
			if (string.IsNullOrEmpty(TordaRixUpdatesData.Instance.Error))
			{
				isSuccess = true;
				TeldatiaDebug.Log(string.Format("SoftUpdates success! NodeID: {0}({1})", TordaRixUpdatesData.Instance.NodeId, TordaRixUpdatesData.Instance.NodeType));
			}
			// 發生錯誤
			else
			{
				isSuccess = false;
				TeldatiaDebug.Log(string.Format("SoftUpdates fail! NodeID: {0}({1}), error: \n{2}", TordaRixUpdatesData.Instance.NodeId, TordaRixUpdatesData.Instance.NodeType, TordaRixUpdatesData.Instance.Error));
			}
			// Reset comes after Error is read, because Init clears it.
			TordaRixUpdatesData.Instance.Init();
			isWorking = false;
			
			if (iFinishCallBack != null)
				iFinishCallBack(isSuccess);
		};
		
		TordaRixUpdatesTask _update =
			new CheckSoftUpdatesServer(
				new RequestNodeMd5(                                                                     // 請求伺服器上真正的md5
					new CompareNodeMd5(                                                                 // 比較目前的md5，一樣就下cache，不一樣就下整個
						new LoadLocalNodeList(                                                          // 讀取本地台端，接下來要檢查和伺服器比哪個檔案有改變
							new RequestNodeList(                                                        // 請求伺服器上該台端的檔案清單
								new CompareFileMd5(                                                     // 比較伺服器與本地台端的檔案清單
									new RequestAndWriteNodeAssets(                                      // 請求及寫入新的node檔
										new DeleteNodeAssets(                                           // 刪除過期的node檔
											new WriteNodeListAndMd5(                                    // 寫入新的台端檔
												_updateEnd)))))))));
		_update.OnUpdateFinish = delegate(object[] iParmas) {
			if (null != iParmas && 0 < iParmas.Length)
			{
				foreach (object item in iParmas)
				{
					TeldatiaDebug.LogWarning(item);
				}
			}
			
			_updateEnd.Start();
		};
		_update.Start();
	}
	
	#region Snap
	
	/// <summary>
	/// Tries the local file first. If its bytes are null, the server-backed overload runs with one
	/// resend and a timeout of 1, and the result from there is passed on even when it is still
	/// null; only a warning is logged.
	/// </summary>
	public void LoadAsset(string iFileSubPath, Action<byte[]> iGetBytes, string iNodeId, NodeType iNodeType)
	{
		Action<TeldatiaHttpHelper> _getWebHttpHelper = delegate(TeldatiaHttpHelper iWebHttpHelper) {
			if (null == iWebHttpHelper.bytes)
				TeldatiaDebug.LogWarning(string.Format("Load a file({0}) fail.", iFileSubPath));
			iGetBytes(iWebHttpHelper.bytes);
		};

		Action<TeldatiaHttpHelper> _getHttpHelper = delegate(TeldatiaHttpHelper iHttpHelper) {
			if (null != iHttpHelper.bytes)
			{
				iGetBytes(iHttpHelper.bytes);
			}
			else
			{
				LoadAsset(iFileSubPath, _getWebHttpHelper, iNodeId, iNodeType, 1, 1);
			}
		};
		
		LoadAsset(iFileSubPath, _getHttpHelper);
	}
	
	/// <summary>
	/// Same local-then-server flow, with an empty text counting as not found.
	/// </summary>
	public void LoadAsset(string iFileSubPath, Action<string> iGetText, string iNodeId, NodeType iNodeType)
	{
		Action<TeldatiaHttpHelper> _getWebHttpHelper = delegate(TeldatiaHttpHelper iWebHttpHelper) {
			if (string.Empty == iWebHttpHelper.text)
				TeldatiaDebug.LogWarning(string.Format("Load a file({0}) fail.", iFileSubPath));
			iGetText(iWebHttpHelper.text);
		};

		Action<TeldatiaHttpHelper> _getHttpHelper = delegate(TeldatiaHttpHelper iHttpHelper) {
			if (string.Empty != iHttpHelper.text)
			{
				iGetText(iHttpHelper.text);
			}
			else
			{
				LoadAsset(iFileSubPath, _getWebHttpHelper, iNodeId, iNodeType, 1, 1);
			}
		};
		
		LoadAsset(iFileSubPath, _getHttpHelper);
	}
	
	/// <summary>
	/// Same local-then-server flow for a texture, with null counting as not found.
	/// </summary>
	public void LoadAsset(string iFileSubPath, Action<Texture> iGetTexture, string iNodeId, NodeType iNodeType)
	{
		Action<TeldatiaHttpHelper> _getWebHttpHelper = delegate(TeldatiaHttpHelper iWebHttpHelper) {
			if (null == iWebHttpHelper.texture)
				TeldatiaDebug.LogWarning(string.Format("Load a file({0}) fail.", iFileSubPath));
			iGetTexture(iWebHttpHelper.texture);
		};

		Action<TeldatiaHttpHelper> _getHttpHelper = delegate(TeldatiaHttpHelper iHttpHelper) {
			if (null != iHttpHelper.texture)
			{
				iGetTexture(iHttpHelper.texture);
			}
			else
			{
				LoadAsset(iFileSubPath, _getWebHttpHelper, iNodeId, iNodeType, 1, 1);
			}
		};
		
		LoadAsset(iFileSubPath, _getHttpHelper);
	}
	
	/// <summary>
	/// Same local-then-server flow for an audio clip.
	/// </summary>
	public void LoadAsset(string iFileSubPath, Action<AudioClip> iGetAudioClip, string iNodeId, NodeType iNodeType)
	{
		Action<TeldatiaHttpHelper> _getWebHttpHelper = delegate(TeldatiaHttpHelper iWebHttpHelper) {
			if (null == iWebHttpHelper.audioClip)
				TeldatiaDebug.LogWarning(string.Format("Load a file({0}) fail.", iFileSubPath));
			iGetAudioClip(iWebHttpHelper.audioClip);
		};

		Action<TeldatiaHttpHelper> _getHttpHelper = delegate(TeldatiaHttpHelper iHttpHelper) {
			if (null != iHttpHelper.audioClip)
			{
				iGetAudioClip(iHttpHelper.audioClip);
			}
			else
			{
				LoadAsset(iFileSubPath, _getWebHttpHelper, iNodeId, iNodeType, 1, 1);
			}
		};
		
		LoadAsset(iFileSubPath, _getHttpHelper);
	}
	
	/// <summary>
	/// Same local-then-server flow for an asset bundle.
	/// </summary>
	public void LoadAsset(string iFileSubPath, Action<AssetBundle> iGetAssetBundle, string iNodeId, NodeType iNodeType)
	{
		Action<TeldatiaHttpHelper> _getWebHttpHelper = delegate(TeldatiaHttpHelper iWebHttpHelper) {
			if (null == iWebHttpHelper.assetBundle)
				TeldatiaDebug.LogWarning(string.Format("Load a file({0}) fail.", iFileSubPath));
			iGetAssetBundle(iWebHttpHelper.assetBundle);
		};

		Action<TeldatiaHttpHelper> _getHttpHelper = delegate(TeldatiaHttpHelper iHttpHelper) {
			if (null != iHttpHelper.assetBundle)
			{
				iGetAssetBundle(iHttpHelper.assetBundle);
			}
			else
			{
				LoadAsset(iFileSubPath, _getWebHttpHelper, iNodeId, iNodeType, 1, 1);
			}
		};
		
		LoadAsset(iFileSubPath, _getHttpHelper);
	}
	
	/// <summary>
	/// Checks the server, then requests the asset remotely. The end task is also started from the
	/// head's OnUpdateFinish, so the remote request goes out even when the network check fails.
	/// </summary>
	private void LoadAsset(string iFileSubPath, Action<TeldatiaHttpHelper> iGetAttpHelper, string iNodeId, NodeType iNodeType, int iResendTime = 1, float iTimeout = 1)
	{
		// While another operation holds isWorking, this reads the local file again instead of
		// waiting, and passes that helper on.
		if (isWorking)
		{
			TeldatiaDebug.LogWarning("LoadAsset is handle, can't jump the queue.");
			TeldatiaHttpHelper _localHttpHelper = TordaRixUpdatesConfig.Instance.PostLoadLocalNodeAsset(iFileSubPath);
			_localHttpHelper.Send(delegate {	iGetAttpHelper(_localHttpHelper);});
			return;
		}
		isWorking = true;

		TordaRixUpdatesData.Instance.Init(iNodeId, iNodeType, iResendTime, iTimeout);

		TordaRixUpdatesTask _updateEnd = new UpdateEnd(null);
		_updateEnd.OnUpdateFinish = delegate(object[] iParmas) {
			// isWorking is cleared and the data reset in this callback, so a later operation is
			// not blocked by the asset request.
			isWorking = false;

			TeldatiaHttpHelper _httpHelper = TordaRixUpdatesConfig.Instance.PostRequestNodeAsset(iFileSubPath);
			_httpHelper.Send(delegate {	iGetAttpHelper(_httpHelper);});

			TordaRixUpdatesData.Instance.Init();
		};

		TordaRixUpdatesTask _httpHelperFunction = new CheckSoftUpdatesServer(new RequestNodeMd5(_updateEnd));
		_httpHelperFunction.OnUpdateFinish = delegate(object[] iParmas) {
			if (null != iParmas && 0 < iParmas.Length)
			{
				foreach (object item in iParmas)
				{
					TeldatiaDebug.LogWarning(item);
				}
			}
			
			_updateEnd.Start();
		};
		_httpHelperFunction.Start();
	}

	/// <summary>
	/// Local-only load. The helper is handed to the caller once Send invokes its delegate.
	/// </summary>
	private void LoadAsset(string iFileSubPath, Action<TeldatiaHttpHelper> iGetAttpHelper)
	{
		TeldatiaHttpHelper _httpHelper = TordaRixUpdatesConfig.Instance.PostLoadLocalNodeAsset(iFileSubPath);
		_httpHelper.Send(delegate {	iGetAttpHelper(_httpHelper);});
	}
	#endregion
}
