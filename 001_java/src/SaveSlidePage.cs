/*
 * Receives a slide page index and routes it by the m_target chosen on the component. The partner
 * page is stored in SafeManager under "SelectPartner". The soul page is forwarded to
 * GUISoulModule.SelectSoulSlide when that module is found.
 */
using UnityEngine;

public class SaveSlidePage : MonoBehaviour
{
    public SlideTarget m_target;
    public enum SlideTarget
    {
        Role_SelectPartner, 
        Soul_SelectSoulSlide, 
    };

    public void GetSlidePage(int iPage)
    {
        switch (m_target)
        {
            case SlideTarget.Role_SelectPartner:
                SafeManager.Instance.Set("SelectPartner", iPage);
                break;
            case SlideTarget.Soul_SelectSoulSlide:
                GUISoulModule _GUISoulModule = TeldatiaModuleManager.Instance.FindModule<GUISoulModule>() as GUISoulModule;
                if (_GUISoulModule != null)
                {
                    _GUISoulModule.SelectSoulSlide(iPage);
                }
                break;
            default:
                Debug.Log(typeof(SaveSlidePage).ToString() + " has not target.");
                break;
        }
    }
}
