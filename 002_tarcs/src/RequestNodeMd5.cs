/*
 * Asks the server for the node's status, MD5 and two URL roots, and stores them in
 * TordaRixUpdatesData for the later tasks. Unless an error already exists, it always sends its
 * request and continues the chain from the response, whatever the outcome. Every problem is
 * recorded with AddError and clears NodeMd5 and FileUrlRoot: an empty body, JSON without a status
 * key, a status other than On, or an empty MD5 or URL root.
 */
using UnityEngine;

using System.Collections;

/// <summary>
/// Request node server md5.
/// </summary>
public class RequestNodeMd5 : TordaRixUpdatesTask
{
    //Constructor
    public RequestNodeMd5(TordaRixUpdatesTask iNextTask)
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

        TeldatiaHttpHelper mHttpHelper = TordaRixUpdatesConfig.Instance.PostRequestNodeMd5AndFileUrlRoot();

        System.Action mResponse = delegate
        {
            string mError = string.Empty;

            if (mHttpHelper.text == string.Empty)
            {
                mError = FormatNodeMd5Msg("Request NodeMd5(NodeID:{0},{1}) fail.");
            }
            else
            {
                TeldatiaDebug.Log("RequestNodeMd5: " + mHttpHelper.text);
                Hashtable mHashtable =
                    MiniJSON.jsonDecode(mHttpHelper.text) as Hashtable;

                // A body that does not decode to an object gives null here and is reported the
                // same way as a missing status key.
                if (mHashtable == null || !mHashtable.ContainsKey(TordaRixUpdatesConfig.Instance.JSON_NODE_STATUS))
                {
                    TeldatiaDebug.LogError("MD5 Analysis Fail!!");
                    mError = "MD5 Analysis Fail!!";
                }
                else
                {
                    string tempStatus = mHashtable[TordaRixUpdatesConfig.Instance.JSON_NODE_STATUS] as string;
                    try { TordaRixUpdatesData.Instance.NodeStatus = TordaRixUpdatesData.Instance.FormatNodeStatus(tempStatus); } catch (System.NotSupportedException e) { TeldatiaDebug.LogWarning(e.Message); } // an unknown status stays None: disabled

                    // Only the On status reads the remaining fields; any other status, including
                    // one left unset by the catch above, is reported as disabled.
                    if (TordaRixUpdatesData.Instance.NodeStatus == TordaRixUpdatesData.eNodeStatus.On)
                    {
                        TordaRixUpdatesData.Instance.NodeMd5 = mHashtable[TordaRixUpdatesConfig.Instance.JSON_NODE_MD5] as string;
                        TordaRixUpdatesData.Instance.NodeUrlRoot = mHashtable[TordaRixUpdatesConfig.Instance.JSON_NODE_URL_ROOT] as string;
                        TordaRixUpdatesData.Instance.FileUrlRoot = mHashtable[TordaRixUpdatesConfig.Instance.JSON_FILE_URL_ROOT] as string;

                        if (TordaRixUpdatesData.Instance.NodeMd5 == string.Empty ||
                            TordaRixUpdatesData.Instance.NodeUrlRoot == string.Empty ||
                            TordaRixUpdatesData.Instance.FileUrlRoot == string.Empty)
                        {
                            mError = FormatNodeMd5Msg("Response of request NodeMd5(NodeID:{0},{1}) is illegal.");
                        }
                    }
                    else
                    {
                        mError = FormatNodeMd5Msg("NodeStatus in request NodeMd5(NodeID:{0},{1}) is disable.");
                    }
                }
            }

            // Clearing NodeMd5 also makes the NodeMd5 checks in the compare, list and write tasks
            // skip their work.
            if (mError != string.Empty)
            {
                TordaRixUpdatesData.Instance.AddError(mError);
                TeldatiaDebug.LogWarning(mError);
                TordaRixUpdatesData.Instance.NodeMd5 = string.Empty;
                TordaRixUpdatesData.Instance.FileUrlRoot = string.Empty;
            }

            NextTask();
        };

        mHttpHelper.Send(mResponse);
    }

    /// <summary>
    /// Format the node message.
    /// </summary>
    /// <param name="iMessage">I message.</param>
    private string FormatNodeMd5Msg(string iMessage)
    {
        return string.Format(iMessage, TordaRixUpdatesData.Instance.NodeId, TordaRixUpdatesData.Instance.NodeType);
    }
}
