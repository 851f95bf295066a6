/*
 * Runs a box-opening sequence on the TeldatiaLayerSlideAndExtern of this object. AutoOpening
 * switches screen touch off, waits delayTime, then sends ButtonUp to each extern object in turn,
 * spaceTime seconds apart, before switching touch back on. AutoClosing sends ButtonDown to all of
 * them at once.
 */
using UnityEngine;
using System.Collections;

public class AutoOpenBox : ButtonCustomLogic 
{

	public float delayTime;
	public float spaceTime = 1.0f;

	TeldatiaLayerSlideAndExtern tempSlide;


	public override void CustomLogic (params object[] iArgs){return;}

	public void AutoOpening()
	{
		// When there is no slide component, the component is disabled and no opening starts.
		CheckSlide();
		if(tempSlide == null)
		{
			return;
		}
		StartCoroutine( "OpeningBox" );
	}

	public void AutoClosing()
	{
		CheckSlide();

		// Only the first exampleExternObjectCount entries are messaged, and RequireReceiver makes
		// Unity log an error for any object with no ButtonDown method.
		for( int i=0; i < tempSlide.exampleExternObjectCount; i++)
		{
			tempSlide.externObjects[i].SendMessage( EffectStatus.ButtonDown.ToString(), SendMessageOptions.RequireReceiver );
		}
		
		return;
	}

	IEnumerator OpeningBox()
	{
		TeldatiaGUIManager.Instance.GetCommandSys().Execute( "ScreenTouchSwitch",new object[]{false} );

		yield return new WaitForSeconds(delayTime);

		int count = 0;

		while(true)
		{
			if(count < tempSlide.exampleExternObjectCount)
			{
				tempSlide.externObjects[count].SendMessage( EffectStatus.ButtonUp.ToString(), SendMessageOptions.RequireReceiver );
				count++;
				yield return new WaitForSeconds( spaceTime );
			}
			else 
			{
				break;
			}
		}

		TeldatiaGUIManager.Instance.GetCommandSys().Execute( "ScreenTouchSwitch",new object[]{true} );
		StopCoroutine( "OpeningBox" );
	}

	public void CheckSlide()
	{
		tempSlide = transform.GetComponent<TeldatiaLayerSlideAndExtern>();
		if(tempSlide == null)
		{
			this.enabled = false;
		}
	}
}
