/*
 * Drives one training item row. Start finds the icon, level, name, text and button objects among
 * child planes and hooks the yes button to OnYesClick. SetItemData waits for Start, then loads the
 * icon and writes the texts and button labels. A yes click may finish the partner experience
 * tutorial and then passes this item's number to the SetYesCallback handler. SetButton, SetAmount
 * and HideAll need Start to have run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrainingItemSetting : MonoBehaviour
{
	// Data
	GameObject		icon;
	GameObject		amount;
	GameObject		name;
	GameObject		description;
	GameObject		yesButton;
	GameObject		noButton;

	public delegate void delOnClick( int iValue );
	delOnClick OnClickHandler;
	private const string btnText = "btnText";
    private const string btnTextShadow = "btnTextShadow";

	private bool		IsCreateOK;

	// 数据接口
	IDataForGUI dataCenter;
	/// <summary>
	/// Looks up the GUI module's data center on first use and caches it; a value assigned through
	/// the setter is used instead.
	/// </summary>
	protected IDataForGUI DC
	{
		get
		{
			if( dataCenter == null )
			{
				return dataCenter = (TeldatiaModuleManager.Instance.FindModule<GUIModule>() as GUIModule).dataCenter as IDataForGUI;
			}
			return dataCenter;
		}
		set
		{
			dataCenter = value;
		}
	}


	private void Awake()
	{
		IsCreateOK = false;
	}

	// Use this for initialization
	void Start () 
	{
		var _plane = GetComponentsInChildren<TeldatiaBasePlane>(true);
		foreach( TeldatiaBasePlane plane in _plane )
		{
			switch(plane.gameObject.name)
			{
			case "iconField"		:	icon = plane.gameObject;
										break;
			case "lv"				:	amount = plane.gameObject;
										break;
			case "name"				:	name = plane.gameObject;
										break;
			case "text"				:	description = plane.gameObject;
										break;
			case "yesBtn"			:	yesButton = plane.gameObject;
										break;
			case "noBtn"			:	noButton = plane.gameObject;
										break;
			default					:
										break;
			}
		}

		name.GetComponent<TeldatiaUIText>().usSpecialWord = true;
		//設定打開的按鈕
		EventHandlerBtnLogic _handler = yesButton.AddComponent<EventHandlerBtnLogic>();
		_handler.OnClickHandler = OnYesClick;

		IsCreateOK = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void SetItemData( string iIconID, int iAmount, string iName, string iDescription,
							 bool bYes, string iYesText, bool bNo, string iNoText)
	{
		StartCoroutine( SetItemDataDelay( iIconID, iAmount, iName, iDescription,
							 bYes, iYesText, bNo, iNoText) );
	}
	
	IEnumerator SetItemDataDelay( string iIconID, int iAmount, string iName, string iDescription,
							 bool bYes, string iYesText, bool bNo, string iNoText)
	{
		// Start fills the fields and buttons, so this loop keeps a call made right after creation
		// from reaching them while they are still null.
		while( !IsCreateOK )
		{
			yield return null;
		}

		// The loaded icon replaces the placeholder object, and the callback points icon at the new
		// object so that later calls such as HideAll act on it.
		StartCoroutine( ChangeIcon( icon, iIconID, (iconObj) => {icon = iconObj; } ) );

		Evnenia_Base_Display.ChangeTextForGameObject( amount, iAmount.ToString() );
		Evnenia_Base_Display.ChangeTextForGameObject( name, iName );
		// The label and its shadow get the same text, and FindChild looks only among the button's
		// direct children for "btnText" and "btnTextShadow".
		Evnenia_Base_Display.ChangeTextForGameObject( yesButton.transform.FindChild( btnText ).gameObject, iYesText );
		Evnenia_Base_Display.ChangeTextForGameObject( yesButton.transform.FindChild( btnTextShadow ).gameObject, iYesText );
		yesButton.SetActive( bYes );
		var _btn = yesButton.AddComponent<Evnenia_Global_Tutorial_Btn>();
		_btn.isPause = true;
		Evnenia_Base_Display.ChangeTextForGameObject( noButton.transform.FindChild( btnText ).gameObject, iNoText );
		Evnenia_Base_Display.ChangeTextForGameObject( noButton.transform.FindChild( btnTextShadow ).gameObject, iNoText );
		noButton.SetActive( bNo );
	}

	public void SetYesCallback( delOnClick iClick )
	{
		OnClickHandler = iClick;
	}
	
	public void OnYesClick( int iValue )
	{
		// The tutorial command runs only while PartnerExpTutorial is still marked new and
		// PartnerExp is usable; removing the mark keeps it from running again.
		if( DC.IsFunctionNew( eSubFunction.PartnerExpTutorial ) && DC.CanUseSubFunction( eSubFunction.PartnerExp ) )
		{
			TeldatiaGUIManager.Instance.GetCommandSys().Execute( typeof( GameFunctionTutorialFinishedCommand ).ToString() ,new object[]{ (int)eTutorialFunction.ExpTutorial1 });
			DC.RemoveFunctionNew( eSubFunction.PartnerExpTutorial );
		}
		if( OnClickHandler != null )
		{
			// The value handed back is the item number from the TeldatiaExtenGameItemBase on this
			// same object, which must exist.
			int _value = gameObject.GetComponent<TeldatiaExtenGameItemBase>().num;
			OnClickHandler( _value );
		}
	}

	public void SetButton(bool bYes)
	{
		if( bYes )
		{
			yesButton.SetActive( true );
			noButton.SetActive( false );
		}
		else
		{
			yesButton.SetActive( false );
			noButton.SetActive( true );
		}
	}

	public void SetAmount(int iAmount)
	{
		Evnenia_Base_Display.ChangeTextForGameObject( amount, iAmount.ToString() );
	}


	public void HideAll()
	{
		icon.SetActive( false );
		amount.SetActive( false );
		name.SetActive( false );
		description.SetActive( false );
		yesButton.SetActive( false );
		noButton.SetActive( false );
	}


	/// <summary>
	/// Loads the asset and waits each frame until the returned pending list is empty. It then
	/// creates the asset at obj's position under obj's parent with obj's name and destroys obj.
	/// Nothing changes if the asset or the instance is null. Assigning obj changes only the local
	/// parameter, so callers get the new object through the callback.
	/// </summary>
	public IEnumerator ChangeIcon( GameObject obj, string assetID, System.Action<GameObject> callback = null )
	{
		var assetModule = TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>() as ITeldatiaAssetModule;
		var _listAsset = assetModule.LoadMany( new string[]{ assetID } );

		while( _listAsset.Count > 0 )
		{
			yield return null;
		}

		if( assetModule[assetID] != null )
		{
			var tempPartnerIcon = GameObject.Instantiate( assetModule[assetID],
			                                             obj.transform.position,
			                 							 Quaternion.identity ) as GameObject;
			if( tempPartnerIcon != null )
			{
				tempPartnerIcon.transform.parent = obj.transform.parent;
				tempPartnerIcon.transform.name = obj.transform.name;
				
				Object.Destroy( obj );
				obj = tempPartnerIcon;

				if( callback != null)
				{
					callback( tempPartnerIcon);
				}
			}
		}
	}

}
