/*
 * SequenceMovingOut and SequenceMovingIn find TeldatiaLayerSlideAndExtern on the same object,
 * switch touch off through TeldatiaGUIManager, and start a coroutine by name. Each coroutine sends
 * the EffectStatus name as a message to the first child of every non-null externObjects entry that
 * has children. Out sends all messages at once and waits about ten frames. In waits one frame
 * duration after each send and then pads the total to at least half a second before calling the
 * handler.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Sends in or out effect messages to the first child of each object in the sibling
/// TeldatiaLayerSlideAndExtern.externObjects.
/// </summary>
public class TeldatiaLayerSequence : TeldatiaLayerExtenBase {
	
	#region variable
	public EffectStatus moveOutStatus = EffectStatus.ButtonUp;
	public EffectStatus moveInStatus = EffectStatus.ButtonDown;
	private TeldatiaLayerSlideAndExtern tempSlide;
	private bool isMoving = false;
	#endregion
	private void Start()
	{
		// Each Sequence call fetches this component again, so the value cached here is not
		// required.
		tempSlide = base.gameObject.GetComponent<TeldatiaLayerSlideAndExtern>();
		
	}
	public delegate void isComplete();
	public void SequenceMovingOut(isComplete statusHandler = null)
	{
		tempSlide = base.gameObject.GetComponent<TeldatiaLayerSlideAndExtern>();
		if(tempSlide != null)
		{
			TeldatiaGUIManager.Instance.SetTouchStatus(false);
            if (statusHandler != null)
			{
				// The string overload passes the handler as the single argument, and this name is
				// what StopCoroutine("MoveOut") matches.
				StartCoroutine("MoveOut", statusHandler);
			}
			else
			{
				StartCoroutine("MoveOut");
			}
			
		}
		
	}
	
	
	private IEnumerator MoveOut(isComplete statusHandler = null)
	{
		foreach( GameObject tempO in tempSlide.externObjects)
		{
			if(tempO != null)
			{
				if(tempO.transform.childCount > 0)
				{
					tempO.transform.GetChild(0).SendMessage(moveOutStatus.ToString());
				}
			}
		}
		// Ten times the last frame's duration, for example 10 × 0.016 = 0.16 seconds.
		yield return new WaitForSeconds(Time.deltaTime * 10);
		
		if (statusHandler != null)
		{
			statusHandler();
		}
		StopCoroutine("MoveOut");
	}
	
	public void SequenceMovingIn(isComplete statusHandler = null)
	{
		tempSlide = gameObject.GetComponent<TeldatiaLayerSlideAndExtern>();
		if(tempSlide != null)
		{
			TeldatiaGUIManager.Instance.SetTouchStatus(false);
            if (statusHandler != null)
			{
				StartCoroutine("MoveIn", statusHandler);
			}
			else
			{
				StartCoroutine("MoveIn");
			}
		}
	}
	
	private IEnumerator MoveIn(isComplete statusHandler = null)
	{
		foreach( GameObject tempO in tempSlide.externObjects)
		{
			if(tempO != null)
			{
				if(tempO.transform.childCount > 0)
				{
					tempO.transform.GetChild(0).SendMessage(moveInStatus.ToString());
					yield return new WaitForSeconds(Time.deltaTime);
				}
			}
		}
		
		if(statusHandler != null)
		{
			// The length counts every entry, including null or childless ones that caused no wait.
			// For example, 10 entries at a deltaTime of 0.02 give 0.2, so the coroutine waits
			// another 0.3 seconds. The padding applies only when a handler is given.
			if(tempSlide.externObjects.Length*Time.deltaTime < 0.5f)
			{
				yield return new WaitForSeconds(0.5f - tempSlide.externObjects.Length*Time.deltaTime);
			}
			statusHandler();
		}
		
		
		StopCoroutine("MoveIn");
	}


}
