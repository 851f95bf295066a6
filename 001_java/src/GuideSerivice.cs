/// <summary>
/// Steps of the new-player guide as IGuideService.progress counts them: 0 is a new player, 1 the
/// first opening chat (Evnenia_Guide_Chat's OP1).
/// </summary>
public static class GuideSerivice
{
    public enum eProgress
    {
        _STEP_1 = 1,
    }
}
