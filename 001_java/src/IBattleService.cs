/// <summary>
/// Holds the battle lineup and the outcome of a fight. SetBattleResultData has two forms: one takes
/// reward experience, the other a section ID, win flag and item count. Both take reward equipment,
/// items, soul cards and new function events. ApplyBattleResultData takes no arguments, and speed,
/// manual and dialogue flags sit alongside.
/// </summary>
public interface IBattleService
{
    int[] battleArrayIDs { get; set; }

    Partner[] battleArray();

    int rewardEXP { get; set; }

    int rewardMoney { get; set; }

    /// <summary>
    /// 升級的主角
    /// </summary>
    Partner[] levelUpPartner { get; set; }

    void SetBattleResultData(int iRewardEXP, Equip[] iRewardEquip, Item[] iRewardItem, SoulCard[] iRewardSoulCard, NewFunctionEvent[] iNewFunctionEvent);

    void SetBattleResultData(int iSectionID, Equip[] iRewardEquip, Item[] iRewardItem, SoulCard[] iRewardSoulCard, bool iWinOrLose, int iItemCount, NewFunctionEvent[] iNewFunctionEvent);

    void ApplyBattleResultData();

    bool winOrLose { get; set; }

    int rewardItemCount { get; set; }

    Equip[] rewardEquip { get; set; }

    Item[] rewardItem { get; set; }

    ExpBarEffect[] expBarEffect { get; set; }

    bool isSpeedUp { get; set; }
    bool isManual { get; set; }
    bool isDialogueForever { get; set; }
}
