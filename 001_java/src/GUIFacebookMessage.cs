/// <summary>
/// Messages to GUIFacebookModule; each is the eMsgCode member it handles.
/// </summary>
public enum GUIFacebookMessage
{
    /// <summary>Signs in to Facebook and offers to bind (or switch to) that account.</summary>
    SignIn = eMsgCode.FB_CheckBindingAccount,
}
