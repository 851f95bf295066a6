/*
 * Shows V_Soul_Equip_CardList_TView in the TView slot, then runs UI_Global_ShowGlobalBackground
 * with false.
 */
using UnityEngine;

/// <summary>
/// Global的Soul武將分頁事件
/// </summary>
public class UI_Global_Soul_WakeUp : ICommand
{
    /// <summary>
    /// 切換
    /// </summary>
    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.ChangeView("TView", string.Empty, string.Empty, "Soul", "V_Soul_Equip_CardList_TView");
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_ShowGlobalBackground).ToString(), false);
    }
}
