/*
 * Requests every file in DownloadList one at a time without writing anything, counting each
 * received file into the shared ProgressInfo. It uses the same self-resending response as the
 * download-and-write task. Failures are retried up to ResendTime times before an error is recorded
 * and the task ends. A coroutine disposes a request whose progress stops moving for one Timeout
 * period.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Request node assets
/// </summary>
public class RequestNodeAssets : TordaRixUpdatesTask
{
    /// <summary>
    /// Last file name and progress seen by CheckTimeOut, compared on the next pass to detect a
    /// stall.
    /// </summary>
    string tempFileName = string.Empty;
    float tempProgress = 0f;
    /// <summary>
    /// Loop flag for CheckTimeOut, cleared only in EndAndNextTask.
    /// </summary>
    bool isCheckTimeOut = false;

    //Constructor
    public RequestNodeAssets(TordaRixUpdatesTask iNextTask)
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

            // Sums the byte sizes of all queued files; the same figure serves as both run and node
            // total below.
            uint tempTotalSize = 0;
            foreach (KeyValuePair<string, uint> mPair in TordaRixUpdatesData.Instance.DownloadList)
            {
                mDownloadQueue.Enqueue(mPair.Key);
                tempTotalSize += mPair.Value;
            }

            if (mDownloadQueue.Count > 0)
            {
                TeldatiaHttpHelper mHttpHelper =
                    TordaRixUpdatesConfig.Instance.PostRequestNodeAsset(mDownloadQueue.Peek());
                // Consecutive failures for the current file, reset when any file arrives.
                int tempResendTime = 0;

                // Assigned null first so the delegate body can hand itself to Send for the next
                // request.
                System.Action mResponse = null;

                mResponse = delegate
                {
                    // On success the file is counted and dequeued at once, because nothing is
                    // written.
                    if (mHttpHelper.bytes != null)
                    {
                        tempResendTime = 0;
                        TordaRixUpdatesData.Instance.ProgressInfo.CurrentCount++;
                        TordaRixUpdatesData.Instance.ProgressInfo.DestSize += mDownloadList[mDownloadQueue.Peek()];
                        mDownloadQueue.Dequeue();
                    }
                    else
                    {
                        #region Showing error.
                        // The check comes before the increment. With ResendTime 2, a file gets
                        // three requests before the error is recorded.
                        if (tempResendTime >= TordaRixUpdatesData.Instance.ResendTime)
                        {
                            mError = string.Format("Request Asset {0}({1}) fail.",
                                mDownloadQueue.Peek(), TordaRixUpdatesData.Instance.NodeType);

                            TordaRixUpdatesData.Instance.AddError(mError);
                            TeldatiaDebug.LogWarning(mError);
                            // EndAndNextTask ends the run here, so any files still queued are
                            // never requested.
                            mDownloadQueue.Dequeue();
                            EndAndNextTask();
                            return;
                        }
                        #endregion

                        tempResendTime++;
                    }

                    // Per-file progress is cleared, then set again for the next request, which is
                    // the same file after a retry.
                    TordaRixUpdatesData.Instance.ProgressInfo.FileName = string.Empty;
                    TordaRixUpdatesData.Instance.ProgressInfo.FileSize = 0;
                    TordaRixUpdatesData.Instance.ProgressInfo.FileHttpHelper = null;

                    if (mDownloadQueue.Count > 0)
                    {
                        // Send is called before the progress fields for the new file are filled
                        // in.
                        mHttpHelper = TordaRixUpdatesConfig.Instance.PostRequestNodeAsset(mDownloadQueue.Peek());
                        mHttpHelper.Send(mResponse);

                        TordaRixUpdatesData.Instance.ProgressInfo.FileSize = mDownloadList[mDownloadQueue.Peek()];
                        TordaRixUpdatesData.Instance.ProgressInfo.FileHttpHelper = mHttpHelper;
                        TordaRixUpdatesData.Instance.ProgressInfo.FileName =
                            mDownloadQueue.Peek().Substring(mDownloadQueue.Peek().LastIndexOf('/') + 1);
                    }
                    else
                    {
                        // An empty queue ends the run through the single exit that also stops the
                        // watchdog.
                        EndAndNextTask();
                    }
                };

                mHttpHelper.Send(mResponse);

                TordaRixUpdatesData.Instance.ProgressInfo.FileSize = mDownloadList[mDownloadQueue.Peek()];
                TordaRixUpdatesData.Instance.ProgressInfo.FileHttpHelper = mHttpHelper;
                TordaRixUpdatesData.Instance.ProgressInfo.FileName =
                    mDownloadQueue.Peek().Substring(mDownloadQueue.Peek().LastIndexOf('/') + 1);

                TordaRixUpdatesData.Instance.ProgressInfo.TotalSize = tempTotalSize;
                TordaRixUpdatesData.Instance.ProgressInfo.TotalCount = TordaRixUpdatesData.Instance.DownloadList.Count;

                // Unlike the write task, node totals here come from DownloadList rather than
                // DestList.
                TordaRixUpdatesData.Instance.ProgressInfo.NodeTotalSize = tempTotalSize;
                TordaRixUpdatesData.Instance.ProgressInfo.NodeTotalCount = TordaRixUpdatesData.Instance.DownloadList.Count;

                TordaRixUpdatesData.Instance.ProgressInfo.Speed = Time.time;

                isCheckTimeOut = true;
                // Starts the stall watchdog as an enumerator run by TeldatiaThread.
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
    /// Each Timeout interval, a request whose file name and progress match the previous snapshot is
    /// disposed; otherwise the snapshot is updated. Errors such as a null helper between requests
    /// are logged, and the loop continues.
    /// </summary>
    private IEnumerator CheckTimeOut()
    {
        while (isCheckTimeOut)
        {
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
    }

    /// <summary>
    /// Shared exit that stops CheckTimeOut, zeroes Speed and advances the chain.
    /// </summary>
    void EndAndNextTask()
    {
        isCheckTimeOut = false;
        TordaRixUpdatesData.Instance.ProgressInfo.Speed = 0f;
        NextTask();
    }
}
