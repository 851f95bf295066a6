/*
 * Animates colours through the colors array one adjacent pair at a time: the vertex colours of a
 * mesh, or the first text member of a TeldatiaUIText, and optionally all children as well.
 * EffectApplication starts one coroutine per target, and only when nothing is running and
 * colorChildList is empty. Each mesh coroutine adds its MeshFilter to colorChildList and removes
 * it when done; whichever empties the list runs CheckDestroy, CycleEffect and EndEffect. Each text
 * coroutine runs those steps itself when it finishes. Each step reads colors[count-1] and
 * colors[count], so colors needs at least two entries.
 */
using UnityEngine;
using System.Collections;

public class EffectChangeColor : TeldatiaEffectBase 
{
	public bool isUseText = false;
	public bool isAllChild = false;
	public bool isSmooth = true;	
	public Color startColor = Color.white;
	public Color endColor = Color.black;
	
	/// <summary>
	/// Length that ReSetColor resizes colors to.
	/// </summary>
	public int colorCount = 2;
	public Color[] colors = new Color[2];
	
	/// <summary>
	/// Index in colors of the current target colour. It starts at 1, so the first step blends from
	/// colors[0] to colors[1].
	/// </summary>
	int count = 1;
	/// <summary>
	/// MeshFilters whose ChangeColor coroutine is still running; an empty list marks the end of the
	/// whole mesh effect.
	/// </summary>
	private ArrayList colorChildList = new ArrayList();
		
