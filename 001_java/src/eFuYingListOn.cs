public enum eFuYingListOn
{
	SelfList,
	WagerList,
	TargetList	//another player's battles
}
