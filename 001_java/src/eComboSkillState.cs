/// <summary>
/// Combo skill states with explicit values 0, 1 and 2.
/// </summary>
public enum eComboSkillState
{
    Non = 0,
    Collection = 1,
    Finish = 2
}
