using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Coroutine でThreadを回すためのクラス
/// 
/// こうやって使うんだぜ！
/// StartCoroutineじゃなくてStart。
/// TeldatiaThread.Start (RunWWW (上げたいいファイルのURL));
/// System.Collections.IEnumerator RunWWW(string url)
///{
///    yield return new WWW (url);
///}
/// </summary>
public class TeldatiaThread : MonoBehaviour {

    /// <summary>
    /// スレッドをオブジェクト化して
    /// コンポーネントに入れる場所（配列）
    /// </summary>
    private static Queue threadObjectQueue;
    private static GameObject threadGameObject = null;

    /// <summary>
    /// Call once before Start. Repeat calls return early and do nothing.
    /// </summary>
    public static void InitTeldatiaThread()
    {
        if (threadObjectQueue != null)
        { return; }

        threadGameObject = new GameObject(typeof(TeldatiaThread).Name);
        threadGameObject.AddComponent<TeldatiaThread>();
        threadObjectQueue = Queue.Synchronized(new Queue()); // the socket threads queue their callbacks too
        DontDestroyOnLoad(threadGameObject);
    }

    /// <summary>
    /// コルーチンをスレッドに突っ込んでいく関数。
    /// </summary>
    public static void Start(IEnumerator routine)
    {
        threadObjectQueue.Enqueue(routine);
    }

    /// <summary>
    /// アップデート時に動く関数。
    /// 先頭のスレッドをコルーチンで属性して消していく（消したスレッドはキューからなくなるので、以下繰り返し）
    /// </summary>
    private void Update()
    {
        // Drains the whole queue each frame, so everything queued before this Update starts now.
        // Routines run on this persistent object, so they outlive scene loads.
        while (threadObjectQueue.Count != 0)
        {
            // Entries that are not IEnumerator are skipped.
            IEnumerator routine = threadObjectQueue.Dequeue() as IEnumerator;
            if (routine != null)
            { StartCoroutine(routine); }
        }
    }
}
