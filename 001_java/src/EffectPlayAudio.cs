/*
 * Plays the asset named by assetID as a sound effect or as background music, through the asset and
 * audio modules fetched from TeldatiaGUIManager. In play mode only, EffectAwake fetches both
 * modules and starts loading the asset unless it is already pooled; if either module is missing,
 * the component disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class EffectPlayAudio : TeldatiaEffectBase {
	

	private AudioClip chip;
			
	public BooAudioType chipType = BooAudioType.SE;
	public string assetID = string.Empty;
	
	
	private ITeldatiaAssetModule tempAssetM;
	private IAudioModule tempAudioM;
	
	public override void EffectApplication() {
		if(enabled && !isRunning && assetID != string.Empty) {
			// Sound effects are skipped while SE is muted; background music always starts.
			if(chipType == BooAudioType.SE){
				if(!tempAudioM.IsSEMute()) {
					StartCoroutine("PlayAudio");
				}
			} else {
				StartCoroutine("PlayAudio");
			}
		}
	}
	
	public override void EffectAwake(){
		if(Application.isPlaying){
			
			base.EffectAwake();
			FindModule();
		}
	}

	public void FindModule(){
	
		tempAssetM = TeldatiaGUIManager.Instance.GetAssetModule();
		tempAudioM = TeldatiaGUIManager.Instance.GetAudioModule();


		if(tempAudioM != null && tempAssetM != null){
			
			if(assetID != string.Empty && !tempAssetM.pool.ContainsKey(assetID)){

				tempAssetM.Load(assetID);
			}

		} else {
			enabled = false;
		}

	}
	
	//循环
	public override void CycleEffect() {
		
	}
	
	private IEnumerator PlayAudio() {

		// Set before the delay so triggers during the wait start no second run.
		isRunning = true;

		if(delayTime > 0f){
			yield return new WaitForSeconds(delayTime);
		}
		
		List<string> tempAssetList = new List<string>();
		tempAssetList.Add(assetID);
		
		while(true) {
			
			if(tempAssetM == null || tempAudioM == null){
				FindModule();
				
			} else{

				List<TeldatiaAssetModule.TeldatiaWWW> tempList = tempAssetM.LoadMany(tempAssetList);
				
				if(tempList != null){
					// Waits frame by frame while the list returned by LoadMany still holds
					// entries.
					while(tempList.Count > 0) {
						yield return new WaitForSeconds(Time.deltaTime);
					}
				}
				
				// as yields null if the pooled asset is not an AudioClip.
				chip = tempAssetM[assetID] as AudioClip;
				
				if(chipType == BooAudioType.SE){
						
					tempAudioM.PlaySE(chip);
						
				} else {
						
					tempAudioM.PlayBGM(chip);
				}
				
				StopCoroutine("PlayAudio");
				isRunning = false;
				break;
			}
		}
	}

	
}
