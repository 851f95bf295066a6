/*
 * After m_ChangeNextPageWaitSeconds, sets this object's local z to 0 and sends it the message
 * named by m_ChangeNextPageEffectStatus.
 */
using UnityEngine;
using System.Collections;

public class SoulCardNextPage : MonoBehaviour {

	public float m_ChangeNextPageWaitSeconds = 0;
	public EffectStatus m_ChangeNextPageEffectStatus;
	
	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(m_ChangeNextPageWaitSeconds);
		
		Vector3 _pos = transform.localPosition;
		_pos.z = 0;
		transform.localPosition = _pos;
		gameObject.SendMessage(m_ChangeNextPageEffectStatus.ToString());
	}
}
