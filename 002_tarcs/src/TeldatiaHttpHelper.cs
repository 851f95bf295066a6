/*
 * Wraps one WWW request to a fixed URL. Optional POST fields are collected first. Send then queues
 * the RunWWW coroutine on TeldatiaThread. That coroutine creates the WWW, polls it once per frame
 * until it finishes, sets isDone and calls an optional callback. The result getters all read the
 * same m_WWW, and each one logs a warning and returns an empty value when no request exists yet or
 * the request reported an error. GET pulls one name=value entry out of the response text, and
 * Dispose releases the WWW and marks the helper done.
 */
using UnityEngine;
using System;

/// <summary>
/// HTTPで通信環境を行う場合の処理をまとめたやつです。
/// ダウンロード時に使用することが想定になります。
/// 
/// また、RunWWW関数をコルーチンとして扱っているため、
/// iResponseは処理されてるゲームオブジェクトと処理開始位置からみて、宣言した順に先に通過点にいた場合は、
/// レスポンスを返します。
/// そのため、iResponseを使用する場合、宣言位置に気をつける必要があります。
/// </summary>
public class TeldatiaHttpHelper
{
    //========================================================
    // プロパティ
    //========================================================
    
    /// <summary>
    /// 処理が終了しているかのプロパティです。
    /// </summary>
    public bool isDone { get { return m_IsDone; } }

