/*
 * Dispatches a colosseum list button by its btnType by writing a request into SafeManager. Preview
 * selects playerID and asks for its detail. Challenge stores targetRank with click kind 0, and
 * Revenge stores playerID with click kind 1. ChangeTeam raises a flag. The two write-only
 * properties fill the id and the rank.
 */
using UnityEngine;

public class ColosseumDetailBtnLogic : ButtonCustomLogic
{	
	public ColosseumButtonType btnType;
	
	public int playerID = -1;
	public int PLAYER_ID
	{
		set
		{
			playerID = value ;
		}
	}
	
	public int targetRank = -1;
	public int RANK_INDEX
	{
		set
		{ 
			targetRank = value;
		}
	}
	
	public ColosseumDetailBtnLogic()
	{
	}
	
	public override void CustomLogic(params object[] iArgs)
	{
		// Preview is tested by its own if, but no later branch matches Preview, so only one
		// request is written per press.
		if(btnType == ColosseumButtonType.Preview)
		{
			if(playerID == -1 ) return;
			SafeManager.Instance.Set("ColosseumSelectTarget", playerID);
			SafeManager.Instance.Set("ColosseumShowDetail", true );
		}
		
		if(btnType == ColosseumButtonType.Challenge)
		{
			// -1 is the unset default, so a button without a rank or player writes nothing.
			if(targetRank == -1 ) return;
			SafeManager.Instance.Set("ColosseumChallengeCommand", targetRank ) ;
			SafeManager.Instance.Set("ColosseumClickBtn",0);		
		}
		else if(btnType == ColosseumButtonType.Revenge)
		{
			if(playerID == -1 ) return;
			SafeManager.Instance.Set("ColosseumRevengeCommand", playerID ) ;
			SafeManager.Instance.Set("ColosseumClickBtn",1);			
		}
		else if(btnType == ColosseumButtonType.ChangeTeam)
		{
			SafeManager.Instance.Set("ColosseumChangeTeam", true ) ;
		}
	}
	
	public enum ColosseumButtonType
	{
		Preview,
		Challenge,
		Revenge,
		ChangeTeam,
	}
}
