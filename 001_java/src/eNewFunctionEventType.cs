/// <summary>
/// NewFunctionEvent.type, as BattleService applies the events a fight result brings. The values
/// follow the order BattleService handles them in; 0 (unlocked functions) and 2 (new equips, cards
/// and partners) are read the same way by Evnenia_Story_BookList, and 6, which BattleService leaves
/// alone, is the FuMo boss event the result screens look for.
/// </summary>
public enum eNewFunctionEventType
{
	NewFunctionEvent = 0,
	ResetChallengeCount = 1,
	ObtainNewResource = 2,
	ObtainSectionChapterOver = 3,
	StoryNewOpen = 4,
	SectionNewOpen = 5,
	ActivityPutOut = 7,
	ChangeCatName = 8,
}
