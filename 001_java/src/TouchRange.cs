/*
 * Holds one touch area, its movement axis and the object it belongs to, along with the slide or
 * rotation component that receives its input.
 */
using UnityEngine;
using System.Collections;

public class TouchRange : System.Collections.IComparer
{
    #region variable
    public float priority;
    public GameObject myGameObject;
    public Vector4 touchRange = new Vector4();
    public MovingType movingType = MovingType.Horizontal;
    public TeldatiaLayerSlideAndExtern targetSlide;
    public TeldatiaLayerGetSlideRotation targetRotation;
    #endregion

    /// <summary>
    /// Sorts higher priority first: priorities 5 and 2 return -1, so 5 comes first.
    /// </summary>
    int System.Collections.IComparer.Compare(object touchA, object touchB)
    {
        float a = (touchA as TouchRange).priority;
        float b = (touchB as TouchRange).priority;
        if (a > b)
        {
            return -1;
        }
        else if(a < b)
        {
            return 1;
        }
        return 0;
    }
}
