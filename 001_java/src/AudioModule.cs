/*
 * Plays background music and sound effects through a SoundManager child object and keeps its mute
 * flags in step with dataCenter. Start creates the manager, parents it under this object and
 * applies the mute flags, so the other methods need Start to have run first. Clips can be passed
 * directly or named by asset ID. PlayAudio plays a pooled clip at once, or asks the asset module
 * to load it and plays it from the load callback.
 */
using UnityEngine;

using System;

using P31RestKit;
using P31RestKit.Norronor;

public class AudioModule : LogicBaseModule, IAudioModule
{
    #region Field
    SoundManager Instance;
    ITeldatiaAssetModule mTeldatiaAssetModule;
    #endregion

    /// <summary>
    /// Fetched from TeldatiaGUIManager on first use and cached; if the `as` cast yields null, the
    /// field stays null and the lookup repeats on the next access.
    /// </summary>
    ITeldatiaAssetModule AssetModule
    {
        get
        {
            if (mTeldatiaAssetModule == null)
            {
                ITeldatiaAssetModule _module = mTeldatiaAssetModule = TeldatiaGUIManager.Instance.GetAssetModule() as TeldatiaAssetModule;
                return (mTeldatiaAssetModule = _module);
            }
            else
                return mTeldatiaAssetModule;
        }
    }
    #region Monobehavirous
    void Start()
    {
        Instance = SoundManager.CreateInstance();
        Instance.transform.parent = this.transform;
        
        // Copies the mute flags held in dataCenter onto the new manager so playback starts with
        // them.
        Instance.SetBGMMute(dataCenter.audioMute);
        Instance.SetSEMute(dataCenter.soundEffectMute);
    }
    #endregion

    #region BGM
    public void PlayBGM(AudioClip iClip, bool iPlayOneShot = false)
    {
        Instance.PlayBGM(iClip, iPlayOneShot);
    }
    public void PlayBGM(string iAssetID, bool iPlayOneShot = false)
    {
        PlayAudio(iAssetID, BooAudioType.BGM, iPlayOneShot);
    }
    /// <summary>
    /// Writes both the manager and dataCenter, because SwitchBGMMute toggles from the dataCenter
    /// value, not from the manager.
    /// </summary>
    public void SetBGMMute(bool bMute)
    {
        Instance.SetBGMMute(bMute);
        dataCenter.audioMute = bMute;
    }

    public void SwitchBGMMute()
    {
        SetBGMMute(!dataCenter.audioMute);
    }

    public void PauseBGM()
    {
        Instance.PauseBGM();
    }
    public void StopBGM()
    {
        Instance.StopBGM();
    }
    public void PlayBGM()
    {
        Instance.PlayBGM();
    }
    #endregion

    #region SE
    public void PlaySE(AudioClip iClip)
    {
        Instance.PlaySE(iClip);
    }

    public void PlaySE(string iAssetID)
    {
        PlayAudio(iAssetID, BooAudioType.SE);
    }

    /// <summary>
    /// iPlayOneShot only reaches the BGM path; sound effects ignore it.
    /// </summary>
    private void PlayAudio(string iAssetID, BooAudioType iAudioType, bool iPlayOneShot = false)
    {
        Action _audioCallBack = () =>
        {
            // Checked again inside the callback because it also runs after LoadMany, and a failed
            // load leaves the ID missing; failures are logged, not thrown.
            if (AssetModule.pool.ContainsKey(iAssetID))
            {
                // A pooled asset that is not an AudioClip casts to null and takes the
                // conversion-error branch.
                AudioClip _clip = AssetModule[iAssetID] as AudioClip;
                if (_clip != null)
                {
                    if (iAudioType == BooAudioType.BGM)
                        PlayBGM(_clip, iPlayOneShot);
                    else
                        PlaySE(_clip);
                }
                else
                {
                    TeldatiaDebug.LogError("AudioModule.PlayAudio, Convert error :" + iAssetID);
                }
            }
            else
            {
                TeldatiaDebug.LogError("AudioModule.PlayAudio, AssetTable does not contain :" + iAssetID);
            }
        };

        // A clip already pooled plays right away without going through the loader.
        if (AssetModule.pool.ContainsKey(iAssetID))
        {
           _audioCallBack();
        }
        else
        {
            AssetModule.LoadMany(_audioCallBack, iAssetID);
        }
    }
    public void SwitchSEMute()
    {
        SetSEMute(!dataCenter.soundEffectMute);
    }

    public void SetVolume(float iVolume)
    {
        Instance.SetVolume(iVolume);
    }

    /// <summary>
    /// Like SetBGMMute, keeps dataCenter in step so SwitchSEMute toggles from the current value.
    /// </summary>
    public void SetSEMute(bool bMute)
    {
        Instance.SetSEMute(bMute);
        dataCenter.soundEffectMute = bMute;
    }
    #endregion

    #region Fetcher
    public bool IsBGMMute()
    {
        return Instance.isBGMMute();
    }

    public bool IsSEMute()
    {
        return Instance.isSEMute();
    }

    #endregion
    public void SetPitch(float pitch)
    {
        Instance.SetPitch(pitch);
    }

    public void StopSE()
    {
        this.Instance.StopSE();
    }
}
