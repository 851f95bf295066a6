/*
 * Shakes the object by random per-axis offsets around its rest position, once per frame for
 * finalTime seconds, then puts it back and calls EndEffect.
 */
using UnityEngine;
using System.Collections;

public class EffectShakeObject : TeldatiaEffectBase {
    
	/// <summary>
	/// Shake length in seconds, measured with Time.time from the end of the delay.
	/// </summary>
	public float finalTime;

	/// <summary>
	/// Without a parent this is the world rest position. With one, it is parent position minus own
	/// position, so the rest point is rebuilt from the parent's current position and follows it.
	/// </summary>
	private Vector3 defPosition = Vector3.zero;

	/// <summary>
	/// Lets OnDisable restore the position only once the rest position is captured, not during the
	/// delay.
	/// </summary>
	private bool hasDefPosition = false;
    
	/////X軸亂數範圍
	public Vector2 xRange = Vector2.zero;
	/////Y軸亂數範圍
	public Vector2 yRange = Vector2.zero;
	/////Z軸亂數範圍
	public Vector2 zRange = Vector2.zero;
	
	/////觸發時候
	public override void EffectApplication() {
		
		base.EffectApplication();
		
		if (!isRunning) {

			StartCoroutine ("ShakeObject");
		}
		
	}
	
	/////循環
	public override void CycleEffect() {
		
	}
	
	public override void OnDisable() {
		
		if(effectStatus == EffectStatus.Continued || effectStatus == EffectStatus.Forced || effectStatus == EffectStatus.ButtonExit){

			base.OnDisable();
			
			if (hasDefPosition) {
		        if (transform.parent != null) { 
					transform.position = transform.parent.transform.position - defPosition;
				} else {
					transform.position = defPosition;
				}
			}
			
			StopCoroutine ("ShakeObject");
		}						
	}

    private IEnumerator ShakeObject() {
		
		isRunning = true;
		
		hasDefPosition = false;
		
		if (checkDelayTime()) {
            yield return new WaitForSeconds(delayTime);
        }

        if (transform.parent != null) {
			defPosition = transform.parent.transform.position - transform.position;
		} else {
			defPosition = transform.position;
		}
		hasDefPosition = true;
		
		float workTime = Time.time;
		
		Vector3 tempVector = Vector3.zero;
  
        while (true) {
    
			yield return new WaitForSeconds(Time.deltaTime);
			
			// An axis whose range ends are equal keeps its last offset, which is zero at the
			// start.
			if(xRange.x != xRange.y){
		        tempVector.x = Random.Range(xRange.x,xRange.y);  
			}
			
			if(yRange.x != yRange.y){
		        tempVector.y = Random.Range(yRange.x,yRange.y);  
			}
			
			if(zRange.x != zRange.y){
		        tempVector.z = Random.Range(zRange.x,zRange.y);    
			}
			        
	        if (transform.parent != null) {
				transform.position = transform.parent.transform.position - defPosition + tempVector;
			} else {
				transform.position = defPosition + tempVector;
			}
			
			// Checked after the shaken position is set, so the last frame is shaken before the
			// snap back; e.g. a finalTime of 0.5 ends on the first frame past 0.5 seconds.
			if(Time.time - workTime > finalTime) {
				
				if (transform.parent != null) { 
					transform.position = transform.parent.transform.position - defPosition;
				} else {
					transform.position = defPosition;
				}
				
				break;
			}	
			    
        }	
		    
        if (checkEndWaitTime()) {
            yield return new WaitForSeconds(endWaitTime);
        }
		
		EndEffect();

		StopCoroutine ("ShakeObject");
		
		isRunning = false;
	}
	
}
