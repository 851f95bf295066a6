/*
 * Reads the sub-function indices saved in PlayerPrefs through the home page service. It sends
 * message 99 with each index and true, with no target name, then message 219 to the tutorials
 * module.
 */
using UnityEngine;
using System.Collections.Generic;

public class SendUnlockGuide : ICommand {
    /// <summary>
    /// The data center is taken when the command is constructed, not at each Execute.
    /// </summary>
    IDataForGUI dc = DataModule.GetDataCenterForGUI();
    public SendUnlockGuide() {}
    public void Execute(params object[] iArgs) {
		List<byte> List = new List<byte>();
		List.AddRange(dc.homePageService.GetSubFunctionListInPlayerPrefs());
		if(List.Count>0)
		{
			foreach(byte index in List)
			{
				TeldatiaModuleManager.Instance.SendMessage(string.Empty, 99, new object[]{index,true});
			}
		}
		TeldatiaModuleManager.Instance.SendMessage(typeof(GUITutorialsModule).ToString(), 219, new object[]{});
    }
}
