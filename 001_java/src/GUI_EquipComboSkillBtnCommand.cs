using System;

/// <summary>
/// Confirm button of the "already equipped by other companions" dialog. It sends the equip for the
/// pack id and combo id that the skill screen stored beforehand.
/// </summary>
public class GUI_EquipComboSkillBtnCommand : GUICommandBase 
{
    public GUI_EquipComboSkillBtnCommand(IGUICommandRegisterModule iGUICommandRegisterModule)
       : base(iGUICommandRegisterModule) { }

    public override void Execute(params object[] iArgs)
    {
        // A random tip line is shown while loading. When no tip is found, the loading text is
        // empty.
        NpcChatData _npcWaitingData = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 7);
        var _waitingTalk = _npcWaitingData == null ? string.Empty : _npcWaitingData.context;
        dataCenter.GetDialogController().ShowLoading(_waitingTalk);

        try
        {
            // Both keys are set by Evnenia_Soul_EquipSoulCardSkill.ShowDailog. If either is missing,
            // the unboxing throws, the catch logs it, and the keys are left in place.
            var _partnerPackId = (int)SafeManager.Instance.Get("Partner_PackId");
            var _requestComboSkill = (int)SafeManager.Instance.Get("ComboID");

            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(ChangeSoulCardEquiptCommand).ToString(), new object[] { _partnerPackId, _requestComboSkill });
            // The keys are removed only after a successful send, so a later dialog cannot reuse
            // stale ids.
            SafeManager.Instance.Remove("Partner_PackId");
            SafeManager.Instance.Remove("ComboID");
        }
        catch (Exception ex)
        {
            TeldatiaDebug.Log("Error is " + ex);
        }
    }
}
