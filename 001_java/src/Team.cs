/// <summary>
/// Two sides: Player at 0 and Opponent at 1, so the default value is Player.
/// </summary>
public enum Team 
{
	Player,
	Opponent
}
