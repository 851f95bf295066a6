/*
 * Receives the OnNotifyHurt and OnNotifyHealing animation events and passes them by SendMessage to
 * the assigned actor, doing nothing without one.
 */
using UnityEngine;

/// <summary>
/// 通知Actor，对动画事件的函数转发到NotifyActor自定义的Actor。
/// </summary>
public class NotifyActor : MonoBehaviour
{
    public Actor actor;

	private void OnNotifyHurt()
	{
		if (actor != null)
		{
			actor.SendMessage("OnNotifyHurt", SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnNotifyHealing()
	{
		if (actor != null)
		{
			actor.SendMessage("OnNotifyHealing", SendMessageOptions.DontRequireReceiver);
		}
	}
}
