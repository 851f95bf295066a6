using UnityEngine;

/// <summary>
/// Moves a companion's skill experience bar forward in steps toward the gained amount.
/// </summary>
public class BarValueChanged : MonoBehaviour {

	TeldatiaLayerDefaultBar ExpBar = null;
	
	PartnerSkill 		PartnerSkillData = null;
	
	Partner 			NowPartner = null;
	
	int					AddExp = 0;

	int					TotalAddExp = 0;

	float				DefaultAddValue = 1.0f;

	bool				NeedUpdate = false;
	// Use this for initialization
	void Start () 
	{
		ExpBar = gameObject.GetComponent<TeldatiaLayerDefaultBar>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	
	void LateUpdate()
	{
		if( 
			(NeedUpdate == false) 
			|| (ExpBar == null)
		)
			return ;
			
		// Each frame adds at most DefaultAddValue exp. Each step shows the base plus the
		// running total added so far.
		if( AddExp > 0)
		{
			if( AddExp > DefaultAddValue)
			{
				AddExp -= (int) DefaultAddValue;
				ExpBar.barThumb = NowPartner.partnerSkill[0].skill_exp + ((float)(TotalAddExp - AddExp) / NowPartner.baseSkill[0].maxEXP);
			}
			else
			{
				ExpBar.barThumb = NowPartner.partnerSkill[0].skill_exp + ((float)TotalAddExp / NowPartner.baseSkill[0].maxEXP) ;
				AddExp = 0 ;
			}
		}
	}
	
	/// <summary>
	/// Sets the partner and amount to add; the bar then advances on later LateUpdate calls.
	/// </summary>
	public void SetValue(Partner	iPartner, int iAddExp)
	{
		NowPartner = iPartner ;
		
		AddExp = iAddExp ;
		
		TotalAddExp = iAddExp ;
		
		NeedUpdate = true ;
	}
	
	
	
}
