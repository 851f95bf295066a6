/*
 * Shows a dialog with only a confirm button, with the string stored under "Command_Use_Str" as its
 * message (empty if absent), then removes that key.
 */
using System.Collections.Generic;
using UnityEngine;


public class DialogMsg_ChangeToItem : ICommand
{
	private IDataForGUI DC;
	public void Execute(params object[] iArgs)
	{
		string t_des = (string)SafeManager.Instance.Get("Command_Use_Str", string.Empty);
		
		DC = DataModule.GetDataCenterForGUI();
		DC.GetDialogController().ShowDialog(string.Empty, t_des, DC.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty, 0, false);
		SafeManager.Instance.Remove("Command_Use_Str");
	}
}
