/*
 * Shows message pages and the loading overlay when it receives eUIMessage.ShowMsgDialog.
 * MessageHandle reads the layout type from iObject[0] and copies that layout's fields from fixed
 * positions into SafeManager under BE_Message_* keys. It then runs UI_Message_Show, or
 * UI_LoadingMsg_Show, so the view can read them. Keys that a layout does not write keep whatever
 * an earlier message stored there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 模組名稱,每個模組名稱都不能重複,一個模組通常需要一組專屬的數據和方法
/// </summary>
public class GUIMessageModule : GUIBaseModule 
{
	//測試用暫存int
	public int tempCount;

	public GUIMessageModule()
	{
		
	}

	/// <summary>
	/// 將測試字串轉換為參數所需要的格視，回傳給事件參數
	/// </summary>
	/// <returns></returns>
	public string GetStr()
	{
		string returnStr = string.Empty;
		// Joins 0 to tempCount-1 with '#' between them: tempCount 3 gives "0#1#2", and 0 or less
		// gives an empty string.
		for (int i = 0; i < tempCount; i++)
		{
			if (i < tempCount - 1)
			{
				returnStr += i.ToString() + "#";
			}
			else
			{
				returnStr += i.ToString();
			}
		}
		return returnStr;	
	}

	/// <summary>
	/// Only ShowMsgDialog is handled. Other codes, a null payload or a null first entry return
	/// without effect.
	/// </summary>
	public override void MessageHandle(int iMsgCode, string iSender, params object[] iObject)
	{
		if (iMsgCode == (int)eUIMessage.ShowMsgDialog)
		{
			if (iObject == null)
			{
				return;
			}
			//判斷訊息類型
			eUIMessageType iType = eUIMessageType.None;

			if (iObject[0] == null)
			{
				return;
			}
			else
			{
				// The unbox needs iObject[0] to hold an int value.
				iType = (eUIMessageType)((int)iObject[0]);
			}

			//換頁
			if (iType == eUIMessageType.MsgFullDialog)
			{
				//讀取訊息資訊
				SafeManager.Instance.Set("BE_Message_Type", iType);
				// Full layout: 1 title, 2 content, 3 consumed item, 4 command button text, 5
				// command name, 6 back button text. Each entry is converted with ToString.
				SafeManager.Instance.Set("BE_Message_Title", iObject[1].ToString());
				SafeManager.Instance.Set("BE_Message_Content", iObject[2].ToString());
				SafeManager.Instance.Set("BE_Message_ConsumeItem", iObject[3].ToString());
				//按鈕
				SafeManager.Instance.Set("BE_Message_BtnWithCommandText", iObject[4].ToString());
				SafeManager.Instance.Set("BE_Message_BtnCommand", iObject[5].ToString());
				SafeManager.Instance.Set("BE_Message_BtnWithBackText", iObject[6].ToString());

				commandSystem.Execute(UI_CommandEnum.UI_Message_Show.ToString());
			}
			//換頁（一個按鈕版本）
			else if (iType == eUIMessageType.NormalMsg)
			{
				//讀取訊息資訊
				SafeManager.Instance.Set("BE_Message_Type", iType);
				// Same as the full layout without the consumed item, so positions shift down by
				// one: 3 command text, 4 command, 5 back text.
				SafeManager.Instance.Set("BE_Message_Title", iObject[1].ToString());
				SafeManager.Instance.Set("BE_Message_Content", iObject[2].ToString());
				//按鈕
				SafeManager.Instance.Set("BE_Message_BtnWithCommandText", iObject[3].ToString());
				SafeManager.Instance.Set("BE_Message_BtnCommand", iObject[4].ToString());
				SafeManager.Instance.Set("BE_Message_BtnWithBackText", iObject[5].ToString());

				commandSystem.Execute(UI_CommandEnum.UI_Message_Show.ToString());
			}
			//換頁（只有內容文字和返回按鈕版本）型態
			else if (iType == eUIMessageType.CheckMsg)
			{
				//讀取訊息資訊

				SafeManager.Instance.Set("BE_Message_Type", iType);
				TeldatiaDebug.Log("iObject[1].ToString() : "+iObject[1].ToString());
				// The check layout carries only content at 1 and back button text at 2. Title and
				// command keys keep their previous values.
				SafeManager.Instance.Set("BE_Message_Content", iObject[1].ToString());
				//按鈕
				SafeManager.Instance.Set("BE_Message_BtnWithBackText", iObject[2].ToString());

				commandSystem.Execute(UI_CommandEnum.UI_Message_Show.ToString());
			}
			/*換頁（有Icon型態）型態-包含一個城鎮的快捷*/
			else if (iType == eUIMessageType.TipMsgWithLink)
			{
				//讀取訊息資訊

				SafeManager.Instance.Set("BE_Message_Type", iType);
				// Tip layouts put an icon asset id at 2 and tip text at 3. The linked version adds
				// command text, command and back text at 4 to 6, while the plain one has only back
				// text at 4.
				SafeManager.Instance.Set("BE_Message_Title", iObject[1].ToString());
				SafeManager.Instance.Set("BE_Message_TipIconAssid", iObject[2].ToString());
				SafeManager.Instance.Set("BE_Message_TipText", iObject[3].ToString());
				//按鈕
				SafeManager.Instance.Set("BE_Message_BtnWithCommandText", iObject[4].ToString());
				SafeManager.Instance.Set("BE_Message_BtnCommand", iObject[5].ToString());
				SafeManager.Instance.Set("BE_Message_BtnWithBackText", iObject[6].ToString());

				commandSystem.Execute(UI_CommandEnum.UI_Message_Show.ToString());
			}
			/*換頁（有Icon型態）型態*/
			else if (iType == eUIMessageType.TipMsg)
			{
				//讀取訊息資訊

				SafeManager.Instance.Set("BE_Message_Type", iType);
				SafeManager.Instance.Set("BE_Message_Title", iObject[1].ToString());
				SafeManager.Instance.Set("BE_Message_TipIconAssid", iObject[2].ToString());
				SafeManager.Instance.Set("BE_Message_TipText", iObject[3].ToString());
				//按鈕
				SafeManager.Instance.Set("BE_Message_BtnWithBackText", iObject[4].ToString());

				commandSystem.Execute(UI_CommandEnum.UI_Message_Show.ToString());
			}
			
			//LoadingMsg
			else if (iType == eUIMessageType.Loading)
			{
				bool isClose = false;
				//如果不是文字敘述,表示關閉訊息群組
				if (iObject[1].GetType() == typeof(bool))
				{
					// A boxed true at position 1 is a close request. A boxed false shows the
					// loading page again without changing BE_Message_LoadingText. Any other value
					// becomes the new loading text.
					isClose = (bool)iObject[1];
				}
				else
				{
					SafeManager.Instance.Set("BE_Message_LoadingText", iObject[1].ToString());
				}
				
				if (!isClose)
				{			
					commandSystem.Execute(UI_CommandEnum.UI_LoadingMsg_Show.ToString());
				}
				else
				{
					RemovingLoadMsg();
				}
			}
		}
	}
	
	//需要等待遊戲狀態判斷回傳才能關掉的Loading
	public void RemovingLoadMsg()
	{
		// Starts the coroutine by its method name, so the string must match RemovingLoadMsgList
		// exactly.
		StartCoroutine("RemovingLoadMsgList");
	}
	
	public IEnumerator RemovingLoadMsgList()
	{
		while (true)
		{
			// Waits one WaitForSeconds of the current frame's deltaTime, then leaves the loop and
			// stops the coroutine by name.
			yield return new WaitForSeconds(Time.deltaTime);
			break;
		}
		StopCoroutine("RemovingLoadMsgList");
	}
}
