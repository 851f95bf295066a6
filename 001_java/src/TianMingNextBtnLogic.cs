/*
 * When a page is stored, moves the TianMing page forward by one and sets TianMing_IsSlide; for
 * example, page 3 becomes 4.
 */
#pragma warning disable 219

using UnityEngine;




public class TianMingNextBtnLogic : ButtonCustomLogic
{
    public override void CustomLogic(params object[] iArgs)
    {
        if (SafeManager.Instance.ContainsKey("TianMing_Page"))
        {
			int tianMingPage = (int)SafeManager.Instance.Get("TianMing_Page");

			SafeManager.Instance.Set("TianMing_Page", tianMingPage + 1);
			SafeManager.Instance.Set("TianMing_IsSlide", true);
        }
    }
}
