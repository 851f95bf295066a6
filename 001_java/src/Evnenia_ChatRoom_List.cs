/*
 * Hooks the chat list object to the data center's message stream. Each NewMsgComing notice is
 * forwarded to a ChatObjController on the same object, which is added if absent, and other message
 * codes are ignored. DoDestroy removes the handler that DoStart added, so the two should be called
 * once each.
 */
using UnityEngine;

/// <summary>
/// 聊天室ＵＩ
/// </summary>
public class Evnenia_ChatRoom_List : Evnenia_Base_Display, IDataCenterAdhesives
{
    private ChatObjController _Controller;
	public void DoStart(UnityEngine.GameObject targetObject, object datacenter, string attentionData)
	{
		this.DC.OnMessageHandle += this.OnMessageHandle;
        _Controller = targetObject.GetComponent<ChatObjController>();

        if (_Controller == null)
        {
            _Controller = targetObject.AddComponent<ChatObjController>();
        }
	}

	public void DoGetMethod(UnityEngine.GameObject targetObject, object datacenter, string attentionData)
	{
	}

	public void DoDestroy()
	{
		this.DC.OnMessageHandle -= this.OnMessageHandle;
	}

	// message handle
	public void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
	{
		switch (iMsgCode)
		{
			case (int)MsgToGUI.eMsgToGUI.NewMsgComing:
                _Controller.NewMsgIsComeing();								                
				break;
		}
	}	
}
