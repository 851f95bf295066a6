/*
 * Opens the Line show-off message view, or disables the Line tab when sharing is banned. The ban
 * is fixed once, when the command object is created, from the Line access token and the account
 * binding type.
 */
using System;


public class UI_LineShowOffMessage : ICommand
{
    private bool isBanShowOff;
    /// <summary>
    /// Field initializers run before the constructor body, so both checks are taken at
    /// construction; later token or binding changes do not reach this instance.
    /// </summary>
    private bool isNotGetAccessToken = LineSDK_PORPG.instance.AccessToken == string.Empty;
    /// <summary>
    /// Any binding type other than FB counts as not bound.
    /// </summary>
    private bool isNotBindingAccount = !(BeforeGameManager.instance.GetBindingType() == BindingType.FB);

    public UI_LineShowOffMessage()
    {
        // Sharing is banned if either check holds.
        this.isBanShowOff = isNotGetAccessToken || isNotBindingAccount;
    }

    public void Execute(params object[] iArgs)
    {
        // A null array and an array with more than one element are rejected before the ban is
        // checked.
        if(iArgs == null)
        {
            throw new ArgumentNullException("There is no argument!");
        }
        if(iArgs.Length > 1)
        {
            throw new ArgumentException("It's too more content!");
        }
        // When banned, sends TopTab_DisableLineB under DataModule's type name and returns without
        // storing anything or changing the view.
        if(this.isBanShowOff)
        {
            TeldatiaModuleManager.Instance.SendMessage(typeof(DataModule).ToString(),
                                                   QCommand.TopTab_DisableLineB);
            return;
        }
        else
        {
            // The single argument is stored for the message view before it is opened.
            SafeManager.Instance.Set("LineTypeOfShowOffMessage", iArgs[0]);
            TeldatiaGUIManager.Instance.ChangeView("TMessage", string.Empty, string.Empty,
                                               "Global", "V_Global_MessageLine");
        }
    }
}
