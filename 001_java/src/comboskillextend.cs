/*
 * Reports whether a combo skill's comboSkillID appears in the given list of new skill IDs. A null
 * or empty list gives false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
internal static class comboskillextend
{
    //判断新开技能 new
    public static bool IsNew(this ComboSkillData CSD, List<int> comboList)
    {
        if (comboList == null || comboList.Count <= 0)
        {
            return false;
        }
        if (comboList.Contains(CSD.comboSkillID))
        {
            return true;
        }
        return false;
    }
    
}
