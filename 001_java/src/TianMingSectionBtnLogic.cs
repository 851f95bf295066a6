/*
 * Stores sectionNumber as TianMing_LastSection when clicked, unless the button is locked.
 */
#pragma warning disable 219

using UnityEngine;




public class TianMingSectionBtnLogic : ButtonCustomLogic
{
    public bool isLock;
    public int sectionNumber;

    public override void CustomLogic(params object[] iArgs)
    {
        if (!isLock)
        {
			SafeManager.Instance.Set("TianMing_LastSection", sectionNumber);
		}
	}
}
