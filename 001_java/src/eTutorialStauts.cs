/*
 * Numbers five tutorial states explicitly, from GuideStart (0) to InTeaching (4).
 */
using UnityEngine;
//是否顯示教學內容
public enum eTutorialStauts
{
    GuideStart = 0,
    OPState_1   = 1,
    OPState_2  = 2,
    EDState   = 3,
    InTeaching = 4,
}
