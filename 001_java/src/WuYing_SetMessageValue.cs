/*
 * Writes a message into the first member of one text and refreshes it; it does nothing while the
 * text is unassigned.
 */
using UnityEngine;

public class WuYing_SetMessageValue : MonoBehaviour
{
	public TeldatiaUIText MessageValue;

	public void SetValue(string message)
	{
		if (MessageValue == null)
			return;
		
		MessageValue.textMember[0].attentionData = message;
		MessageValue.SetTextColorAndContent();
	}
}
