/*
 * Rejects a friend-request mail by sending MailFriendResultCommand the choice byte 0 together with
 * the mail id stored earlier under Mail_OpenMailID.
 */
using UnityEngine;
public class MailFriendDeleteBtnLogic : ButtonCustomLogic
{
	private byte friendButton = 0; //0:拒絕, 1:同意, 2:封鎖

	public MailFriendDeleteBtnLogic()
	{
	}
	public override void CustomLogic( params object[] iArgs )
	{
        int _mailID = (int)SafeManager.Instance.Get(eCommonString.Mail_OpenMailID.ToString());

        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(MailFriendResultCommand).ToString(), friendButton, _mailID);
	}
}
