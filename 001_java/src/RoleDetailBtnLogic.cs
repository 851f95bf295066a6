/*
 * Two relay buttons, each holding an int in EnterValue that is passed unchanged to a delegate set
 * from outside. A click does nothing while its delegate is null. EventHandlerBtnLogic also relays
 * the press-down event through a second delegate.
 */
#pragma warning disable 219

using UnityEngine;

public class EventHandlerBtnLogic : ButtonCustomLogic
{
    public delegate void delOnClick(int iValue);

    /// <summary>Values a button hands on: the soul card stat lock buttons (the stat's index).</summary>
    public enum EnumType
    {
        Lock_Hp = 0,
        Lock_Atk = 1,
        Lock_Def = 2,
    }

    public int EnterValue;
    public delOnClick OnClickHandler;
    public delOnClick OnClickHandlerDown;

    /// <summary>
    /// Sends EnterValue to OnClickHandler on click; the iArgs values are ignored.
    /// </summary>
    public override void CustomLogic(params object[] iArgs)
    {
        if (OnClickHandler != null)
        {
            OnClickHandler(EnterValue);
        }
    }

    public override void CustomLogicDown(params object[] iArgs)
    {
        if (OnClickHandlerDown != null)
        {
            OnClickHandlerDown(EnterValue);
        }
    }
}


/// <summary>
/// Relays only the click and has no press-down handler.
/// </summary>
public class RoleEquipItemBtnLogic : ButtonCustomLogic
{
    public delegate void delOnClick(int iValue);

    public int EnterValue;
    public delOnClick OnClickHandler;

    public override void CustomLogic(params object[] iArgs)
    {
        if (OnClickHandler != null)
        {
            OnClickHandler(EnterValue);
        }
    }

    public void SetupData()
    {

    }
}
