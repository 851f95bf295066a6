/// <summary>
/// Messages the equip and PvP buttons broadcast; each is the eMsgCode member of the same event.
/// </summary>
public enum steelconst
{
    /// <summary>An equip was picked from the drop-down; the GUI changes it (args: the slot's
    /// attention data).</summary>
    Equip_MSG_ChangeEquipOnlyGUIByDropDown = eMsgCode.ChangeEquip,
    /// <summary>Redraw the PvP red badge.</summary>
    PVP_MSG_REFRESH_BUTTON = eMsgCode.WuYingReportTip,
}
