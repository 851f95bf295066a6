/*
 * Fills a ranking title panel. Two setters swap the rank background or level object, and the rest
 * write a string into the first member of a text and refresh it. The challenge-time setters hide
 * the title badge.
 */
using UnityEngine;

public class WuYing_SetTitleValue : MonoBehaviour
{
	public GameObject rankBack;
	public GameObject level;
	public GameObject titleBadge;
	public TeldatiaUIText nextRewardTime;
	public TeldatiaUIText eCoinAmount;
	public TeldatiaUIText nextChallengeTime;
	public TeldatiaUIText badgeAmount;
	
	public void SetRankBack(GameObject _object)
	{
		if (rankBack == null)
			return;
		
		GameObject temp = _object;
		
		// A null argument changes nothing. Otherwise the old object is destroyed at once and
		// replaced by the one passed in.
		if (temp != null){
			DestroyImmediate(rankBack);
			rankBack = temp;
		}
	}
	public void SetLevel(GameObject _object)
	{
		if (level == null)
			return;
		
		GameObject temp = _object;
		
		if (temp != null){
			DestroyImmediate(level);
			level = temp;
		}
	}
	public void SetNextRewardTime(string message)
	{
		if (nextRewardTime == null)
			return;

		nextRewardTime.textMember[0].attentionData = message;
		nextRewardTime.SetTextColorAndContent();
	}
	public void SetECoinAmount(string message)
	{
		if (eCoinAmount == null)
			return;
		
		eCoinAmount.textMember[0].attentionData = message;
		eCoinAmount.SetTextColorAndContent();
	}
	
	
	public void SetNextChallengeTime(string message)
	{
		if (nextChallengeTime == null)
			return;

		nextChallengeTime.textMember[0].attentionData = message;
		nextChallengeTime.SetTextColorAndContent();
		
		if (titleBadge != null)
			titleBadge.gameObject.SetActive(false);
	}
	
	// for old worlds
	public void SetNextRevengeTime(string message)
	{
		// Writes to the same nextChallengeTime text as SetNextChallengeTime and hides the badge in
		// the same way.
		if (nextChallengeTime == null)
			return;

		nextChallengeTime.textMember[0].attentionData = message;
		nextChallengeTime.SetTextColorAndContent();
		
		if (titleBadge != null)
			titleBadge.gameObject.SetActive(false);
	}
	
	public void SetTitleBadge(string message)
	{
		if (titleBadge == null)
			return;
		
		// The guard checks titleBadge, not badgeAmount, so badgeAmount must be assigned whenever
		// titleBadge is.
		badgeAmount.textMember[0].attentionData = message;
		badgeAmount.SetTextColorAndContent();
		
		// The badge is hidden after its text is set whenever a challenge-time text is assigned.
		if (nextChallengeTime != null)
			titleBadge.gameObject.SetActive(false);
	}
}
