/*
 * Shows V_Soul_ComboSkill_TView in the TView slot, then runs UI_Global_ShowGlobalBackground with
 * false.
 */
using UnityEngine;

/// <summary>
/// Global的Soul武將分頁事件
/// </summary>
public class UI_Global_Soul_Combo : ICommand
{
    /// <summary>
    /// 切換
    /// </summary>
    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.ChangeView("TView", string.Empty, string.Empty, "Soul", "V_Soul_ComboSkill_TView");
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_ShowGlobalBackground).ToString(), false);
    }
}
