/// <summary>
/// Apply battle result to DataCenter.
/// </summary>
public class ApplyBattleResultToDC : ICommand
{
    /// <summary>
    /// Set once by the constructor and used by every Execute call.
    /// </summary>
    private IDataForGUI dataModule = null;
    
    /// <summary>
    /// Initializes a new instance of the <see cref="ApplyBattleResultToDC"/> class.
    /// </summary>
    public ApplyBattleResultToDC(IDataForGUI iModule)
    {
        dataModule = iModule;
    }

    /// <summary>
    /// Execute the specified commands.
    /// </summary>
    /// <param name="iArgs">
    /// iArgs is not used.
    /// </param>
    public void Execute(params object[] iArgs)
    {
        // Throws if the module passed in was null.
        dataModule.ApplyBattleResultData();
    }

}
