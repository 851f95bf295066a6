/*
 * Animates an object's size through the scales array. By default it sets transform.localScale and
 * shifts the position so the chosen sizeAnchor point stays put. With isVertices set, it instead
 * rewrites the four vertices of the TeldatiaPlane around that anchor. EffectApplication starts one
 * ChangeScale coroutine when none is running. Each frame the coroutine computes the next scale
 * with SmoothDamp or Lerp and passes it to SmoothChangeScale or LerpChangeSize. Those apply it,
 * move count to the next pair when a step ends, and return true after the last pair.
 * GetNewPosition and GetVertices turn the anchor into offsets. At the end, CheckDestroy,
 * CycleEffect and EndEffect run.
 */
using UnityEngine;
using System.Collections;

public class EffectChangeSize : TeldatiaEffectBase 
{
	/// <summary>
	/// When true, the plane's vertices are resized instead of the transform.
	/// </summary>
	public bool isVertices;
	
	/// <summary>
	/// Progress from 0 to 1 of the current linear step, shared by ChangeScale and LerpChangeSize
	/// and reset when a step completes.
	/// </summary>
	float lerpTime = 0;
	
	public bool isSmooth = true;		// whether the changing is smooth or not.
	public TeldatiaAnchor sizeAnchor = TeldatiaAnchor.MiddleCenter;		// the change anchor point.
	public Vector3 startScale = new Vector3(1,1,1);		// the start scale.
	public Vector3 endScale = Vector3.zero;		// the end scale.
	/// <summary>
	/// Running scale of the current step, starting at scales[count-1]. The smooth path moves it
	/// each frame; the linear path keeps it as the fixed start of the blend.
	/// </summary>
	Vector3 newScale = Vector3.zero;
	
	/// <summary>
	/// Reference for putting the object back relative to the anchor: with a parent it is the
	/// parent's position minus this position, and without one it is this position. It is recaptured
	/// at the start of each step.
	/// </summary>
	public Vector3  defPosition = Vector3.zero;  

	public int scaleCount = 2;	// the scales count.
	public Vector3[] scales = new Vector3[2];	// the scales.
	/// <summary>
	/// Per-step values copied into useTime each frame, indexed by count, so entry 0 is not read by
	/// ChangeScale.
	/// </summary>
	public float[] usingTimes = new float[]{1.0f,1.0f};		// the using times.
	
	/// <summary>
	/// Index of the current target scale; it starts at 1 so the first step goes from scales[0] to
	/// scales[1].
	/// </summary>
	int count = 1;
		
	public override void EffectApplication ()
	{
		base.EffectApplication ();

		if(!isRunning)
		{
			count = 1;
			StartCoroutine("ChangeScale");		// use the Coroutine change the scale.
		}
	}
	
