/*
 * Moves the object along a chain of waypoints, one segment at a time, in the ChangePosition
 * coroutine that EffectApplication starts when no run is active. Each segment adds
 * pathVector[count] - pathVector[count-1] to a base point captured at the segment's start. Under a
 * parent, that base point is rebuilt each frame from the parent's position, so the motion follows
 * the parent. SetLerpPosition or SetSmoothPosition places the object each frame and advances
 * count, returning true after the last segment. The coroutine then may wait, may destroy the
 * object, reverses the path when cycling and calls EndEffect.
 */
using UnityEngine;
using System.Collections;

public class EffectMoving : TeldatiaEffectBase {
	
	/////結束的時候回歸原點
	public bool isGameObjPositionResetToDefaul;
	
	public Vector3 startPos;
	public Vector3 endPos;
	    
    private float lerpTime = 0f;
	
	/////是否平滑
    public bool isSmooth = true;
	
	public int pathVectorCount = 2;
	/// <summary>
	/// Per-waypoint times; ChangePosition reads pathTime[count] each frame, so it needs an entry
	/// for every index that count reaches.
	/// </summary>
	public float[] pathTime = new float[2];
	public Vector3[] pathVector = new Vector3[2];
	/// <summary>
	/// Index of the waypoint the current segment heads toward; starting at 1 makes the first
	/// segment run from pathVector[0] to pathVector[1].
	/// </summary>
	private int count = 1;
	private Vector3 defaultPosition = Vector3.zero;
	private Vector3 newPosition = Vector3.zero;
	private Vector3 offsetPosition = Vector3.zero;
	/// <summary>
	/// Parent position minus own position at the segment start; the parent's current position minus
	/// this value gives the segment's start point, so the path moves with a moving parent.
	/// </summary>
	private Vector3 defaultOffsetPosition = Vector3.zero;
	
	/////觸發時候
	public override void EffectApplication() {
		
		base.EffectApplication();
		
		if (!isRunning) {
			
			count = 1;
			
			// With fewer than two waypoints there is no segment, so no run starts.
			if (pathVector.Length >= 2) {
				StartCoroutine ("ChangePosition");
			}
		}
	}
	
	/////循環
	public override void CycleEffect() {
		
		if (isCycle) {
			
			// Reverses the waypoint order so the next run retraces the path, e.g. [A, B, C]
			// becomes [C, B, A].
			Vector3[] tempList = new Vector3[pathVector.Length];
			
			for (int i = 0; i < pathVector.Length; i++) {
				tempList [pathVector.Length - 1 - i] = pathVector [i];
			}
						
			pathVector = tempList;
		}
	}
	
	/// <summary>
	/// Resizes both arrays to pathVectorCount, keeping the entries that fit and giving new slots a
	/// time of 1 and a zero vector; e.g. two waypoints and a count of 4 keep entries 0 and 1 and
	/// fill 2 and 3. Entries missing from the old pathTime come through as 0.
	/// </summary>
	public void ReSetPath() {
		
		float[] tempTimeList = new float[pathVector.Length];
		Vector3[] tempList = new Vector3[pathVector.Length];
		
		for (int i=0; i<tempList.Length; i++) {
			
			if (i < pathTime.Length) { 
				tempTimeList [i] = pathTime [i];
			}
			
			if (i < pathVector.Length) {
				tempList [i] = pathVector [i];
			}
		}
		
		pathTime = new float[pathVectorCount];
		pathVector = new Vector3[pathVectorCount];
		
		for(int i=0;i<pathVector.Length;i++) {
			
			if (i < tempList.Length) {
				pathTime [i] = tempTimeList [i];
				pathVector [i] = tempList [i];
			} else {
				pathTime [i] = 1;
				pathVector [i] = new Vector3();
			}
		}
	}
	
	public void CheckDestroy() {
		
		if (isDestroy) {
			Destroy(gameObject);
		}
	}
	
	public override void OnDisable() {
		
		// For these statuses the object is put back at the start of its current segment and the
		// run is stopped.
		if(effectStatus == EffectStatus.Continued || effectStatus == EffectStatus.Forced || effectStatus == EffectStatus.ButtonExit){
			
			base.OnDisable();
			
			Vector3 tempVector = Vector3.zero;
			
			if(transform.parent != null){
				tempVector = transform.parent.transform.position - defaultOffsetPosition;
			} else {
				tempVector = defaultPosition;
			}
			
			gameObject.transform.position = new Vector3 (tempVector.x, tempVector.y, tempVector.z);
			StopCoroutine ("ChangePosition");
		}
		
		// defaultPosition is refreshed at every segment, so this restores the start of the current
		// segment, not the start of the whole path.
		if (isGameObjPositionResetToDefaul) { 
			gameObject.transform.position = defaultPosition;
			StopCoroutine ("ChangePosition");
		}
	}

