/*
 * Handles a press on a challenge button for a ranked colosseum target. It stores the target rank
 * and click kind in SafeManager, disables touch and shows a loading message taken from an NPC tip,
 * then branches on the challenges left. With challenges left, a cooldown check either sends the
 * challenge command at once (pay type 0) or offers to clear the cooldown for currency (pay type
 * 1). With none left, it offers a paid extra challenge (pay type 2). Confirm buttons name
 * "ColosseumSendChallengeAndLoading", and the pay type is written to SafeManager under
 * "ColosseumPayType" and "ColosseumPayTypeMessage".
 */
using UnityEngine;

public class ColosseumChallengeBtnLogic : ButtonCustomLogic
{
	public int targetRank = -1;
	
	public ColosseumChallengeBtnLogic()
	{
	}
	
	public override void CustomLogic(params object[] iArgs)
	{
		// -1 means no rank was assigned, so the press is ignored before touch or loading state
		// changes.
		if(targetRank == -1) return;
		// Touch stays off from here; only the dialog branches switch it back on and close loading,
		// so the immediate-send path leaves both for the executed command.
		TeldatiaGUIManager.Instance.SetTouchStatus(false);
		SafeManager.Instance.Set("ColosseumChallengeCommand", targetRank );
		SafeManager.Instance.Set("ColosseumClickBtn",0);
		
		IDataForGUI dc = DataModule.GetDataCenterForGUI();
		NpcChatData data = dc.npcService.RandomNpcChatWithCondirion(eNPC.TipsText,4);
		// No matching tip gives an empty loading text instead of a null dereference.
		string Text = data==null?string.Empty:data.context;
		dc.GetDialogController().ShowLoading( Text );
		
		if( dc.wuYingChallengeAmount > 0 )
		{
			SendPVPToServerCheckCD("WuYingChallenge", "ColosseumChallengeCommand");
		}
		else
		{
			SendPVPToServerWithoutAmount("WuYingChallenge", "ColosseumChallengeCommand");
			// The paid-challenge method only opens a dialog, so touch and loading are restored
			// here for the player to answer it.
			TeldatiaGUIManager.Instance.SetTouchStatus(true);
			dc.GetDialogController().CloseLoading();
		}
	}

	/// <summary>
	/// -1 means the player cannot pay, 0 a free send, 1 a cooldown clear, 2 an extra challenge; the
	/// final value is also written to "ColosseumPayTypeMessage".
	/// </summary>
	int payType = -1;
	
	void SendPVPToServerCheckCD(string command1, string safeCommand)
	{
		IDataForGUI dc = DataModule.GetDataCenterForGUI();
		
		// A positive remaining timer means the next challenge is still cooling down.
		bool isOnCD = (dc.wuYingNextChallngeTimer.TotalMilliseconds > 0 ) ? true : false ;
		if( isOnCD )
		{
			System.TimeSpan time = dc.wuYingNextChallngeTimer;
			// The comparison is strict, so a player with exactly the cost (for example 50 ecoin
			// against a cost of 50) gets the "ecoin short" dialog.
			if( dc.ecoin > dc.wuYingCoolDownCost )
			{
				SafeManager.Instance.Set("ColosseumPayType", (byte)1);
				payType = 1;
				// The confirm label joins the clear-cooldown text, '#', the name of item 500002
				// and the cost after a '-'.
				if( safeCommand == "ColosseumChallengeCommand" )
					dc.GetDialogController().ShowDialog(
					dc.GetGameText(eGameText.NEXT_CHANLLENGE_TIME,time.Minutes.ToString(),time.Seconds.ToString()),
					dc.GetGameText(eGameText.CLEAR_COOL_DOWN) +'#' + dc.GetItemFormSoureData(500002).name +"-"+dc.wuYingCoolDownCost, 
					dc.GetGameText(eGameText.BACK),
					string.Empty,
					dc.GetGameText(eGameText.CONFIRM),
					"ColosseumSendChallengeAndLoading",
					string.Empty
					);
			}
			else
			{
				// This byte 0 is replaced at the end of the method by payType, which is -1 here.
				SafeManager.Instance.Set("ColosseumPayTypeMessage", (byte)0);
				payType = -1;
				if( safeCommand == "ColosseumChallengeCommand" )
					dc.GetDialogController().ShowDialog(
					dc.GetGameText(eGameText.NEXT_CHANLLENGE_TIME,time.Minutes.ToString(),time.Seconds.ToString()),
					dc.GetGameText(eGameText.ECOIN_SHORT) +'#' + dc.GetGameText(eGameText.MSG_C_GO_TO_BILLING_PAGE), 
					dc.GetGameText(eGameText.BACK)
					);
			}
			TeldatiaGUIManager.Instance.SetTouchStatus(true);
			dc.GetDialogController().CloseLoading();
		}
		else
		{
			// No cooldown: the challenge is sent straight away through the command module, without
			// a dialog.
			SafeManager.Instance.Set("ColosseumPayType", (byte)0);
			payType = 0;
			GUICommandModule commandModule = (GUICommandModule)TeldatiaModuleManager.Instance.FindModule<GUICommandModule>();
			switch(safeCommand)
			{
			case "ColosseumChallengeCommand":
				commandModule.ExecuteCommand("ColosseumSendChallenge");
				break;
			}
		}
		// Runs on every path, so the stored message value always matches the payType just chosen.
		SafeManager.Instance.Set("ColosseumPayTypeMessage", payType);
	}
	
	void SendPVPToServerWithoutAmount(string command1, string safeCommand)
	{
		IDataForGUI dc = DataModule.GetDataCenterForGUI();
		
		// Strict comparison again: ecoin equal to the extra-challenge cost is treated as too
		// little.
		if( dc.ecoin > dc.wuYingAddedChallngeCost )
		{
			SafeManager.Instance.Set("ColosseumPayType", (byte)2);
			payType = 2;
			if( safeCommand == "ColosseumChallengeCommand" )
				dc.GetDialogController().ShowDialog(
				dc.GetGameText(eGameText.MSG_C_TODAY_CHALLENGE_OVER),
				dc.GetGameText(eGameText.ANOTHER_CHANLLENGE) +'#' + dc.GetGameText(eGameText.EXTRA_CHANLLENGE_MSG, 
				dc.GetItemFormSoureData(500002).name, dc.wuYingAddedChallngeCost.ToString()), 
				dc.GetGameText(eGameText.BACK),
				string.Empty,
				dc.GetGameText(eGameText.CONFIRM),
				"ColosseumSendChallengeAndLoading"
				);
		}
		else
		{
			SafeManager.Instance.Set("ColosseumPayTypeMessage", (byte)0);
			payType = -1;
			if( safeCommand == "ColosseumChallengeCommand" )
				dc.GetDialogController().ShowDialog(
				dc.GetGameText(eGameText.MSG_C_TODAY_CHALLENGE_OVER),
				dc.GetGameText(eGameText.ECOIN_SHORT) +'#' + dc.GetGameText(eGameText.MSG_C_GO_TO_BILLING_PAGE), 
				dc.GetGameText(eGameText.BACK)
				);
		}
		SafeManager.Instance.Set("ColosseumPayTypeMessage", payType);
	}
}
