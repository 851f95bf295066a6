/*
 * Fetches the server's node file list when an MD5 is known and an update is needed, and decodes
 * the JSON into DestList. An empty response records an error, which later tasks check before doing
 * any work. The chain always continues from inside the response.
 */
using UnityEngine;

using System.Collections;

/// <summary>
/// Request node list.
/// </summary>
public class RequestNodeList : TordaRixUpdatesTask
{
    //Constructor
    public RequestNodeList(TordaRixUpdatesTask iNextTask)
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

        // With no MD5 or no update needed, DestList is left untouched and the next task runs at
        // once.
        if (TordaRixUpdatesData.Instance.NodeMd5 != string.Empty &&
            TordaRixUpdatesData.Instance.IsNeedUpdate)
        {
            TeldatiaHttpHelper mHttpHelper = TordaRixUpdatesConfig.Instance.PostRequestNodeList();

            System.Action mResponse = delegate
            {
                string mError = string.Empty;
                TeldatiaDebug.Log("RequestNodeList: " + mHttpHelper.text);
                if (mHttpHelper.text == string.Empty)
                {
                    mError = string.Format("Request the NodeList(NodeID:{0},{1}) fail.",
                        TordaRixUpdatesData.Instance.NodeId, TordaRixUpdatesData.Instance.NodeType);
                }
                else
                {
                    // A body that does not decode to a JSON object leaves DestList null through
                    // the as cast, with no error recorded.
                    TordaRixUpdatesData.Instance.DestList =
                        MiniJSON.jsonDecode(mHttpHelper.text) as Hashtable;
                }

                // AddError puts the message where the Error checks at the start of the following
                // tasks will see it.
                if (mError != string.Empty)
                {
                    TordaRixUpdatesData.Instance.AddError(mError);
                    TeldatiaDebug.LogWarning(mError);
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
