/// <summary>
/// Three view states: Approach at 0, Exit at 1 and Continued at 2.
/// </summary>
public enum ViewStatus
{
	Approach,
	Exit,
	Continued
}
