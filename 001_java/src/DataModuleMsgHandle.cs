/// <summary>
/// Message callback: an int code, a sender name and any number of arguments.
/// </summary>
public delegate void DataModuleMsgHandle(int iMsgCode, string iSender, params object[] iObject);
