/// <summary>
/// State of the player's wager on one FuYing battle (FuYingService, Evnenia_FuYing_WagerList); the
/// nested FuYingWagerActionCommand.WagerState is another enum, the pay type a wager is sent with.
/// </summary>
public enum WagerState
{
	None,
	Yet,
	CanWager,
	Left,
	Right,
	Past,
	Replay
}
