/// <summary>
/// Messages the home page broadcasts to the tool modules. No eMsgCode member stands for them, so
/// they take codes of their own, past eMsgCode's.
/// </summary>
public enum eToolModuleMsg
{
    SHOW_CONTACTS = 20710,      //payload (bool show): the customer-service contact button
}
