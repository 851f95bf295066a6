/*
 * Fills one combo skill entry. Start collects named child TeldatiaBasePlane objects into the
 * fields. SetupData starts a coroutine that waits for Start, then loads the quality and skill
 * icons together, sets the name, description and state texts, shows the background frame that
 * matches the skill state, and toggles the "new" tag.
 */
using UnityEngine;
using System.Collections;

public class ComboSkillContentSetting : MonoBehaviour
{
	// Data
	protected GameObject		SkillIcon;
	protected GameObject		SkillName;
	protected GameObject		SkillDescript;
	protected GameObject		StateText;
	protected GameObject		BlackBackGround;
	protected GameObject		RedBackGround;
	protected GameObject		BlueBackGround;
	protected GameObject		QualityIcon;
	protected GameObject		NewTag;
	
	/// <summary>
	/// Set false by SetupData and true only in the icon-load callback; the texts and frames do not
	/// wait for it.
	/// </summary>
	public bool					IsLoadIconFinished;
	/// <summary>
	/// SetupData can run before Start, so its coroutine waits a frame at a time until this is true,
	/// because the fields are null until Start fills them.
	/// </summary>
	private bool 				isStarted;
	// Use this for initialization
	void Awake()
	{
		isStarted=false;
	}
	void Start () 
	{
		var _plane = GetComponentsInChildren<TeldatiaBasePlane>(true);
		foreach( TeldatiaBasePlane plane in _plane )
		{
			switch(plane.gameObject.name)
			{
			case "iconField"	:	SkillIcon = plane.gameObject;
									break;
			case "name"		:	SkillName = plane.gameObject;
									break;
			case "text"		:	SkillDescript = plane.gameObject;
									break;
			case "frame1"	:	BlackBackGround = plane.gameObject;
									break;
			case "frame2"	:	BlueBackGround = plane.gameObject;
									break;
			case "frame3"	:	RedBackGround = plane.gameObject;
									break;
			case "teamText" :	StateText = plane.gameObject;
									break;
			case "new" :		NewTag = plane.gameObject;
									break;
			case "qualityFrame"	:	QualityIcon = plane.gameObject;
									break;
			default			:	
				break;
			}
		}
		isStarted=true;

	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void SetupData(
		string iconID,
		string iSkillName,
		string skillText,
		eComboSkillState state,
		string iStateText,
		bool isNew,
		string qualityID
		)
	{
		IsLoadIconFinished = false;
		StartCoroutine( SetupDataCoroutine(
			iconID,
			iSkillName,
			skillText,
			state,
			iStateText,
			isNew,
			qualityID
			)
		);
	}
	
	IEnumerator SetupDataCoroutine(
		string iconID,
		string iSkillName,
		string skillText,
		eComboSkillState state,
		string iStateText,
		bool isNew,
		string qualityID
		)
	{
		while(!isStarted)
		{
			yield return null;
		}
		// Image.
		GameObject[] _objList = new GameObject[]{ QualityIcon, SkillIcon };
		TeldatiaThread.Start( Evnenia_Base_Display.ChangeIconListForGameObject( new string[]{  qualityID, iconID },
		                                                               _objList, true, ()=>
			{
				QualityIcon = _objList[0];
				SkillIcon = _objList[1]; 
				IsLoadIconFinished=true;	
			} 
		) );

		Evnenia_Base_Display.ChangeTextForGameObject( SkillName, iSkillName );
		Evnenia_Base_Display.ChangeTextForGameObject( SkillDescript, skillText );
		Evnenia_Base_Display.ChangeTextForGameObject( StateText, iStateText );
		//---- 技能的bg设定

		switch( state )
		{
		case eComboSkillState.Non:
			BlackBackGround.SetActive( true );
			BlueBackGround.SetActive( false );
			RedBackGround.SetActive( false );
			break;
		case eComboSkillState.Collection:
			BlackBackGround.SetActive( false );
			BlueBackGround.SetActive( true );
			RedBackGround.SetActive( false );
			break;
		case eComboSkillState.Finish:
			BlackBackGround.SetActive( false );
			BlueBackGround.SetActive( false );
			RedBackGround.SetActive( true );
			break;
		}
		
		NewTag.SetActive( isNew );
		
	}
	
}
