/// <summary>
/// Two types with explicit values: Reward at 0 and Achievement at 1.
/// </summary>
public enum eAchievementType
{
    Reward = 0,
    Achievement = 1
}
