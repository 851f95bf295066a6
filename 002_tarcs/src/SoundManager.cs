using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One persistent player with a looping BGM source and a separate SE source on the same object.
/// Call CreateInstance before use, because getInstance returns null until Awake has run.
/// </summary>
public class SoundManager : MonoBehaviour
{
    //SE再生のキュー
    Queue<AudioClip> SEQueue = new Queue<AudioClip>();

    //BGMの再生用
    AudioSource BGMSource;

    //SEの再生用
    AudioSource SESource;

    //現在再生中のBGM
    AudioClip NowBGMClip;




    ////
    // 変数：Instance
    // 　・staticなシングルトンインスタンス
    static SoundManager Instance = null;
    ////////////////////////
    /// CreateInstance
    /// GameObjectを生成し、インスタンスを生成
    ////////////////////////
    public static SoundManager CreateInstance()
    {
        if (Instance == null)
        {
            // AddComponent runs Awake at once, which sets Instance, so later calls return this
            // same object.
            GameObject go = new GameObject(typeof(SoundManager).Name);

            //自分
            SoundManager sm = go.AddComponent<SoundManager>();
            return sm;
        }
        return Instance;
    }

    public static SoundManager getInstance()
    {
        return Instance;
    }




    /// <summary>
    /// A second SoundManager destroys its whole GameObject, not just this component. Do not add it
    /// to an object that holds other components.
    /// </summary>
    void Awake()
    {

        //このスクリプトだけ　1つのシーンにひとつしか存在出来ないようにする
        if (Instance != null)
        {
            // Destroying the gameobject will destroy the instance too.
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(this);    //シーン遷移しても、このオブジェクトを破壊しない。




        Instance = (SoundManager)this;

        BGMSource = this.gameObject.audio;
        NowBGMClip = null;

        //BGM用のコンポーネント
        BGMSource = this.gameObject.AddComponent<AudioSource>();
        // BGM loops by default; PlayBGM(clip, true) turns looping off for that clip.
        BGMSource.loop = true;	//ループ再生on

        //SE用のコンポーネント
        SESource = this.gameObject.AddComponent<AudioSource>();
    }
    ////////////////////////
    void Update()
    {
        //SE再生キューに入ってたら
        if (SEQueue.Count != 0)
        {
            // Only one queued SE plays per frame, so N PlaySE calls in a single frame take N
            // frames to play out. Null entries are dropped here.
            AudioClip work_Clip = SEQueue.Dequeue();
            if (work_Clip != null)
            {
                // PlayOneShot lets clips overlap on the single SE source; StopSE cuts all of them.
                SESource.PlayOneShot(work_Clip);
            }
        }

#if SOUNDMANAGER_DEBUG
        if (Input.GetKeyDown("a"))
        {
            SESource.Stop();
        }
#endif

    }




    //----------------------------------------------------------------
    // BGMを再生
    //----------------------------------------------------------------
    public void PlayBGM(AudioClip iClip, bool iPlayOneShot = false)
    {
        //再生用のコンポーネントが無かったらリターン
        if (BGMSource == null)
        {
            return;
        }

        //再生中なのに、曲が同じならリターン
        if ((iClip == NowBGMClip) && BGMSource.isPlaying)
        {
            // The same clip is still playing, so it keeps going instead of restarting.
            return;
        }

        NowBGMClip = iClip;


        // A one-shot BGM plays once, and the loop flag stays off for later PlayBGM() calls.
        BGMSource.loop = !iPlayOneShot;
        BGMSource.clip = iClip;
        PlayBGM();
    }

    //----------------------------------------------------------------
    // 現在のBGMを再生
    //----------------------------------------------------------------
    public void PlayBGM()
    {
        if (BGMSource != null)
        {
            BGMSource.Play();
        }
    }
    //----------------------------------------------------------------
    // BGMを一時停止
    //----------------------------------------------------------------
    public void PauseBGM()
    {
        if (BGMSource != null)
        {
            BGMSource.Pause();
        }
    }

    //ミュートかどうかを判定する
    public bool isBGMMute()
    {
        if (BGMSource != null)
        {
            return BGMSource.mute;
        }

        // Reports unmuted when there is no source.
        return false;
    }

    //----------------------------------------------------------------
    // BGMをストップ
    //----------------------------------------------------------------
    public void StopBGM()
    {

        //再生用のコンポーネントが無かったらリターン
        if (BGMSource == null)
        {
            return;
        }


        //再生中じゃ無かったらリターン
        if (!BGMSource.isPlaying)
        {
            return;
        }


        //曲を止めるだけ
        BGMSource.Stop();

    }

    //ミュートフラグを反転させる
    public void SwitchBGMMute()
    {
        if (BGMSource != null)
        {
            BGMSource.mute = !BGMSource.mute;
        }
    }


    public AudioClip getBGMClip()
    {
        return NowBGMClip;
    }


    //----------------------------------------------------------------
    // SE再生
    //----------------------------------------------------------------
    public void PlaySE(AudioClip iClip)
    {
        // The clip is queued, not played here. Update plays it on a later frame, and a null clip
        // is accepted and skipped there.
        SEQueue.Enqueue(iClip);
    }

    //----------------------------------------------------------------
    // SE停止
    //----------------------------------------------------------------
    public void StopSE()
    {
        if (SESource != null)
        {
            SESource.Stop();
        }
    }

    //ミュートかどうかを判定する
    public bool isSEMute()
    {
        if (SESource != null)
        {
            return SESource.mute;
        }

        return false;
    }



    //ミュートフラグをセットする
    public void SetBGMMute(bool bMute)
    {
        if (BGMSource != null)
        {
            BGMSource.mute = bMute;
        }
    }

    //ミュートフラグをセットする
    public void SetSEMute(bool bMute)
    {
        if (SESource != null)
        {
            SESource.mute = bMute;
        }
    }

    //ミュートフラグを反転させる
    public void SwitchSEMute()
    {
        if (SESource != null)
        {
            SESource.mute = !SESource.mute;
        }
    }

    //ボリュームに値を設定する
    public void SetVolume(float iVolume)
    {
        // Clamped to 0..1, so 1.5 becomes 1 and -0.2 becomes 0. The same volume goes to BGM and
        // SE.
        iVolume = Mathf.Max(Mathf.Min(iVolume, 1.0f), 0);
        if (BGMSource != null)
        {
            BGMSource.volume = iVolume;
        }

        if (SESource != null)
        {
            SESource.volume = iVolume;
        }
    }

    public void SetPitch(float pitch)
    {
        if (BGMSource != null)
        {
            // Pitch is not clamped and is applied to BGM and SE alike.
            BGMSource.pitch = pitch;
        }

        if (SESource != null)
        {
            SESource.pitch = pitch;
        }
    }
}