    /// <summary>
    /// ダウンロードしたデータを文字列で返すプロパティです。
    /// </summary>
    public string text
    {
        // Returns string.Empty both before a WWW exists and when the request failed. An empty
        // result can therefore mean no response, a failed one or an empty body.
        get
        {
            if (m_WWW != null)
            {
                // A non-null error means the request failed, so the body is not read and only the
                // error is logged.
                if (m_WWW.error != null)
                {
                    TeldatiaDebug.LogWarning(m_WWW.error);
                    return string.Empty;
                }
                else
                { return m_WWW.text; }
            }
            else
            {
                TeldatiaDebug.LogWarning("www.text = WWW is null.");
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// ダウンロードしたデータをTextureで返す関数です。
    /// </summary>
    public Texture texture
    {
        // Uses textureNonReadable, so the returned texture's pixel data cannot be read back on the
        // CPU.
        get
        {
            if (m_WWW != null)
            {
                if (m_WWW.error != null)
                {
                    TeldatiaDebug.LogWarning(m_WWW.error);
                    return null;
                }
                else
                { return m_WWW.textureNonReadable; }
            }
            else
            {
                TeldatiaDebug.LogWarning("www.texture = WWW is null.");
                return null;
            }
        }
    }

    /// <summary>
    /// ダウンロードしたデータをbyteで返す関数です。
    /// </summary>
    public byte[] bytes
    {
        get
        {
            if (m_WWW != null)
            {
                if (m_WWW.error != null)
                {
                    TeldatiaDebug.LogWarning(m_WWW.error);
                    return null;
                }
                else
                { return m_WWW.bytes; }
            }
            else
            {
                TeldatiaDebug.LogWarning("www.bytes = WWW is null.");
                return null;
            }
        }
    }

    /// <summary>
    /// ダウンロードした音源をAudioClipで返す関数です。
    /// </summary>
    public AudioClip audioClip
    {
        get
        {
            if (m_WWW != null)
            {
                if (m_WWW.error != null)
                {
                    TeldatiaDebug.LogWarning(m_WWW.error);
                    return null;
                }
                else
                { return m_WWW.audioClip; }
            }
            else
            {
                TeldatiaDebug.LogWarning("www.audio = WWW is null.");
                return null;
            }
        }
    }

    /// <summary>
    /// ダウンロードしたアセットバンドルを返す関数です。
    /// </summary>
    public AssetBundle assetBundle
    {
        get
        {
            if (m_WWW != null)
            {
                if (m_WWW.error != null)
                {
                    TeldatiaDebug.LogWarning(m_WWW.error);
                    return null;
                }
                else
                { return m_WWW.assetBundle; }
            }
            else
            {
                TeldatiaDebug.LogWarning("www.assetBundle = WWW is null.");
                return null;
            }
        }
    }

    /// <summary>
    /// ダウンロードの進捗状況を返すプロパティです。
    /// </summary>
    public float progress 
    { 
        get 
        {
            if (m_WWW == null)
            { return 0.0f; }
            return m_WWW.progress; 
        } 
    }

    //========================================================
    //PRIVATE 変数
    //========================================================

    /// <summary>
    /// アクセスを行うURLです。
    /// </summary>
    private string m_URL;

    /// <summary>
    /// アクセスに使用するWWWクラスです。
    /// </summary>
    private WWW m_WWW;

    /// <summary>
    /// 通信に送るポスト情報です。
    /// </summary>
    private System.Collections.Hashtable m_PostArgs;

    /// <summary>
    /// 通信の完了状態です。
    /// </summary>
    private bool m_IsDone;

    //========================================================
    //PUBLIC 関数
    //========================================================

    /// <summary>
    /// コンストラクタです。
    /// </summary>
    /// <param name="iURL">アクセスをするURLを設定してください。</param>
    public TeldatiaHttpHelper(string iURL)
    {
        // Nothing is sent here; the request starts only after Send, once TeldatiaThread's next
        // Update starts the coroutine.
        m_URL = iURL;
        m_WWW = null;
        m_IsDone = false;
    }

    /// <summary>
    /// PostするデータをHashTableに格納します。
    /// 複数回呼んでください。
    /// </summary>
    /// <param name="iName">送るデータの名前を与えてください。</param>
    /// <param name="iValue">送るデータの中身を与えてください。</param>
    public void POST(string iName, string iValue)
    {
        // The table is created on first use. A helper with no POST call therefore sends a plain
        // request, and one with any POST call sends a form.
        if (m_PostArgs == null)
        { m_PostArgs = new System.Collections.Hashtable(); }

        // A repeated name keeps its first value; later values for the same name are dropped
        // without notice.
        if (!m_PostArgs.ContainsKey(iName))
        { m_PostArgs.Add(iName, iValue); }
    }

    /// <summary>
    /// 変換したデータを文字列で取得します。
    /// </summary>
    /// <param name="iPropertyName">取り出したい項目を指定します。</param>
    /// <returns>string [iPropertyName]の値</returns>
    public string GET(string iPropertyName)
    {
        // m_WWW must already exist, so GET is usable only after RunWWW has created the request;
        // before that, this line throws NullReferenceException.
        if (this.m_WWW.text != null)
        {
            // Finds the first place the name appears anywhere in the text, not only at the start
            // of a line.
            int tWord = this.m_WWW.text.IndexOf(iPropertyName);
            if (tWord < 0) { return string.Empty; }
            int tEqual = this.m_WWW.text.IndexOf("=", tWord);
            if (tEqual < 0) { return string.Empty; }
            int tEnter = this.m_WWW.text.IndexOf("\n", tEqual);
            // With no newline after the '=', the rest of the text is the value.
            if (tEnter < 0) { return this.m_WWW.text.Substring(tEqual + 1); }
            // The length tEnter - tEqual includes the newline. For "a=12\n", tEqual is 1 and
            // tEnter is 4, so the result is "12\n".
            return this.m_WWW.text.Substring(tEqual + 1, tEnter - tEqual);
        }
        else { return string.Empty; }
    }

    /// <summary>
    /// 通信を開始するトリガー関数です。
    /// コルーチンとして動作しているため、呼んでも待たずに次の処理が行われます。
    /// </summary>
    /// <param name="iResponse">通信が終わった後に行う処理をデリゲートで与えてください。</param>
    public void Send(Action iResponse = null)
    {
        // isDone is reset so that the caller can poll for the new request.
        m_IsDone = false;
        if (iResponse == null)
        {
            // InitTeldatiaThread must have run before this, because Start enqueues into the queue it
            // creates.
            TeldatiaThread.Start(RunWWW());
        }
        else
        {
            TeldatiaThread.Start(RunWWW(iResponse));
        }
    }

    //========================================================
    //PRIVATE 関数
    //========================================================

    /// <summary>
    /// WWWを実行するコルーチン関数です。
    /// </summary>
    /// <param name="iResponse">通信が終わった後に行う処理をデリゲートで与えてください。</param>
    /// <returns>IEnumerator</returns>
    private System.Collections.IEnumerator RunWWW(Action iResponse = null)
    {
        TeldatiaDebug.Log("m_URL:" + m_URL + " \n has POST :" + !(m_PostArgs==null));

        // When a file URL names a path that does not exist, no WWW is made. The helper marks
        // itself done, waits one frame and still runs the callback.
        if (m_URL.Contains("file://") && !System.IO.File.Exists(m_URL.Replace("file:///",string.Empty)))
        {
            m_IsDone = true;
            yield return null;
            if (iResponse != null)
            { iResponse(); }
            yield break;
        }

        // The kind of request follows m_PostArgs: a plain request without POST fields, otherwise a
        // form built by GetPostData.
        if (m_PostArgs == null)
        { m_WWW = new WWW(m_URL); }
        else
        {
            m_WWW = new WWW(m_URL, GetPostData());
        }


        //--- 通信が終わるまでループ ---
        while (!m_IsDone)
        {
            // Dispose also sets m_IsDone and can null m_WWW while this loop is waiting, which is
            // why the null check is needed and why the loop then ends.
            if (m_WWW != null && m_WWW.isDone)
            { m_IsDone = true; }
            yield return null;
        }

        // The callback runs one frame after completion is detected. It runs on the main thread,
        // because Unity coroutines run there.
        if (iResponse != null)
        { iResponse(); }

    }

    /// <summary>
    /// 送るpostデータからWWWFormを作成する関数です。
    /// </summary>
    /// <returns>WWWForm</returns>
    private WWWForm GetPostData()
    {
        //--- WWWFormを作って戻り値として返す ---
        var tForm = new WWWForm();
        // Hashtable enumeration has no defined order, so the fields reach the form in no fixed
        // order; keys and values are turned into text with ToString.
        foreach (System.Collections.DictionaryEntry hash in m_PostArgs)
        {
            tForm.AddField(hash.Key.ToString(), hash.Value.ToString());
        }
        return tForm;
    }


    /// <summary>
    /// Builds a string starting with '?' with "name=value&amp;" for each field, for example
    /// "?a=1&amp;b=2&amp;" for two fields. m_PostArgs must be non-null, so POST has to be called at
    /// least once before this.
    /// </summary>
    public string GetPostString()
    {
        string tPostString = "?";

        foreach (System.Collections.DictionaryEntry hash in m_PostArgs)
        {
            TeldatiaDebug.Log(
                hash.Key.ToString() + " , " + (hash.Key == null) + " , " + (hash.Value == null));
            tPostString = tPostString + hash.Key.ToString()
                + "=" + hash.Value.ToString() + "&";
        }
        tPostString.Substring(tPostString.Length-1, 1);
        return tPostString;
    }

    /// <summary>
    /// 自身のDispose関数です。
    /// </summary>
    public void Dispose()
    {
        TeldatiaDebug.LogWarning("Dispose");
        if (m_WWW != null)
        { m_WWW.Dispose(); }
        m_WWW = null;
        // Setting m_IsDone ends a RunWWW loop that is still polling. The callback given to Send
        // then still runs, and the getters log null-WWW warnings.
        m_IsDone = true;
    }
}
