/*
 * Stores a preset value under saveType. saveString wins when both values are set; otherwise
 * saveInt is stored unless it is -2, which means no int. An empty saveType stores nothing.
 */
#pragma warning disable 219

using UnityEngine;

public class SaveDataBtnLogic : ButtonCustomLogic
{

    public string saveType = string.Empty;
    public string saveString = string.Empty;
    public int saveInt = -2;

    public override void CustomLogic(params object[] iArgs)
    {
        if (saveType != string.Empty && saveString != string.Empty)
        {
            SafeManager.Instance.Set(saveType, saveString);
        }
        else if (saveType != string.Empty && saveInt != -2)
        {
            SafeManager.Instance.Set(saveType, saveInt);
        }
    }
}
