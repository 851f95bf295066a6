/// <summary>
/// Sends an account login message to LoginModule with the account and password stored in
/// SafeManager, or shows an error dialog when either of them is empty.
/// </summary>
public class GUILoginCmd : GUICommandBase
{
    public GUILoginCmd(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }

    public override void Execute(params object[] iArgs)
    {
        // Both values are read as strings from SafeManager under the login keys.
        string _account = SafeManager.Instance.Get("LoginAccount", null).ToString();
        string _password = SafeManager.Instance.Get("LoginPassword", null).ToString();

        // Only a non-empty account and password pair is sent.
        if (_account != string.Empty && _password != string.Empty)
        {
            TeldatiaModuleManager.Instance.SendMessage(typeof(LoginModule).ToString(), (int)DataModuleMsgToKey.eType.sendAccountLogin, new object[] { _account, _password });
        }
        else
        {
            dataCenter.GetDialogController().ShowDialog("帳號密碼錯誤", "帳號密碼為空值請重新填入", "確認", string.Empty, string.Empty, string.Empty, string.Empty, 0, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);
        }
    }
}
