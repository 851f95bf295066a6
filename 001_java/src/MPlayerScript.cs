/*
 * Receives sound calls by method name and plays the named clip through the audio module after
 * loading it. Each sound effect or music request first adds the asset ID to a shared asset work
 * and waits for it, then reads the clip back by the same ID. OnDestroy unloads the work and stops
 * any routine still running.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 对播放音频.
/// </summary>
public class MPlayerScript : MonoBehaviour
{
    
    private IAudioModule audioModule;
    private AssetWork assetWork;
    
    private void Start()
    {
        audioModule = TeldatiaModuleManager.Instance.FindModule<AudioModule>() as IAudioModule;

        ITeldatiaAssetModule assetModule = TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>() as ITeldatiaAssetModule;

        // A single work serves every load this component makes and is released in OnDestroy.
        assetWork = assetModule.NewWork();
    }

    private void OnPlaySE(string assetID)
    {
        StartCoroutine(PlaySERoutine(assetID));
    }

    private void OnPlayBGM(string assetID)
    {
        StartCoroutine(PlayBGMRoutine(assetID));
    }

    private void OnStopBGM()
    {
        audioModule.StopBGM();
    }

    private IEnumerator PlaySERoutine(string name)
    {
        // The clip is read only after the load routine has finished.
        yield return StartCoroutine(LoadAssetRoutine(name));

		AudioClip clip = assetWork[name] as AudioClip;

		audioModule.PlaySE(clip);
    }

    private IEnumerator PlayBGMRoutine(string name)
    {
        yield return StartCoroutine(LoadAssetRoutine(name));

        AudioClip clip = assetWork[name] as AudioClip;

        audioModule.PlayBGM(clip, false);
    }

    private IEnumerator LoadAssetRoutine(string name)
    {
		assetWork.Add(name);
		yield return StartCoroutine(assetWork.Wait());
    }

	private void OnDestroy()
	{
		// The work is null when Start never ran, hence the check.
		if (assetWork != null) assetWork.Unload();

		StopAllCoroutines();
	}
}