	public override void EffectApplication ()
	{
		base.EffectApplication ();
		
		// Blocks a restart while a run is active or any mesh coroutine is still registered.
		if(!isRunning&&(colorChildList.Count==0))
		{
			if(!isUseText)
			{
				MeshFilter tempMR = gameObject.GetComponent<MeshFilter>();
				if(tempMR!=null)
				{
					count = 1;
					// Started by name so that StopCoroutine("ChangeColor") in this class can stop
					// it.
					StartCoroutine("ChangeColor", tempMR);
				}

				if(isAllChild)
				{
					// GetComponentsInChildren includes this object, so its own MeshFilter is
					// skipped here as it already has a coroutine.
					MeshFilter[] child = gameObject.GetComponentsInChildren<MeshFilter>(true);
					
					count = 1;
					foreach(MeshFilter tempChild in child)
					{
						
							// Each child coroutine keeps its own copy of count, startColor and
							// endColor, so every child walks the whole colour list.
							if(tempChild != tempMR)
							{
								StartCoroutine("ChangeColor", tempChild);
							}
						
					}
				}
			}
			else
			{
				TeldatiaUIText tempMR = gameObject.GetComponent<TeldatiaUIText>();
				if(tempMR!=null)
				{
					count = 1;
					StartCoroutine("ChangeColorForText", tempMR);
				}
				
				if(isAllChild)
				{
					TeldatiaUIText[] child = gameObject.GetComponentsInChildren<TeldatiaUIText>(true);
					
					count = 1;
					foreach(TeldatiaUIText tempChild in child)
					{
						
							StartCoroutine("ChangeColorForText", tempChild);
						
					}
				}
			}
		}
	}
	
	
	IEnumerator ChangeColor(MeshFilter tempMR)
	{
		float lerpTime = 0;

		// Registered before the first yield, so a repeated EffectApplication in the same frame
		// already sees a non-empty list.
		colorChildList.Add(tempMR);
		
		isRunning = true;
		
		Color[] newColor = null;
		Color[] changeColor = null;
		float[] vertexVelocityR = null;
		float[] vertexVelocityG = null;
		float[] vertexVelocityB = null;
		float[] vertexVelocityA = null;
		
		// Each coroutine steps through colors on its own.
		int count = this.count;
		Color startColor, endColor;
		
		startColor = colors[count-1];
		endColor = colors[count];
		
		if(tempMR!=null)
		{
			newColor = new Color[tempMR.mesh.vertexCount];
			changeColor = new Color[tempMR.mesh.vertexCount];
			vertexVelocityR = new float[tempMR.mesh.vertexCount];
			vertexVelocityG = new float[tempMR.mesh.vertexCount];
			vertexVelocityB = new float[tempMR.mesh.vertexCount];
			vertexVelocityA = new float[tempMR.mesh.vertexCount];
			// If there are fewer stored colours than vertices, existing colours are kept by index
			// and the rest get startColor; e.g. 4 vertices with 2 colours gives [c0, c1,
			// startColor, startColor]. If the counts match, every vertex is set to startColor
			// instead.
			if(tempMR.mesh.colors.Length != tempMR.mesh.vertexCount)
			{	
				ArrayList tempColorList = new ArrayList();
				if(tempMR.mesh.colors.Length>0)
				{
					for(int i = 0;i < tempMR.mesh.colors.Length;i++)
					{
						tempColorList.Add(tempMR.mesh.colors[i]);
					}
				}
				// Assigning first makes mesh.colors.Length equal vertexCount, which is the bound
				// of the copy loop below.
				tempMR.mesh.colors = new Color[tempMR.mesh.vertexCount];
				Color[] tempMeshColor = new Color[tempMR.mesh.vertexCount];
				for(int i = 0;i < tempMR.mesh.colors.Length;i++)
				{
					if(i<tempColorList.Count)
					{
						tempMeshColor[i] = (Color)tempColorList[i];
					}
					else
					{
						tempMeshColor[i] = startColor;
					}
				}
				tempMR.mesh.colors = tempMeshColor;
			}
			else
			{
				Color[] tempMeshColor = new Color[tempMR.mesh.vertexCount];
				for(int i = 0;i < tempMR.mesh.colors.Length;i++)
				{
					tempMeshColor[i] = startColor;
				}
				tempMR.mesh.colors = tempMeshColor;
			}
			
			// newColor holds the working per-vertex colours that both interpolation modes start
			// from.
			for (int i = 0; i < newColor.Length; i++) 
			{
				newColor[i] = tempMR.mesh.colors[i];
			}
		}
		
		if(checkDelayTime())
		{
			yield return new WaitForSeconds(delayTime);
		}
		
		while(true)
		{
			yield return null;
			
			// Ends the loop if the MeshFilter was destroyed between frames.
			if(tempMR == null)
			{
				break;
			}
			
			if(speed > 0)
			{
				if(isSmooth)
				{
					// Stays true only if every channel velocity of every vertex is within
					// breakLimit. When it does, all vertices snap to endColor and the next pair
					// begins.
					bool settled = true;
					for (int i = 0; i < changeColor.Length; i++) 
					{
						if(newColor.Length > i)
						{
							// Each vertex keeps its own four channel velocities.
							newColor[i].r = Mathf.SmoothDamp(newColor[i].r, endColor.r , ref vertexVelocityR[i], speed);
							newColor[i].g = Mathf.SmoothDamp(newColor[i].g, endColor.g , ref vertexVelocityG[i], speed);
							newColor[i].b = Mathf.SmoothDamp(newColor[i].b, endColor.b , ref vertexVelocityB[i], speed);
							newColor[i].a = Mathf.SmoothDamp(newColor[i].a, endColor.a , ref vertexVelocityA[i], speed);
							changeColor[i] = newColor[i];
							if(Mathf.Abs(vertexVelocityR[i]) > breakLimit || Mathf.Abs(vertexVelocityG[i]) > breakLimit || Mathf.Abs(vertexVelocityB[i]) > breakLimit || Mathf.Abs(vertexVelocityA[i]) > breakLimit)
							{
								settled = false;
							}
						}
					}
					tempMR.mesh.colors = changeColor;

					if (settled)
					{
						for (int i = 0; i < changeColor.Length; i++) 
						{
							changeColor[i] = endColor;
						}
						tempMR.mesh.colors = changeColor;

						// Moves to the next pair, or leaves the loop after the last one. newColor
						// is not reset, so the next smooth step continues from the current
						// colours.
						if(count<colors.Length-1)
						{
							count += 1;
							startColor = colors[count-1];
							endColor = colors[count];
						}
						else
						{
							break;
						}
					}
				}
				else
				{
					Color[] tempColor = new Color[tempMR.mesh.colors.Length];
					
					// Accumulates, so a step lasts about speed seconds; e.g. with speed 0.5 at 60
					// fps each frame adds about 0.033 and reaches 1 after about 30 frames.
					lerpTime += Time.deltaTime / speed;
					
					for (int i = 0; i < changeColor.Length; i++) 
					{
						// Blends from the fixed step-start colours in newColor, which makes the
						// change linear in lerpTime.
						tempColor[i].r = Mathf.Lerp(newColor[i].r, endColor.r, lerpTime);
						tempColor[i].g = Mathf.Lerp(newColor[i].g, endColor.g, lerpTime);
						tempColor[i].b = Mathf.Lerp(newColor[i].b, endColor.b, lerpTime);
						tempColor[i].a = Mathf.Lerp(newColor[i].a, endColor.a, lerpTime);
						changeColor[i] = tempColor[i];
					}
					tempMR.mesh.colors = changeColor;

					if (lerpTime >= 1)
					{
						lerpTime = 0;
						// The end colour becomes the next step's start, so consecutive steps join
						// without a jump.
						for (int i = 0; i < newColor.Length; i++)
						{
							newColor[i] = endColor;
						}
						for (int i = 0; i < changeColor.Length; i++) 
						{
							changeColor[i] = endColor;
						}
						tempMR.mesh.colors = changeColor;

						if(count<colors.Length-1)
						{
							count += 1;
							startColor = colors[count-1];
							endColor = colors[count];
						}
						else
						{
							break;
						}
					}
				}
			}
			else
			{
				// With a non-positive speed, each frame writes the last colour of the list to
				// every vertex and advances one step, until the list ends.
				for (int i = 0; i < changeColor.Length; i++) 
				{
					changeColor[i] = colors[colors.Length-1];
				}
				tempMR.mesh.colors = changeColor;
				
				if(count<colors.Length-1)
				{
					count += 1;
					startColor = colors[count-1];
					endColor = colors[count];
				}
				else
				{
					break;
				}
			}
		}
		if(checkEndWaitTime())
		{
			yield return new WaitForSeconds(endWaitTime);
		}
		// Only the coroutine that empties the list runs the finishing calls, so they run once per
		// mesh effect.
		if(colorChildList.Contains(tempMR))
		{
			colorChildList.Remove(tempMR);
		}
		if(colorChildList.Count==0)
		{
			CheckDestroy();
			CycleEffect();
			EndEffect();
			
			isRunning = false;
			StopCoroutine("ChangeColor");
		}
	}
	
	
	IEnumerator ChangeColorForText(TeldatiaUIText tempUIText)
	{
		// Unlike ChangeColor, this uses the shared count, startColor and endColor fields, so text
		// coroutines started together advance the same step index.
		isRunning = true;
		
		float velocityR = 0.0f;
		float velocityG = 0.0f;
		float velocityB = 0.0f;
		float velocityA = 0.0f;		
		
		startColor = colors[count-1];
		endColor = colors[count];
		
		Color newColor = startColor;
		
		// Always waits delayTime, with no checkDelayTime test, then polls about once per frame.
		yield return new WaitForSeconds(delayTime);
		
		while(true)
		{
			yield return new WaitForSeconds(Time.deltaTime);

			if(speed > 0)
			{
				newColor.r = Mathf.SmoothDamp(newColor.r, endColor.r , ref velocityR, speed);
				newColor.g = Mathf.SmoothDamp(newColor.g, endColor.g , ref velocityG, speed);
				newColor.b = Mathf.SmoothDamp(newColor.b, endColor.b , ref velocityB, speed);
				newColor.a = Mathf.SmoothDamp(newColor.a, endColor.a , ref velocityA, speed);
				// Only textMember[0] of the text component is coloured.
				tempUIText.textMember[0].textColor = newColor;
				if (Mathf.Abs(velocityR) <= breakLimit && Mathf.Abs(velocityG) <= breakLimit && Mathf.Abs(velocityB) <= breakLimit&& Mathf.Abs(velocityA) <= breakLimit)
				{
					tempUIText.textMember[0].textColor = endColor;

					if(count<colors.Length-1)
					{
						count += 1;
						startColor = colors[count-1];
						endColor = colors[count];
					}
					else
					{
						break;
					}
				}
			}
			else
			{
				// A non-positive speed jumps straight to the current end colour and finishes
				// without walking the remaining colours.
				tempUIText.textMember[0].textColor = endColor;
				break;
			}
		}

		CheckDestroy();
		CycleEffect();
		EndEffect();

		isRunning = false;
		StopCoroutine("ChangeColorForText");
	}
	
