/// <summary>
/// Settings of the soul card screens.
/// </summary>
public static class Soul_Data_Setting
{
    /// <summary>
    /// The soul card tutorials a screen ends with GameFunctionTutorialFinishedCommand, by the
    /// eSubFunction whose "new" flag it clears with them.
    /// </summary>
    public enum BLOCK_TUTORIAL
    {
        CardEquipTutorial = eSubFunction.CardEquip,
        CardActiveTutorial = eSubFunction.CardActiveTutorial,
    }
}