    private IEnumerator ChangePosition() {
		
		//initial
		
		newPosition = Vector3.zero;
		
		defaultPosition = transform.position;
		offsetPosition = pathVector[count] - pathVector[count-1];
				
		if (transform.parent != null) {
			defaultOffsetPosition = transform.parent.transform.position - transform.position;
		} else {
			defaultPosition = transform.position;
		}
		
		isRunning = true;

        float velocityX = 0;
        float velocityY = 0;
        float velocityZ = 0;

        if (checkDelayTime()) {
            yield return new WaitForSeconds(delayTime);
        }
  
        while (true) {

            yield return null;
			
			useTime = pathTime[count];

            // A positive speed is the SmoothDamp smooth time in smooth mode and the seconds per
            // segment in linear mode.
            if (speed > 0) {
				
                Vector3 tempLerpV = Vector3.zero;

                if (isSmooth) {
					
                    // The velocities live in the coroutine and pass by ref, so SmoothDamp keeps
                    // momentum across frames and carries it into the next segment.
                    newPosition.x = Mathf.SmoothDamp(newPosition.x, offsetPosition.x, ref velocityX, speed);
                    newPosition.y = Mathf.SmoothDamp(newPosition.y, offsetPosition.y, ref velocityY, speed);
                    newPosition.z = Mathf.SmoothDamp(newPosition.z, offsetPosition.z, ref velocityZ, speed);
                   
                    if (SetSmoothPosition(velocityX, velocityY, velocityZ)){
						break;
					}

                } else {
					
                    // newPosition stays zero in this mode, so the lerp gives offsetPosition *
                    // lerpTime; e.g. speed 0.5 and deltaTime 0.02 add 0.04 per frame, and an
                    // offset of (4,0,0) at lerpTime 0.25 places the object 1 unit along x.
                    lerpTime += Time.deltaTime / speed;

                    tempLerpV.x = Mathf.Lerp(newPosition.x, offsetPosition.x,lerpTime);
                    tempLerpV.y = Mathf.Lerp(newPosition.y, offsetPosition.y,lerpTime);
                    tempLerpV.z = Mathf.Lerp(newPosition.z, offsetPosition.z,lerpTime);

                    if (SetLerpPosition(tempLerpV)){
						break;
					}
                }

            } else {

                if (isSmooth) {
					
                    if (SetSmoothPosition(velocityX, velocityY, velocityZ)){
						break;
					}	
					
                } else {
					
					lerpTime = 1;
					
                    if (SetLerpPosition(offsetPosition)){
						break;
					}
                }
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
	
	/// <summary>
	/// Places the object at the segment base plus tempLerpV. Once lerpTime reaches 1 it snaps to
	/// the exact segment end, advances count and recaptures the base and offset for the next
	/// segment, returning true only after the last segment.
	/// </summary>
	public bool SetLerpPosition(Vector3 tempLerpV){
		
		Vector3 tempVector = new Vector3 ();
		
		if (transform.parent != null) {
			tempVector = transform.parent.transform.position - defaultOffsetPosition;
		} else {
			tempVector = defaultPosition;
		}
	
		if (lerpTime >= 1f) {
			
			lerpTime = 0f;
			
			gameObject.transform.position = new Vector3(tempVector.x + offsetPosition.x, tempVector.y + offsetPosition.y, tempVector.z + offsetPosition.z);
			
			if(count < pathVector.Length - 1) {
				
				count ++;
				
				defaultPosition = transform.position;
				offsetPosition = pathVector[count] - pathVector[count-1];
				
				newPosition = Vector3.zero;
				
				if(transform.parent != null){ 
					defaultOffsetPosition = transform.parent.transform.position - transform.position;
				}
				
				return false;

			} else {
				
				return true;
			}
			
		} else {
			
			gameObject.transform.position = new Vector3 (tempVector.x + tempLerpV.x, tempVector.y + tempLerpV.y, tempVector.z + tempLerpV.z);
			
			return false;
		}
	}
	
	/// <summary>
	/// Ends a segment when all three velocities are within breakLimit, advancing count the same way
	/// SetLerpPosition does. Otherwise it writes base plus newPosition when every velocity is
	/// nonzero, and updates axis by axis when some are zero.
	/// </summary>
	public bool SetSmoothPosition(float velocityX, float velocityY, float velocityZ){
		
		Vector3 tempVector = new Vector3 ();
		
		if (transform.parent != null) {
			tempVector = transform.parent.transform.position - defaultOffsetPosition;
		} else {
			tempVector = defaultPosition;
		}
	
		if(Mathf.Abs(velocityX) <= breakLimit && Mathf.Abs(velocityY) <= breakLimit && Mathf.Abs(velocityZ) <= breakLimit) {
			
			gameObject.transform.position = new Vector3(tempVector.x + offsetPosition.x, tempVector.y + offsetPosition.y, tempVector.z + offsetPosition.z);
			
			if(count < pathVector.Length - 1) {
				
				count ++;
				
				defaultPosition = transform.position;
				offsetPosition = pathVector[count] - pathVector[count-1];
				
				newPosition = Vector3.zero;
				
				if(transform.parent != null){ 
					defaultOffsetPosition = transform.parent.transform.position - transform.position;
				}
				
				return false;

			} else {
				
				return true;
			}
			
		} else {
			
			if(Mathf.Abs(velocityX) > 0 && Mathf.Abs(velocityY) > 0 && Mathf.Abs(velocityZ) > 0){
				
				gameObject.transform.position = new Vector3(tempVector.x + newPosition.x, tempVector.y + newPosition.y, tempVector.z + newPosition.z);
			
			} else {
					
				if(Mathf.Abs(velocityX) > 0){
					gameObject.transform.position = new Vector3(tempVector.x + newPosition.x, gameObject.transform.position.y + newPosition.y, gameObject.transform.position.z + newPosition.z);
				}
				
				if(Mathf.Abs(velocityY) > 0){
					gameObject.transform.position = new Vector3(gameObject.transform.position.x, tempVector.y + newPosition.y, gameObject.transform.position.z + newPosition.z);
				}
				
				if(Mathf.Abs(velocityZ) > 0){
					gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, tempVector.z + newPosition.z);
				}
			
			} 
			
			return false;
		}

	}
}
