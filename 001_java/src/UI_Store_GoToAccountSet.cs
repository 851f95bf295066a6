/*
 * A command that calls ChangeView under tag TInfo2 to open the V_AccountSet_TInfo2 view of the
 * AccountSet XML, with the fade effect off.
 */
using UnityEngine;

/// <summary>
/// 策划需求：vip购买功能暂时屏蔽，链接到vip界面
/// </summary>
public class UI_Store_GoToAccountSet : ICommand
{
    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.ChangeView("TInfo2", string.Empty, string.Empty, "AccountSet", "V_AccountSet_TInfo2", false, false);
    }
}
