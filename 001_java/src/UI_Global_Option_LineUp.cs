/*
 * Shows the Lineup view in TMain and the Global bar in TInfo1. It then records its own type name
 * under UI_Global_Back_Command and runs UI_Global_ShowGlobalBackground with false.
 */
using UnityEngine;

/// <summary>
/// Global的LineUp介面標籤事件
/// </summary>
public class UI_Global_Option_LineUp : ICommand
{
    /// <summary>
    /// 切換至LineUp介面
    /// </summary>
    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.ChangeView("TMain", string.Empty, string.Empty, "Lineup", "V_Lineup_TMain", false, false);// 主UI
        TeldatiaGUIManager.Instance.ChangeView("TInfo1", string.Empty, string.Empty, "Global", "V_Global__TInfo1", false, false);  // 子Bar--設定檔營運決定
        SafeManager.Instance.Set("UI_Global_Back_Command", typeof(UI_Global_Option_LineUp).ToString());
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_ShowGlobalBackground).ToString(), false);
    }
}
