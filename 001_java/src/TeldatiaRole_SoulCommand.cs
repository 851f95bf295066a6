/*
 * Command classes that switch the role and soul-card pages by writing a page type into SafeManager
 * under a string key. The two role commands also run the global player-info and global-button
 * commands with false and remove the stored selected equipment pack id. SoulSellCardCommand keeps
 * its register module, but its Execute is empty.
 */
using System.Collections.Generic;

//角色命令扩展合
public class RoleStrengthenEquipPageSelectedCommand : ICommand
{
    public RoleStrengthenEquipPageSelectedCommand() : base() { }
    //界面元素的显示提取出不同指令做区分

    public void Execute(params object[] iArgs)
    {
        // Readers of the page type must use the same "Role_Page_Type" key string.
        SafeManager.Instance.Set("Role_Page_Type", eRolePageType.StrengthenEquip);
        // Both global commands are looked up by the full name of their type and passed false.
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_OpenOrClosePlayerInfo).ToString(), new object[] { false });
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_OpenOrCloseGlobalButton).ToString(), new object[] { false });
        // The selected-item key is removed on every switch into this page, after the global
        // commands have run.
        SafeManager.Instance.Remove("Role_Equip_ItemSelected_PackID");
    }
}

public class RoleEvolveEquipPageSelectedCommand : ICommand
{
    public RoleEvolveEquipPageSelectedCommand() : base() { }
    //界面元素的显示提取出不同指令做区分

    public void Execute(params object[] iArgs)
    {
        // This stores BattleArray under "Role_Page_Type", and the remaining steps match the
        // strengthen command.
        SafeManager.Instance.Set("Role_Page_Type", eRolePageType.BattleArray);
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_OpenOrClosePlayerInfo).ToString(), new object[] { false });
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_OpenOrCloseGlobalButton).ToString(), new object[] { false });
        SafeManager.Instance.Remove("Role_Equip_ItemSelected_PackID");
    }
}

//魂卡命令
//命令1 切换到招魂界面
public class SoulDrawCardPageSelectedCommand : ICommand
{
    public SoulDrawCardPageSelectedCommand() : base() { }
    //界面元素的显示提取出不同指令做区分

    public void Execute(params object[] iArgs)
    {
        // The soul commands only write "Soul_Page_Type" and run no other UI command.
        SafeManager.Instance.Set("Soul_Page_Type", eSoulPageType.DrawCard);
    }
}

//命令2 切换到装备界面
public class SoulEquipSoulCardCommand : ICommand
{
    public SoulEquipSoulCardCommand() : base() { }
    //界面元素的显示提取出不同指令做区分

    public void Execute(params object[] iArgs)
    {
        SafeManager.Instance.Set("Soul_Page_Type", eSoulPageType.EquipSoulCard);
    }
}

//命令3 切换到强化界面
public class SoulStrengthenSoulCardCommand : ICommand
{
    public SoulStrengthenSoulCardCommand() : base() { }
    //界面元素的显示提取出不同指令做区分

    public void Execute(params object[] iArgs)
    {
        SafeManager.Instance.Set("Soul_Page_Type", eSoulPageType.StrengthenSoulCard);
    }
}

//命令4 切换到出售界面
public class SoulSellSoulCardCommand : ICommand
{
    public SoulSellSoulCardCommand() : base() { }
    //界面元素的显示提取出不同指令做区分

    public void Execute(params object[] iArgs)
    {
        SafeManager.Instance.Set("Soul_Page_Type", eSoulPageType.SellSoulCard);
    }
}

//命令5 切换到预览界面
public class SoulComboPreviewCommand : ICommand
{
    public SoulComboPreviewCommand() : base() { }
    //界面元素的显示提取出不同指令做区分

    public void Execute(params object[] iArgs)
    {
        SafeManager.Instance.Set("Soul_Page_Type", eSoulPageType.ComboPreview);
    }
}

//出售Button
public class SoulSellCardCommand : GUICommandBase
{
    private IGUICommandRegisterModule iGuiCommandRegisterModule = null;
    public SoulSellCardCommand(IGUICommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule)
    {
        // The module is also passed to the base constructor, and this field keeps a second
        // reference to it.
        this.iGuiCommandRegisterModule = iCommandRegisterModule;
    }

    /// <summary>
    /// The body is empty, so running this command changes nothing.
    /// </summary>
    public override void Execute(params object[] iArgs)
    {
    }

}
