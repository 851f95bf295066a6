/*
 * If both fields are set, switches animationObj off and on again, then plays the animationName
 * clip on its Animation component.
 */
using UnityEngine;

public class PlayNextAnimationEvent : MonoBehaviour {

	public GameObject animationObj;

	public string animationName;
	
	private float adjustmentOfSecond = 0.01f;

	public void PlayNextAnimation()
	{
		if(animationObj != null && animationName != null)
		{
			startPlayResultAnimation();
		}

		return;
	}

	private void startPlayResultAnimation()
	{
		animationObj.SetActive(Switch.Close);
		animationObj.SetActive(Switch.Open);
		animationObj.animation.Play(animationName);// 播放结果动画;
	}
}
