using UnityEngine;

/// <summary>
/// Moves the mail list one page forward, as MailNextBtnLogic does for its button. Does nothing until
/// a page has been stored; the list view clamps the page and redraws on the slide flag.
/// </summary>
public class MailNextBtnCMD : GUICommandBase
{
    public MailNextBtnCMD(IGUICommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule)
    {
    }

    public override void Execute(params object[] iArgs)
    {
        if (SafeManager.Instance.ContainsKey(Evnenia_Data_Setting.Mail_Page))
        {
            int _currentPage = (int)SafeManager.Instance.Get(Evnenia_Data_Setting.Mail_Page);
            SafeManager.Instance.Set(Evnenia_Data_Setting.Mail_Page, _currentPage + 1);
            SafeManager.Instance.Set(Evnenia_Data_Setting.Mail_IsSlide, true);
        }
    }
}
