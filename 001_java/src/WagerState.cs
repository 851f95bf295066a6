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