	IEnumerator ChangeScale()
	{   

		/////////////////// start Move when Scale effect
		if(gameObject.transform.parent != null)
		{
			// Storing the offset from the parent means a parent that moves during the effect
			// carries the object with it.
			defPosition = gameObject.transform.parent.position - gameObject.transform.position;
		}else
		{
			defPosition = gameObject.transform.position;
		}
		
		TeldatiaPlane tempPlane = null;

		tempPlane = gameObject.GetComponent<TeldatiaPlane>();

		Vector2 planeWH = Vector2.zero;
		// Unscaled size taken from the first component found among TeldatiaSortBase, TeldatiaPlane
		// and TeldatiaExternPlane. When none is found it stays zero, so GetNewPosition returns a
		// zero shift and only the scale changes.
		if(gameObject.GetComponent<TeldatiaSortBase>())
		{
			planeWH = new Vector2(gameObject.GetComponent<TeldatiaSortBase>().width,
			                      gameObject.GetComponent<TeldatiaSortBase>().height);	
			
		}else if(gameObject.GetComponent<TeldatiaPlane>())
		{
			planeWH = new Vector2(gameObject.GetComponent<TeldatiaPlane>().width,
			                      gameObject.GetComponent<TeldatiaPlane>().height);	
		}else if(gameObject.GetComponent<TeldatiaExternPlane>())
		{
			planeWH = new Vector2(gameObject.GetComponent<TeldatiaExternPlane>().width,
			                      gameObject.GetComponent<TeldatiaExternPlane>().height);
		}else
		{
			planeWH = new Vector2(0, 0);
		}
		

		/////////////////////	End Move
		isRunning = true;

		float velocityX = 0.0f;
		float velocityY = 0.0f;
		
		// Reads scales[count-1] and scales[count], so scales needs at least two entries.
		startScale = scales[count-1];
		newScale = scales[count-1];
		endScale = scales[count];
		
		if(checkDelayTime())
		{
			yield return new WaitForSeconds(delayTime);
		}
		
		while(true)
		{
			useTime = usingTimes[count];
			yield return null;

			if(speed > 0)		// if has the change speed do the below code.
			{
				Vector3 tempLerpV = Vector3.zero;
				if(isSmooth)
				{
					newScale.x = Mathf.SmoothDamp(newScale.x, endScale.x , ref velocityX, speed);
					newScale.y = Mathf.SmoothDamp(newScale.y, endScale.y , ref velocityY, speed);
					newScale.z = 1.0f;
					// Velocities are passed by value; SmoothChangeScale only reads them to decide
					// whether the step has settled.
					if(SmoothChangeScale( tempPlane,  planeWH,  velocityX,  velocityY)) break;
					
				}
				else
				{
					// Each frame adds Time.deltaTime / speed, so a step lasts about speed seconds;
					// e.g. speed 1 at 60 fps takes about 60 frames.
					lerpTime += Time.deltaTime / speed;
					
					tempLerpV.x = Mathf.Lerp(newScale.x, endScale.x, lerpTime);
					tempLerpV.y = Mathf.Lerp(newScale.y, endScale.y, lerpTime);
					tempLerpV.z = 1.0f;
					
					if(LerpChangeSize( tempPlane,  planeWH,  tempLerpV)) break;
				}
			}
			else
			{
				if(isSmooth)		// if the speed = 0 but the it is smooth do the below code.
				{
					// With zero speed the velocities stay 0, so a breakLimit that is not negative
					// makes each call count as settled. Each frame then snaps to endScale and
					// advances one step.
					if(SmoothChangeScale( tempPlane,  planeWH,  velocityX,  velocityY)) break;
				}
				else
				{
					// Forcing lerpTime to 1 makes LerpChangeSize snap to endScale and advance at
					// once.
					lerpTime = 1;
					if(LerpChangeSize(tempPlane,  planeWH,  endScale)) break;
				}
			}
		}
		
		if(checkEndWaitTime())
		{
			yield return new WaitForSeconds(endWaitTime);
		}
		
		CheckDestroy();						// check do we need destory the gameobject when the effect has over.
		CycleEffect();						// check do we need cycle the effect.
		EndEffect();
		
		StopCoroutine("ChangeScale");		// stop the Coroutine.

		isRunning = false;
		
	}
	
