/*
 * Moves the backpack one page back by decrementing "BE_ItemPage". It does not clamp;
 * Evnenia_Item_List raises a negative page to 0 when it rebuilds.
 */
using UnityEngine;

public class GUIItem_PrePage : GUICommandBase
{
    public GUIItem_PrePage(IGUICommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule)
    {
    }

    public override void Execute(params object[] iArgs)
    {
        int _nowPage = (int)SafeManager.Instance.Get("BE_ItemPage");
        _nowPage--;
        SafeManager.Instance.Set("BE_ItemPage", _nowPage);
    }
}
