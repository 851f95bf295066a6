/*
 * Fetches one texture at a time and keeps only the newest pending request. Older requests queued
 * while a download runs are dropped without their callbacks being called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RequestWWWModule : LogicBaseModule
{
    Stack<string> mUrls = new Stack<string>();
    Stack<Action<Texture>> mCallBacks = new Stack<Action<Texture>>();
    bool mIsDone = false;
    //----------------
    /// <summary>
    /// 限制URL需要為string(iURL)、Action<Texture>(iGetTexture)這型態，以取得圖片返回值來輸送
    /// </summary>
    /// <param name="iURL">request image URL</param>
    /// <param name="iGetTexture">when request done changed get action</param>
    public void RequestTexture(string iURL, Action<Texture> iGetTexture)
    {
        if (iURL == null || iGetTexture == null)
        {
            Debug.Log("Argument can't null or empty.");
            return;
        }
        mUrls.Push(iURL);
        mCallBacks.Push(iGetTexture);
        if (mIsDone == false)
        {
            RequestTexture();
        }
    }
    private void RequestTexture()
    {
        if (mUrls.Count == 0)//防止如果會一併執行清除或排停request
        {
            return;
        }

        string mUrl = mUrls.Pop();
        Action<Texture> _Action = mCallBacks.Pop();
        // Clearing both stacks discards older requests: with A running and then B and C queued, C
        // is fetched next and B never is.
        mUrls.Clear();
        mCallBacks.Clear();

       TeldatiaHttpHelper _httpHelper = new TeldatiaHttpHelper(mUrl);

        Action OnSend = () =>
        {
            // If a newer request arrived during this download, this texture is dropped without a
            // callback, and mIsDone stays true while the newest request starts.
            if (mCallBacks.Count == 0)
            {
                mIsDone = false;
                _Action(_httpHelper.texture);
            }
            else
            {
                RequestTexture();//然後再抓一次
            }
        };
        mIsDone = true;
        _httpHelper.Send(OnSend);
    }
}
