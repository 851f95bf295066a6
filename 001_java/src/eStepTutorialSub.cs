/// <summary>
/// Tutorial steps reported by GameFunctionTutorialFinishedCommand from inside a feature; each keeps
/// the value of the eSubFunction whose "new" flag the step clears (Evnenia_Soul_EquipSoulCardSkill
/// clears CardEquip when it reports ComboSkillEquip).
/// </summary>
public enum eStepTutorialSub
{
	ComboSkillEquip = eSubFunction.CardEquip,
}
