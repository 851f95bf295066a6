/*
 * Audio contract with separate play, mute and toggle calls for background music and sound effects.
 * Both can play an AudioClip or an asset ID, and BGM takes a one-shot flag that defaults to false.
 */
using UnityEngine;

public interface IAudioModule
{
    void PlayBGM(AudioClip iClip, bool iPlayOneShot = false);
    void PlayBGM(string iAssetID, bool iPlayOneShot = false);
    void SetBGMMute(bool bMute);
    void SwitchBGMMute();
    void PauseBGM();
    void StopBGM();
    void PlayBGM();
    bool IsBGMMute();
    void PlaySE(AudioClip iClip);
    void PlaySE(string iAssetID);
    void SetSEMute(bool bMute);
    void SwitchSEMute();
    void SetVolume(float iVolume);
    bool IsSEMute();
    void SetPitch(float pitch);
    void StopSE();
}
