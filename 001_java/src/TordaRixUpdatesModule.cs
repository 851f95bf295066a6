/*
 * Runs node-based updates through the TordaRixUpdates singleton. UpdateList updates the list node
 * named by the version data, reads its AssetNodeList text, splits it on ';' and queues the node
 * names. IsNeedDownload then checks each queued node in turn and sums their download sizes, while
 * UpdateAllNode dequeues the nodes and updates them one by one. Each step starts a request on the
 * singleton, polls IsWorking and chains to the next step through callbacks, so UpdateList must
 * succeed before either of the other two is called.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using DataProvider;

public class TordaRixUpdatesModule : TeldatiaModule {

    private const string ANDROID_ASSET_NODE_LIST_ID = "39";

	private const string IOS_ASSET_NODE_LIST_ID = "43";
	private const string IOS_ASSET_NODE_LIST_ID_FORREVIEW = "47";

    private const string ANDROID_ASSET_NODE_LIST_ID_ONLINE = "59";
	private const string IOS_ASSET_NODE_LIST_ID_ONLINE = "63";

    private const string ANDROID_ASSET_NODE_LIST_ID_DEMO = "69";   
    private const string IOS_ASSET_NODE_LIST_ID_DEMO = "73";

    /// <summary>
    /// Set by UpdateList from GameManager.versionMember.assetbundlenode, or left empty when there
    /// is no version data.
    /// </summary>
    public string ASSET_NODE_LIST_ID = string.Empty;

    private readonly NodeType mNodeType = NodeType.AssetBundle;

      

    /// <summary>
    /// Filled by UpdateList; UpdateAllNode consumes it with Dequeue, while IsNeedDownload only
    /// copies it.
    /// </summary>
    private Queue<string> _UpdateQueue;

    private void Awake()
    {
        TordaRixUpdates.CreateInstance("com.teldatia.welrimex.zhtw");
    }

    public void UpdateList(Action<bool> iResponse)
    {
        if (GameManager.versionMember == null)
        {
            ASSET_NODE_LIST_ID = string.Empty;
        }
        else
        {
            ASSET_NODE_LIST_ID = GameManager.versionMember.assetbundlenode;
        }   
   
        TeldatiaDebug.Log("SOFT UPDATE NODE id = " + ASSET_NODE_LIST_ID);

        // The list's text file is loaded only after the list node has updated; a failed update
        // reports false and leaves _UpdateQueue as it was.
        Action<bool> nCallback = delegate(bool iRes)
            {
                if(iRes)
                {
                    Action<string> nAssetCallback = delegate(string iText)
                        {
                            TeldatiaDebug.LogWarning(iText);

                            // Example: the text a;b;c queues a, b and c; a trailing ';' also
                            // queues an empty name.
                            string[] nArray = iText.Split(';');

                            _UpdateQueue = new Queue<string>();
                            foreach (string i in nArray)
                            {
                                _UpdateQueue.Enqueue(i);
                            }

                            if (iResponse != null) iResponse(true);
                        };

                    TordaRixUpdates.Instance.LoadAsset(string.Format("AssetNodeList_{0}.txt", ASSET_NODE_LIST_ID), nAssetCallback, ASSET_NODE_LIST_ID, mNodeType);
                }
                else
                {
                    if (iResponse != null)
                        iResponse(false);
                    
                    TeldatiaDebug.LogWarning("節點清單更新失敗");
                    
                }
            };

        StartCoroutine(UpdateNode(nCallback, ASSET_NODE_LIST_ID, mNodeType));
    }

    private int nodeNum;

    public void ReSetNodeNum()
    {
        nodeNum = 0;
        isNeedDownStatus = false; preDownloadSize = 0;
    }

     bool isNeedDownStatus;
    uint preDownloadSize;

    /// <summary>
    /// Checks one node per call and recurses through the callback, using nodeNum as the cursor.
    /// nodeNum is never reset here, so ReSetNodeNum must be called before the check is repeated
    /// (it also clears the summed preDownloadSize and isNeedDownStatus).
    /// </summary>
    public void IsNeedDownload(Action<bool, uint> _action)
    {
        // Example with three nodes: calls at nodeNum 0, 1 and 2 each check one node; after the
        // third check nodeNum is 3, and _action receives the combined flag and size.
        string[] tempNodes = _UpdateQueue.ToArray();
        Action<bool, uint> _completeAction = delegate(bool iRes, uint iDownload)
            {
                
                if (iRes)
                {
                    // Once any node needs a download, the flag stays true for the rest of the
                    // pass.
                    isNeedDownStatus = iRes;
                }
                preDownloadSize += iDownload;
                if (nodeNum < tempNodes.Length)
                {
                    IsNeedDownload(_action);
                }
                else {
                    
                    _action(isNeedDownStatus, preDownloadSize);
                }
            };
        StartCoroutine(CheckNeedDownload(_completeAction, tempNodes[nodeNum]));
    }

    IEnumerator CheckNeedDownload(Action<bool,uint> _action, string nodeID)
    {
        TordaRixUpdates.Instance.IsNeedUpdate(nodeID, mNodeType, _action, 3,30f);
        // nodeNum advances here, so the next IsNeedDownload call picks the following node.
        nodeNum++;

        while (TordaRixUpdates.Instance.IsWorking)
            yield return null;



    }

    /// <summary>
    /// 更新節點列表
    /// </summary>
    public void UpdateAllNode(Action<bool> iUserResponse)
    {
       

        UpdateAllNode(iUserResponse, _UpdateQueue);
    }

    private void UpdateAllNode(Action<bool> iUserResponse, Queue<string> iNodeList)
    {
        // Dequeue throws on an empty queue, so at least one node must be queued.
        string _NodeName = iNodeList.Dequeue();

        Action<bool> nResponse = delegate(bool iRes)
                                {
                                    if (iRes)
                                    {
                                        TeldatiaDebug.Log(string.Format("節點:{0} 更新完成", _NodeName));
                                    }
                                    else
                                    {
                                        TeldatiaDebug.LogWarning(string.Format("節點:{0} 更新失敗", _NodeName));
                                    }

                                    // Nodes are updated one after another. A failed node does not
                                    // stop the rest, but iUserResponse is then told false at the end.
                                    if (iNodeList.Count != 0)
                                    {
                                        UpdateAllNode(iRes ? iUserResponse : delegate(bool iLastRes) { if (iUserResponse != null) iUserResponse(false); }, iNodeList);
                                    }
                                    else if (iUserResponse != null)
                                        iUserResponse(iRes);
                                };

        StartCoroutine(UpdateNode(nResponse, _NodeName, mNodeType));
    }

    private IEnumerator UpdateNode(Action<bool> iResponse, string iNodeName, NodeType iNodeType)
    {
        TordaRixUpdates.Instance.UpdateNode(iNodeName, iNodeType, 3, 30f);

        // The single TordaRixUpdates instance is polled through IsWorking, so only one update or
        // check can run at a time.
        while (TordaRixUpdates.Instance.IsWorking)
            yield return null;

        // IsSuccess is read after IsWorking clears, so it reports the update that just ran.
        if (iResponse != null) iResponse(TordaRixUpdates.Instance.IsSuccess);
    }

    public override void removeSelfModule()
    {
    }
}
