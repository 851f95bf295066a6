/*
 * Removes each file named in the shared DeleteList from the local asset folder, then hands control
 * to the next task. Each name is resolved to a local path and must lie under the local root before
 * SoftUpdatesWriter deletes it. A failure on one file only logs a warning, and the loop carries on
 * with the rest. An existing error stops the chain before anything is deleted.
 */
using UnityEngine;
using System.IO;


/// <summary>
/// Delete the old node assets.
/// </summary>
public class DeleteNodeAssets : TordaRixUpdatesTask
{
    //Constructor
    public DeleteNodeAssets(TordaRixUpdatesTask iNextTask)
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

        // A null or empty DeleteList skips straight to the next task.
        if (TordaRixUpdatesData.Instance.DeleteList != null &&
            TordaRixUpdatesData.Instance.DeleteList.Count > 0)
        {
            TeldatiaDebug.Log("Has delete assets.");

            foreach (string iFileName in TordaRixUpdatesData.Instance.DeleteList)
            {
                try
                {
                    string mLocalPath = TordaRixUpdatesConfig.MergeLocalFilePath(iFileName);
                    if (!IsInsideLocalRoot(mLocalPath))
                    {
                        throw new IOException("Path is outside the local folder.");
                    }

                    SoftUpdatesWriter mWriter = new SoftUpdatesWriter();
                    mWriter.DeleteFile(mLocalPath);
                }
                catch
                {
                    TeldatiaDebug.LogWarning(string.Format("Delete {0} fail.", iFileName));
                }
            }
        }

        NextTask();
    }

    /// <summary>
    /// Resolves both paths to absolute form and accepts iPath only if it begins with the local
    /// root; an empty root falls back to the current directory.
    /// </summary>
    private static bool IsInsideLocalRoot(string iPath)
    {
        string mBase = TordaRixUpdatesConfig.MergeLocalFilePath(string.Empty);
        if (string.IsNullOrEmpty(mBase))
        {
            mBase = ".";
        }

        // Trailing separators are trimmed and exactly one is added back. So /data/ and /data both
        // become /data/, and a sibling such as /data2/x fails the prefix test.
        string mRoot = Path.GetFullPath(mBase).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
            + Path.DirectorySeparatorChar;
        string mFull = Path.GetFullPath(iPath);
        return mFull.StartsWith(mRoot, System.StringComparison.Ordinal);
    }
}
