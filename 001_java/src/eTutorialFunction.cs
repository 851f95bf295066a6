/// <summary>
/// Function IDs reported by GameFunctionTutorialFinishedCommand for tutorials; each keeps the value
/// of the eSubFunction tutorial flag it finishes.
/// </summary>
public enum eTutorialFunction
{
	ExpTutorial1 = eSubFunction.PartnerExpTutorial,
}
