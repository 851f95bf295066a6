/*
 * Reveals result entries one at a time with screen touch switched off. After delayTime, each
 * extern object of the TeldatiaLayerSlideAndExtern is activated and sent ButtonDown, spaceTime
 * seconds apart, and once several are shown the slide is moved by the height from the target's
 * TeldatiaSortBase.
 */
using UnityEngine;
using System.Collections;

public class AutoOpenResultBox : ButtonCustomLogic 
{
	public float  delayTime;
	public float spaceTime = 1.0f;

	TeldatiaLayerSlideAndExtern tempSlide;


	public override void CustomLogic (params object[] iArgs)	{return;}

	public void AutoOpening()
	{
		tempSlide = transform.GetComponent<TeldatiaLayerSlideAndExtern>();
		if(tempSlide == null)
		{
			this.enabled = false;
			return;
		}
		StartCoroutine( "OpeningBox" );
	}

	IEnumerator OpeningBox()
	{

		TeldatiaGUIManager.Instance.GetCommandSys().Execute( "ScreenTouchSwitch",new object[]{false} );
		yield return new WaitForSeconds(delayTime);

		int count = 0;
		float boxHeight = 0;

		boxHeight = tempSlide.targetObject.GetComponent<TeldatiaSortBase>().height;
		
		while(true)
		{
			if(count < tempSlide.exampleExternObjectCount)
			{
				tempSlide.externObjects[count].SetActive(true);
				tempSlide.externObjects[count].SendMessage( EffectStatus.ButtonDown.ToString(), SendMessageOptions.RequireReceiver );
				count++;
				yield return new WaitForSeconds( spaceTime );
				// count has already been incremented here, so the first move happens after the
				// fifth entry (count 5), and one more follows each later entry.
				if(count > 4)
				{
					tempSlide.CallMoving(boxHeight, TouchPhase.Moved , false );
				}
			}
			else 
			{
				break;
			}
		}

		TeldatiaGUIManager.Instance.GetCommandSys().Execute( "ScreenTouchSwitch",new object[]{true} );
		StopCoroutine( "OpeningBox" );
	}
}
