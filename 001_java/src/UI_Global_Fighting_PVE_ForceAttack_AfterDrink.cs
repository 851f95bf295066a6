/*
 * Sets the static count of forced attacks to send to the remaining-times limit, then runs
 * UI_Global_Fighting_PVE_ForceAttack through the command system.
 */
using UnityEngine;

/// <summary>
/// Global的強襲挑戰連結
/// </summary>
public class UI_Global_Fighting_PVE_ForceAttack_AfterDrink : ICommand
{
    public void Execute(params object[] iArgs)
    {
        Evnenia_Story_SectionList.StaticMultiForceNum_WillSendToServer = Evnenia_Story_SectionList.Static_MultiForce_LeftFightTimes_LimitByMax;

        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_Fighting_PVE_ForceAttack).ToString());
    }
}
