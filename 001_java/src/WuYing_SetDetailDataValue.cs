/*
 * Writes a player's detail strings into assigned text fields. Each string setter puts its message
 * into the first text member's attentionData and calls SetTextColorAndContent, and does nothing
 * when its field is unassigned. SetVip instead swaps the vip object.
 */
using UnityEngine;

public class WuYing_SetDetailDataValue : MonoBehaviour
{
	public TeldatiaUIText name;
	public GameObject vip;
	public TeldatiaUIText nowRank;
	public TeldatiaUIText highestRank;
	public TeldatiaUIText defenseTime;
	public TeldatiaUIText fightingPower;
	public TeldatiaUIText fightingRecord;
	public TeldatiaUIText winningStreak;
	
	public void SetName(string message)
	{
		if (name == null)
			return;
		
		// Only textMember[0] is written, so each text needs at least one member.
		name.textMember[0].attentionData = message;
		name.SetTextColorAndContent();
	}
	public void SetVip(GameObject objectVip)
	{
		// The current vip must already be assigned, or no swap ever happens.
		if (vip == null)
			return;
		
		GameObject temp = objectVip;
		
		// A null argument leaves vip unchanged. Otherwise the old object is destroyed at once and
		// the field then refers to the object passed in.
		if (temp != null){
			DestroyImmediate(vip);
			vip = temp;
		}
	}
	public void SetNowRank(string message)
	{
		if (nowRank == null)
			return;
		
		nowRank.textMember[0].attentionData = message;
		nowRank.SetTextColorAndContent();
	}
	public void SetHighestRank(string message)
	{
		if (highestRank == null)
			return;
		
		highestRank.textMember[0].attentionData = message;
		highestRank.SetTextColorAndContent();
	}
	public void SetDefenseTime(string message)
	{
		if (defenseTime == null)
			return;
		
		defenseTime.textMember[0].attentionData = message;
		defenseTime.SetTextColorAndContent();
	}
	public void SetFightingPower(string message)
	{
		if (fightingPower == null)
			return;
		
		fightingPower.textMember[0].attentionData = message;
		fightingPower.SetTextColorAndContent();
	}
	public void SetFightingRecord(string message)
	{
		if (fightingRecord == null)
			return;
		
		fightingRecord.textMember[0].attentionData = message;
		fightingRecord.SetTextColorAndContent();
	}
	public void SetWinningStreak(string message)
	{
		if (winningStreak == null)
			return;
		
		winningStreak.textMember[0].attentionData = message;
		winningStreak.SetTextColorAndContent();
	}
}
