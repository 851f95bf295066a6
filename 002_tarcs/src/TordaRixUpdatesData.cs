/*
 * Singleton that holds the state shared by the tasks of one update run. This covers the node id
 * and type, md5, status, URL roots, resend and timeout settings, and accumulated error text. It
 * also holds the local and latest node lists, the computed download and delete lists, and a
 * ProgressData. Init clears all of this apart from appId and nodeUrlRoot before and after each
 * run. The class also reads and writes the node md5 stored locally in a text file.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class TordaRixUpdatesData
{
	/// <summary>
	/// Stays None until set; FormatNodeStatus maps "0" and "1" to Off and On.
	/// </summary>
	public enum eNodeStatus
	{
		None,
		Off,
		On
	}

	#region Fields
	
	private string appId = string.Empty;
	private string nodeId = string.Empty;
	private NodeType nodeType = NodeType.Regist;
	private string nodeMd5 = string.Empty;
	private eNodeStatus nodeStatus = TordaRixUpdatesData.eNodeStatus.None;
	private string nodeUrlRoot = string.Empty;
	private string fileUrlRoot = string.Empty;
	/// <summary>
	/// Starts true and Init resets it to true, so it reports true unless a task clears it.
	/// </summary>
	private bool isNeedUpdate = true;
	private	int resendTime = 1;
	private	float timeout = 1;
	private string error = string.Empty;
	
	/// <summary>
	/// Keyed by file sub path, with values read by CompareFileMd5 as an ArrayList of size (index 0)
	/// and a comparison string (index 1).
	/// </summary>
	private Hashtable currentList = null;
	private Hashtable destList = null;
	
	/// <summary>
	/// Null unless CompareFileMd5 found at least one entry.
	/// </summary>
	private Dictionary<string, uint> downloadList = null;
	private List<string> deleteList = null;
	
	private ProgressData progressInfo = null;

	#endregion
	
	#region ProSetter
	
	private TordaRixUpdatesData(string iAppId)
	{
		appId = iAppId;
	}

	private static TordaRixUpdatesData instance = null;
	
	public static void CreateInstance(string iAppId)
	{
		if (instance == null)
			instance = new TordaRixUpdatesData(iAppId);
	}
	
	public static TordaRixUpdatesData Instance { get { return instance; } }
	
	public static void DestroyInstance()
	{
		instance = null;
	}

	public string AppId { get { return appId; } }
	
	public string NodeId
	{
		get
		{
			return nodeId;
		}
		set
		{
			nodeId = (null != value) ? value : string.Empty;
		}
	}
	
	public NodeType NodeType
	{
		get
		{
			return nodeType;
		}
		set
		{
			nodeType = value;
		}
	}
	
	public string NodeMd5
	{
		get
		{
			return nodeMd5;
		}
		set
		{
			nodeMd5 = (null != value) ? value : string.Empty;
		}
	}
	
	public eNodeStatus NodeStatus
	{
		get
		{
			return nodeStatus;
		}
		set
		{
			nodeStatus = value;
		}
	}
	
	public string NodeUrlRoot
	{
		get
		{
			return nodeUrlRoot;
		}
		set
		{
			nodeUrlRoot = (null != value) ? value : string.Empty;
		}
	}
	
	public string FileUrlRoot
	{
		get
		{
			return fileUrlRoot;
		}
		set
		{
			fileUrlRoot = (null != value) ? value : string.Empty;
		}
	}

	public bool IsNeedUpdate
	{
		get
		{
			return isNeedUpdate;
		}
		set
		{
			isNeedUpdate = value;
		}
	}

	public int ResendTime
	{
		get
		{
			return resendTime;
		}
		set
		{
			// A negative value falls back to 1, while zero is kept.
			resendTime = (0 <= value) ? value : 1;
		}
	}

	public float Timeout
	{
		get
		{
			return timeout;
		}
		set
		{
			// Same rule as ResendTime: a negative value becomes 1.
			timeout = (0 <= value) ? value : 1;
		}
	}

	public string Error
	{
		get
		{
			return error;
		}
	}

	/// <summary>
	/// Each message ends with "\n" so several accumulate. For example, one network failure gives
	/// "Network error\n". Any non-empty Error is read as failure by CompareFileMd5 and UpdateNode.
	/// </summary>
	public void AddError(string iError)
	{
		error += iError + "\n";
	}
	
	public Hashtable CurrentList
	{
		get
		{
			return currentList;
		}
		set
		{
			currentList = value;
		}
	}
	
	public Hashtable DestList
	{
		get
		{
			return destList;
		}
		set
		{
			destList = value;
		}
	}
	
	public Dictionary<string, uint> DownloadList
	{
		get
		{
			return downloadList;
		}
		set
		{
			downloadList = value;
		}
	}
	
	public List<string> DeleteList
	{
		get
		{
			return deleteList;
		}
		set
		{
			deleteList = value;
		}
	}
	
	public ProgressData ProgressInfo
	{
		get
		{
			// Null until the first Init, which creates a fresh ProgressData on every call.
			return progressInfo;
		}
	}

	#endregion
	
	#region Method
	
	public bool HasLocalNodeMd5()
	{
		// Reads the md5 file from disk on each call.
		if (string.IsNullOrEmpty(GetNodeMd5()))
			return false;
		
		return true;
	}
	
	public void SaveNodeMd5()
	{
		SaveNodeMd5(nodeMd5);
	}

	/// <summary>
	/// The file is MergeLocalFilePath of "&lt;JSON_NODE_MD5&gt;_&lt;nodeId&gt;" plus ".txt", so
	/// node "42" gives "&lt;JSON_NODE_MD5&gt;_42.txt". It needs a non-empty nodeId and a non-null
	/// md5, and an empty md5 is still written.
	/// </summary>
	public void SaveNodeMd5(string iNodeMd5)
	{
		if (!string.IsNullOrEmpty(nodeId) && null != iNodeMd5)
		{
			SoftUpdatesWriter _writer = new SoftUpdatesWriter();
			_writer.WriteToFile(string.Format("{0}.txt", TordaRixUpdatesConfig.MergeLocalFilePath(string.Format("{0}_{1}", TordaRixUpdatesConfig.Instance.JSON_NODE_MD5, nodeId))), iNodeMd5);
		}
		else
		{
			TeldatiaDebug.LogWarning(string.Format("Set NodeMd5(NodeID:{0}) fail.", nodeId));
		}
	}

	public string GetNodeMd5()
	{
		// Uses the same file path as SaveNodeMd5. A missing file or any read exception gives
		// string.Empty, and the content is trimmed.
		string _filePath = string.Format("{0}.txt", TordaRixUpdatesConfig.MergeLocalFilePath(string.Format("{0}_{1}", TordaRixUpdatesConfig.Instance.JSON_NODE_MD5, nodeId)));

		try
		{
			if (File.Exists(_filePath))
			{
				StreamReader _StreamReader = new StreamReader(_filePath);
				
				if (null != _StreamReader)
				{
					string _fileMd5 = _StreamReader.ReadToEnd().Trim();
					
					_StreamReader.Close();

					return _fileMd5;
				}

				return string.Empty;
			}

			return string.Empty;
		}
		catch(Exception error)
		{
			Debug.LogError(error);
			return string.Empty;
		}
	}

	public eNodeStatus FormatNodeStatus(string iNodeStatus)
	{
		// Any other value, including null, throws NotSupportedException.
		switch(iNodeStatus)
		{
		case "0": return eNodeStatus.Off;
		case "1": return eNodeStatus.On;
		default: throw new NotSupportedException("not support this type : " + iNodeStatus);
		}
	}

	/// <summary>
	/// Resets to an empty node with the default resend count and timeout.
	/// </summary>
	public void Init()
	{
		Init(string.Empty, NodeType.Regist, TordaRixUpdates.RESEND_TIME, TordaRixUpdates.TIMEOUT);
	}

	public void Init(string iNodeId, NodeType iNodeType, int iResendTime, float iTimeout)
	{
		// NodeId, ResendTime and Timeout go through their setters so that null and negative values
		// are replaced. The other fields are assigned directly.
		NodeId				= iNodeId;
		NodeType			= iNodeType;
		nodeMd5				= string.Empty;
		nodeStatus			= TordaRixUpdatesData.eNodeStatus.None;
		fileUrlRoot			= string.Empty;
		isNeedUpdate		= true;
		Timeout				= iTimeout;
		ResendTime			= iResendTime;
		error				= string.Empty;
		currentList			= null;
		destList			= null;
		downloadList		= null;
		deleteList			= null;
		progressInfo		= new ProgressData();
	}

	#endregion
}
