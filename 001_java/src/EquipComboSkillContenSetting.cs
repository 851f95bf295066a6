/*
 * Fills one equipped combo skill entry. Start finds the icon, name, user text, quality frame and
 * description objects by child name. SetUpDataForUI starts a coroutine that waits for Start, loads
 * the quality frame and icon together, and sets the three texts.
 */
using UnityEngine;
using System.Collections;

public class EquipComboSkillContenSetting : MonoBehaviour {

	private GameObject skillICon;
	private GameObject skillName;
	private GameObject skillUser;
	private GameObject skillQualityFrame;
	private GameObject skillDescribeText;

	public bool		   IsLoadIconFinished;
	private bool	   isStarted;

	private void Awake(){
		isStarted = false;
		return;
	}

	private void Start () 
	{
		var _plane = GetComponentsInChildren<TeldatiaBasePlane>(true);
		foreach( TeldatiaBasePlane plane in _plane ) 
		{
			switch(plane.gameObject.name)
			{
			case "iconField"	:	skillICon = plane.gameObject;	break;
			case "name"			:	skillName = plane.gameObject;	break;
			case "manText"		:	skillUser = plane.gameObject;   break;
			case "qualityFrame"	:	skillQualityFrame = plane.gameObject;	break;
			case "text"			:	skillDescribeText = plane.gameObject;	break;
			default				:	break;
			}
		}
		isStarted=true;
	}

	private void Update () {

	}

	/// <summary>
	/// The parameter order is name, qualityID, then skillText, and iStateText ends up in the
	/// "manText" object.
	/// </summary>
	public void SetUpDataForUI(string iconID,string iSkillName,string qualityID,string skillText,
	                                  eComboSkillState state,string iStateText,bool isNew)
	{
		IsLoadIconFinished = false;
		StartCoroutine(SetupDataCoroutine(iconID,iSkillName,qualityID,skillText,
		                                                          state,iStateText,isNew));
		return;
	}

	private IEnumerator SetupDataCoroutine(string iconID,string iSkillName,string qualityID,string skillText,
	                                              eComboSkillState state,string iStateText,bool isNew)
	{

		while(!isStarted)
		{
			yield return null;
		}

		// The quality frame comes first to match the order of the asset ids. The callback writes
		// both entries back to the fields and then sets IsLoadIconFinished.
		GameObject[] _objList = new GameObject[]{ skillQualityFrame,skillICon };
		TeldatiaThread.Start( Evnenia_Base_Display.ChangeIconListForGameObject( new string[]{  qualityID, iconID },
		                                                               _objList, true, ()=>
		              {
						skillQualityFrame = _objList[0];
			  			skillICon = _objList[1]; 
			  			IsLoadIconFinished = true;	
			  			} 
		) );

		Evnenia_Base_Display.ChangeTextForGameObject( skillName, iSkillName );
		Evnenia_Base_Display.ChangeTextForGameObject( skillDescribeText, skillText );
		Evnenia_Base_Display.ChangeTextForGameObject( skillUser, iStateText );
	}
}
