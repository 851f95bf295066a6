public enum eFuYingListOn
{
	SelfList,
	WagerList	
}
