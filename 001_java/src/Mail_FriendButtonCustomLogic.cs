/*
 * Opens a friend mail. It stores the sender id under Mail_FriendID and the mail serial under
 * Mail_OpenMailID, which the friend accept and reject buttons read later. It then has
 * GUICommandModule run WuYingPlayerDeital for the sender.
 */
using UnityEngine;
public class Mail_FriendButtonCustomLogic : ButtonCustomLogic
{
	public MailStruct mailStruct;

	public Mail_FriendButtonCustomLogic()
	{
	}
	public override void CustomLogic( params object[] iArgs )
	{
        SafeManager.Instance.Set(eCommonString.Mail_FriendID.ToString(), mailStruct.senderPlayerID);
        SafeManager.Instance.Set(eCommonString.Mail_OpenMailID.ToString(), mailStruct.mailSerialID);
		GUICommandModule _GuiModule = (GUICommandModule) TeldatiaModuleManager.Instance.FindModule< GUICommandModule >();
		_GuiModule.ExecuteCommand( typeof(WuYingPlayerDeital).ToString(), mailStruct.senderPlayerID );
	}
	
	public MailStruct setMailStruct
	{
		set
		{
			mailStruct = value;
		}
	}
}
