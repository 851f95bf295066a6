using System.Collections;
using UnityEngine;

/// <summary>
/// Logic of the soul card page that the SoulBtnLogic buttons and the soul slider (SaveSlidePage)
/// call: it keeps the page's choices in the safe module (keys of Evnenia_Data_Setting) and runs the
/// soul commands with them. The partner is the one in the chosen lineup slot, the card the one in
/// that partner's chosen soul slot.
/// </summary>
public class GUISoulModule : GUIBaseModule
{
    /// <summary>Chooses the partner by lineup slot; the soul slot choice starts again.</summary>
    public void SelectParnterTab(ePart iPart)
    {
        safeModule.Set(Evnenia_Data_Setting.Soul_SelectPartnerTab, (int)iPart);
        safeModule.Remove(Evnenia_Data_Setting.Soul_SelectSoulTab);
    }

    /// <summary>Chooses the partner's soul slot whose cards are listed for a change.</summary>
    public void SelectSoulTab(ePart iPart)
    {
        safeModule.Set(Evnenia_Data_Setting.Soul_SelectSoulTab, (int)iPart);
    }

    /// <summary>Chooses the soul slot shown on the slider.</summary>
    public void SelectSoulSlidelTab(ePart iPart)
    {
        SelectSoulSlide((int)iPart);
    }

    /// <summary>The slider moved to page iPage, one page a soul slot.</summary>
    public void SelectSoulSlide(int iPage)
    {
        safeModule.Set(Evnenia_Data_Setting.Soul_SelectSoulSlide, iPage);
    }

    /// <summary>The card in the slot shown on the slider, or null for an empty slot.</summary>
    public SoulCard GetNowSoulSlide()
    {
        return GetPartnerCard((int)safeModule.Get(Evnenia_Data_Setting.Soul_SelectSoulSlide, 0));
    }

    /// <summary>Puts card iPackID into the chosen soul slot of the chosen partner (-1 takes the card off).</summary>
    public void ChangeSoulCard(int iPackID)
    {
        int slot = (int)safeModule.Get(Evnenia_Data_Setting.Soul_SelectSoulTab, 0);
        SoulCard nowCard = GetPartnerCard(slot);
        ShowLoading();
        commandSystem.Execute(typeof(ChangeEquip).ToString(), GetPartner().pack_id, (byte)1, (byte)slot, nowCard == null ? 0 : nowCard.pack_id, iPackID);
    }

    /// <summary>Gives the chosen partner combo skill iComboSkillID.</summary>
    public void ChangeComboSkill(int iComboSkillID)
    {
        ShowLoading();
        commandSystem.Execute(typeof(ChangeSoulCardEquiptCommand).ToString(), GetPartner().pack_id, iComboSkillID);
    }

    /// <summary>Sells card iPackID (SellSoulCardCommand reads the cards to sell from the safe module).</summary>
    public void SellSoulCard(int iPackID)
    {
        safeModule.Set(Evnenia_Data_Setting.Soul_SellCard_List, new ArrayList { dataCenter.GetSoulCard(iPackID) });
        commandSystem.Execute(typeof(SellSoulCardCommand).ToString());
    }

    /// <summary>Leaves the card list and goes back to choosing a soul slot.</summary>
    public void ChangeSoulBackToSelectParnterTab()
    {
        safeModule.Remove(Evnenia_Data_Setting.Soul_SelectSoulTab);
    }

    /// <summary>Shows card iPackID in the soul card review.</summary>
    public void SetReviewSoulCard(int iPackID)
    {
        safeModule.Set(Evnenia_Data_Setting.Soul_ReviewSoulCardPackId, iPackID);
        TeldatiaGUIManager.Instance.ChangeView("TInfo4", string.Empty, string.Empty, "View", "V_View_SoulCard_TInfo4", false, false);
    }

    /// <summary>Locks or frees one value (eGameText.HP, ATK or DEF) for the next activation.</summary>
    public void SetLockAbility(eGameText iAbility)
    {
        string key = iAbility == eGameText.HP ? Evnenia_Data_Setting.Soul_IsLockHP
                   : iAbility == eGameText.ATK ? Evnenia_Data_Setting.Soul_IsLockATK
                   : Evnenia_Data_Setting.Soul_IsLockDEF;
        safeModule.Set(key, !IsLocked(key));
    }

    /// <summary>Activates the card on the slider once, keeping the locked values.</summary>
    public void ActivateSoulCard()
    {
        ShowLoading();
        commandSystem.Execute(typeof(ActivateSoulCommand).ToString(), GetNowSoulSlide().pack_id, (byte)0,
            IsLocked(Evnenia_Data_Setting.Soul_IsLockHP) ? (byte)1 : (byte)0,
            IsLocked(Evnenia_Data_Setting.Soul_IsLockATK) ? (byte)1 : (byte)0,
            IsLocked(Evnenia_Data_Setting.Soul_IsLockDEF) ? (byte)1 : (byte)0);
    }

    /// <summary>Wakes the card on the slider; ECoin makes up what is short, as on the strengthen page.</summary>
    public void WadeSoulCard()
    {
        ShowLoading();
        commandSystem.Execute(typeof(WakeupSoulCardCommand).ToString(), GetNowSoulSlide().pack_id, (byte)1);
    }

    private Partner GetPartner()
    {
        return dataCenter.battleArray()[(int)safeModule.Get(Evnenia_Data_Setting.Soul_SelectPartnerTab, 0)];
    }

    private SoulCard GetPartnerCard(int iSlot)
    {
        Partner partner = GetPartner();
        return partner == null ? null : dataCenter.GetSoulCard(partner.pack_card_id[iSlot]);
    }

    private bool IsLocked(string iKey)
    {
        return (bool)safeModule.Get(iKey, false);
    }

    private void ShowLoading()
    {
        NpcChatData npc = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
        dataCenter.GetDialogController().ShowLoading(npc == null ? string.Empty : npc.context);
    }
}
