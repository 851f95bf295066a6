/// <summary>
/// Messages the guide stages and the opening story send to the fighting screens. Broadcast like
/// eMsgCode: one that a fighting screen reads is that eMsgCode; the others are kept clear of
/// eMsgCode's values (and of eMsgOperate's).
/// </summary>
public enum HandledMsg
{
    StageStoryABattleFinished = 20100,  //payload (bool)
    EnablePackageGuideCore,             //payload (bool)
    EnableSkillGuideCore,               //payload (bool)
    EnablePosGuideCore,                 //payload (bool)
    EnableParticaleGuide,               //payload (bool)
    RoundAttackMode,                    //payload (Team, bool)
    RoundProtectMode,                   //payload (Team, bool)
    EnableGuideMask = eMsgCode.FightingButtonGuideActive, //payload (Team, bool), as L_Fighting_3D shows the skill pointer
    TianMingChatOpen = eMsgCode.TianMingChat, //payload (one chat line), as the fighting chat shows it
}
