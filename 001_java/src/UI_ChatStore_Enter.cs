/*
 * Switches TInfo2 to the ChatRoom module's V_Chat_World_TInfo2 view and ignores any arguments.
 */
using UnityEngine;

public class UI_ChatStore_Enter : ICommand
{
	public UI_ChatStore_Enter()
	{
	}
	
	public void Execute(params object[] iArgs)
	{
        TeldatiaGUIManager.Instance.ChangeView("TInfo2", string.Empty, string.Empty, "ChatRoom", "V_Chat_World_TInfo2");
	}
}