	/// <summary>
	/// Applies one frame of the smooth path. When both velocities are within breakLimit, the step
	/// is done: endScale is applied with z 1, and if more scales follow, count advances, the scale
	/// fields and defPosition are reloaded, and it returns false. After the last pair it returns
	/// true. Otherwise newScale is applied and it returns false.
	/// </summary>
	public bool SmoothChangeScale(TeldatiaPlane tempPlane, Vector2 planeWH, float velocityX, float velocityY)
	{
		if(Mathf.Abs(velocityX) <= breakLimit && Mathf.Abs(velocityY) <= breakLimit )	// if the change velocity <= user the define velocity do the below code.
		{
			if(isVertices)
			{
				tempPlane.vertices = GetVertices(tempPlane.width,tempPlane.height,tempPlane.width /2f* endScale.x,tempPlane.height /2f* endScale.y);
				
			}else
			{
				gameObject.transform.localScale = new Vector3(endScale.x, endScale.y, 1.0f);
				
				if(gameObject.transform.parent != null)
				{
					// Parent position minus defPosition restores the step-start position, and
					// GetNewPosition adds the shift that keeps the anchor fixed between the
					// step-start size and the new size.
					gameObject.transform.position = (gameObject.transform.parent.position - defPosition) + GetNewPosition((planeWH.x * startScale.x),(planeWH.y * startScale.y), (planeWH.x* endScale.x), (planeWH.y* endScale.y));
					
				}else
				{
					gameObject.transform.position = defPosition + GetNewPosition((planeWH.x * startScale.x),
					                                                             (planeWH.y * startScale.y),
					                                                             (planeWH.x* endScale.x),
					                                                             (planeWH.y* endScale.y));

				}
			}
			
			if(count<(scales.Length)-1)		// if the scales haven't over scale change to the next scale.
			{
				count++;
				startScale = scales[count-1];
				newScale = scales[count-1];
				endScale = scales[count];
				
				// Recapturing here makes the next step's anchor shift start from where this step
				// left the object.
				if(gameObject.transform.parent != null)
				{
					defPosition = gameObject.transform.parent.position - gameObject.transform.position;
				}else
				{
					defPosition = gameObject.transform.position;
				}
				
				return false;					
				
			}
			else
			{
				return true;		// the scale changing has over.
			}
		}
		
		// Not yet settled: applies the in-between scale with the same anchor correction.
		if(isVertices)
		{
			tempPlane.vertices = GetVertices(tempPlane.width,tempPlane.height,tempPlane.width /2f * newScale.x,tempPlane.height /2f* newScale.y);
		}
		else
		{
			gameObject.transform.localScale = newScale;
			
			if(gameObject.transform.parent != null)
			{
				gameObject.transform.position = (gameObject.transform.parent.position - defPosition) + GetNewPosition((planeWH.x * startScale.x),
				                                                                                               (planeWH.y * startScale.y),
				                                                                                               (planeWH.x* newScale.x),
				                                                                                               (planeWH.y* newScale.y));
			}else
			{
				gameObject.transform.position = defPosition + GetNewPosition((planeWH.x * startScale.x),
				                                                             (planeWH.y * startScale.y),
				                                                             (planeWH.x* newScale.x),
				                                                             (planeWH.y* newScale.y));
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Same contract as SmoothChangeScale, except the step ends when lerpTime reaches 1 and the
	/// in-between value is the tempLerpV passed in. lerpTime is reset to 0 before the next step.
	/// </summary>
	public bool LerpChangeSize(TeldatiaPlane tempPlane, Vector2 planeWH, Vector3 tempLerpV)
	{
		if(lerpTime >= 1)				// if the changing is over change to another scale and judge do we need break the changing.
		{
			lerpTime = 0;
			
			if(isVertices)
			{
				tempPlane.vertices = GetVertices(tempPlane.width,tempPlane.height,tempPlane.width / 2f* endScale.x,tempPlane.height / 2f* endScale.y);
			}
			else
			{
				gameObject.transform.localScale = new Vector3(endScale.x, endScale.y, 1.0f);
				
				if(gameObject.transform.parent != null)
				{
					gameObject.transform.position = (gameObject.transform.parent.position - defPosition) +
					GetNewPosition((planeWH.x * startScale.x),
					               (planeWH.y * startScale.y),
					               (planeWH.x* endScale.x),
					               (planeWH.y* endScale.y));
				}else
				{
					gameObject.transform.position = defPosition+ GetNewPosition((planeWH.x * startScale.x),
					                                                          (planeWH.y * startScale.y),
					                                                          (planeWH.x * endScale.x),
					                                                          (planeWH.y * endScale.y));
				}
			}
			
			if(count<(scales.Length)-1)		// if the scales haven't over scale change to the next scale.
			{
				count++;
				startScale = scales[count-1];
				newScale = scales[count-1];
				endScale = scales[count];
				if(gameObject.transform.parent != null)
				{
					defPosition = gameObject.transform.parent.position - gameObject.transform.position;
				}else
				{
					defPosition = gameObject.transform.position;
				}
				
				return false;
			}
			else
			{
				return true;
			}
		}
		
			if(isVertices)
			{
				tempPlane.vertices = GetVertices(tempPlane.width,tempPlane.height,tempPlane.width /2f* tempLerpV.x,tempPlane.height /2f* tempLerpV.y);
			}
			else
			{
				gameObject.transform.localScale = tempLerpV;
				
				if(gameObject.transform.parent != null)
				{
					gameObject.transform.position = (gameObject.transform.parent.position - defPosition) + GetNewPosition((planeWH.x * startScale.x),
					                                                                                               (planeWH.y * startScale.y),
					                                                                                               (planeWH.x* tempLerpV.x),
					                                                                                               (planeWH.y* tempLerpV.y));
				}else
				{
					gameObject.transform.position = defPosition+ GetNewPosition((planeWH.x * startScale.x),
					                                                             (planeWH.y * startScale.y),
					                                                             (planeWH.x* tempLerpV.x),
					                                                             (planeWH.y* tempLerpV.y));
				}
			}

		return false;
	}
	
	public void CheckDestroy()
	{
		if(isDestroy)
		{
			GameObject.Destroy(gameObject);
		}
	}
	
	public override void CycleEffect ()			// Cycle effect while the effect has over.
	{
		if(isCycle)
		{
			Vector3[] newScale = new Vector3[scales.Length];
			for(int i=0; i<scales.Length; i++)
			{
				newScale[scales.Length-1-i] = scales[i];
			}
			
			scales = newScale;
		}
	}

	
	/// <summary>
	/// Resizes scales and usingTimes to scaleCount, keeping entries by index and padding new slots
	/// with Vector3.zero and 0; e.g. going from 2 to 3 gives [s0, s1, zero] and [t0, t1, 0].
	/// </summary>
	public void ReSetScales()
	{
		Vector3[] newScale = new Vector3[scales.Length];
		float[] newUse	   = new float[usingTimes.Length];
		
		for(int i=0; i<newScale.Length; i++)
		{
			if(i<scales.Length)
			{
				newScale[i] = scales[i];
			}
		}
		
		for(int i=0; i<newUse.Length; i++)
		{
			if(i<usingTimes.Length)
			{
				newUse[i] = usingTimes[i];
			}
		}

		scales = new Vector3[scaleCount];
		usingTimes = new float[scaleCount];
		for(int i=0; i<scales.Length; i++)
		{
			if(i<newScale.Length)
			{
				scales[i] = newScale[i];
			}
			else
			{
				scales[i] = Vector3.zero;
			}			

			if(i<newUse.Length)
			{
				usingTimes[i] = newUse[i];
			}
			else
			{
				usingTimes[i] = 0.0f;
			}
		}
	}
	
	/// <summary>
	/// Builds the quad corners in the order upper-right, upper-left, lower-right, lower-left.
	/// defWidth and defHeight are the plane's full size; width and height are the new half extents.
	/// newPosX and newPosY pick the anchor on the original quad (−1, 0 or 1 per axis), and the
	/// 0/1/2 multipliers stretch the edges away from it. Example with LowerLeft on a 100x50 plane
	/// at scale 0.5 (half extents 25, 12.5): the upper-right corner is (50-50, 25-25) = (0, 0) and
	/// the lower-left stays at (-50, -25). An anchor not listed keeps the MiddleCenter defaults.
	/// </summary>
	public Vector3[] GetVertices(float defWidth, float defHeight, float width,float height)
	{
		float newPosX = 0;
		float newPosY = 0;
		
		float widthLeftR = 1;
		float widthLeftL = 1;
		
		float heightUpR = 1;
		float heightUpL = 1;
		
		if(sizeAnchor == TeldatiaAnchor.LowerLeft)
		{
			newPosX = -1;
			newPosY = -1;
			
			widthLeftR = 2;
			widthLeftL = 0;
			
			heightUpR = 2;
			heightUpL = 0;
		}
		else if(sizeAnchor == TeldatiaAnchor.LowerCenter)
		{
			newPosX = 0;
			newPosY = -1;
			
			widthLeftR = 1;
			widthLeftL = 1;
			
			heightUpR = 2;
			heightUpL = 0;
		}
		else if(sizeAnchor == TeldatiaAnchor.LowerRight)
		{
			newPosX = 1;
			newPosY = -1;
			
			widthLeftR = 0;
			widthLeftL = 2;
			
			heightUpR = 2;
			heightUpL = 0;
		}
		else if(sizeAnchor == TeldatiaAnchor.MiddleLeft)
		{
			newPosX = -1;
			newPosY = 0;
			
			widthLeftR = 2;
			widthLeftL = 0;
			
			heightUpR = 1;
			heightUpL = 1;
		}
		else if(sizeAnchor == TeldatiaAnchor.MiddleCenter)
		{
			newPosX = 0;
			newPosY = 0;
			
			widthLeftR = 1;
			widthLeftL = 1;
			
			heightUpR = 1;
			heightUpL = 1;
		}
		else if(sizeAnchor == TeldatiaAnchor.MiddleRight)
		{
			newPosX = 1;
			newPosY = 0;
			
			widthLeftR = 0;
			widthLeftL = 2;
			
			heightUpR = 1;
			heightUpL = 1;
		}
		else if(sizeAnchor == TeldatiaAnchor.UpperLeft)
		{
			newPosX = -1;
			newPosY = 1;
			
			widthLeftR = 2;
			widthLeftL = 0;
			
			heightUpR = 0;
			heightUpL = 2;
		}
		else if(sizeAnchor == TeldatiaAnchor.UpperCenter)
		{
			newPosX = 0;
			newPosY = 1;
			
			widthLeftR = 1;
			widthLeftL = 1;
			
			heightUpR = 0;
			heightUpL = 2;
		}
		else if(sizeAnchor == TeldatiaAnchor.UpperRight)
		{
			newPosX = 1;
			newPosY = 1;
			
			widthLeftR = 0;
			widthLeftL = 2;
			
			heightUpR = 0;
			heightUpL = 2;
		}
		
		return new Vector3[]{new Vector3(width*widthLeftR + defWidth/2*newPosX,height*heightUpR + defHeight/2*newPosY,0),
							new Vector3(-width*widthLeftL + defWidth/2*newPosX,height*heightUpR + defHeight/2*newPosY,0),
							new Vector3(width*widthLeftR + defWidth/2*newPosX,-height*heightUpL + defHeight/2*newPosY,0),
							new Vector3(-width*widthLeftL + defWidth/2*newPosX,-height*heightUpL + defHeight/2*newPosY,0)};
	}
	
	/// <summary>
	/// Returns how far the centre must move so the anchor side stays in place: minus the anchor
	/// sign times half the size change. Example with LowerLeft, width 100 to 50: newWidth is -50,
	/// so x = -(-1) * -50 / 2 = -25. The left edge stays at c-50, since (c-25)-25 = c-50.
	/// </summary>
	public Vector3 GetNewPosition(float defWidth,float defHeight,float width,float height)
	{
		float newWidth = width - defWidth;
		float newHeight = height - defHeight;
		

		
		float newX = 0;
		float newY = 0;
		
		if(sizeAnchor == TeldatiaAnchor.LowerLeft)
		{
			newX = -1;
			newY = -1;
		}
		else if(sizeAnchor == TeldatiaAnchor.LowerCenter)
		{
			newX = 0;
			newY = -1;
		}
		else if(sizeAnchor == TeldatiaAnchor.LowerRight)
		{
			newX = 1;
			newY = -1;
		}
		else if(sizeAnchor == TeldatiaAnchor.MiddleLeft)
		{
			newX = -1;
			newY = 0;
		}
		else if(sizeAnchor == TeldatiaAnchor.MiddleCenter)
		{
			newX = 0;
			newY = 0;
		}
		else if(sizeAnchor == TeldatiaAnchor.MiddleRight)
		{
			newX = 1;
			newY = 0;
		}
		else if(sizeAnchor == TeldatiaAnchor.UpperLeft)
		{
			newX = -1;
			newY = 1;
		}
		else if(sizeAnchor == TeldatiaAnchor.UpperCenter)
		{
			newX = 0;
			newY = 1;
		}
		else if(sizeAnchor == TeldatiaAnchor.UpperRight)
		{
			newX = 1;
			newY = 1;
		}
		
		return new Vector3((-1* newX) * newWidth/2 ,(-1* newY) * newHeight/2,0);
	}

	public override void OnDisable ()
	{
		// Only in these statuses does disabling restore scales[0] and stop the coroutine. After a
		// CycleEffect reversal, scales[0] is the former last scale.
		if(effectStatus == EffectStatus.Continued || effectStatus == EffectStatus.None || effectStatus == EffectStatus.ButtonExit)
		{
			base.OnDisable();
			if(isVertices)
			{
				TeldatiaPlane tempPlane = null;
				if(isVertices)
				{
					tempPlane = gameObject.GetComponent<TeldatiaPlane>();
				}
				if(tempPlane != null)
				{
					
					tempPlane.vertices = GetVertices(tempPlane.width,tempPlane.height,tempPlane.width /2f* scales[0].x,tempPlane.height /2f* scales[0].y);
					
				}
			}
			else
			{
				// Only localScale is restored here; the position keeps whatever shift the effect
				// applied.
				gameObject.transform.localScale = new Vector3(scales[0].x, scales[0].y, 1.0f);			
			}
			StopCoroutine("ChangeScale");
		}
	}

}
