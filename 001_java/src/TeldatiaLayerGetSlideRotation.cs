/*
 * SetToucgRange registers a TouchRange that points back to this object with the TeldatiaGUIManager
 * singleton. The manager then calls CallRotation, which passes drag distances scaled by speed to
 * every handler added through AddEvent. When the touch ends, CallRotation sends (0, true) and
 * unregisters the range.
 */
using UnityEngine;


/// <summary>
/// Reports drag distance to listeners as rotation, through a touch area registered with
/// TeldatiaGUIManager.
/// </summary>
public class TeldatiaLayerGetSlideRotation : TeldatiaLayerExtenBase {

    #region variable

    #region event
    public delegate void GetRotaion(float distance, bool EndTouch);
    private GetRotaion GetObjectRotation;
    #endregion

    public MovingType movingType = MovingType.Horizontal;
    public float speed = 1;
    private TouchRange touchRange;

    #endregion


    #region Event

    public void AddEvent(GetRotaion targetEvent)
    {
        GetObjectRotation += targetEvent;
    }

    public void OnDestroy()
    {
        // Drops every subscribed handler at once.
        GetObjectRotation = null;
    }
    #endregion

    #region touch

    public void SetToucgRange()
    {
        touchRange = new TouchRange();
        touchRange.targetSlide = null;
        touchRange.targetRotation = this;
        touchRange.movingType = movingType;
        // The z position becomes the sort priority; TouchRange.Compare puts higher values first.
        touchRange.priority = this.transform.position.z;
        // Packs x-min, x-max, y-min, y-max, reaching one screen width and one screen height past
        // this object's position on each side.
        touchRange.touchRange = new Vector4(transform.position.x - Screen.width, transform.position.x + Screen.width, transform.position.y - Screen.height, transform.position.y + Screen.height);
        touchRange.myGameObject = gameObject;
        TeldatiaGUIManager.Instance.RemoveTouchRange(touchRange);
        TeldatiaGUIManager.Instance.AddTouchRange(touchRange);
    }

    public void CallRotation(float _movingDistance, TouchPhase touchStatus = TouchPhase.Moved, bool IsNext = false)
    {

        // With no handlers it returns before the Ended branch, so the range is not removed in that
        // case.
        if (GetObjectRotation == null)
        {
            return;
        }
        if (touchStatus == TouchPhase.Moved)
        {
            // A speed of zero or below is replaced by 1 and stored back. With speed -2, a drag of
            // 10 is reported as 10.
            speed = speed <= 0 ? 1 : speed;
            GetObjectRotation(_movingDistance*speed , false);
        }
        else if (touchStatus == TouchPhase.Ended)
        {
            GetObjectRotation(0, true);
            TeldatiaGUIManager.Instance.RemoveTouchRange(touchRange);
        }
    }
    #endregion
}
