/*
 * Base for button behaviours: subclasses implement CustomLogic for the press, and Unity's OnEnable
 * and OnDisable forward to the overridable CustomStart and CustomDisable hooks.
 */
using UnityEngine;


public abstract class ButtonCustomLogic : MonoBehaviour 
{

    public abstract void CustomLogic(params object[] iArgs);

    public void OnEnable()
    {
        CustomStart();
    }

    public void OnDisable()
    {
        CustomDisable();
    }

    public virtual void CustomStart()
    {

    }

    public virtual void CustomDisable()
    {

    }

    public virtual void CustomLogicDown(params object[] iArgs)
    {
        
    }

}
