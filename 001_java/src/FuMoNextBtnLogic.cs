/*
 * Moves the FuMo list forward a page. If FuMo_Page exists it goes up by one, so 2 becomes 3, and
 * FuMo_IsSlide is set true; otherwise nothing happens.
 */
using UnityEngine;

public class FuMoNextBtnLogic : ButtonCustomLogic
{

    public FuMoNextBtnLogic() { }

    public override void CustomLogic(params object[] iArgs)
    {
        if (SafeManager.Instance.ContainsKey("FuMo_Page"))
        {
            //get current page
            int _currentPage = (int)SafeManager.Instance.Get("FuMo_Page");
            SafeManager.Instance.Set("FuMo_Page", _currentPage + 1);
            SafeManager.Instance.Set("FuMo_IsSlide", true);
        }
    }
}
