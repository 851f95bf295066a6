/// <summary>
/// Two sides: Left at 0 and Right at 1.
/// </summary>
public enum eFuYingTeam
{
	Left,
	Right
}
