/*
 * Declares the VIP service: the current level, level lookup from VIP experience, VIP data, and
 * per-level values such as rates, refresh counts, time scales and auto-feature levels.
 */
using UnityEngine;

public interface IVIPService 
{
    int vip { get; }
    void SetVIPLevel();
    int GetVIPLevel(int iVipExp);
    VIPData GetVIPData();
    VIPData[] GetVIPSourceData();
    byte isBilling { get; set; }
    int GetEnchCrit();
    int GetTainMingRefresh();
    int GetFuMoBossChance();
    int GetFuMoBossWackupChance();
    int GetFuMoListRefresh();
    int GetEnchSumPercent();
    int GetEvoRepercentAmount();
    bool CanAutoSellCard();
    int GetAutoSellCardLevel();
    float GetTimeScale();
    float GetFuMoTimeScale();
    int GetFreeStudyCount();
    int GetAutoStrengthenLevel();
    int GetAutoSoulStrengthenLevel();
}
