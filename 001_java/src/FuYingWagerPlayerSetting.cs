/*
 * Drives one player slot in a wager list. Start binds named TeldatiaBasePlane children, hides the
 * wager, result, guess and player parts, and loads a default icon; only that icon load's callback
 * sets IsCreateOK. Every public method starts a coroutine on this object that polls IsCreateOK
 * every 0.05 seconds before it shows, hides or sets anything. Calls made before the icon has
 * loaded are therefore held rather than dropped. SetPlayerData chooses between the placeholder and
 * the player view, and SetWagerTarget, SetWinOrLose and UnknowWinner toggle the overlay markers.
 */
using UnityEngine;
using System.Collections;


public class FuYingWagerPlayerSetting : MonoBehaviour {


	public delegate void delOnClick( int iValue );
	
	
	private const string btnText		= "equipText";
	private const string btnTextShadow	= "equipTextShadow";
	
	int formationPackID = -1;
	
	GameObject mDefaultTop = null;
	GameObject mDefaultIcon = null;

	GameObject mGuessRightTop = null;
	GameObject mGuessMissBg = null;
	GameObject mGuessMissText = null;

	GameObject mPlayerTop = null;
	GameObject mPlayerIcon = null;
	GameObject mPlayerName = null;
	GameObject mPlayerLevel = null;

	GameObject mPlayerWagerTop = null;
	GameObject mPlayerWagerText = null;
	
	GameObject mWin = null;
	GameObject mLose = null;
	
	delOnClick OnClickHandler = null;
	/// <summary>
	/// This ready flag is set in the default-icon callback, not at the end of Start. If that load
	/// never calls back, the flag stays false and every queued coroutine keeps polling.
	/// </summary>
	bool IsCreateOK = false;
	
	
	
	/** 遊戲物件建立時 */
	void Awake()
	{
		IsCreateOK = false;
	}
	
	
	/** 程式初始化 */
	void Start ()
	{

		TeldatiaBasePlane[] temp = GetComponentsInChildren<TeldatiaBasePlane>(true);
		
		foreach(var one in temp)
		{
			switch(one.gameObject.name)
			{
				case "off":
					mDefaultTop = one.gameObject;
					break;
				case "PlayerDefault":
					mDefaultIcon = one.gameObject;
					break;

				case "guess":
					mGuessRightTop = one.gameObject;
					break;
				case "NoguessBg":
					mGuessMissBg = one.gameObject;
					break;
				case "NoguessText":
					mGuessMissText = one.gameObject;
					break;

				case "on":
					mPlayerTop = one.gameObject;
					break;
				case "NameText":
					mPlayerName = one.gameObject;
					break;
				case "LvText":
					mPlayerLevel = one.gameObject;
					break;
				case "PlayerPhoto":
					mPlayerIcon = one.gameObject;
					break;

				case "RedCloud":	// 被下注
					mPlayerWagerTop = one.gameObject;
					break;

				case "RedCloudText":
					mPlayerWagerText = one.gameObject;
					break;
					
				case "End_Failure":
					mLose = one.gameObject;
					break;
					
				case "End_Victory":
					mWin = one.gameObject;
					break;
			}
		}
		
        // These calls assume the named children exist. A missing "RedCloud", "End_Victory",
        // "End_Failure", "guess", "NoguessBg" or "on" child leaves its field null, and SetActive
        // on it throws here.
        mPlayerWagerTop.SetActive(false);
        mWin.SetActive(false);
        mLose.SetActive(false);

		mGuessRightTop.SetActive(false);
		mGuessMissBg.SetActive(false);

        mPlayerTop.SetActive(false);
		
		// 預設
		{
			// The helper works on this array, and the callback copies objs[0] back, so
			// mDefaultIcon refers to whatever object the array holds once loading is done.
			GameObject[] objs = {mDefaultIcon};
			StartCoroutine(
				Evnenia_Base_Display.ChangeIconListForGameObject(
					new string[]{"FuYing_player_default"}
					, objs
					, true
					, () =>
					{
						mDefaultIcon = objs[0];
						
						IsCreateOK = true;
					}
				)
			);
		}
	}
	
	//---------------------------------
	
	void Update () {
	
	}
	
	public void SetDefaultText( string iMiss, string iWagerText )
	{
		StartCoroutine(
			SetDefaultText_Delay( iMiss, iWagerText )
		);
	}
	
	IEnumerator SetDefaultText_Delay( string iMiss, string iWagerText )
	{
		// Each call starts its own waiting coroutine, so several calls made before readiness all
		// run once IsCreateOK turns true.
		while ( IsCreateOK == false )
		{
			yield return new WaitForSeconds(0.05f);
		}

		Evnenia_Base_Display.ChangeTextForGameObject(
			mGuessMissText
			, iMiss
		);

		Evnenia_Base_Display.ChangeTextForGameObject(
			mPlayerWagerText
			, iWagerText
		);
	}