	/// <summary>
	/// With isCycle set, reverses colors so the next run plays back; e.g. [red, green, blue]
	/// becomes [blue, green, red].
	/// </summary>
	public override void CycleEffect ()
	{
		if(isCycle)
		{
			Color[] newColor = new Color[colors.Length];
			for(int i=0; i<colors.Length; i++)
			{
				newColor[colors.Length-1-i] = colors[i];
			}
			
			colors = newColor;
		}
	}
	
	public void CheckDestroy()
	{
		if(isDestroy)
		{
			GameObject.Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Resizes colors to colorCount, keeping entries by index and padding new slots with black;
	/// e.g. going from 2 to 3 gives [c0, c1, black], and going from 3 to 2 drops the last entry.
	/// </summary>
	public void ReSetColor()
	{
		Color[] tempColor = new Color[colors.Length];
		
		for(int i=0; i<tempColor.Length; i++)
		{
			if(i<colors.Length)
			{
				tempColor[i] = colors[i];
			}
		}
		
		colors = new Color[colorCount];
		for(int i=0; i<colors.Length; i++)
		{
			if(i<tempColor.Length)
			{
				colors[i] = tempColor[i];
			}
			else
			{
				colors[i] = Color.black;
			}
		}
	}
	
	public override void OnDisable ()
	{
		// Resets only in these statuses: clearing colorChildList lets a later EffectApplication
		// start again. Only mesh coroutines are stopped by name.
		if(effectStatus == EffectStatus.Continued || effectStatus == EffectStatus.None || effectStatus == EffectStatus.ButtonExit)
		{
			base.OnDisable();

			colorChildList = new ArrayList();
			StopCoroutine("ChangeColor");
		}
	}
}
