/*
 * Downloads every file in DownloadList one at a time and writes it under the local folder,
 * rewriting the local list file after each success. A single response delegate re-sends itself. On
 * success it writes the file and dequeues it; on failure it retries the same file up to ResendTime
 * times; either way it requests the next file until the queue is empty. ProgressInfo is filled for
 * the current file, this run and the whole node. A coroutine disposes a request whose progress has
 * not moved for one Timeout period. A write failure or a file that exhausts its retries records an
 * error and ends the task.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Request node assets
/// </summary>
public class RequestAndWriteNodeAssets : TordaRixUpdatesTask
{
    /// <summary>
    /// Snapshot of the file name taken by the previous CheckTimeOut pass. A stall is detected when
    /// both this and tempProgress are unchanged one interval later.
    /// </summary>
    string tempFileName = string.Empty;
    float tempProgress = 0f;
    /// <summary>
    /// Keeps the CheckTimeOut loop running. It is set when downloads start and cleared only by
    /// EndAndNextTask.
    /// </summary>
    bool isCheckTimeOut = false;

    //Constructor
    public RequestAndWriteNodeAssets(TordaRixUpdatesTask iNextTask)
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

        if (TordaRixUpdatesData.Instance.DownloadList != null)
        {
            string mError = string.Empty;

            Queue<string> mDownloadQueue = new Queue<string>();
            Dictionary<string, uint> mDownloadList = TordaRixUpdatesData.Instance.DownloadList;
            SoftUpdatesWriter mWriter = new SoftUpdatesWriter();

            TeldatiaDebug.Log("File Path: " + TordaRixUpdatesConfig.MergeLocalFilePath(string.Empty));

            //=== Get NodeTotalSize ===
            uint iNodeTotalSize = 0;
            // NodeTotalSize sums the first element of each DestList entry's ArrayList, covering
            // every file in the node, not just those to download. The boxed number must be unboxed
            // as double before the cast to uint. Entries a:[1200.0] and b:[300.0] give 1500;
            // entries that are not arrays add 0.
            foreach (DictionaryEntry mRename in TordaRixUpdatesData.Instance.DestList)
            {
                uint iRenageSize = mRename.Value is ArrayList ?
                    (uint)(double)(mRename.Value as ArrayList)[0] : 0;
                iNodeTotalSize += iRenageSize;
            }

            // tempTotalSize covers only the files to fetch in this run and becomes TotalSize
            // below.
            uint tempTotalSize = 0;
            foreach (KeyValuePair<string, uint> mPair in TordaRixUpdatesData.Instance.DownloadList)
            {
                mDownloadQueue.Enqueue(mPair.Key);
                tempTotalSize += mPair.Value;
            }

            if (mDownloadQueue.Count > 0)
            {
                // Only the first request is created here; each later one is created inside the
                // response.
                TeldatiaHttpHelper mHttpHelper =
                    TordaRixUpdatesConfig.Instance.PostRequestNodeAsset(mDownloadQueue.Peek());
                // Counts consecutive failed attempts on the current file and is reset to 0
                // whenever a file arrives.
                int tempResendTime = 0;

                // The delegate is declared null first so the anonymous method can pass itself to
                // Send when it re-sends.
                System.Action mResponse = null;

                mResponse = delegate
                {
                    // A null bytes value counts as a failed attempt.
                    if (mHttpHelper.bytes != null)
                    {
                        tempResendTime = 0;
                        TordaRixUpdatesData.Instance.ProgressInfo.CurrentCount++;
                        // CurrentCount and DestSize advance before the write is tried, so a failed
                        // write has already been counted.
                        TordaRixUpdatesData.Instance.ProgressInfo.DestSize += mDownloadList[mDownloadQueue.Peek()];

                        try
                        {
                            #region Write new version file and current list file.
                            string mLocalPath = TordaRixUpdatesConfig.MergeLocalFilePath(mDownloadQueue.Peek());
                            // The same root check as in the delete task keeps a listed name from
                            // resolving outside the local folder.
                            if (!IsInsideLocalRoot(mLocalPath))
                            {
                                throw new IOException("Path is outside the local folder.");
                            }

                            mWriter.WriteToFile(mLocalPath,
                                mHttpHelper.bytes);
                            // The list file is rewritten after every file, so the stored list
                            // records each file written so far with its DestList entry.
                            mWriter.WriteToFile(TordaRixUpdatesConfig.Instance.MergeLocalListPath(),
                                MiniJSON.jsonEncode(UpdateCurrentList(mDownloadQueue.Peek())));
                            #endregion
                        }
                        catch
                        {
                            mError = string.Format("Write the file fail. File name:{0}",
                                mDownloadQueue.Peek());

                            TordaRixUpdatesData.Instance.AddError(mError);
                            TeldatiaDebug.LogWarning(mError);
                            EndAndNextTask();
                            return;
                        }

                        // The file is dequeued only after both writes succeed, so every Peek above
                        // refers to the file just received.
                        mDownloadQueue.Dequeue();
                    }
                    else
                    {
                        #region Showing error.
                        // The check runs before the increment. With ResendTime 3, a file is
                        // requested four times in all, the first send plus three retries, before
                        // this branch fires.
                        if (tempResendTime >= TordaRixUpdatesData.Instance.ResendTime)
                        {
                            mError = string.Format("Request Asset {0}({1}) fail.",
                                mDownloadQueue.Peek(), TordaRixUpdatesData.Instance.NodeType);

                            TordaRixUpdatesData.Instance.AddError(mError);
                            TeldatiaDebug.LogWarning(mError);
                            // The failed name is dequeued, but EndAndNextTask ends the run, so the
                            // remaining files are not requested.
                            mDownloadQueue.Dequeue();
                            EndAndNextTask();
                            return;
                        }
                        #endregion

                        tempResendTime++;
                    }

                    // Per-file fields are cleared, then refilled for whichever file is requested
                    // next; on a retry that is the same file.
                    TordaRixUpdatesData.Instance.ProgressInfo.FileName = string.Empty;
                    TordaRixUpdatesData.Instance.ProgressInfo.FileSize = 0;
                    TordaRixUpdatesData.Instance.ProgressInfo.FileHttpHelper = null;

                    if (mDownloadQueue.Count > 0)
                    {
                        mHttpHelper = null;
                        mHttpHelper = TordaRixUpdatesConfig.Instance.PostRequestNodeAsset(mDownloadQueue.Peek());
                        mHttpHelper.Send(mResponse);

                        TordaRixUpdatesData.Instance.ProgressInfo.FileSize = mDownloadList[mDownloadQueue.Peek()];
                        TordaRixUpdatesData.Instance.ProgressInfo.FileHttpHelper = mHttpHelper;
                        TordaRixUpdatesData.Instance.ProgressInfo.FileName =
                            mDownloadQueue.Peek().Substring(mDownloadQueue.Peek().LastIndexOf('/') + 1);
                    }
                    else
                    {
                        mHttpHelper = null;
                        EndAndNextTask();
                        return;
                    }
                };
                mHttpHelper.Send(mResponse);

                TordaRixUpdatesData.Instance.ProgressInfo.FileSize = mDownloadList[mDownloadQueue.Peek()];
                TordaRixUpdatesData.Instance.ProgressInfo.FileHttpHelper = mHttpHelper;
                TordaRixUpdatesData.Instance.ProgressInfo.FileName =
                    mDownloadQueue.Peek().Substring(mDownloadQueue.Peek().LastIndexOf('/') + 1);
                // TotalSize and TotalCount describe this run's downloads, while NodeTotalSize and
                // NodeTotalCount describe the whole node from DestList.
                TordaRixUpdatesData.Instance.ProgressInfo.TotalSize = tempTotalSize;
                TordaRixUpdatesData.Instance.ProgressInfo.TotalCount = TordaRixUpdatesData.Instance.DownloadList.Count;

                TordaRixUpdatesData.Instance.ProgressInfo.NodeTotalSize = iNodeTotalSize;
                TordaRixUpdatesData.Instance.ProgressInfo.NodeTotalCount = TordaRixUpdatesData.Instance.DestList.Count;

                // Speed is given the start time from Time.time here and is set to 0 by
                // EndAndNextTask.
                TordaRixUpdatesData.Instance.ProgressInfo.Speed = Time.time;

                isCheckTimeOut = true;
                // TeldatiaThread.Start runs the CheckTimeOut enumerator alongside the downloads.
                TeldatiaThread.Start(CheckTimeOut());
            }
            else
            {
                NextTask();
            }
        }
        else
        {
            NextTask();
        }
    }

    /// <summary>
    /// Every Timeout seconds, compares the current file name and progress with the last snapshot.
    /// If neither has moved, it disposes the current request's helper; otherwise it stores a new
    /// snapshot. Exceptions, such as a null FileHttpHelper between requests, are logged and the
    /// loop keeps going. The loop stops on the first pass after isCheckTimeOut is cleared.
    /// </summary>
    private IEnumerator CheckTimeOut()
    {
        while (isCheckTimeOut)
        {
            TeldatiaDebug.Log("isCheckTimeOut:" + TordaRixUpdatesData.Instance.Timeout);
            TeldatiaDebug.Log(string.Format("{0}, {1}", tempFileName,
                TordaRixUpdatesData.Instance.ProgressInfo.FileName));
            TeldatiaDebug.Log(string.Format("{0}, {1}", tempProgress,
                TordaRixUpdatesData.Instance.ProgressInfo.FileProgress));

            try
            {
                if (tempFileName == TordaRixUpdatesData.Instance.ProgressInfo.FileName &&
                    tempProgress == TordaRixUpdatesData.Instance.ProgressInfo.FileProgress)
                {
                    TordaRixUpdatesData.Instance.ProgressInfo.FileHttpHelper.Dispose();
                }
                else
                {
                    tempFileName = TordaRixUpdatesData.Instance.ProgressInfo.FileName;
                    tempProgress = TordaRixUpdatesData.Instance.ProgressInfo.FileProgress;
                }
            }
            catch (System.SystemException e)
            {
                TeldatiaDebug.LogWarning(e);
            }

            yield return new WaitForSeconds(TordaRixUpdatesData.Instance.Timeout);
        }

        TeldatiaDebug.LogWarning("CheckTimeOut() End");
    }

    /// <summary>
    /// Copies iFileName's DestList entry into CurrentList, creating CurrentList if it is null and
    /// overwriting any existing entry. It returns the shared table itself, which is then encoded to
    /// JSON.
    /// </summary>
    private Hashtable UpdateCurrentList(string iFileName)
    {
        if (TordaRixUpdatesData.Instance.CurrentList == null)
        {
            TordaRixUpdatesData.Instance.CurrentList = new Hashtable();
        }

        Hashtable mCurrentList = TordaRixUpdatesData.Instance.CurrentList;
        Hashtable mDestList = TordaRixUpdatesData.Instance.DestList;

        if (mCurrentList.ContainsKey(iFileName))
        {
            mCurrentList[iFileName] = mDestList[iFileName];
        }
        else
        {
            mCurrentList.Add(iFileName, mDestList[iFileName]);
        }

        return mCurrentList;
    }

    /// <summary>
    /// An ordinal prefix test on the fully resolved paths, so differences in case make a path fail
    /// the check.
    /// </summary>
    private static bool IsInsideLocalRoot(string iPath)
    {
        string mBase = TordaRixUpdatesConfig.MergeLocalFilePath(string.Empty);
        if (string.IsNullOrEmpty(mBase))
        {
            mBase = ".";
        }

        string mRoot = Path.GetFullPath(mBase).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
            + Path.DirectorySeparatorChar;
        string mFull = Path.GetFullPath(iPath);
        return mFull.StartsWith(mRoot, System.StringComparison.Ordinal);
    }

    /// <summary>
    /// Every exit after downloads begin passes through here. It stops the watchdog loop, zeroes
    /// Speed and advances the chain.
    /// </summary>
    void EndAndNextTask()
    {
        isCheckTimeOut = false;
        TordaRixUpdatesData.Instance.ProgressInfo.Speed = 0f;
        NextTask();
    }
}
