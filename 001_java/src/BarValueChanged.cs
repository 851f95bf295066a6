using UnityEngine;

/// <summary>
/// Moves a companion's skill experience bar forward in steps toward the gained amount.
/// </summary>
public class BarValueChanged : MonoBehaviour {

	TeldatiaLayerDefaultBar ExpBar = null;
	
	PartnerSkill 		PartnerSkillData = null;
	
	Partner 			NowPartner = null;
	
	int					AddExp = 0;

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
			
		// Each frame adds at most DefaultAddValue exp. Each step shows the base plus only that
		// frame's part, not the running total: with maxEXP 100 and 3 exp to add, it shows
		// base+0.01 and stays there.
		if( AddExp > 0)
		{
			if( AddExp > DefaultAddValue)
			{
				ExpBar.barThumb = NowPartner.partnerSkill[0].skill_exp + (DefaultAddValue / NowPartner.baseSkill[0].maxEXP);
				AddExp -= (int) DefaultAddValue;
			}
			else
			{
				ExpBar.barThumb = NowPartner.partnerSkill[0].skill_exp + ((float)AddExp / NowPartner.baseSkill[0].maxEXP) ;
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
		
		NeedUpdate = true ;
	}
	
	
	
}
