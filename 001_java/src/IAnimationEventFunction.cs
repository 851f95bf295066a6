/*
 * Gives the listed animation event names empty receivers on this object, so those events can fire
 * here without doing anything.
 */
using UnityEngine;

/// <summary>
/// 动画的事件的函数所在的类。
/// </summary>
public class IAnimationEventFunction : MonoBehaviour
{
	private void OnPlayAllParticles(){}
	private void OnNotifyHurt(){}
	private void OnDisableHurt(){}
    private void OnZoomIn(){}
    private void OnZoomOut() { }
    private void OnThrow() { }
	private void OnNotifyHealing() { }
	private void OnPlaySE(string assetID) { }
	private void OnPlayBGM(string assetID) { }
	private void OnStopBGM() { }
}
