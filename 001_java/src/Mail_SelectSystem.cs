/*
 * Switches mail to the system tab by storing eMailType.System as both the shown tab and the list
 * type.
 */
using UnityEngine;
public class Mail_SelectSystem : ICommand
{
	public Mail_SelectSystem()
	{
	}
	
	public void Execute( params object[] iArgs )
	{
        SafeManager.Instance.Set( eCommonString.Mail_Switch_Tab.ToString(), eMailType.System );
        SafeManager.Instance.Set( eCommonString.Mail_GetListType.ToString(), eMailType.System );
	}
}
