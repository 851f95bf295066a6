/*
 * Turns the object's local Euler angles by endAngles - startAngles, counted from the angles it has
 * when the run starts, in the ChangePosition coroutine. Smooth mode eases with SmoothDamp until
 * every velocity is within breakLimit, linear mode lerps over speed seconds, and both snap to the
 * exact end. With a speed of zero or less, the starting angles are written back and the run ends.
 * Afterwards the coroutine waits, may destroy the object, swaps the angles when cycling and calls
 * EndEffect.
 */
using UnityEngine;
using System.Collections;

public class EffectRotation : TeldatiaEffectBase {
    
	public Vector3 startAngles;
	public Vector3 endAngles;
	  
	private float lerpTime = 0f;
	
	/////是否平滑
    public bool isSmooth = true;
	
	/////觸發時候
	public override void EffectApplication() {
		
		base.EffectApplication();
		
		if (!isRunning) {

			StartCoroutine ("ChangePosition");
		}
		
	}
	
	/////循環
	public override void CycleEffect() {
		
		if (isCycle) {
			
			// Swapping makes the next run turn by the negated offset, e.g. 0 to 90 turns +90 and
			// then -90.
			Vector3 tempVector = startAngles;
			
			startAngles = endAngles;
			endAngles = tempVector;
		}
	}
	
	public void CheckDestroy() {
		
		if (isDestroy) {
			Destroy(gameObject);
		}
	}
	
	public override void OnDisable() {
		
		base.OnDisable();
				
		// Runs for every status, setting the angles to startAngles, which after a cycle swap holds
		// the previous end value.
		transform.localEulerAngles = startAngles;

		StopCoroutine ("ChangePosition");
	}

    private IEnumerator ChangePosition() {
		
		Vector3 defaultAngles = transform.localEulerAngles;
		// The offset is relative: start (0,0,0), end (0,90,0) and current angles (0,30,0) end at
		// (0,120,0).
		Vector3 offsetAngles = endAngles - startAngles;
		
		isRunning = true;

        float velocityX = 0f;
        float velocityY = 0f;
        float velocityZ = 0f;
		
		Vector3 newAngles = Vector3.zero;

        if (checkDelayTime()) {
            yield return new WaitForSeconds(delayTime);
        }
  
        while (true) {
			
            yield return null;
            
			if (speed > 0) {
				
                Vector3 tempLerpV = Vector3.zero;

                if (isSmooth) {

                    newAngles.x = Mathf.SmoothDamp(newAngles.x, offsetAngles.x , ref velocityX, speed);
                    newAngles.y = Mathf.SmoothDamp(newAngles.y, offsetAngles.y , ref velocityY, speed);
                    newAngles.z = Mathf.SmoothDamp(newAngles.z, offsetAngles.z , ref velocityZ, speed);

                    if (Mathf.Abs(velocityX) <= breakLimit 
					&& Mathf.Abs(velocityY) <= breakLimit 
					&& Mathf.Abs(velocityZ) <= breakLimit) {
						
						gameObject.transform.localEulerAngles = new Vector3(defaultAngles.x + offsetAngles.x, defaultAngles.y + offsetAngles.y, defaultAngles.z + offsetAngles.z);
					    
						break;
					
					} else {
						
						gameObject.transform.localEulerAngles = new Vector3(defaultAngles.x + newAngles.x, defaultAngles.y + newAngles.y, defaultAngles.z + newAngles.z);
						
					}

                } else {

                    // E.g. speed 2 at 60 frames per second adds about 0.0083 per frame, so a turn
                    // takes about 120 frames; newAngles stays zero here, so the lerp gives
                    // offsetAngles * lerpTime.
                    lerpTime += Time.deltaTime / speed;

                    tempLerpV.x = Mathf.Lerp(newAngles.x, offsetAngles.x ,lerpTime);
                    tempLerpV.y = Mathf.Lerp(newAngles.y, offsetAngles.y ,lerpTime);
                    tempLerpV.z = Mathf.Lerp(newAngles.z, offsetAngles.z ,lerpTime);
						
					if (lerpTime >= 1f) {
					
						lerpTime = 0f;
						
						gameObject.transform.localEulerAngles = new Vector3(defaultAngles.x + offsetAngles.x, defaultAngles.y + offsetAngles.y, defaultAngles.z + offsetAngles.z);
					    
						break;
					
					} else {
						
						gameObject.transform.localEulerAngles = new Vector3(defaultAngles.x + tempLerpV.x, defaultAngles.y + tempLerpV.y, defaultAngles.z + tempLerpV.z);
						
					}
					
                }

            } else {
					
				gameObject.transform.localEulerAngles = new Vector3(defaultAngles.x + newAngles.x, defaultAngles.y + newAngles.y, defaultAngles.z + newAngles.z);
				
				break;
                    
            }
			
        }	
		    
		if (checkEndWaitTime()) {
            yield return new WaitForSeconds(endWaitTime);
        }
		
		CheckDestroy();
		CycleEffect();
		EndEffect();

		StopCoroutine ("ChangePosition");
		
		isRunning = false;
	}

}
