/*
 * Drives the training trip's 3D scene, which holds a door, a partner model behind it and six chest
 * anchor points. DoStart wires up the scene objects, registers LoadPartner and the model-click
 * handler with TrainingTripModule, and subscribes to DataModule messages. DoDestroy undoes each of
 * these and hands the per-partner idle animation map back to the module. Messages from the 2D UI
 * drive a reward show in stages: part one turns the partner, runs it out, spawns chests, runs it
 * back and reports to the UI; a clear step empties the anchors; part two closes the door. Each
 * stage reports back with its own DataModule message, and the server results are held in fields
 * between the incoming message and the report.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Evnenia_TrainingTrip_3DController : Evnenia_Base_Display, IDataCenterAdhesives
{
	/// <summary>
	/// Slot indices into mControlObjS. The names match scene object names, so GetEnumFromString and
	/// the "Dummy_NN" lookup in GetRandomChestParent can turn a name into a slot; MAX sizes the
	/// array and None marks names that have no slot.
	/// </summary>
	private enum eControlObjName
	{
		None = -1,
		L_TrainingTrip_3D = 0,
		hero_root = 1,
		door_root=2,
		door = 3,
		Dummy_01=4,
	    Dummy_02=5,
	    Dummy_03=6,
	    Dummy_04=7,
	    Dummy_05=8,
		Dummy_06=9,
		
		
		MAX = 10
	}
	/// <summary>
	/// PlayDoorAnim maps these to Animator state names: inOpen to "on", inClose to "default",
	/// ToOpen to "open" and ToClose to "close". The in* values are used at start-up and the To*
	/// values when the state changes during the session.
	/// </summary>
	private enum eAnimPlayAct
	{
		inOpen,
	    inClose,
		ToOpen,
	    ToClose,
	}
	
	private TrainingTripModule mTrainingTripModule;
	/// <summary>
	/// Looked up from TeldatiaModuleManager on first use and cached; while the lookup yields null
	/// it is retried on every access.
	/// </summary>
	private TrainingTripModule mM
	{
		get
		{
			if( mTrainingTripModule == null )
				mTrainingTripModule = TeldatiaModuleManager.Instance.FindModule( typeof(TrainingTripModule).ToString() ) as TrainingTripModule;
			
			return mTrainingTripModule;
		}
	}
	
	
	private TrainingCDRecoverModule cTrainingCDRecoverModule;
	/// <summary>
	/// Same lazy lookup and cache as mM, used only by isCDing.
	/// </summary>
	private TrainingCDRecoverModule mTrainingCDRecoverModule
	{
		get
		{
			if( cTrainingCDRecoverModule == null)
			{
				cTrainingCDRecoverModule = TeldatiaModuleManager.Instance.FindModule(typeof(TrainingCDRecoverModule).ToString())as TrainingCDRecoverModule;
			}
			return cTrainingCDRecoverModule;
		}
	}
	
	/// <summary>
	/// Indexed by eControlObjName. InitOnce fills most slots by path lookups, and hero_root is
	/// later replaced by each newly created partner.
	/// </summary>
	private GameObject[] mControlObjS = new GameObject[ (int)eControlObjName.MAX ];
	
	/// <summary>
	/// Order matters: InitOnce finds every other object under the L_TrainingTrip_3D slot, so that
	/// slot must already be set, and InitOnce reads mCurrentPartner_index from the module before
	/// the LoadPartner call below uses it.
	/// </summary>
	public void DoStart( GameObject iTargetObject, object iDataCenter, string iAttentionData )
	{
		SetUpData( iDataCenter, string.Empty, null );
		FindGameObject( ref mControlObjS, iTargetObject );
		InitOnce();
	
		// While the cooldown is running the door starts closed, otherwise it starts open.
		if(isCDing())
		{
			PlayDoorAnim(eAnimPlayAct.inClose);
			
		}
		else
		{
			PlayDoorAnim(eAnimPlayAct.inOpen);
			// No partner is loaded while the cooldown runs; it appears only when
			// OnTrainingTripCDisOver_ModuleToEvnenia arrives.
			LoadPartner(mCurrentPartner_index);
		}
		
		
		// Subscribed last, so no show message is handled before the scene objects and callbacks
		// are ready; DoDestroy removes it again.
		DC.OnMessageHandle += MessageHandle_FromDataModule;
	}
		
	private void InitOnce()
	{
		LoadAllChestAsset();
		// Each path lookup assumes the child exists; a missing one makes .gameObject throw.
		mControlObjS[(int)eControlObjName.hero_root] = mControlObjS[(int)eControlObjName.L_TrainingTrip_3D].transform.Find("door_root/hero_root").gameObject;
		mControlObjS[(int)eControlObjName.door_root] = mControlObjS[(int)eControlObjName.L_TrainingTrip_3D].transform.Find("door_root").gameObject;
		mControlObjS[(int)eControlObjName.door] = mControlObjS[(int)eControlObjName.L_TrainingTrip_3D].transform.Find("door_root/door").gameObject;
		mControlObjS[(int)eControlObjName.Dummy_01] = mControlObjS[(int)eControlObjName.L_TrainingTrip_3D].transform.Find("door_root/Dummy_01").gameObject;
		mControlObjS[(int)eControlObjName.Dummy_02] = mControlObjS[(int)eControlObjName.L_TrainingTrip_3D].transform.Find("door_root/Dummy_02").gameObject;
		mControlObjS[(int)eControlObjName.Dummy_03] = mControlObjS[(int)eControlObjName.L_TrainingTrip_3D].transform.Find("door_root/Dummy_03").gameObject;
		mControlObjS[(int)eControlObjName.Dummy_04] = mControlObjS[(int)eControlObjName.L_TrainingTrip_3D].transform.Find("door_root/Dummy_04").gameObject;
		mControlObjS[(int)eControlObjName.Dummy_05] = mControlObjS[(int)eControlObjName.L_TrainingTrip_3D].transform.Find("door_root/Dummy_05").gameObject;
		mControlObjS[(int)eControlObjName.Dummy_06] = mControlObjS[(int)eControlObjName.L_TrainingTrip_3D].transform.Find("door_root/Dummy_06").gameObject;
			
		// The module calls back into this scene through these two delegates; DoDestroy sets them
		// to null again.
		mM.SetEvnenia3DLoadPartnerFunction( LoadPartner );
		mM.SetOnPlayerClick3DModelFunction( OnPlayerClick3DModel );	
		
		
		// Partner index and idle map come from the module, so a reopened scene resumes the partner
		// and the idle choice saved by the last DoDestroy.
		mCurrentPartner_index = mM.GetCurrentPartner_index();
		mPartnerTableID_To_LastIdleAnimString = mM.Get_PartnerTableIDToLastIdleAnimString();
		SetAnimSoundScript();
		
		LoadPartnerEndNotifyModule = mM.Get_LoadPartnerOKFunction();
	}

	
	//Private member data==this is by client request,but I am not agreed 
	private Dictionary<int,string> mPartnerTableID_To_LastIdleAnimString = new Dictionary<int, string>();
	
	//send currrent partner to UI for training cost
	private int mLastSendToServerPartnerPackIDForUI;
	/// <summary>
	/// These three hold the server results from TwoDUIShow_To3D_0 until part one of the show ends
	/// and passes them on with TwoDUIShow_To2D_1_1.
	/// </summary>
	private int mServerResultAddExpForUI;
	private Item[] mRewardItemsForUI;
	
	/// <summary>
	/// Taken from the module in InitOnce, invoked after every completed partner load, and cleared
	/// in DoDestroy.
	/// </summary>
	private System.Action LoadPartnerEndNotifyModule = null;
	//play show
	private GameObject mCurrentActor;
	private float mPlay_a_show_UseTime = 0.5f;//run in or run out or ... this fix parameter
	/// <summary>
	/// Local-space offset covered by one run; RunOutRoutine spreads it over frames.
	/// </summary>
	private Vector3 mRunDistance = new Vector3( 0,0,9f );
	/// <summary>
	/// Guards the tap reaction, so a second click is ignored until the one-shot animation has
	/// finished.
	/// </summary>
	private bool isCurrentPartner_PlayingHandsomeAnim = false;
	/// <summary>
	/// Shared by RunOutRoutine and RunInRoutine. Each resets it before starting, so the two runs
	/// must not overlap.
	/// </summary>
	private float mPlay_a_show_TimeCounter = 0f;
	
	
	
	/// <summary>
	/// Starts the chest loads without waiting for them. OutChestRoutine_Sleep later reads
	/// mM.ChestAsset, so the loads need to have finished before a show begins.
	/// </summary>
	void LoadAllChestAsset()
	{
		string[] mChestAssetNameList = mM.GetChestAssetNameList(1);
		for(int i = 0; i < mChestAssetNameList.Length; i++)
		{
			TeldatiaThread.Start( mM.LoadAsset( mChestAssetNameList[i] ) );
		}
	}
	
	public void DoGetMethod( GameObject iTargetObject, object iDataCenter, string iAttentionData )
	{
	}
	
	/// <summary>
	/// Undoes what DoStart registered and saves the idle map back into the module for the next
	/// DoStart.
	/// </summary>
	public void DoDestroy() 
	{
		LoadPartnerEndNotifyModule = null;
		mM.SetEvnenia3DLoadPartnerFunction( null );
		mM.SetOnPlayerClick3DModelFunction( null );
		mM.Set_PartnerTableIDToLastIdleAnimString( mPartnerTableID_To_LastIdleAnimString );
		DC.OnMessageHandle -= MessageHandle_FromDataModule;
	}
	
	
	
	/// <summary>
	/// Maps a scene object name to its slot, for example "door" gives 3; any name outside the enum
	/// gives None (-1).
	/// </summary>
	protected override int GetEnumFromString( string iStr )
	{
		if (System.Enum.IsDefined(typeof(eControlObjName), iStr))
		{
			return (int)System.Enum.Parse(typeof(eControlObjName), iStr);
		}
		return (int)eControlObjName.None;
	}
	
	/// <summary>
	/// Only messages addressed to DataModule are acted on. For OnTrainingTrip_InternalMsg the first
	/// argument is the internal code; for TwoDUIShow_To3D_0 the rest are the reward ID array, the
	/// partner pack ID, the added experience and the reward items.
	/// </summary>
	private void MessageHandle_FromDataModule( int iMsgCode, string iToModule, params object[] iObject )
	{
		eMsgCode msg = (eMsgCode)iMsgCode;
		if( iToModule == typeof( DataModule ).ToString() )
		{
			switch( msg )
			{
			case eMsgCode.OnTrainingTrip_InternalMsg:
				TrainingTripModule.eInternalMsg mInternalMsg = (TrainingTripModule.eInternalMsg)(int)iObject[0];
				if( mInternalMsg == TrainingTripModule.eInternalMsg.TwoDUIShow_To3D_0 )
				{
					// Stored first, because the results are only passed on when part one's final
					// callback fires.
					SetDataWaitFor_SendMsgTo2DUI( (int)iObject[2],(int)iObject[3],(Item[])iObject[4] );
					BeginA_Show_Part1((int[])iObject[1]);
				}
				else if( mInternalMsg == TrainingTripModule.eInternalMsg.TwoDUIShow_To3D_4 )
				{
					ClearChestAndActor();
				}
				else if( mInternalMsg == TrainingTripModule.eInternalMsg.TwoDUIShow_To3D_6 )
				{
					BeginA_Show_Part2();
				}
				break;
				
			case eMsgCode.OnTrainingTripCDisOver_ModuleToEvnenia:
			    // The door plays its opening motion here, rather than jumping to the open pose as
			    // in DoStart.
			    PlayDoorAnim(eAnimPlayAct.ToOpen);
				LoadPartner(mCurrentPartner_index);
				break;
				
			}
		}
		
		if( msg == eMsgCode.Broadcast )
		{
		}
	}
	
	
	/// <summary>
	/// Sends the message to2 DU.
	/// 我在做視覺表演結果前,需要知道Server送的結果,由於Show分兩個部分在做,
	/// 所以Server結果也倆段送,所以這是個過渡方式,將資料存在
	/// </summary>
	/// <param name='iLastSendToServerPartnerPackID'>
	/// Last send to server partner pack I.
	/// </param>
	/// <param name='iServerResultAddExp'>
	/// Server result add exp.
	/// </param>
	void SetDataWaitFor_SendMsgTo2DUI( int iLastSendToServerPartnerPackID, int iServerResultAddExp, Item[] iRewardItems )
	{
		mLastSendToServerPartnerPackIDForUI = iLastSendToServerPartnerPackID;
		mServerResultAddExpForUI = iServerResultAddExp;
		mRewardItemsForUI = iRewardItems;
	}
	
	
	int mCurrentPartner_index = 0;
	
	/// <summary>
	/// Stores the index first, so later idle and tap handlers use this partner, then builds the
	/// model with its slot-0 weapon and its slot-1 assist texture.
	/// </summary>
	void LoadPartner( int iPartner_Index )
	{
		mCurrentPartner_index = iPartner_Index;
		Partner _Partner = DC.partners[ iPartner_Index ];
		Equip _Equip = DC.GetEquip( _Partner.pack_equip_id[ 0 ] );
		// The assist texture name joins the equip's texture and the partner ID, for example "robe"
		// and 12 give "robe_12".
		Equip _AssistEquip = _Partner.equips[1];
		// "-1" is passed when slot 1 has no assist equip, and for the weapon when slot 0 has none.
		string iAssistRoleTexture = _AssistEquip != null ? string.Format("{0}_{1}", _AssistEquip.detail.assetRoleTexture, _Partner.detail.partnerID) : "-1";
		
		TeldatiaThread.Start( CreatePartner( mControlObjS[ (int)eControlObjName.hero_root ],
		                                 _Partner.detail.assetModel,_Partner.detail.dollSetting,
		                                 ( _Equip != null ) ? _Equip.detail.assetModel : "-1",( _Equip != null ) ? _Equip.detail.assetVFX : "-1",
		                                 iAssistRoleTexture,
		                                 ( GameObject iGo ) =>
		                                 {
		    // The created actor takes hero_root's place (CreatePartner destroys the old one), so it
		    // is the next load's target.
		    mControlObjS[ (int)eControlObjName.hero_root ] = iGo;
		    mCurrentActor = iGo;
		    // Passing true queues the idle behind any clip still playing instead of cross-fading
		    // into it.
		    PlayPartnerRepeatAnim( mCurrentActor, GePartnerIdleAnimString( _Partner ), true ); 
		    isCurrentPartner_PlayingHandsomeAnim = false;
		 	if( LoadPartnerEndNotifyModule != null)
		 		LoadPartnerEndNotifyModule.Invoke();
		 }
		) );
	}
	
	//--------Add Script to Play Animation and Play Sound
	void SetAnimSoundScript()
	{
		mControlObjS[(int)eControlObjName.door].gameObject.AddComponent<MPlayerScript>();
		mControlObjS[(int)eControlObjName.door_root].gameObject.AddComponent<MPlayerScript>();
	}

	/// <summary>
	/// Returns the idle last recorded for this partner's table ID; the first time a table ID is
	/// seen, it records animIdle2.
	/// </summary>
	private string GePartnerIdleAnimString(Partner iPartner )
	{
		if( !mPartnerTableID_To_LastIdleAnimString.ContainsKey(iPartner.detail.basedataTable) )
		{
			string _Idle1 = iPartner.detail.dollSetting.animIdle2;
			mPartnerTableID_To_LastIdleAnimString.Add(iPartner.detail.basedataTable,_Idle1);
		}
		
		return  mPartnerTableID_To_LastIdleAnimString[iPartner.detail.basedataTable];
	}
	//有在撥弄衣服
	private string GePartnerPlayOnceIdleAction(Partner iPartner )
	{
		string _Idle4 = iPartner.detail.dollSetting.animIdle3 ;
		return  _Idle4;
	}
	
	
	private Partner GetPartnerByPartner_index(int iPartner_index)
	{
		return DC.partners[ iPartner_index ];
	}
	
	/// <summary>
	/// Flips the stored idle and returns the new one: animIdle becomes animIdle2, and anything else
	/// becomes animIdle. The table ID must already be in the map, or the indexer throws
	/// KeyNotFoundException.
	/// </summary>
	private string GetAndSetNextIdleStr( Partner iPartner )
	{
		string _Current = mPartnerTableID_To_LastIdleAnimString[iPartner.detail.basedataTable];
		string _Next = string.Empty;
		
		if( _Current == iPartner.detail.dollSetting.animIdle )
		{
			_Next = iPartner.detail.dollSetting.animIdle2;
		}
		else
		{
			_Next = iPartner.detail.dollSetting.animIdle; 
		}
		
		mPartnerTableID_To_LastIdleAnimString[iPartner.detail.basedataTable] = _Next;
		
		return _Next;
	}
	
	/// <summary>
	/// Plays the partner's animIdle3 once and schedules the return to idle after that clip's
	/// length.
	/// </summary>
	private void OnPlayerClick3DModel()
	{
		if(isCurrentPartner_PlayingHandsomeAnim == true )
			return;
		
		isCurrentPartner_PlayingHandsomeAnim = true;
		
		string _AnimStr = GePartnerPlayOnceIdleAction( GetPartnerByPartner_index( mCurrentPartner_index ) );
		PlayPartnerAnimOnce( mCurrentActor, _AnimStr );
		// The wait uses the clip length from the legacy Animation component, so the clip must
		// exist on the actor.
		TeldatiaThread.Start( PlayPartnerAnimOnce_endRoutine(mCurrentActor,mCurrentActor.animation[ _AnimStr ].length ));
	}
	
	IEnumerator PlayPartnerAnimOnce_endRoutine( GameObject iActor, float iAnimLength )
	{
		yield return new WaitForSeconds(iAnimLength);
		
		// If the actor was destroyed meanwhile, the routine stops with the flag still set;
		// LoadPartner's callback clears it for the next actor.
		if( iActor == null )
		{
			yield break;
		}
		
		string _AnimStr = GePartnerPlayOnceIdleAction( GetPartnerByPartner_index( mCurrentPartner_index ) );
		// Idle is restored only when the actor has stopped or is still on the one-shot clip, so a
		// clip started meanwhile is not cut off.
		if( iActor.animation.isPlaying == true )
		{
			if( iActor.animation.IsPlaying( _AnimStr ) == true )
			{
				ResumeToIdleAnim();
			}
		}
		else
		{
			ResumeToIdleAnim();
		}
		
		isCurrentPartner_PlayingHandsomeAnim = false;
	}
	
	private void ResumeToIdleAnim()
	{
		PlayPartnerRepeatAnim( mCurrentActor,GePartnerIdleAnimString( GetPartnerByPartner_index( mCurrentPartner_index ) ),false);
	}

	private string GetRunAnimName( int iPartner_index )
	{
		Partner _ShowScore_Partner = GetPartnerByPartner_index( iPartner_index );
		return _ShowScore_Partner.detail.dollSetting.animRun;
	}
	
	/// <summary>
	/// ibPlayRightNow true queues the clip after the current one; false cross-fades into it.
	/// </summary>
	void PlayPartnerRepeatAnim( GameObject iPartnerActorGO, string iIdleAnimName, bool ibPlayRightNow = false )
	{
		if( ibPlayRightNow == true )
		{
			iPartnerActorGO.animation.PlayQueued( iIdleAnimName );
		}
		else
		{
			iPartnerActorGO.animation.CrossFade(iIdleAnimName);
		}
	}
	
	void PlayPartnerAnimOnce( GameObject iPartnerActorGO, string iIdleAnimName )
	{
		iPartnerActorGO.animation.CrossFade(iIdleAnimName);
	}
	
	//monster's CD period
	private bool isCDing()
	{
		// Zero or negative remaining time counts as no cooldown.
		if( mTrainingCDRecoverModule.CDTimeSpan.TotalMilliseconds <= 0d)
		{
			return false;
		}
		return true;
	}
	
	private void PlayDoorAnim(eAnimPlayAct iAnimPlayAct)
	{
		// Needs an Animator on the door object; states are played by name.
		Animator animator = mControlObjS[(int)eControlObjName.door].GetComponent<Animator>();
		switch( iAnimPlayAct )
		{
		case eAnimPlayAct.inOpen:
			animator.Play("on");
			break;
		case eAnimPlayAct.inClose:
			animator.Play("default");
			break;
		case eAnimPlayAct.ToOpen:
			animator.Play("open");		
			break;
		case eAnimPlayAct.ToClose:
			animator.Play("close");	
			break;
		}
	}
	
	
	/// <summary>
	/// Picks iNum distinct chest anchors. The candidate cells depend on the count: 1 uses cells 3
	/// and 6, 2 uses cells 2, 3, 5 and 6, and any other count uses all six. Cells are drawn without
	/// replacement, so iNum must not exceed the candidate count.
	/// </summary>
	private GameObject[] GetRandomChestParent(int iNum)
	{
		int mDoorCellNumber = 6;
		List<int> mList_Deck = new List<int>();
		for(int i = 1; i <= mDoorCellNumber; i++)
		{
			int Index = i;
			if(iNum == 1)
			{
				if(Index == 3 || Index == 6 )
				{
					mList_Deck.Add(Index);
				}
			}
			else if(iNum == 2)
			{
				if(Index != 1 && Index != 4 )
				{
					mList_Deck.Add(Index);
				}
			}
			else
			{
				mList_Deck.Add(Index);
			}	
		}
		
		List<int> mList_Choose = new List<int>();
		for(int i = 0; i < iNum; i++)
		{
			// Example: iNum 2 gives the deck {2,3,5,6}; a roll of 1 picks 3 and leaves {2,5,6} for
			// the next draw.
			int mChooseIndex = UnityEngine.Random.Range(0,mList_Deck.Count);
			int Num = mList_Deck[mChooseIndex];
			mList_Choose.Add(Num);
			mList_Deck.RemoveAt(mChooseIndex);	
		}
		
		GameObject[] mTempGameObject = new GameObject[iNum];
		for(int i = 0; i < mTempGameObject.Length; i++)
		{
			// Cell 3 becomes "Dummy_03", which parses to slot 6.
			int ChestParentNum = (int)System.Enum.Parse(typeof(eControlObjName),"Dummy_" + mList_Choose[i].ToString("00"));
			mTempGameObject[i] = mControlObjS[ChestParentNum];
		}
		
		return mTempGameObject;
	}
	
	/// <summary>
	/// Each step starts the next from its callback, so the stages run strictly in order. The
	/// innermost callback returns the partner to idle and reports the stored results to the 2D UI.
	/// </summary>
	private void BeginA_Show_Part1( int[] iRewardIDs )
	{
		Play_a_show_TurnBack(  		//1.Can't Playing now 2.Turn back
		() =>
		{
			Play_a_show_RunOut( 		//3.Run out
			() =>
			{
				Play_a_show_OutChest( iRewardIDs, 	//4.Chest go out
		    	() =>
				{
					Play_a_show_RunIn( 		//5.Run in
			   		() =>
					{
						//Idle Repeat Animation
						PlayPartnerRepeatAnim( mCurrentActor, GePartnerIdleAnimString( GetPartnerByPartner_index( mCurrentPartner_index ) ),false);
						TeldatiaModuleManager.Instance.SendMessage( typeof(DataModule).ToString(), (int)eMsgCode.OnTrainingTrip_InternalMsg, (int)TrainingTripModule.eInternalMsg.TwoDUIShow_To2D_1_1, 
																mLastSendToServerPartnerPackIDForUI,mServerResultAddExpForUI, mRewardItemsForUI );
					 }
			   		 );
				 }
		    	);
			}
			);
		}
		);
	}


	/// <summary>
	/// Removes the children of the current actor and of all six chest anchors, then sends
	/// TwoDUIShow_To2D_5.
	/// </summary>
	private void ClearChestAndActor()
	{
		//Old Entitys remove
		TransformExtension.RemoveAllChildren(mCurrentActor.transform);
		TransformExtension.RemoveAllChildren(mControlObjS[ (int)eControlObjName.Dummy_01 ].transform);
		TransformExtension.RemoveAllChildren(mControlObjS[ (int)eControlObjName.Dummy_02 ].transform);
		TransformExtension.RemoveAllChildren(mControlObjS[ (int)eControlObjName.Dummy_03 ].transform); 
		TransformExtension.RemoveAllChildren(mControlObjS[ (int)eControlObjName.Dummy_04 ].transform); 
		TransformExtension.RemoveAllChildren(mControlObjS[ (int)eControlObjName.Dummy_05 ].transform); 
		TransformExtension.RemoveAllChildren(mControlObjS[ (int)eControlObjName.Dummy_06 ].transform);

		SendTo2D_UI();
	}
	
	private void SendTo2D_UI()
	{
		TeldatiaModuleManager.Instance.SendMessage( typeof(DataModule).ToString(), (int)eMsgCode.OnTrainingTrip_InternalMsg, (int)TrainingTripModule.eInternalMsg.TwoDUIShow_To2D_5 );
	}
	
	private void BeginA_Show_Part2()
	{
		Play_a_show_CloseDoor( 		//1Close Door
		() => 
		{
				TeldatiaModuleManager.Instance.SendMessage( typeof(DataModule).ToString(), (int)eMsgCode.OnTrainingTrip_InternalMsg, (int)TrainingTripModule.eInternalMsg.TwoDUIShow_To2D_8 );
		}
		);

	}

	

	
	
	/// <summary>
	/// Instant 180-degree turn that flips the actor's local +z, the axis the runs translate along;
	/// Play_a_show_RunIn turns it back.
	/// </summary>
	private void Play_a_show_TurnBack( System.Action iCallBack )
	{
		mCurrentActor.transform.Rotate(new Vector3(0f, 180f, 0f));
		iCallBack();
	}
	
	/// <summary>
	/// Starts the run clip, resets the shared timer and hands the movement to RunOutRoutine.
	/// </summary>
	private void Play_a_show_RunOut( System.Action iCallBack )
	{
		string _RunAnimName = GetRunAnimName( mCurrentPartner_index );
		PlayPartnerRepeatAnim( mCurrentActor, _RunAnimName, false );
		mPlay_a_show_TimeCounter = 0f;
		mPlay_a_show_UseTime = 0.5f;
		PlaySE( "se_walk" );
		TeldatiaThread.Start( RunOutRoutine( iCallBack ) );
	}
	
	/// <summary>
	/// Moves one frame's share of mRunDistance per step and restarts itself each frame. With
	/// UseTime 0.5 and a 0.02 s frame, each step moves 9 × 0.02 / 0.5 = 0.36 units along local z,
	/// about 9 units in all, and the last frame may overshoot slightly. After the run it waits 1.5
	/// s before the callback.
	/// </summary>
	IEnumerator RunOutRoutine( System.Action iCallBack )
	{
		yield return null;
		mCurrentActor.transform.Translate( mRunDistance * Time.deltaTime * 1f / mPlay_a_show_UseTime);
		mPlay_a_show_TimeCounter += Time.deltaTime;
		if( mPlay_a_show_TimeCounter >= mPlay_a_show_UseTime )
		{
			TeldatiaThread.Start( RunOutRoutine_EndSleep( iCallBack ) );
		}
		else
		{
			TeldatiaThread.Start( RunOutRoutine( iCallBack ) );
		}
	}
	
	
	IEnumerator RunOutRoutine_EndSleep ( System.Action iCallBack )
	{
		yield return new WaitForSeconds(1.5f);
		iCallBack();
	}	

	private void Play_a_show_OutChest( int[] iRewardIDs, System.Action iCallBack )
	{
		TeldatiaThread.Start( OutChestRoutine_Sleep( iRewardIDs, iCallBack) );
	}

	/// <summary>
	/// Spawns one chest per reward ID under the random anchors, looking each ID up in the reward
	/// table and the asset name in mM.ChestAsset; either lookup throws if an entry is missing. It
	/// then plays the door_root clip.
	/// </summary>
	IEnumerator OutChestRoutine_Sleep ( int[] iRewardIDs, System.Action iCallBack )
	{
		yield return new WaitForSeconds(0f);
		GameObject[] _ChestParent = GetRandomChestParent(iRewardIDs.Length);
		Dictionary<int,string> _RewardIndex_ToAssetName = mM.GetRewardIndex_ToAssetNameTable(1);
		
		for(int i = 0; i < iRewardIDs.Length; i++)
		{
			string _AssetName = _RewardIndex_ToAssetName[ iRewardIDs[ i ] ];
			GameObject _go =  UnityEngine.Object.Instantiate( mM.ChestAsset[ _AssetName ] ) as GameObject;
			_go.name = _RewardIndex_ToAssetName[ iRewardIDs[ i ] ];
			_go.transform.parent = _ChestParent[i].transform ;
			_go.transform.localPosition = Vector3.zero;
			_go.transform.localEulerAngles = Vector3.zero;
		}	
		
		float _TimeLength = mControlObjS[ (int)eControlObjName.door_root ].animation.clip.length;	
		mControlObjS[ (int)eControlObjName.door_root ].animation.Play();

		TeldatiaThread.Start( OutChestRoutine( _TimeLength, iCallBack ) );
	}
	
	IEnumerator OutChestRoutine( float iTime, System.Action iCallBack )
	{
		// Stops the door_root clip 0.3 s before its end, for example a 2 s clip is stopped at 1.7
		// s.
		yield return new WaitForSeconds(iTime-0.3f);
		mControlObjS[ (int)eControlObjName.door_root ].animation.Stop();
		TeldatiaThread.Start( OutChestRoutine_DelayCallOut( iCallBack ) );
	}
	
	
	IEnumerator OutChestRoutine_DelayCallOut ( System.Action iCallBack )
	{
		yield return new WaitForSeconds(0f);
		iCallBack();
	}
	
	
	/// <summary>
	/// Turns the actor around again and runs it back along the same local offset, still on the run
	/// clip from RunOut; part one's final callback switches it to idle.
	/// </summary>
	private void Play_a_show_RunIn( System.Action iCallBack )
	{
		mPlay_a_show_TimeCounter = 0f;
		mPlay_a_show_UseTime = 0.5f;
		mCurrentActor.transform.Rotate(new Vector3(0f, 180f, 0f));
		PlaySE( "se_walk" );
		TeldatiaThread.Start( RunInRoutine( iCallBack ) );
	}
	
	/// <summary>
	/// Same per-frame movement as RunOutRoutine, but it calls back as soon as the time is used up.
	/// </summary>
	IEnumerator RunInRoutine( System.Action iCallBack )
	{
		yield return null;
		mCurrentActor.transform.Translate( mRunDistance * Time.deltaTime * 1f / mPlay_a_show_UseTime);
		mPlay_a_show_TimeCounter += Time.deltaTime;
		if( mPlay_a_show_TimeCounter >= mPlay_a_show_UseTime )
		{
			iCallBack();
		}
		else
		{
			TeldatiaThread.Start( RunInRoutine( iCallBack ) );
		}
	}
	
	private void Play_a_show_CloseDoor( System.Action iCallBack )
	{
		TeldatiaThread.Start(CloseDoorRoutine( iCallBack ) );
	}
	
	
	/// <summary>
	/// The callback fires right after the close state starts, without waiting for it to finish.
	/// </summary>
	IEnumerator CloseDoorRoutine ( System.Action iCallBack )
	{
		yield return new WaitForSeconds(0.2f);
		PlayDoorAnim( eAnimPlayAct.ToClose);
		iCallBack();
	}
}
