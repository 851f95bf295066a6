namespace Evnenia.Base
{
	/// <summary>
	/// The namespaced name some files give the screen base class; its static helpers
	/// (ChangeTextForGameObject, ChangeIconListForGameObject, ...) are reached through it.
	/// </summary>
	public class Evnenia_Base_Display : global::Evnenia_Base_Display
	{
	}
}
