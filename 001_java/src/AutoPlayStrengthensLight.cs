/*
 * While enabled, moves this object through the lightPos local positions in a loop, one step every
 * delayTime seconds. Disabling sets a flag that ends the loop after its next step.
 */
using UnityEngine;
using System.Collections;

public class AutoPlayStrengthensLight : MonoBehaviour 
{
	public float delayTime = 1.0f;
	public Vector3[] lightPos;

	bool breakSingle = false;
	bool isRunning = false;

	IEnumerator RunLightEffect()
	{
		isRunning = true;
		int count = 0 ;
		while( true )
		{
			yield return new WaitForSeconds( delayTime );
			transform.localPosition = lightPos[count];
			count++;
			count%=lightPos.Length;
			if(breakSingle == true)
			{
				break;
			}
		}
		StopCoroutine( "RunLightEffect" );
		isRunning = false;
	}

	public void OnEnable()
	{
		breakSingle = false;
		StartCoroutine("RunLightEffect");
	}
	public void OnDisable()
	{
		breakSingle = true;
	}
}
