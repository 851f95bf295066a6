/*
 * One step in a chain of update tasks that decides whether the node's assets must be fetched. It
 * compares the server MD5 held in the shared TordaRixUpdatesData singleton with the locally stored
 * one, and clears IsNeedUpdate only when the two match. An earlier error stops the chain;
 * otherwise control always passes to the next task.
 */
using UnityEngine;

/// <summary>
/// Compare the Node Md5.
/// </summary>
public class CompareNodeMd5 : TordaRixUpdatesTask
{
    //Constructor
    public CompareNodeMd5(TordaRixUpdatesTask iNextTask)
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

        // An empty server MD5 means no comparison is made, so IsNeedUpdate keeps whatever value it
        // already had.
        if (TordaRixUpdatesData.Instance.NodeMd5 != string.Empty)
        {
            if (TordaRixUpdatesData.Instance.HasLocalNodeMd5())
            {
                // Only an exact string match marks the node as current; a mismatch or a missing
                // local MD5 just logs and leaves IsNeedUpdate as it was.
                if (TordaRixUpdatesData.Instance.NodeMd5 == TordaRixUpdatesData.Instance.GetNodeMd5())
                {
                    TordaRixUpdatesData.Instance.IsNeedUpdate = false;
                }
                else
                {
                    TeldatiaDebug.Log(FormatNodeMsg("The NodeID:{0}({1}) Has Latest Node Assets."));
                }
            }
            else
            {
                TeldatiaDebug.Log(FormatNodeMsg("The NodeID:{0}({1}) Has Latest Node Assets."));
            }
        }

        NextTask();
    }

    /// <summary>
    /// Format the node message.
    /// </summary>
    /// <param name="iMessage">I message.</param>
    private string FormatNodeMsg(string iMessage)
    {
        return string.Format(iMessage, TordaRixUpdatesData.Instance.NodeId, TordaRixUpdatesData.Instance.NodeType);
    }
}
