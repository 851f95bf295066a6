/*
 * Plays animationClip through the object's Animation component, adding one if absent; after the
 * delay and the clip's length it may destroy the object and calls EndEffect.
 */
using UnityEngine;
using System.Collections;

public class EffectPlayAnimation : TeldatiaEffectBase {
	
	public AnimationClip animationClip;
	
	private Animation nowAnimation;
	
	/////觸發時候
    public override void EffectApplication() {
		
		base.EffectApplication();
			
        // Without a clip nothing is set up or started.
        if (!isRunning && animationClip != null) {
			
			if (gameObject.GetComponent<Animation>()) {
				nowAnimation = gameObject.GetComponent<Animation>();
			} else {
				nowAnimation = gameObject.AddComponent<Animation>();
			}
	        
	        // Turned off so the clip starts only from PlayAnimation, after the delay.
	        nowAnimation.playAutomatically = false;
	        nowAnimation.clip = animationClip;
            nowAnimation.AddClip(animationClip, animationClip.name);
			
			StartCoroutine("PlayAnimation");
		
		}
	}
	
	/////循環
	public override void CycleEffect() {
		
	}
	
	public void CheckDestroy() {
		
		if (isDestroy) {
			Destroy(gameObject);
		}
	}
	
	public override void OnDisable() {
		
		// Only these statuses stop the playback coroutine.
		if(effectStatus == EffectStatus.Continued || effectStatus == EffectStatus.Forced || effectStatus == EffectStatus.ButtonExit){

			base.OnDisable();
			
			StopCoroutine("PlayAnimation");
			
		}
		
	}

    private IEnumerator PlayAnimation() {
		
		if(delayTime > 0f){
			
			yield return new WaitForSeconds(delayTime);
			
		}
		
		isRunning = true;
		
		// Play() returns at once, so wait for the clip length before end, destroy and isRunning
		// are handled.
		nowAnimation.Play();
		
		yield return new WaitForSeconds(animationClip.length);
		
		CheckDestroy();
		CycleEffect();
		EndEffect();
		
		isRunning = false;
	}

}
