/// <summary>
/// Play audio.
/// </summary>
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays sound effects and music by asset ID, loading the asset first when it is not yet in the
/// asset pool.
/// </summary>
public class PlaySound {
    private bool isAssetReadied = false;
    private ITeldatiaAssetModule assets;
    private IAudioModule audioModule;

    public PlaySound() {
        assets = TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>();
        audioModule = TeldatiaModuleManager.Instance.FindModule<AudioModule>();
    }

    /// <summary>
    /// When the clip is missing from the pool, playback waits for LoadMany and starts on a later
    /// frame. The delegate checks the pool again and logs an error instead of playing if the asset
    /// is still absent or is not an AudioClip.
    /// </summary>
    public void PlaySE(string strAssID) {
        System.Action playSESound = delegate() {
            if (assets.pool.ContainsKey(strAssID)) {
                AudioClip tmpClip = assets[strAssID] as AudioClip;
                if (tmpClip != null) {
                    audioModule.PlaySE(tmpClip);
                } else {
                    TeldatiaDebug.LogError("PlaySE, Convert error :" + strAssID);
                }
            } else {
                TeldatiaDebug.LogError("PlaySE, AssetTable does not contain :" + strAssID);
            }
        };

        if (!assets.pool.ContainsKey(strAssID)) {
            TeldatiaThread.Start(LoadMany(new string[] { strAssID }, playSESound));
        } else {
            playSESound();
        }
    }

    /// <summary>
    /// Follows the same load-then-play path as PlaySE, handing the clip to the BGM channel.
    /// </summary>
    public void PlayBGM(string strAssID) {
        System.Action playBGMSound = delegate() {
            if (assets.pool.ContainsKey(strAssID)) {
                AudioClip tmpClip = assets[strAssID] as AudioClip;
                if (tmpClip != null) {
                    audioModule.PlayBGM(tmpClip);
                } else {
                    TeldatiaDebug.LogError("PlayBGM, Convert error :" + strAssID);
                }
            } else {
                TeldatiaDebug.LogError("PlayBGM, AssetTable does not contain :" + strAssID);
            }
        };

        if (!assets.pool.ContainsKey(strAssID)) {
            TeldatiaThread.Start(LoadMany(new string[] { strAssID }, playBGMSound));
        } else {
            playBGMSound();
        }
    }

    public void StopBGM() {
        audioModule.StopBGM();
        TeldatiaDebug.Log("----------audioModule.PlaySE(assets[assetID] as AudioClip)-----6---");
    }

    /// <summary>
    /// Yields one frame at a time while the list returned by assets.LoadMany still has entries,
    /// then runs the callback once.
    /// </summary>
    protected IEnumerator LoadMany(string[] strAssIDList, System.Action callback = null) {
        List<TeldatiaAssetModule.TeldatiaWWW> wwwList = assets.LoadMany(strAssIDList);
        while (wwwList.Count > 0) {
            yield return null;
        }

        if (callback != null) {
            callback();
        }
    }
}
