/*
 * When an update is needed, loads the locally stored node list through a config helper, decodes
 * its JSON into a Hashtable and stores it as CurrentList. The chain then continues from inside the
 * asynchronous response. An empty response only logs and leaves CurrentList unchanged.
 */
using UnityEngine;

using System.Collections;

/// <summary>
/// Load local node list.
/// </summary>
public class LoadLocalNodeList : TordaRixUpdatesTask
{
    //Constructor
    public LoadLocalNodeList(TordaRixUpdatesTask iNextTask)
        : base(iNextTask) { }

    /// <summary>
    /// Work
    /// </summary>
    protected override void Work()
    {
        if (!string.IsNullOrEmpty(TordaRixUpdatesData.Instance.Error))
        {
            Stop();
            return;
        }

        if (TordaRixUpdatesData.Instance.IsNeedUpdate)
        {
            TeldatiaHttpHelper mHttpHelper = TordaRixUpdatesConfig.Instance.PostLoadLocalNodeList();

            System.Action mResponse = delegate
            {
                if (mHttpHelper.text == string.Empty)
                {
                    TeldatiaDebug.Log(string.Format("Load the local NodeList(NodeID:{0}) fail.",
                        TordaRixUpdatesData.Instance.NodeId));
                }
                else
                {
                    // If the JSON is not an object, the as cast stores null.
                    TordaRixUpdatesData.Instance.CurrentList =
                        MiniJSON.jsonDecode(mHttpHelper.text) as Hashtable;
                }

                NextTask();
            };

            mHttpHelper.Send(mResponse);
        }
        else
        {
            NextTask();
        }
    }
}
