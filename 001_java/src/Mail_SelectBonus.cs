/*
 * Switches mail to the bonus tab by storing eMailType.Bonus as both the shown tab and the list
 * type.
 */
using UnityEngine;
public class Mail_SelectBonus : ICommand
{
	public Mail_SelectBonus()
	{
	}
	
	public void Execute( params object[] iArgs )
	{
		SafeManager.Instance.Set( eCommonString.Mail_Switch_Tab.ToString(), eMailType.Bonus );
        SafeManager.Instance.Set(eCommonString.Mail_GetListType.ToString(), eMailType.Bonus);
	}
}
