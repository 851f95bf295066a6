/// <summary>
/// Interface messages: the message dialog (GUIMessageModule) and the two pages that follow login
/// (GUIModule). Each is the eMsgCode of the same call (MessageCall, LoginBonusCall, NormalLoginCall).
/// </summary>
public enum eUIMessage
{
    ShowMsgDialog = (int)eMsgCode.MessageCall,              //payload (eUIMessageType, fields of that type)
    ShowLoginBonusCheck = (int)eMsgCode.LoginBonusCall,     //open the login bonus page
    ShowNormalLoginCheck = (int)eMsgCode.NormalLoginCall,   //go on to the home page
}
