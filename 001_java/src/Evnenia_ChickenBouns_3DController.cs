/*
 * Drives the 3D chicken of the chicken bonus main display. It loads the chicken prefab into the
 * root slot, finds its Animation and two particle objects, and switches among standby, eat and
 * eat-finished clips. DoStart links this controller with the main display on the parent object,
 * whose player status later picks the first clip. DoGetMethod calls ChangeIcon again each time
 * until it returns true, so the animation and particle fields stay null until then.
 */
using UnityEngine;

public class Evnenia_ChickenBouns_3DController : Evnenia_Base_Display ,IDataCenterAdhesives
{
	private GameObject[] _objectsFromUI = new GameObject[(int)eObjName.MAX];	
	
	/// <summary>
	/// Clip names played on chickenAnimation.
	/// </summary>
	private const string EatAnimation = "chicken_eat_anime";
	
	private const string StandByAnimation = "chicken_standby_anime";
	
	private const string EatFinishAnimation = "chicken_eat_finish_anime";
	
	private GameObject showEatParticle;
	
	private GameObject showStandByParticle;
	
    private Animation chickenAnimation;
	
	private Evnenia_ChickenBouns_MainDisplay ahd_ChickenBouns_MainDisplay;
		
	/// <summary>
	/// Becomes true once ChangeIcon succeeds and is copied to the main display. While false, the
	/// animation methods have no Animation or particles to use.
	/// </summary>
	public bool chickenPrefabStatus = false;
	
	public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{
        SetUpData(iDataCenter, string.Empty, iTargetObject);
		FindGameObject(ref _objectsFromUI, iTargetObject);
		setInstanceOf3DControllerToChickenMainDisplay();
	}
	
	public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{
		if ( !this.chickenPrefabStatus )
		{			
			this.chickenPrefabStatus = ChangeIcon("chicken", ref this._objectsFromUI[(int)eObjName.Root]);
			
			if ( this.chickenPrefabStatus )
			{			
				this.chickenAnimation = this._objectsFromUI[(int)eObjName.Root].GetComponentInChildren<Animation>();
				
				// The loaded prefab must contain both of these child paths, because .gameObject is
				// read from each result.
				this.showStandByParticle = this._objectsFromUI[(int)eObjName.Root].transform.Find("chicken_root/chicken_particle_01").gameObject;
				
				this.showEatParticle = this._objectsFromUI[(int)eObjName.Root].transform.Find("chicken_root/chicken_particle_02").gameObject;			
				
				this.ahd_ChickenBouns_MainDisplay.chickenPrefabStatusOf3DController = this.chickenPrefabStatus;
				
				// Plays the starting state at once, from the main display's current player status.
				this.StateOfChicken(this.ahd_ChickenBouns_MainDisplay.statusOfActivityForPlayer);				
			}					
        }
	}
	
	public void DoDestroy()
	{
	}
	
	public bool isPlayingEatAnimation()
	{
		
		return this.chickenAnimation.IsPlaying(EatAnimation);
	}
	
	/// <summary>
	/// Switching the eat particle off then on restarts it even when it is already active. Standby
	/// particles stop while eating.
	/// </summary>
	public void PlayEatAnimation()
	{			
		this.showEatParticle.SetActive(false);
		this.showEatParticle.SetActive(true);
		this.showStandByParticle.SetActive(false);
		
		this.chickenAnimation.Play(EatAnimation);
	}
	
	/// <summary>
	/// true plays standby with its particle on, and false plays eat-finished with that particle
	/// off. The eat particle is left as it is.
	/// </summary>
	public void StateOfChicken( bool statusOfActivityForPlayer )
	{	
		string upStringAnimationName;	
		
		if( statusOfActivityForPlayer )
		{	
			upStringAnimationName = StandByAnimation;
		}
		else
		{		
			upStringAnimationName = EatFinishAnimation;
		}
		
		this.showStandByParticle.SetActive(statusOfActivityForPlayer);
		
		this.chickenAnimation.Play(upStringAnimationName);
	}
	
	private void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
	{
		switch ( iMsgCode )
		{
			
		}		
	}
	
	private void setInstanceOf3DControllerToChickenMainDisplay()
	{
		// Requires the parent object to carry a TeldatiaAdhesives whose adhesive is the main
		// display. Otherwise the next line throws.
		this.ahd_ChickenBouns_MainDisplay = this.targetObject.transform.parent.gameObject.GetComponent<TeldatiaAdhesives>()._IDataCenterAdhesives as Evnenia_ChickenBouns_MainDisplay;
		
		// Gives the main display a reference back to this controller, which is how it reaches the
		// animation methods here.
		this.ahd_ChickenBouns_MainDisplay.InstanceOf3DController = this;		
	}
	
	private enum eObjName
	{
		None = -1,
		
		//雞的3D模型
		Root,
		
		MAX,
	}
	
	protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
		{
			case "root":
				return (int)eObjName.Root;
		}
		
		return -1;
    }
	
}
