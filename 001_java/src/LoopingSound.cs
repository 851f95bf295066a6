/*
 * Loads one audio asset by ID at start and, once it is loaded, plays it through the audio module
 * repeatedly until stopped. Start marks the asset ready after the load list empties.
 * PlaySoundCoroutine waits on that flag, so Play may be called before loading ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoopingSound : MonoBehaviour
{
	public string assetID;
    
    private bool isAssetReadied;
    
    private ITeldatiaAssetModule assets;
    private IAudioModule audioModule;
    
    private IEnumerator Start()
    {
		assets = TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>() as ITeldatiaAssetModule;
        audioModule = TeldatiaModuleManager.Instance.FindModule<AudioModule>() as IAudioModule;

        List<string> assetIDList = new List<string>();
		assetIDList.Add(assetID);
		
		// Waits by polling once per frame until the list LoadMany returned has no entries.
		List<TeldatiaAssetModule.TeldatiaWWW> waits = assets.LoadMany(assetIDList);
        
        while (waits.Count > 0)
        {
            yield return null;
        }
        
        isAssetReadied = true;
    }
    
	public void Play()
	{
        // Started by name so that Stop can end it with StopCoroutine using the same string.
        StartCoroutine("PlaySoundCoroutine");
	}

    public void Stop()
    {
        StopCoroutine("PlaySoundCoroutine");
    }

    private IEnumerator PlaySoundCoroutine()
    {
        while (isAssetReadied != true)
        {
            yield return null;
        }

        AudioClip ac = assets[assetID] as AudioClip;
        // The clip length is read once and used as the replay interval, so each play starts when
        // the previous one ends.
        float time = ac.length;

        while (true)
        {
            AudioClip clip = assets[assetID] as AudioClip;

            audioModule.PlaySE(clip);
            yield return new WaitForSeconds(time);
        }
    }
}
