/*
 * On click, passes this button's GameObject and EnterValue to OnClickHandler, if one is set, so
 * one handler can tell which item was pressed.
 */
#pragma warning disable 219

using UnityEngine;

public class SoulCardItemBtnLogic : ButtonCustomLogic
{
    public delegate void delOnClick(GameObject iObj, int iValue);

    public int EnterValue;
    public delOnClick OnClickHandler;

    public override void CustomLogic(params object[] iArgs)
    {
        if (OnClickHandler != null)
        {
            OnClickHandler(gameObject, EnterValue);
        }
    }
}
