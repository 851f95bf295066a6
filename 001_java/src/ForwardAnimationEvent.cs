/*
 * Relays animation events that fire on this object to target through SendMessage, using the same
 * method names. When target is null, each event is dropped.
 */
using UnityEngine;

public class ForwardAnimationEvent : MonoBehaviour {
	public GameObject target;
	
	private void OnPlayAllParticles() {
		if (target != null) {
			target.SendMessage("OnPlayAllParticles");
		}
	}
	
	private void OnNotifyHurt() {
		if (target != null) {
			target.SendMessage("OnNotifyHurt");
		}
	}
	
	private void OnDisableHurt() {
		if (target != null) {
			target.SendMessage("OnDisableHurt");
		}
	}
	
	private void OnZoomIn() {
		if (target != null) {
			target.SendMessage("OnZoomIn");
		}
	}
	
	private void OnZoomOut() {
		if (target != null) {
			target.SendMessage("OnZoomOut");
		}
	}

	private void OnThrow() {
		if (target != null) {
			target.SendMessage("OnThrow");
		}
	}
}
