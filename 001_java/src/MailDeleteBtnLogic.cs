/*
 * Deletes a mail: shows a loading overlay with a random tip, disables touch, then runs
 * MailDeleteCommand for mail_id. mail_id stays -1 until it is assigned directly or through the
 * write-only MAIL_ID property.
 */
using UnityEngine;
public class MailDeleteBtnLogic : ButtonCustomLogic
{
	public int mail_id = -1;
	
	public MailDeleteBtnLogic()
	{
	}
	public override void CustomLogic( params object[] iArgs )
	{
        IDataForGUI dataCenter = DataModule.GetDataCenterForGUI();
        NpcChatData npcChatData = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
        string _context = (npcChatData != null) ? npcChatData.context : string.Empty;
        dataCenter.GetDialogController().ShowLoading(_context);
        TeldatiaGUIManager.Instance.SetTouchStatus(false);
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(MailDeleteCommand).ToString(), mail_id);
	}
	public int MAIL_ID
	{
		set
		{
			mail_id = value;
		}
	}
}
