//提示訊息對應的提示文字
public enum eTips
{
    /// <summary>
    /// none is 0, the default, and the other members count up from 1.
    /// </summary>
    none,
    TianMingTips,
    FuMoTips,
    SpecialStoreTips,
    WuYingTips,
    FuYingTips,
    FormationTeacherTips,
    SoulCardTips,

    RoleEquipStrengthenTips,

}
