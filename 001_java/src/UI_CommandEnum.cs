/*
 * Names UI commands in groups marked by layer banners: global screens, message show and close,
 * loading show and close, and fighting screens. No member has an explicit value, so each takes its
 * value from its position, counting from zero. Inserting a line therefore shifts every later
 * value, which matters wherever these values are kept as numbers.
 */
using UnityEngine;

public enum UI_CommandEnum
{
   //------------------------------第一個圖層--------------------------//
	UI_Global_Base,
	UI_Global_Story,
	UI_Global_Role,
	UI_Global_WuYing,
	UI_Global_FuMo,
	UI_Global_Soul,
    UI_Global_Home,
    //------------------------------第一個圖層--------------------------//
    //------------------------------第二個圖層--------------------------//
    UI_Message_Show,
    UI_Message_Close,
    //------------------------------第二個圖層--------------------------//
    //------------------------------第三個圖層--------------------------//
    UI_LoadingMsg_Show,
    UI_LoadingMsg_Close,
    //------------------------------第三個圖層--------------------------//
    //------------------------------第四個圖層--------------------------//
    UI_Global_Fighting_PVE,
    UI_Global_Fighting_PVE_With_ECoin,
    UI_Global_Fighting_PVE_ForceAttack,
    UI_Global_Fighting_PVE_ForceAttack_AfterDrink,
    UI_Global_Fighting_PVP,
    UI_Fighting_Normal,//一般
    UI_Fighting_Boss,//Boss
    UI_Fighting_PVP,//PVP
    UI_Fighting_Empty,//空
    UI_Fighting_PVEResult,
    UI_Fighting_PVPResult,
//------------------------------第四個圖層--------------------------//
//--------------------------------隔離--------------------//
    UI_Fighting_StoryApporach,
//-----------------------------第一個層圖層------------------//
    UI_Fighting_StoryExit,
   
    /// <summary>
    /// As the last member, this takes the value 24 from its position.
    /// </summary>
    UI_SpecialStore_Enter
}
