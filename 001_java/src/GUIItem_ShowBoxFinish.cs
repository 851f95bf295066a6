/*
 * Marks the box-opening sequence as finished by setting "BE_Items_ShowBox_OK" to true, which
 * Evnenia_Item_List cleared before the sequence started.
 */
using UnityEngine;

public class GUIItem_ShowBoxFinish : GUICommandBase
{
    public GUIItem_ShowBoxFinish(IGUICommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule)
    {
    }

    public override void Execute(params object[] iArgs)
    {
        SafeManager.Instance.Set("BE_Items_ShowBox_OK", true);
    }
}
