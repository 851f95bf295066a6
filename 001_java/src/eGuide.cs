/// <summary>
/// Steps of the new player guide (IGuideService.progress): the opening story
/// (GuideSerivice.eProgress._STEP_1), the first partner fight, and the home page, which sets the
/// last step (3) when its guide ends.
/// </summary>
public enum eGuide
{
    PARTNERHIT = 2,     //the opening chat ended: the first partner fight
    ENUMEND = 3,        //the last guide step (the home page's); past it the guide is done
}