	public void SetPlayerData( string iDefaultIcon, string iName = "", string iLevel = "", string iIcon = "", int iSerialId = -1, eFuYingTeam iTeam = eFuYingTeam.Right )
	{
		StartCoroutine(
			SetFuYingListRole_Delay( iDefaultIcon, iName, iLevel, iIcon, iSerialId, iTeam )
		);
	}
	
	IEnumerator SetFuYingListRole_Delay( string iDefaultIcon, string iName = "", string iLevel = "", string iIcon = "", int iSerialId = -1, eFuYingTeam iTeam = eFuYingTeam.Right )
	{
		while ( IsCreateOK == false )
		{
			yield return new WaitForSeconds(0.05f);
		}
		
		// Any iDefaultIcon other than "" selects the placeholder, including null because null !=
		// string.Empty, and the remaining arguments are then ignored. Only "" shows the player
		// view. The string itself is never used as an icon name.
		if( iDefaultIcon != string.Empty )
		{
			mPlayerTop.SetActive(false);
			mDefaultTop.SetActive(true);
			mDefaultIcon.SetActive(true);
		}
		else
		{
			mDefaultTop.SetActive(false);
			mPlayerTop.SetActive(true);

			// This uses the same array read-back as Start: after iIcon loads, mPlayerIcon follows
			// the object left in objs[0].
			GameObject[] objs = {mPlayerIcon};
			StartCoroutine(
				Evnenia_Base_Display.ChangeIconListForGameObject(
					new string[]{iIcon}
					, objs
					, true
					, () =>
					{
						mPlayerIcon = objs[0];
					}
				)
			);

			Evnenia_Base_Display.ChangeTextForGameObject(
				mPlayerName
				, iName
			);
			
			Evnenia_Base_Display.ChangeTextForGameObject(
				mPlayerLevel
				, iLevel
			);
			
			// An existing OpenReviewBtnLogic is reused, so repeated SetPlayerData calls keep a
			// single one on the player top. Its target and objects are overwritten each time with
			// the serial id, eSubFunction.FuYing, the team and eFuYingListOn.WagerList.
			OpenReviewBtnLogic _openReview = mPlayerTop.GetComponent<OpenReviewBtnLogic>();
			if( _openReview == null )
			{
				_openReview = mPlayerTop.AddComponent<OpenReviewBtnLogic>();
			}
			_openReview.Target = OpenReviewBtnLogic.eTarget.GoToFuYingPlayerReview;
			_openReview.SetObjects( new object[]{ iSerialId, eSubFunction.FuYing, iTeam, eFuYingListOn.WagerList } );
		}
	}

	public void SetWagerTarget( bool iIsTarget )
	{
		StartCoroutine( SetWagerTarget_Delay( iIsTarget ) );
	}
	
	IEnumerator SetWagerTarget_Delay( bool iIsTarget )
	{
		while ( IsCreateOK == false )
		{
			yield return new WaitForSeconds(0.05f);
		}

        mPlayerWagerTop.SetActive(iIsTarget);
    }

    public void SetWinOrLose( bool iIsWin, bool iIsWagerThis )
	{
		StartCoroutine( SetIsWinning_Delay( iIsWin, iIsWagerThis ) );
	}
	
	IEnumerator SetIsWinning_Delay( bool iIsWin, bool iIsWagerThis )
	{
		while ( IsCreateOK == false )
		{
			yield return new WaitForSeconds(0.05f);
		}

		// The result badges are exclusive: exactly one of win or lose is shown.
		mWin.SetActive( iIsWin );
		mLose.SetActive( !iIsWin );

		// The guess markers describe this slot only when it was wagered on. A win shows the
		// correct-guess top and a loss shows the miss background; otherwise both are hidden.
		if( iIsWagerThis == true )
		{
			mGuessRightTop.SetActive( iIsWin );
			mGuessMissBg.SetActive( !iIsWin );
		}
		else
		{
			mGuessRightTop.SetActive( false );
			mGuessMissBg.SetActive( false );
		}
	}

	public void UnknowWinner()
	{
		StartCoroutine( UnknowWinner_Delay() );
	}
	
	IEnumerator UnknowWinner_Delay()
	{
		while ( IsCreateOK == false )
		{
			yield return new WaitForSeconds(0.05f);
		}

		// This clears both result badges and both guess markers, leaving the wager cloud and the
		// player or placeholder view as they were.
		mWin.SetActive( false );
		mLose.SetActive( false );
		mGuessRightTop.SetActive( false );
		mGuessMissBg.SetActive( false );
	}
}
