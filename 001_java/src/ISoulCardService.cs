/*
 * Declares the soul card service: a settable card array with add, lookup and removal, combo skill
 * data queries, draw and auto-sell settings, full-size card textures and collection records. Cards
 * are looked up by two keys. A pack ID returns one card, while a card ID returns an array, so one
 * card ID can match several cards.
 */
using System;
using UnityEngine;

public interface ISoulCardService
{
    void SetComboSkillDataToClassMember();
    void RemoveComboSkillDataFromClassMember();
    SoulCardSpaceData GetSoulCardSpaceData(int iIndex);
    SoulCard[] soulCards { get; set; }
    void AddSoulCard(SoulCard iCard);
    void AddWakeUpSoulCard(SoulCard iCard);
    SoulCard[] GetPartnerSoulCards(int iPartner);
    SoulCard[] GetSoulCards(eSoulCardDataTypeFlags iFlags, SoulCard[] iSoulCard = null);
    SoulCard GetSoulCard(int iPackID);
    SoulCard[] GetSoulCardWithCardID(int iCardID);
    bool RemoveSoulCard(int iPackID);
    int drawCardWithCoin { get; set; }
    SoulCard preDrawCard { get; set; }
    bool isAutoSellCard { get; set; }
    SummonerData GetSummonerData(int iIndex);
    byte FreeActivateAmount { get; set; }
    byte FreeDrawCardAmount { get; set; }
    ComboSkillData[] GetAllPassiveComboSkillData();
    ComboSkillData[] GetAllActiveComboSkillData();
    ComboSkillData[] GetAllActiveComboSkillDataOrderByQuality();
    ComboSkillData[] GetAllPassiveComboSkillDataOrderByQuality();
    ComboSkillData[] GetActiveComboSkillDataCanEquip();
    ComboSkillData[] GetPassiveComboSkillDataCanEquip();
    Texture GetFullSizeCard(int iCardID);
    /// <summary>
    /// Unlike GetFullSizeCard, which returns the texture, this one hands the texture to a callback.
    /// </summary>
    void RequestFullSizeCard(int iCardID, System.Action<Texture> iGetTexture);
    void LoadCollectionData();
    bool IsCollectionOK(int iSoulCardCollectionAmount, int iComboSkillCollectAmount);
    void SetCollectionData(int[] iIDList, bool bSoulCard);
    int[] GetSoulCardRecord();
    int[] GetComboSkillRecord();
    void RemoveNewComboSkillList();
    bool IsNewCombo(ComboSkillData iComboData);
    bool HasNewCombo { get; }
    int GetDrawCount();
}
