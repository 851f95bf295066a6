/*
 * Shows V_Role_List_TListView in the TListView slot, then runs UI_Global_ShowGlobalBackground with
 * true.
 */
using UnityEngine;

/// <summary>
/// Global的Role人物檢視介面標籤事件
/// </summary>
public class UI_Global_Role_View : ICommand
{
    /// <summary>
    /// 切換至檢視介面
    /// </summary>
    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.ChangeView("TListView", string.Empty, string.Empty, "Role", "V_Role_List_TListView");
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_ShowGlobalBackground).ToString(), true);
    }
}
