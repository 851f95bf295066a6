/// <summary>
/// None is -1, so the real effects start at 0 and Max equals their count, here 6.
/// </summary>
public enum AnimationEffectType
{
    None = -1,
    NewComboSkillTake,
    NewCardTake,
    NewCharacterTake,
    NewAchievement,
    NewVipLvUpgrade,
    FormationUpgrade,
    /// <summary>
    /// Max is a count sentinel, not an effect; keep it last so it stays equal to the number of
    /// effects.
    /// </summary>
    Max,
    // The animation dialog's name for the combo (linked) skill effect; after Max so Max keeps its number.
    NewRelationTake = NewComboSkillTake,
}
