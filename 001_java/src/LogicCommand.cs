/// <summary>
/// Message codes the soul card review and the tutorial button send and read. Where a module
/// handles the same message under another name, the code is that one; the others take codes of
/// their own, past eMsgCode's.
/// </summary>
public static class LogicCommand
{
    public enum eLogicCommand
    {
        GUI_TUTORIALANIMA_UNPAUSE = eMsgCode.FinishTutorialStep,   //GUITutorialsModule: payload ([bool isError, int button hash])
        GET_QUEUEANIMA_COMPLETE = eMsgCode.ShowOffOver,            //the queued show-off view closed
        GUITUTORIAL_ACTIVE_FALSE = 20700,                          //the normal draw's tutorial is over: the draw screen may start the super draw's
        DESTROY = 20701,                                           //the soul card review closed
    }

    public enum EventTriggerCommand
    {
        ON_CLICK = 20702,                                          //the review was tapped: go on to the next step
    }
}
