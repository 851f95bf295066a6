/*
 * Shows a system mail by storing its mailStruct under Mail_MailContent. The struct is assigned
 * through the field or the write-only setMailStruct property.
 */
using UnityEngine;
public class Mail_SystemButtonCustomLogic : ButtonCustomLogic
{		
	public MailStruct mailStruct;
	
	public Mail_SystemButtonCustomLogic()
	{
	}
	public override void CustomLogic( params object[] iArgs )
	{
		SafeManager.Instance.Set( eCommonString.Mail_MailContent.ToString(), mailStruct );
	}

	public MailStruct setMailStruct
	{
		set
		{
			mailStruct = value;
		}
	}
}
