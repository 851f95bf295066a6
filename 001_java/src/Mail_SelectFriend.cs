/*
 * Switches mail to the friend tab by storing eMailType.Friend as both the shown tab and the list
 * type.
 */
using UnityEngine;
public class Mail_SelectFriend : ICommand
{
	public Mail_SelectFriend()
	{
	}
	
	public void Execute( params object[] iArgs )
	{
        SafeManager.Instance.Set( eCommonString.Mail_Switch_Tab.ToString(), eMailType.Friend );
        SafeManager.Instance.Set( eCommonString.Mail_GetListType.ToString(), eMailType.Friend );
	}
}
