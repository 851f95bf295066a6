/// <summary>
/// Messages the guide stages and the opening story send to the fighting screens. Broadcast like
/// eMsgCode, so the values are kept clear of eMsgCode's (and of eMsgOperate's).
/// </summary>
public enum HandledMsg
{
    StageStoryABattleFinished = 20100,  //payload (bool)
    EnablePackageGuideCore,             //payload (bool)
    EnableSkillGuideCore,               //payload (bool)
    EnablePosGuideCore,                 //payload (bool)
    EnableGuideMask,                    //payload (Team, bool)
    EnableParticaleGuide,               //payload (bool)
    RoundAttackMode,                    //payload (Team, bool)
    RoundProtectMode,                   //payload (Team, bool)
    TianMingChatOpen = eMsgCode.TianMingChat, //payload (one chat line), as the fighting chat shows it
}
