/*
 * Moves the FuMo list back a page. If FuMo_Page exists it goes down by one, so 3 becomes 2, and
 * FuMo_IsSlide is set true; otherwise nothing changes.
 */
using UnityEngine;

public class FuMoProgressBtnLogic : ButtonCustomLogic
{

    public FuMoProgressBtnLogic() { }

    public override void CustomLogic(params object[] iArgs)
    {
        if (SafeManager.Instance.ContainsKey("FuMo_Page"))
        {
            //get current page
            int _currentPage = (int)SafeManager.Instance.Get("FuMo_Page");
            SafeManager.Instance.Set("FuMo_Page", _currentPage - 1);
            SafeManager.Instance.Set("FuMo_IsSlide", true);
        }
    }
}
