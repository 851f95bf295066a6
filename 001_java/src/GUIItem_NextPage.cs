using UnityEngine;

/// <summary>
/// Moves the backpack one page forward. It does not clamp; Evnenia_Item_List checks the range when it
/// rebuilds.
/// </summary>
public class GUIItem_NextPage : GUICommandBase
{
    public GUIItem_NextPage(IGUICommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule)
    {
    }

    public override void Execute(params object[] iArgs)
    {
        int _nowPage = (int)SafeManager.Instance.Get("BE_ItemPage");
        _nowPage++;
        SafeManager.Instance.Set("BE_ItemPage", _nowPage);
    }
}
