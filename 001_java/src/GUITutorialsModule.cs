/*
 * Runs a message-driven tutorial that alternates chat steps and animation steps. Message 218
 * starts it: the queue of TutorialsMember is built from unlock data, and the first member's chat
 * is shown. Chat lines go out one at a time on FightingChatReady and 34. An empty chat queue then
 * calls finishFirstChat once, or else moves on to that member's animation. Message 220 advances to
 * the next member, and CallClearTGUI ends the tutorial. CallChat only peeks the current member and
 * CallAnima dequeues it, so each member is used by both steps before it is removed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.weldanix.corgi.protocol;

public class GUITutorialsModule : GUIBaseModule {
	/// <summary>
	/// Separates parallel entries in unlockChatID and unlockAnima; for example, "5@7" with "A@B"
	/// yields members (5,"A") and (7,"B").
	/// </summary>
	private const char splitChat = '@';
	private Queue allTutorials
	{
		set
		{
			_allTutorials = value;
			if(null == _allTutorials)
			{
				TeldatiaDebug.LogWarning("_allTutorials : Null");
			}
		}
		get
		{
			return _allTutorials;
		}
	}
	
	private Queue _allTutorials;
	private Queue thisTimeChat;
	private System.Action finishFirstChat = null;
	private System.Action endTutorial = null;

	private bool isRunning = false;

	/// <summary>
	/// Message codes other modules send here; TutorialSubFunction moves a running tutorial on to
	/// its next step, as 220 does.
	/// </summary>
	public enum CommandID
	{
		TutorialSubFunction = 220,
	}

	public class TutorialsMember
	{
		public int chatID = -1;
		public string animaID = string.Empty;
	}
	
	void Start()
	{
		DefaultSetting();
	}
	
	void OnDestroy()
	{
		DefaultSetting();
	}
	
	private void DefaultSetting()
	{
		finishFirstChat = null;
		allTutorials = null;
		thisTimeChat = null;
		isRunning = false;
	}
	
	/// <summary>
	/// Uses the first unlock function whose chat and animation fields are both not "-1". The two
	/// fields are split and paired by index, and pairs with an empty part are dropped. allTutorials
	/// must already be non-null, as case 218 ensures.
	/// </summary>
	public void GetChatID(sbyte[] _unlockFuc)
	{
		UnlockFunctionData tempData = null;
		foreach(sbyte _fuc in _unlockFuc)
		{
			tempData = dataCenter.LoadSourceData<UnlockFunctionData>().Where(_Data => _Data.unlockFunctionID == _fuc).FirstOrDefault();
			
			if(tempData.unlockChatID != (-1).ToString() && tempData.unlockAnima != (-1).ToString())
				break;
			else
				tempData = null;
		}
		
		if(tempData != null)
		{
			string[] tempSplitChat = tempData.unlockChatID.Split(splitChat);
			string[] tempSplitAnima = tempData.unlockAnima.Split(splitChat);
			
			// On a length mismatch no member is queued at all, so case 218 then tears the tutorial
			// down.
			if(tempSplitAnima.Length == tempSplitChat.Length)
			{
				for(int i=0; i<tempSplitChat.Length; i++)
				{
					if(tempSplitChat[i] != string.Empty && tempSplitAnima[i] != string.Empty)
					{
						TutorialsMember tempTM = new TutorialsMember();
						tempTM.chatID = int.Parse(tempSplitChat[i]);
						tempTM.animaID = tempSplitAnima[i];
						
						allTutorials.Enqueue(tempTM);
					}
				}
			}
			else
			{
				TeldatiaDebug.Log("_allChat : " + tempSplitChat.Length);
				TeldatiaDebug.Log("_allAnima : " + tempSplitAnima.Length);
				TeldatiaDebug.LogError("UnlockChat And Anima Length no match~~~");
			}
		}
	}
	
	public void CallChat(TutorialsMember tempTM)
	{
		// A fresh queue each call drops any lines left over from the previous chat.
		thisTimeChat = new Queue();
		// A chat id of -1 skips the chat by sending 219, which goes straight to this member's
		// animation.
		if(tempTM.chatID == -1)
		{
			ModuleMessage(typeof(GUITutorialsModule),
			              219);
		}
		else
		{
			Chat[] tempArray = dataCenter.LoadSourceData<Chat>()
				.Where(_Data => _Data.chat_id == tempTM.chatID).ToArray();
			if(tempArray != null)
			{
			    foreach(Chat tempData in tempArray)
				{
					thisTimeChat.Enqueue(tempData);
				}
				CallChatUI();
			}
			else
			{
				TeldatiaDebug.LogError("CharERROR ID = " + tempTM.chatID);
			}
		}
	}
	
	public void CallChatUI()
	{

		TeldatiaGUIManager.Instance.ChangeView("TGUI", string.Empty, string.Empty, "Guide", "V_Guide_ChatOP1_TGUI", false, false);
	}
	
	public void CallAnima(TutorialsMember tempTM)
	{
		// An animation id of "-1" skips the animation by sending 220, which moves on to the next
		// member.
		if(tempTM.animaID == (-1).ToString())
		{
			ModuleMessage(typeof(GUITutorialsModule),
			              220);
		}
		else
		{
			// The guide step view is opened right after these values are stored.
			SafeManager.Instance.Set("BE_TutorialAnimaID", tempTM.animaID);
			SafeManager.Instance.Set("BE_TutorialPlayAnima",true);
			CallAnimaUI();
		}
	}
	
	public void CallAnimaUI()
	{

		TeldatiaGUIManager.Instance.ChangeView("TGUI", string.Empty, string.Empty, "Guide", "V_Guide_Step_TGUI", false, false);
	}
	
	public void CallClearTGUI()
	{
		if(endTutorial != null)
		{
			endTutorial();
			endTutorial = null;
		}
		// Resetting the hash keeps the next tutorial's first 220 from being mistaken for a repeat.
		lastestTimeBtnHash = 0;
		TeldatiaGUIManager.Instance.ChangeView("TGUI", string.Empty, string.Empty, "Global", "V_Global__TGUI", false, false);
		TeldatiaGUIManager.Instance.SetTutorials(false);
		TeldatiaGUIManager.Instance.SetSlideStatus(true);
	}
	
    private int lastestTimeBtnHash = 0;
	public override void MessageHandle (int iMsgCode, string iSender, params object[] iObject)
	{
		switch(iMsgCode)
		{
		case 218:
			TeldatiaGUIManager.Instance.SetTutorials(true);
			TeldatiaGUIManager.Instance.SetSlideStatus(false);
			isRunning = true;
			allTutorials = new Queue();
			// The payload is the unlock function ids, then an optional finishFirstChat and an
			// optional endTutorial.
			sbyte[] fuc = iObject[0] as sbyte[];
			if(iObject.Length > 1)
				finishFirstChat = (System.Action)iObject[1];
			if(iObject.Length > 2)
				endTutorial = (System.Action)iObject[2];
			
			GetChatID(fuc);
			if(allTutorials.Count > 0)
			{
				// Peek rather than Dequeue: the member stays queued until its animation step
				// removes it.
				CallChat(allTutorials.Peek() as TutorialsMember);
			}
			else
			{
				// Nothing to show, so the first-chat callback still fires, the caller is not
				// left waiting and the tutorial is torn down.
				if(finishFirstChat != null)
				{
					finishFirstChat();
					finishFirstChat = null;
				}
				isRunning = false;
				CallClearTGUI();
			}
			break;
		case (int)eMsgCode.FightingChatReady:
			// The chat view signals it is ready, so the first pending line is sent.
			if(thisTimeChat != null && thisTimeChat.Count > 0)
				ModuleMessage((int)eMsgCode.TianMingChat,
				              thisTimeChat.Dequeue() as Chat);
			break;
		case 34:
			// Ignored unless a tutorial is running; a null chat queue stops the tutorial.
			if(!isRunning)
				return;
			if(thisTimeChat == null){
				isRunning = false;
				return;
			}
			if(thisTimeChat.Count > 0)
				ModuleMessage((int)eMsgCode.TianMingChat,
				              thisTimeChat.Dequeue() as Chat);
			else
			{
				// finishFirstChat takes precedence and is cleared after one call. The next 34 that
				// finds the chat queue empty then starts the animation.
				if(finishFirstChat != null)
				{
					finishFirstChat();
					finishFirstChat = null;
				}
				else if(allTutorials != null)
				{
					CallAnima(allTutorials.Dequeue() as TutorialsMember);
				}
			}
			break;
		case 219:
			if(allTutorials == null)
				return;
			if(allTutorials.Count > 0)
			{
				CallAnima(allTutorials.Dequeue() as TutorialsMember);
			}
			break;
		case 220:
			if(allTutorials == null)
				return;
			bool isError = false;
			// An error flag in iObject[0] returns to the global view but keeps the queue and
			// isRunning as they are.
			if(iObject.Length > 0)
				isError = (bool)iObject[0];
			
			if(isError)
			{
				TeldatiaGUIManager.Instance.ChangeView("TGUI", string.Empty, string.Empty, "Global", "V_Global__TGUI", false, false);
				return;
			}
			
			if(iObject.Length > 1)
			{
				// The button hash in iObject[1] stops duplicates; two 220 messages in a row that
				// carry hash 42 advance only once.
				if(lastestTimeBtnHash == (int)iObject[1])
					return;
				lastestTimeBtnHash = (int)iObject[1];
			}

			if(allTutorials.Count > 0)
			{
				CallChat(allTutorials.Peek() as TutorialsMember);
			}
			else
			{
				isRunning = false;
				CallClearTGUI();
			}
			break;
		case 221:
			// Clears the tutorial view at once and runs endTutorial if one was given.
			CallClearTGUI();
			break;
		}
	}
}
