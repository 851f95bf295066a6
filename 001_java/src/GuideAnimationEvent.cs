/*
 * Receives two animation events with empty handlers, so they do nothing.
 */
using UnityEngine;

public class GuideAnimationEvent : MonoBehaviour {

    private void OnFinishOP1()
    {
    }

    private void OnFinishOP2()
    {
    }
}
