/// <summary>
/// The tutorial messages the formation room sends to GUITutorialsModule (its MessageHandle's case
/// numbers).
/// </summary>
public enum DialogMessageHandleType
{
    DisplayFormationTutorial = 218,     //start the tutorials of the functions: (sbyte[] function IDs, null, null)
    FormationTutorialOver = 221,        //the tutorial is over: clear the tutorial GUI
}
