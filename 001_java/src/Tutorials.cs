/// <summary>
/// The tutorials a screen starts through GUITutorialsModule, by unlock function id (the
/// eSubFunction of the tutorial, as the formation room passes eSubFunction.FormationTutorial).
/// </summary>
public enum Tutorials : sbyte
{
    Tut_030 = (sbyte)eSubFunction.PartnerExpTutorial,   //entering the partner trainer
}
