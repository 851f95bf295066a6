/*
 * When an MD5 exists and an update was needed, writes DestList as the local list file and then
 * stores the server MD5 locally. A later CompareNodeMd5 run can then find a match and leave
 * IsNeedUpdate cleared. An earlier error stops the chain before anything is written.
 */
using UnityEngine;


/// <summary>
/// Write node LIST and MD5.
/// </summary>
public class WriteNodeListAndMd5 : TordaRixUpdatesTask
{
    //Constructor
    public WriteNodeListAndMd5(TordaRixUpdatesTask iNextTask)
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

        if (TordaRixUpdatesData.Instance.NodeMd5 != string.Empty &&
            TordaRixUpdatesData.Instance.IsNeedUpdate)
        {
            SoftUpdatesWriter mWriter = new SoftUpdatesWriter();
            // The list is written before the MD5 is saved.
            mWriter.WriteToFile(TordaRixUpdatesConfig.Instance.MergeLocalListPath(),
                MiniJSON.jsonEncode(TordaRixUpdatesData.Instance.DestList));

            TordaRixUpdatesData.Instance.SaveNodeMd5();
        }

        NextTask();
    }
}
