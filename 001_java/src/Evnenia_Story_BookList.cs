/*
 * Drives the story book page. DoStart allocates ObjectList, subscribes OnMessageHandler and finds
 * the child objects. While the guide is still early, it stores a chapter-page record, requests
 * chapter progress and waits for GET_STORT_PROGRESS before chackStoryIDs runs; otherwise
 * chackStoryIDs runs at once, and Redirect and InitPage bind story IDs to the book buttons.
 * DoGetMethod swaps the helper NPC icon until it succeeds and shows or hides the page arrows.
 * chackNewFunctionEvent and setCase0Message turn unprocessed new-function events into dialogs,
 * count them in iTeachingCount, and OnMessageHandler counts them back down before sending
 * SendUnlockGuide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using P31RestKit;

/// <summary>
/// #34.1 Story 書本頁
/// </summary>
public class Evnenia_Story_BookList:Evnenia_Base_Display ,IDataCenterAdhesives
{
	/// <summary>
	/// Indexes ObjectList, and MAX sizes it. InitPage relies on taskMain through taskExten6 being
	/// the first seven values, 0 to 6, in the same order as DC.enabledStoryIDs.
	/// </summary>
	public enum ObjectNameType:int
	{
		None = -1,
		taskMain,
		taskExten1,
		taskExten2,
		taskExten3,
		taskExten4,
		taskExten5,
		taskExten6,
		taskActivity,
		taskElite,
		taskEveryday,
		helperIcon,
		L_Story_Helper,
		bonusBtn,
		V_Story_Background,
		leftArrow,
		rightArrow,
		MAX
	}
	/// <summary>
	/// Filled by FindGameObject through GetEnumFromString. A slot whose name is never matched stays
	/// null.
	/// </summary>
	public GameObject[] ObjectList;
	private int storyID;
	private AutoTypeText helperMsg;
	/// <summary>
	/// Toggles on every MSG_STORY_NPC_TEXT_CHANGE, so the helper text is refreshed only on every
	/// second message.
	/// </summary>
	private bool isChatNext;
	/// <summary>
	/// Set only on the early-guide path of DoStart. It lets the next GET_STORT_PROGRESS run
	/// chackStoryIDs once and ignores any later ones.
	/// </summary>
	private bool isChackStoryIDs;
	/// <summary>
	/// Number of dialogs opened by setCase0Message. Each GET_TEATCHING_RETURN takes one away, and
	/// reaching zero sends SendUnlockGuide.
	/// </summary>
	private int iTeachingCount;
	/// <summary>
	/// Stays true, so DoGetMethod retries the icon swap on every call, until ChangeIcon reports
	/// success or the icon slot is missing.
	/// </summary>
	private bool isChangeCovergirl = true;
	/// <summary>
	/// Sub-function values from type-0 events, with SpecialStore left out, sorted ascending.
	/// setCase0Message reads the list and then clears it.
	/// </summary>
	private List<int> case0List = new List<int>();

	/// <summary>
	/// Maps child object names to ObjectNameType indices, and returns -1 for any other name. Task1
	/// to Task7 map to 0 to 6, but Task8 maps to 8 (taskElite) and Task9 maps to 7 (taskActivity),
	/// so the names after Task7 do not follow slot order.
	/// </summary>
	protected override int GetEnumFromString( string inStr )
	{
		switch( inStr )
		{
			case "L_Story_Task1":
				return 0;
			case "L_Story_Task2":
				return 1;
			case "L_Story_Task3":
				return 2;
			case "L_Story_Task4":
				return 3;
			case "L_Story_Task5":
				return 4;
			case "L_Story_Task6":
				return 5;
			case "L_Story_Task7":
				return 6;
			case "L_Story_Task8":
				return 8;
			case "L_Story_Task9":
				return 7;
			case "L_Story_Task10":
				return 9;
			case "helperIcon":
				return 10;
			case "L_Story_Helper":
				return 11;
			case "bonusBtn":
				return 12;
			case "V_Story_Background":
				return 13;
			case "leftArrow":
				return 14;
			case "rightArrow":
				return 15;
		}
		return -1;
	}

	
	/// <summary>
	/// SetUpData runs before any use of DC. The array must exist before FindGameObject fills it by
	/// reference.
	/// </summary>
	public void DoStart( GameObject targetObject, object datacenter, string attentionData )
	{
		ObjectList = new GameObject[(int)ObjectNameType.MAX];
		
		SetUpData( datacenter, attentionData, targetObject );
		
		DC.OnMessageHandle += OnMessageHandler;	
		FindGameObject( ref ObjectList, targetObject );

		//Help.
		helperMsg = ObjectList [(int)ObjectNameType.L_Story_Helper].GetComponent<AutoTypeText> ();	
		helperMsg.SetUIText ();

		// Early-guide branch. It records page 2 (the chapter view) with story 1300001, requests
		// chapter progress and shows a loading dialog with touch locked. It then sets guide
		// progress to ENUMEND + 1 and saves it, so the condition no longer holds on later entries.
		if (DC.guideService.progress <= (int)eGuide.PARTNERHIT + 1) {
			DC.tianMingLastPage = 2;
			SafeManager.Instance.Set ("TianMing_Record", 2);
			SafeManager.Instance.Set ("TianMing_LastStoryID", 1300001);
			SafeManager.Instance.Set ("TianMing_LastChapter", 0);
			SafeManager.Instance.Set ("TianMing_LastSection", -1);
			TeldatiaGUIManager.Instance.GetCommandSys ().Execute (typeof(GetChapterProgressByStoryIDCommand).ToString (), 1300001);
			// Book setup is deferred. OnMessageHandler calls chackStoryIDs when the progress reply
			// arrives.
			isChackStoryIDs = true;
			NpcChatData tNpcChatData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 1);
			string tNpcChatText = tNpcChatData == null ? string.Empty : tNpcChatData.context;
			DC.GetDialogController().ShowLoading(tNpcChatText);
			TeldatiaGUIManager.Instance.SetTouchStatus( false );
			DC.guideService.progress = (int)(eGuide.ENUMEND + 1);
			TeldatiaGUIManager.Instance.GetCommandSys ().Execute (typeof(SetTeachingProgressCommand).ToString ());
		} else {
			// Outside the early guide, books are set up and redirected at once.
			chackStoryIDs ();
		}


		//----------------------------顯示系統訊息,從這裡開始-----------------------

		List<byte> tList = new List<byte> ();
		// Iterates a fresh copy, so removing TiamMain from the stored prefs list does not disturb
		// the loop. Every other pending sub-function sends an unlock message.
		tList.AddRange (DC.homePageService.GetSubFunctionListInPlayerPrefs ());
		if (tList.Count > 0) {
			foreach (byte mFuncType in tList) {
				if (mFuncType == (byte)eSubFunction.TiamMain) {
					DC.homePageService.removeSubFunctionListInPlayerPrefs (eSubFunction.TiamMain);
				} else {
					TeldatiaModuleManager.Instance.SendMessage (string.Empty, (int)eMessage.MSG_PLAY_SOUCRE_UNLOCK_FUNCTION_BY_IN, mFuncType, true);
				}
			}
		}



		//----------------------------顯示系統訊息,到這裡結束-----------------------
		
		//----------------------------將附魔過的怪帶入列表場景中----------------------
		if(SafeManager.Instance.ContainsKey("FuMo_BossSerialID"))
		{
			// Requests the friend list and locks touch behind a loading dialog.
			// MSG_CLEAR_LOADING_VIEW_AND_BACK_TOUCH later closes it and, while the key still
			// exists, runs UI_FuMo_Encounter.
			TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoFriendListCommand).ToString());
			NpcChatData _tNpcChatData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 1);
			string _tNpcChatText = _tNpcChatData == null ? string.Empty : _tNpcChatData.context;
			DC.GetDialogController().ShowLoading(_tNpcChatText);
			TeldatiaGUIManager.Instance.SetTouchStatus( false );
		}

		// Runs last, after the books and the redirect have been set up.
		chackNewFunctionEvent ();
	}
	
	/// <summary>
	/// Called on each refresh. It performs the one-time icon swap and updates the arrows.
	/// </summary>
	public void DoGetMethod( GameObject targetObject, object datacenter, string attentionData )
	{
		if (isChangeCovergirl)
		{
			bool tChangeIconResult = false;			
			if(ObjectList[(int)ObjectNameType.helperIcon] == null)
			{
				TeldatiaDebug.LogError("(int)ObjectNameType.helperIcon] == null");
				// A missing icon slot is treated as success, so the swap stops being retried and
				// setNPCContent still runs.
				tChangeIconResult = true;
			}
			else
			{
				tChangeIconResult = ChangeIcon( DC.npcService.GetNpcData( eNPC.TianMingHomePage ).assetID, ref ObjectList[(int)ObjectNameType.helperIcon] );
			}
			
			if( tChangeIconResult )
			{
				//Setting info		 
				isChangeCovergirl = false;
				setNPCContent();
			}
		}
		
		TeldatiaLayerSlideAndExtern tBookSlideExtern = ObjectList [(int)ObjectNameType.V_Story_Background].GetComponent<TeldatiaLayerSlideAndExtern> ();
		if (tBookSlideExtern != null) {
			// The slide value is read as a page position. At 0f (first page) only the right arrow
			// shows, at 1f (last page) only the left arrow shows, and any value in between, such
			// as 0.5f, shows both.
			if(tBookSlideExtern.SendReviceObjectSlidePage() == 0f)
			{
				ObjectList [(int)ObjectNameType.leftArrow].SetActive (false);
				ObjectList [(int)ObjectNameType.rightArrow].SetActive (true);
			}
			else if(tBookSlideExtern.SendReviceObjectSlidePage() == 1f)
			{
				ObjectList [(int)ObjectNameType.leftArrow].SetActive (true);
				ObjectList [(int)ObjectNameType.rightArrow].SetActive (false);
			}
			else
			{
				ObjectList [(int)ObjectNameType.leftArrow].SetActive (true);
				ObjectList [(int)ObjectNameType.rightArrow].SetActive (true);
			}
		}
		
	}

	/// <summary>
	/// DC can be null when DoStart never ran, so the unsubscribe is guarded.
	/// </summary>
	public void DoDestroy()
	{
		if (DC != null)
		{
			DC.OnMessageHandle -= OnMessageHandler;
		}
	}

	private void OnMessageHandler(int iMsgCode, string iSender, params System.Object[] iObject)
	{
		// MSG_ACHIEVE_INITIAL is accepted but has no effect here.
		if (iMsgCode == (int)eMessage.MSG_ACHIEVE_INITIAL)
		{
		}
		else if (iMsgCode == (int)eMessage.MSG_STORY_NPC_TEXT_CHANGE)
		{
			// The first message only arms the flag, and the second refreshes the content and
			// resets it.
			if( isChatNext )
			{
				isChatNext = false;
				setNPCContent();	
			}
			else
			{
				isChatNext = true;	
			}
		}
		else if (iMsgCode == (int)eMessage.MSG_CLEAR_LOADING_VIEW_AND_BACK_TOUCH)
		{
			// Ends the loading state started in DoStart and restores touch.
			DC.GetDialogController().CloseLoading();
			TeldatiaGUIManager.Instance.SetTouchStatus( true );
			if(SafeManager.Instance.ContainsKey("FuMo_BossSerialID"))
			{
				TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_FuMo_Encounter).ToString());
			}
		}
		else if (iMsgCode == (int)eMessage.GET_TEATCHING_RETURN) {
			iTeachingCount--;//控制指揮官訊息 -1
			// Matches the increments in setCase0Message. For example, three dialogs need three
			// returns before SendUnlockGuide runs.
			if(iTeachingCount == 0){//當訊息都跑完時發送 悟卡/夥伴升級-------------------
				TeldatiaGUIManager.Instance.GetCommandSys ().Execute (typeof(SendUnlockGuide).ToString ());
			}

		}
		else if (iMsgCode == (int)eMessage.MSG_STORY_HUN_YAN_BACK)
		{
			// Executes whatever back command is stored globally, or an empty command name when
			// none is stored.
			TeldatiaGUIManager.Instance.GetCommandSys().Execute( SafeManager.Instance.Get("UI_Global_Back_Command", string.Empty) as string );
		}
		else if (iMsgCode == (int)eMessage.GET_STORT_PROGRESS) { 
			// Replies that arrive when this page did not request progress are ignored.
			if(!isChackStoryIDs){
				return;
			}
			chackStoryIDs();
			isChackStoryIDs = false;
		}
	}

	/// <summary>
	/// A stored TianMing_Record sends the page to DC.tianMingLastPage and is then removed, so the
	/// next entry lands on page 0. The slide layer is extended after the books are initialised.
	/// </summary>
	void chackStoryIDs ()
	{
		if( SafeManager.Instance.ContainsKey( "TianMing_Record" ) )
		{
			Redirect( DC.tianMingLastPage );			
			SafeManager.Instance.Remove( "TianMing_Record" );
		}
		else
		{
			Redirect ( 0 );
		}
		
		TeldatiaLayerSlideAndExtern tBookSlideExtern = ObjectList [(int)ObjectNameType.V_Story_Background].GetComponent<TeldatiaLayerSlideAndExtern> ();
		if (tBookSlideExtern != null)
		{
			tBookSlideExtern.ExternObject();
		}
	}
	
	/// <summary>
	/// Binds up to seven enabled story IDs to the task slots in order, and ignores any extra IDs.
	/// With three IDs, slots 0 to 2 are bound and activated, and the rest keep their state. The
	/// activity book shows whenever its data exists, and the elite book only when OpenElite is
	/// usable.
	/// </summary>
	public void InitPage()
	{
		StoryDataStruct[] tStoryIDs = DC.enabledStoryIDs;	
		//普通
		for(int i=0; i<=(int)ObjectNameType.taskExten6; i++)
		{
			if(i< tStoryIDs.Length)
			{
				BooksInit( tStoryIDs[i], ObjectList[i] );
				ObjectList[i].SetActive(true);
			}
		}
		
		//活動
		if( DC.activityStoryData != null)
		{
			ObjectList[(int)ObjectNameType.taskActivity].SetActive(true);
			StoryDataStruct tStoryData = new StoryDataStruct();
			tStoryData.storyID = DC.activityStoryData.storyID;
			tStoryData.isHaveNew = DC.activityStoryData.storyState;
			BooksInit( tStoryData, ObjectList[(int)ObjectNameType.taskActivity]);
		}
		
		//精銳
		if( DC.eliteStoryData != null)
		{
			ObjectList[(int)ObjectNameType.taskElite].SetActive( DC.CanUseSubFunction( eSubFunction.OpenElite ) );
			StoryDataStruct tStoryData = new StoryDataStruct();
			tStoryData.storyID = DC.eliteStoryData.storyID;
			tStoryData.isHaveNew = DC.eliteStoryData.storyState;
			BooksInit( tStoryData, ObjectList[(int)ObjectNameType.taskElite]);
		}
		

		// Runs on every InitPage call, and each call adds these components to the helper object
		// again.
		ObjectList [(int)ObjectNameType.L_Story_Helper].AddComponent<UI_Story_SetNPCContent>();
		ObjectList [(int)ObjectNameType.L_Story_Helper].AddComponent<ButtonExternBase> ();
	}
	
	/// <summary>
	/// Picks a random home-page chat line. Its face name selects the single child of helperIcon
	/// that stays active, and every other child is hidden before the text starts typing.
	/// </summary>
	private void setNPCContent()
	{
		NpcChatData tNpcChatData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TianMingHomePage, -1);
		
		string tFaceName = DataModule.GetNPCFaceName( tNpcChatData.face );
		if ( ObjectList[(int)ObjectNameType.helperIcon] == null)
		{
			TeldatiaDebug.LogError("(int)ObjectNameType.helperIcon] == null");
		}
		else
		{
			Transform tChangeParent = ObjectList[(int)ObjectNameType.helperIcon].transform;
			for (int i = 0, tMax = tChangeParent.childCount; i < tMax; i++)
			{
				tChangeParent.GetChild(i).gameObject.SetActive(false);
			}
			tChangeParent.FindChild(tFaceName).gameObject.SetActive( true );
		}
		
		helperMsg.SetTextContent( string.Empty, tNpcChatData.context );
		helperMsg.StartAutoContent();
	}
	
	/// <summary>
	/// The parent object must carry both TeldatiaAdhesives and TianMingPartnerBtnLogic. The story
	/// ID is written as a string to the first and as a number, together with its new-state flag, to
	/// the second.
	/// </summary>
	private void BooksInit( StoryDataStruct attentionData, GameObject parentObject )
	{
		TeldatiaAdhesives tAdistant = parentObject.GetComponent<TeldatiaAdhesives>();
		tAdistant.attentionData = attentionData.storyID.ToString ();

		TianMingPartnerBtnLogic _tianMingSLogic = parentObject.GetComponent <TianMingPartnerBtnLogic> (); 
		_tianMingSLogic.tianMingLastStoryID = attentionData.storyID;
		_tianMingSLogic.storyState = attentionData.isHaveNew;
	}
	
	/// <summary>
	/// InitPage always runs first. Page 1 opens the task view, page 2 opens the chapter view, and 0
	/// or any other value stays on the book list.
	/// </summary>
	private void Redirect(int page)
	{
		InitPage();

		switch( page )
		{
			case 0:
				break;
			case 1:
				TeldatiaGUIManager.Instance.ChangeView("TStory", string.Empty, string.Empty, "Story", "V_Story_Task_TStory", false, false);	
				break;
			case 2:
				TeldatiaGUIManager.Instance.ChangeView("TStory", string.Empty, string.Empty, "Story", "V_Story_Chapter_TStory", false, false);	
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// First shows one dialog per queued sub-function, then walks every unprocessed event in
	/// DC.newFunctionEvent. Each dialog shown adds one to iTeachingCount.
	/// </summary>
	private void setCase0Message ()
	{
		string tTitle = string.Empty;
		string tMessage = string.Empty;
		string tMainFuncName = string.Empty;
		string tMainBtnName = string.Empty;

		string tTypeString = typeof(SendTeachingCount).ToString ();
		//功能開啟優先顯示
		if (case0List.Count > 0) {
			tTitle = DC.GetGameText (eGameText.MSG_T_NEW_FUNCTION_ADD);//訊息抬頭
			for(int i = 0 ;i < case0List.Count ; i++){
				tTitle = DC.GetGameText (eGameText.MSG_T_NEW_FUNCTION_ADD);//訊息抬頭
				tMessage = DC.GetGameText (eGameText.MSG_C_NEW_FUNCTION_ADD, DC.GetSubFunctionData ((eSubFunction)case0List [i]).name);//訊息內容
				if(case0List [i] == (int)eSubFunction.Mission){
					tMessage = "　";
					tMainFuncName = DC.GetGameText (eGameText.MSG_C_MAINFUNCTION_ADD, DC.GetSubFunctionData ((eSubFunction)case0List [i]).name);
					tMainBtnName = "main_menu_02_off"; 
				}else if(case0List [i] == (int)eSubFunction.CatTrade){
					tMessage = "　";
					tMainFuncName = DC.GetGameText (eGameText.MSG_C_MAINFUNCTION_ADD, DC.GetSubFunctionData ((eSubFunction)case0List [i]).name);
					tMainBtnName = "main_menu_05_off"; 
				}else if(case0List [i] == (int)eSubFunction.Packs){
					tMessage = "　";
					tMainFuncName = DC.GetGameText (eGameText.MSG_C_MAINFUNCTION_ADD, DC.GetSubFunctionData ((eSubFunction)case0List [i]).name);
					tMainBtnName = "main_menu_04_off"; 
				}else if(case0List [i] == (int)eSubFunction.StatusPages){
					tMessage = "　";
					tMainFuncName = DC.GetGameText (eGameText.MSG_C_MAINFUNCTION_ADD, DC.GetSubFunctionData ((eSubFunction)case0List [i]).name);
					tMainBtnName = "main_menu_03_off"; 
				}
				DC.GetDialogController().ShowDialog( tTitle ,tMessage ,DC.GetGameText(eGameText.CONFIRM)
				                                    , tTypeString, string.Empty, string.Empty, string.Empty
				                                    , (int)eMessage.GET_TEATCHING_RETURN-case0List [i], false,string.Empty,string.Empty,string.Empty
				                                    ,tMainFuncName,tMainBtnName);
				// Reset so the next sub-function does not inherit the previous button.
				tMainBtnName = string.Empty;
				tMainFuncName = string.Empty;
				iTeachingCount ++;
			} 
		}
		// Cleared so the same functions are not announced again on a later call.
		case0List.Clear ();
		//其餘順序創新功能及夥伴
		for(int i = 0; i < DC.newFunctionEvent.Length; i++)
		{		
			NewFunctionEvent _nfEvent = DC.newFunctionEvent[i];
			tTitle = string.Empty; 
			tMessage = string.Empty;
			// Shares the processed flag with chackNewFunctionEvent, which has already marked the
			// type-0 events.
			if (_nfEvent.processed) {continue;}
			_nfEvent.processed = true;
			switch (_nfEvent.type)
			{
				case 0:
					TeldatiaDebug.Log("-----------------newFunctionEvent0------------------" + TeldatiaDebug.ToString(_nfEvent));
					break;
				case 1:
					TeldatiaDebug.Log("-----------------newFunctionEvent1------------------" + TeldatiaDebug.ToString(_nfEvent));
					break;
				case 2:
					TeldatiaDebug.Log("-----------------newFunctionEvent2------------------" + TeldatiaDebug.ToString(_nfEvent));
					// For each new partner, it stores the ID, switches to the NewChampion view and
					// shows a join dialog, so two partners add two to the count.
					if(_nfEvent.newPartners.Length > 0){
						foreach(Partner newPartner in _nfEvent.newPartners)
						{
							SafeManager.Instance.Set("NewAddPartnerID", newPartner.detail.partnerID);
							//跳轉
							if(SafeManager.Instance.ContainsKey("NewAddPartnerID"))
							{	
								TeldatiaGUIManager.Instance.ChangeView("TInfo1", string.Empty, string.Empty, "NewChampion", "V_NewChampion_TInfo1", false, false);
							}
							tTitle = DC.GetGameText (eGameText.MSG_T_NEWPARTNER_JOIN);//訊息抬頭
							tMessage = DC.GetGameText (eGameText.MSG_C_NEWPARTNER_JOIN,newPartner.detail.name);//訊息內容
							DC.GetDialogController().ShowDialog( tTitle ,tMessage ,DC.GetGameText(eGameText.CONFIRM)
							                                    , tTypeString, string.Empty, string.Empty, string.Empty
							                                    , 0
							                                    , false,string.Empty,string.Empty,string.Empty," ",string.Empty);
							iTeachingCount ++;
						}
					}
					break;
				case 3:
					TeldatiaDebug.Log("-----------------newFunctionEvent3------------------" + TeldatiaDebug.ToString(_nfEvent));
					tTitle = DC.GetGameText (eGameText.MSG_T_NEW_SOUL_GET);//訊息抬頭
					tMessage = DC.GetGameText (eGameText.MSG_C_NEW_SOUL_GET,DC.GetSoulCardFormSoureData(_nfEvent.values[0]).name);//訊息內容
					DC.GetDialogController().ShowDialog( tTitle ,tMessage ,DC.GetGameText(eGameText.CONFIRM)
					                                    , tTypeString, string.Empty, string.Empty, string.Empty
					                                    , 0
					                                    , false,string.Empty,string.Empty,string.Empty," ",string.Empty);
					iTeachingCount ++;
					break;
				case 4:
					TeldatiaDebug.Log("-----------------newFunctionEvent4------------------" + TeldatiaDebug.ToString(_nfEvent));
					break;
				case 5:
					TeldatiaDebug.Log("-----------------newFunctionEvent5------------------" + TeldatiaDebug.ToString(_nfEvent));
					// Mission type 0 announces the chapter of section values[1], type 1 announces
					// the story, and type 3 returns from the whole method. Any other type titles
					// the dialog with the story name.
					if(DC.GetStoryData(_nfEvent.values[0]).misstionType.misstionTypeID == 0){
						tTitle = DC.GetGameText (eGameText.MSG_T_NEW_CHAPTER_OPEN);//訊息抬頭
						tMessage = DC.GetGameText (eGameText.MSG_C_NEW_CHAPTER_OPEN,DC.GetSectionData(_nfEvent.values[1]).chapterID.name);//訊息內容
					}else if(DC.GetStoryData(_nfEvent.values[0]).misstionType.misstionTypeID == 1){
						tTitle = DC.GetGameText (eGameText.MSG_T_NEW_STORY_OPEN);//訊息抬頭
						tMessage = DC.GetGameText (eGameText.MSG_C_NEW_STORY_OPEN,DC.GetStoryData(_nfEvent.values[0]).name);//訊息內容
					}else if(DC.GetStoryData(_nfEvent.values[0]).misstionType.misstionTypeID == 3){
						// Leaves the method here. Events after this one stay unprocessed until
						// setCase0Message runs again.
						return;
					}else{
						tTitle = DC.GetStoryData(_nfEvent.values[0]).name;
						tMessage = DC.GetGameText (eGameText.MSG_C_NEW_CHAPTER_OPEN,DC.GetSectionData(_nfEvent.values[1]).chapterID.name);//訊息內容
					}
					DC.GetDialogController().ShowDialog( tTitle ,tMessage ,DC.GetGameText(eGameText.CONFIRM)
					                                    , tTypeString, string.Empty, string.Empty, string.Empty
					                                    , 0
					                                    , false,string.Empty,string.Empty,string.Empty," ",string.Empty);
					iTeachingCount ++;
					break;
				case 6:
					TeldatiaDebug.Log("-----------------newFunctionEvent6------------------" + TeldatiaDebug.ToString(_nfEvent));
					break;
				case 7:
					TeldatiaDebug.Log("-----------------newFunctionEvent7------------------" + TeldatiaDebug.ToString(_nfEvent));
					SafeManager.Instance.Set("isNewCatTrade_Key", 1);//1開進潘朵拉,2開回死魔交易
					// Opens the special store after setting the entry key.
					TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_SpecialStore_Enter).ToString());
					break;
			}
		}
	}

	/// <summary>
	/// Marks every unprocessed type-0 event as processed and collects it. It flags isHunYanOpen
	/// when a type-2 event brings partner HERO_03_JIANG_JIN, and leaves type-2 events unprocessed
	/// for setCase0Message.
	/// </summary>
	private void chackNewFunctionEvent(){
		if(DC.newFunctionEvent == null)
		{
			return;
		}
		List<NewFunctionEvent> type0List = new List<NewFunctionEvent> ();
		bool isHunYanOpen = false;
		foreach(NewFunctionEvent _nfEvent in DC.newFunctionEvent)
		{
			if (_nfEvent.processed) {continue;}
			if(_nfEvent.type == 0)
			{
				_nfEvent.processed = true;
				type0List.Add(_nfEvent);
			}
			//歡迎光臨
			if(_nfEvent.type == 2){
				if(_nfEvent.newPartners.Length > 0){
					foreach(Partner newPartner in _nfEvent.newPartners)
					{
						if(newPartner.partner_id != DataModule.HERO_03_JIANG_JIN){ continue;}
						TeldatiaDebug.Log("-----------------Partner.partner_id != DataModule.HERO_03_JIANG_JIN------------------");
						isHunYanOpen = true;
					}
				}
			}
		}
		
		List<sbyte> tType0TypeList = new List<sbyte> ();
		foreach(NewFunctionEvent ne in type0List)
		{
			if(ne.values.Length <= 0)
			{
				continue;
			}
			
			// SpecialStore goes only to the tutorial list, and every other value goes to both
			// lists.
			foreach(int value in ne.values)
			{
				if(value == (int)eSubFunction.SpecialStore)
				{
					tType0TypeList.Add((sbyte)value);
				}
				else
				{		
					case0List.Add(value);					
					tType0TypeList.Add((sbyte)value);
				}
			}
		}
		// Sorting makes dialogs and saved prefs follow ascending sub-function order.
		case0List.Sort ();
		if(isHunYanOpen ){
			tType0TypeList.Add((sbyte)eSubFunction.HunSelect);
		}
		foreach(int value in case0List){
			DC.homePageService.addSubFunctionListInPlayerPrefs ((eSubFunction)value);
			// Unlocking Setting also records Home and sets an exclamation on PartnerPractice.
			if(value == (int)eSubFunction.Setting){
				DC.homePageService.addSubFunctionListInPlayerPrefs (eSubFunction.Home);
				DC.homePageService.SetFunctionExclamation(eSubFunction.PartnerPractice, 1);
			}
		}


		// With tutorial values, setCase0Message is passed as the callback, so the dialogs wait for
		// the guide. Without any, it runs at once.
		if(tType0TypeList.Count > 0)
		{
			TeldatiaModuleManager.Instance.SendMessage(typeof(GUITutorialsModule).ToString(),
			                                       (int)eMessage.MSG_TUTORIAL_MODAL_GUIDE, tType0TypeList.ToArray(),
			                                       new Action(this.setCase0Message));		
		}
		else
		{
			this.setCase0Message();
		}
		
	}
}
