/*
 * Runs a partner training screen with two modes: skill training, where gifts raise the first
 * skill's exp, and exp training, where exp items raise the partner's level. DoStart binds the
 * child objects and picks the starting mode from unlock state and a saved value. A tab click
 * (OnButtonClick) rebuilds a three-slot item list, and the list's completion callback
 * SlideCreateFinished fills the slots. Using an item (OnYesClick) snapshots the partner into
 * OldPartner and sends a command. The data center reply (OnDCMessageHandler) refreshes the slots
 * and starts ShowChangeBar, which counts the snapshot up to the gained amount. Gift_Index and
 * bStop let a newer action end an older animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Evnenia_RoleSkill_Training : Evnenia_Base_Display, IDataCenterAdhesives
{
	/// <summary>
	/// Each value is an index into m_objectList, and MAX sets the array's size. GetEnumFromString
	/// maps scene names to these values, and some names differ from the scene names: "levelUpTop"
	/// maps to levelUp, "V_Role_TrainList" to trainList, and "Global_QBtn" to questBtn.
	/// </summary>
	public enum eObjName			// Name mapping data, sort by child index
	{
		None = -1,
		close = 0,
		btn_Skill,
		btn_Exp,
		iconText,
		iconTextShadow,
		title,
		titleShadow,
		
		levelUp,
		iconGroup0,
		iconGroup1,
		icon,
		roleIcon,
		skillNameText,
		trainList,
		titleName,
		titleNameShadow,
		
		skill,
		exp,
		questBtn,
		Anim_Collider,
		Role_Anim,
		empty_text0,
		empty_text1,
		L_Role_Anim,
		maskshadow0,
		maskshadow1,
		MAX,
	}

	/// <summary>
	/// The values match the EnterValue set on the tab buttons (0 for the skill tab, 1 for the exp
	/// tab). OnButtonClick saves this int under "Role_Train_Type".
	/// </summary>
	public enum eTrainType
	{
		None = -1,
		Skill = 0,
		Partner = 1,
	}

	/// <summary>
	/// Filled by FindGameObject in DoStart. Every later lookup indexes this array by eObjName.
	/// </summary>
	protected GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];
	
	private const int DEFAULT_SKILL_INDEX = 0;
	/// <summary>
	/// The number of slots in the training list. The slot code indexes externObjects 0, 1 and 2
	/// directly, so changing this count also means changing those calls.
	/// </summary>
	private const int GIFT_COUNT = 3;
	private const int EXP_BALL_COUNT = 3;
	/// <summary>
	/// Clip names played on the Animation found under the levelUp object. The "into" clip restarts
	/// on each level gained, and the "out" clip is queued once the count-up ends.
	/// </summary>
	private const string LevelUpInto = "leveup_into_anime";
	private const string LevelUpOut = "leveup_out_anime";

	/// <summary>
	/// The current mode. The update methods branch on this field, so it must be set before they
	/// run.
	/// </summary>
	private eTrainType eType = eTrainType.Partner;
	/// <summary>
	/// SkillNameChange flips this after each tap to choose which clip plays next. Selecting the
	/// skill tab sets it to true, so the first tap then plays "Role_skill_move0".
	/// </summary>
	private bool animtorchange; //false covert to skillInstroduce ; true convert to Lv
	/// <summary>
	/// The live partner from DC, looked up by the pack id stored under "Role_List_PackID".
	/// OnButtonClick reloads it on every tab change.
	/// </summary>
	private Partner SelectPartner;	// Select Partner
	/// <summary>
	/// A separate Partner that copies only the pack id, partner id, level, exp, and first skill id
	/// and exp. ShowChangeBar raises it step by step, so the display moves from the values before
	/// use toward the gain without touching SelectPartner.
	/// </summary>
	private Partner OldPartner;
	private int OldEvpValue = -1;
	/// <summary>
	/// OnYesClick raises this by one on each item use. Each ShowChangeBar run stores the value it
	/// started with and leaves its loop once the two differ, so only the newest run keeps counting.
	/// </summary>
	private int Gift_Index;

	/// <summary>
	/// OnYesClick, OnButtonClick and DoDestroy set this to end a running count-up. ShowChangeBar
	/// clears it when it starts. If the flag is set again after the loop, the panels jump to
	/// SelectPartner's values.
	/// </summary>
	private bool bStop = false;

	/// <summary>
	/// Set to true in DoStart when the PartnerSkill function is still marked new.
	/// </summary>
	private bool isTutorial = false;
	/// <summary>
	/// Taken from the Role_Anim object. SkillNameChange plays its states.
	/// </summary>
	private Animator skillChangeAnimator;

	public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{
		SetUpData( iDataCenter, iAttentionData, iTargetObject);
		FindGameObject( ref m_objectList, iTargetObject);
		
		// Routes the gift and train replies to OnDCMessageHandler. DoDestroy removes this
		// subscription.
		DC.OnMessageHandle += OnDCMessageHandler;

		GameObject _tmpGameObject = m_objectList[(int)eObjName.btn_Skill].transform.FindChild("iconText").gameObject;
		ChangeText( DC.GetGameText(eGameText.TRAIN_SKILL), ref _tmpGameObject);
		
		_tmpGameObject = m_objectList[(int)eObjName.btn_Skill].transform.FindChild("iconTextShadow").gameObject;
		ChangeText( DC.GetGameText(eGameText.TRAIN_SKILL), ref _tmpGameObject );
		
		// A click passes EnterValue to OnButtonClick, which casts it to eTrainType. Here 0 gives
		// Skill, and the exp tab below uses 1 for Partner.
		EventHandlerBtnLogic _tmpBtn = m_objectList[(int)eObjName.btn_Skill].AddComponent< EventHandlerBtnLogic >();
		_tmpBtn.EnterValue = 0;
		_tmpBtn.OnClickHandler += OnButtonClick;

		_tmpGameObject = m_objectList[(int)eObjName.btn_Exp].transform.FindChild("iconText").gameObject;
		ChangeText( DC.GetGameText(eGameText.TRAIN_EXP), ref _tmpGameObject);
		
		_tmpGameObject = m_objectList[(int)eObjName.btn_Exp].transform.FindChild("iconTextShadow").gameObject;
		ChangeText( DC.GetGameText(eGameText.TRAIN_EXP), ref _tmpGameObject );
		
		_tmpBtn = m_objectList[(int)eObjName.btn_Exp].AddComponent< EventHandlerBtnLogic >();
		_tmpBtn.EnterValue = 1;
		_tmpBtn.OnClickHandler += OnButtonClick;

		// The quest button is visible only while isAllWeb_Switch is true.
		m_objectList[(int)eObjName.questBtn].SetActive(DC.functionStateService.isAllWeb_Switch);

		_tmpBtn = AddComponent< EventHandlerBtnLogic >( m_objectList[(int)eObjName.questBtn] );
		_tmpBtn.OnClickHandler += OnQuestClick;

		// Tapping the animation area calls SkillNameChange, which swaps between the normal-skill
		// and super-skill panels.
		_tmpBtn = m_objectList[(int)eObjName.Anim_Collider].AddComponent< EventHandlerBtnLogic >();
		_tmpBtn.EnterValue = 0;
		_tmpBtn.OnClickHandler += SkillNameChange;

		skillChangeAnimator = m_objectList[(int)eObjName.Role_Anim].GetComponent<Animator>();
		ChangeText( DC.GetSubFunctionData( eSubFunction.PartnerSkill ).name, ref m_objectList[(int)eObjName.titleName]);
		ChangeText( DC.GetSubFunctionData( eSubFunction.PartnerSkill ).name, ref m_objectList[(int)eObjName.titleNameShadow]);

		// Both panels start hidden. OnButtonClick turns on the one that matches the chosen mode.
		m_objectList[(int)eObjName.skill].SetActive(false);
		m_objectList[(int)eObjName.exp].SetActive(false);

		TeldatiaDebug.Log("CANUSE："+DC.CanUseSubFunction(eSubFunction.PartnerExp)+"//ISNEW："+DC.IsFunctionNew(eSubFunction.PartnerExpTutorial));
		// Mode choice. If exp training is locked, its tab is hidden and the saved mode is used,
		// with Skill as the default. If exp training is unlocked and its tutorial is new, Partner
		// is forced. Otherwise the saved mode is used, with Partner as the default.
		if(!DC.CanUseSubFunction(eSubFunction.PartnerExp))
		{
			m_objectList[(int)eObjName.btn_Exp].SetActive(false);
			eType = (eTrainType)SafeManager.Instance.Get("Role_Train_Type", eTrainType.Skill);
		}
		else if(DC.CanUseSubFunction(eSubFunction.PartnerExp) && DC.IsFunctionNew(eSubFunction.PartnerExpTutorial))
		{
			eType = eTrainType.Partner;
		}
		else
		{
			eType = (eTrainType)SafeManager.Instance.Get("Role_Train_Type", eTrainType.Partner);
		}

		if(DC.IsFunctionNew(eSubFunction.PartnerSkill))
		{
			isTutorial = true;
		}

		if(eType == eTrainType.Skill)
		{
			// Sends ButtonUp to the tab for the chosen mode. For Partner this happens only when
			// exp training is unlocked.
			m_objectList[(int)eObjName.btn_Skill].SendMessage(EffectStatus.ButtonUp.ToString());
		}
		else if(eType == eTrainType.Partner && DC.CanUseSubFunction(eSubFunction.PartnerExp))
		{
			m_objectList[(int)eObjName.btn_Exp].SendMessage(EffectStatus.ButtonUp.ToString());
		}

		m_objectList[(int)eObjName.maskshadow0].SetActive(false);
		
		// Get Partner data from SafeManage record
		SelectPartner = DC.GetPartner( (int)SafeManager.Instance.Get( "Role_List_PackID", -1));

		// Takes the first snapshot, so SelectPartner needs at least one partnerSkill entry here.
		// Because this is a new Partner, raising its values later leaves SelectPartner unchanged.
		OldPartner = new Partner(){	pack_id = SelectPartner.pack_id, partner_id = SelectPartner.partner_id, lv = SelectPartner.lv, exp = SelectPartner.exp,
			partnerSkill = new PartnerSkill[]{new PartnerSkill(){	skill_id = SelectPartner.partnerSkill[0].skill_id, 
				skill_exp = SelectPartner.partnerSkill[0].skill_exp}}};

		m_objectList[(int)eObjName.btn_Skill].AddComponent<Evnenia_Global_Tutorial_Btn>();
		m_objectList[(int)eObjName.btn_Exp].AddComponent<Evnenia_Global_Tutorial_Btn>();
	}
	
	public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{
	}
	
	public void DoDestroy()
	{
		// Setting bStop makes a running ShowChangeBar leave its loop at its next check. The
		// RoleQuestInfo command goes out after that.
		DC.OnMessageHandle -= OnDCMessageHandler;
		bStop = true;
		SelectPartner = null;
		TeldatiaModuleManager.Instance.SendMessage( typeof(Evnenia_RoleSkill_Training).ToString(), (int)DataCenterModule.CommandID.RoleQuestInfo);
	}

	/// <summary>
	/// The two replies lay out their payload differently. The gift reply carries the partner at
	/// index 2 and the gained amount at index 4. The train reply carries them at indexes 0 and 2.
	/// In both cases the max state for the slots is computed from the partner itself.
	/// </summary>
	void OnDCMessageHandler( int iMsgCode, string iSender, params object[] iObject)
	{
		if(iMsgCode == (int)DataCenterModule.MessageCodeConstant.PartnerGiftMessage)
		{
			DC.GetDialogController().CloseLoading();
			Partner p = (Partner)iObject[2];
			bool expMax = (bool)iObject[3];
			int ie = (int)iObject[4];

			// In skill mode the slots count as maxed once skill_exp reaches maxEXP, so their
			// buttons turn off.
			UpdateItemsData(p, (p.partnerSkill[0].skill_exp >= p.baseSkill[0].maxEXP));
			TeldatiaThread.Start(ShowChangeBar(ie, p));
		}
		else if(iMsgCode == (int)DataCenterModule.MessageCodeConstant.PartnerTrainMessage)
		{
			// Touch is turned back on here. ShowChangeBar turns it off again while it counts.
			TeldatiaGUIManager.Instance.SetTouchStatus(true);
			DC.GetDialogController().CloseLoading();
			Partner p = (Partner)iObject[0];
			bool expMax = (bool)iObject[1];
			int ie = (int)iObject[2];

			// In exp mode the slots count as maxed when exp is at least nextExp.
			UpdateExpItemsData(p, (p.exp >= p.baseValue.nextExp));
			TeldatiaThread.Start(ShowChangeBar(ie, p));
		}
	}

	/// <summary>
	/// Turns on the level-up object and restarts the "into" clip from the start, stopping it first
	/// if it is still playing. It runs once per level gained, so several levels in one count-up
	/// restart the clip each time.
	/// </summary>
	private void ShowLevelUpAnimation()
	{
		m_objectList[(int)eObjName.levelUp].SetActive(true);

		Animation tmpAnim = m_objectList[(int)eObjName.levelUp].GetComponentInChildren<Animation>();
		if(tmpAnim.isPlaying)tmpAnim.Stop();
		tmpAnim.Play(LevelUpInto);
		m_objectList[(int)eObjName.levelUp].SendMessage(EffectStatus.ButtonOver.ToString());
	}

	/// <summary>
	/// Counts iExp into OldPartner in small steps, one step per wait of at least 0.005 s, and
	/// redraws the bar and texts after each step. Skill steps are 5 while more than 15 is left,
	/// then 1. For example, 23 becomes 18, then 13, then thirteen steps of 1, for 15 steps in
	/// total. Exp steps are 3 while more than 30 is left, then 1.
	/// </summary>
	IEnumerator ShowChangeBar(int iExp, Partner iPartner = null)
	{
		// With no snapshot, the method logs an error, still sends the tutorial message when exp
		// training is locked, and ends.
		if(OldPartner == null)
		{
			TeldatiaDebug.LogError ( "OldPartner is null..." );
			if(!DC.CanUseSubFunction(eSubFunction.PartnerExp))
			{
				TeldatiaModuleManager.Instance.SendMessage(typeof(GUITutorialsModule).ToString(), (int)GUITutorialsModule.CommandID.TutorialSubFunction);
			}
			yield break;
		}

		bool blevelUp = false;
		bStop = false;

		TeldatiaLayerDefaultBar tmpExpBar = m_objectList[(int)eObjName.exp].transform.FindChild("expBar").GetComponent<TeldatiaLayerDefaultBar>();

		TeldatiaLayerDefaultBar tmpSkillBar = m_objectList[(int)eObjName.skill].transform.FindChild("skillExpBar").GetComponent<TeldatiaLayerDefaultBar>();

		int iLv = OldPartner.lv;
		string tmpSkillName = OldPartner.baseSkill[0].levelName;
		// Stores the current use counter, which is compared on every step to spot a newer item
		// use.
		int tmpIndex = Gift_Index;

		// Touch stays off for the whole loop and is turned back on right after it.
		TeldatiaGUIManager.Instance.SetTouchStatus(false);
		while( iExp > 0)
		{
			if(tmpIndex != Gift_Index || bStop)
			{
				break;
			}

			yield return new WaitForSeconds(0.005f);

			if(OldPartner == null) continue;

			if(eType == eTrainType.Skill)
			{
				int tmpAddExp = iExp > 15 ? 5 : 1;
				OldPartner.partnerSkill[0].skill_exp += (short)tmpAddExp;
				iExp -= tmpAddExp;

				// When skill exp reaches maxEXP and a next skill with a positive id exists, the
				// skill id changes and exp goes back to 0. Any excess in that step is dropped, so
				// 98 + 5 against a max of 100 becomes 0. With no next skill, iExp is set to 0,
				// which ends the loop.
				if(OldPartner.partnerSkill[0].skill_exp >= OldPartner.baseSkill[0].maxEXP)
				{
					// Level UP
					if(OldPartner.baseSkill[0].nextSkillID != null && OldPartner.baseSkill[0].nextSkillID.skillID > 0)
					{
						OldPartner.partnerSkill[0].skill_id = OldPartner.baseSkill[0].nextSkillID.skillID;
						OldPartner.partnerSkill[0].skill_exp = 0;

						blevelUp = true;

						ShowLevelUpAnimation();
						
						// Redraws the icons and text panels from OldPartner.baseSkill[0], without
						// the bar.
						UpdateSkillDataWithOutBar(OldPartner.baseSkill[0], OldPartner.partnerSkill[0] );
					}
					else
					{
						iExp = 0;
					}

				}

				if(tmpSkillBar != null)
				{
					// The bar fraction is skill_exp / maxEXP. The percent shown is the same ratio
					// times 100, passed through Arith.round. For example, 37 / 120 gives 30.83
					// before rounding.
					tmpSkillBar.barThumb = (float)OldPartner.partnerSkill[0].skill_exp / (float)OldPartner.baseSkill[0].maxEXP;
					
					GameObject _obj = m_objectList[(int)eObjName.skill].transform.FindChild("Text0").gameObject;
					int skillexp = Arith.round( (float)OldPartner.partnerSkill[0].skill_exp / (float)OldPartner.baseSkill[0].maxEXP * 100d);
					ChangeText( string.Format( DC.GetGameText(eGameText.SKILL_PERCENT),OldPartner.baseSkill[0].levelName,skillexp), ref _obj);

					_obj = m_objectList[(int)eObjName.skill].transform.FindChild("Text0Shadow").gameObject;
					ChangeText( string.Format( DC.GetGameText(eGameText.SKILL_PERCENT),OldPartner.baseSkill[0].levelName,skillexp), ref _obj);

					// Text1 shows the exp still needed, maxEXP - skill_exp, while a next skill
					// exists. At the top skill, Text1 and its shadow are cleared.
					if(OldPartner.baseSkill[0].nextSkillID != null)
					{
						_obj = m_objectList[(int)eObjName.skill].transform.FindChild("Text1").gameObject;
						ChangeText( string.Format( DC.GetGameText(eGameText.NEXTSKILL_NEED),(OldPartner.baseSkill[0].maxEXP - OldPartner.partnerSkill[0].skill_exp)), ref _obj);

						_obj = m_objectList[(int)eObjName.skill].transform.FindChild("Text1Shadow").gameObject;
						ChangeText( string.Format( DC.GetGameText(eGameText.NEXTSKILL_NEED),(OldPartner.baseSkill[0].maxEXP - OldPartner.partnerSkill[0].skill_exp)), ref _obj);
					}
					else
					{
						_obj = m_objectList[(int)eObjName.skill].transform.FindChild("Text1").gameObject;
						ChangeText( string.Empty, ref _obj);
						
						_obj = m_objectList[(int)eObjName.skill].transform.FindChild("Text1Shadow").gameObject;
						ChangeText( string.Empty, ref _obj);
					}
				}
			}
			else if(eType == eTrainType.Partner)
			{
				int tmpAddExp = iExp > 30 ? 3 : 1;
				// AddExp on the snapshot handles level changes itself. The loop finds a change by
				// comparing OldPartner.lv with the stored iLv.
				OldPartner.AddExp(tmpAddExp, true);
				
				iExp -= tmpAddExp;

				if(tmpExpBar != null)
				{
					tmpExpBar.barThumb = (float)OldPartner.exp / (float)OldPartner.baseValue.nextExp;

					// A nextExp of -1 marks the top level. In that case the LEVEL_TO_TOP text is
					// shown instead of the remaining exp.
					if(OldPartner.baseValue.nextExp != -1)
					{
						GameObject _obj = m_objectList[(int)eObjName.exp].transform.FindChild("RedCloud_Text").gameObject;
						ChangeText( string.Format( DC.GetGameText(eGameText.NEXTSKILL_NEED_LV),(OldPartner.baseValue.nextExp - OldPartner.exp)), ref _obj);
	
						_obj = m_objectList[(int)eObjName.exp].transform.FindChild("RedCloud_Textshadow").gameObject;
						ChangeText( string.Format( DC.GetGameText(eGameText.NEXTSKILL_NEED_LV),(OldPartner.baseValue.nextExp - OldPartner.exp)), ref _obj);
					}
					else
					{
						GameObject _obj = m_objectList[(int)eObjName.exp].transform.FindChild("RedCloud_Text").gameObject;
						ChangeText( DC.GetGameText(eGameText.LEVEL_TO_TOP), ref _obj);
	
						_obj = m_objectList[(int)eObjName.exp].transform.FindChild("RedCloud_Textshadow").gameObject;
						ChangeText( DC.GetGameText(eGameText.LEVEL_TO_TOP), ref _obj);
					}
				}

				// On a level change, the level text is updated and the level-up clip is played
				// again.
				if(iLv != OldPartner.lv)
				{
					iLv = OldPartner.lv;

					Transform _levelText = m_objectList[(int)eObjName.exp].transform.FindChild("levelText");
					if( _levelText != null )
					{
						GameObject _obj = _levelText.gameObject;
						ChangeText( DC.GetGameText(eGameText.LEVEL, iLv.ToString()),ref _obj);
					}

					blevelUp = true;
					ShowLevelUpAnimation();
				}
			}
		}

		TeldatiaGUIManager.Instance.SetTouchStatus(true);

		// If the count-up was cut short, the bars and texts are set straight to SelectPartner's
		// values. This step is skipped once DoDestroy has cleared SelectPartner.
		if( bStop && SelectPartner != null)
		{
			if(eType == eTrainType.Skill)
			{
				UpdateSkillData( SelectPartner.baseSkill[0], SelectPartner.partnerSkill[0], 0);
			}
			else
			{
				UpdatePartnerData((short)SelectPartner.lv, SelectPartner.exp, SelectPartner.baseValue.nextExp);
			}
		}

		// The "out" clip is queued behind the "into" clip, only if a level was gained during this
		// run.
		if( blevelUp && m_objectList[(int)eObjName.levelUp] != null) 
		{
			Animation anim = m_objectList[(int)eObjName.levelUp].GetComponentInChildren<Animation>();
			if( anim != null) anim.PlayQueued(LevelUpOut);
		}

		// When exp training is locked, the tutorial message is sent at the end of each run.
		if(!DC.CanUseSubFunction(eSubFunction.PartnerExp))
		{
			TeldatiaModuleManager.Instance.SendMessage(typeof(GUITutorialsModule).ToString(), (int)GUITutorialsModule.CommandID.TutorialSubFunction);
		}
	}
	
	/// <summary>
	/// Branches on the eType field, which OnButtonClick sets just before calling this.
	/// </summary>
	protected void UpdateDataMessage(Partner iPartner, eTrainType iType)
	{
		if(eType == eTrainType.Skill)
		{
			UpdateSkillMessage(iPartner);
		}
		else if(eType == eTrainType.Partner)
		{
			UpdatePartnerMessage(iPartner);
		}
		else
		{
			TeldatiaDebug.LogError( "Train unselected.");
		}
	}

	/// <summary>
	/// Shows the skill icon group, hides the role icon and level-up object, and fills the skill
	/// panel. It then rebuilds the list with GIFT_COUNT slots. The completion listener is added
	/// before the layout call so that SlideCreateFinished receives the finished list and fills the
	/// slots.
	/// </summary>
	private void UpdateSkillMessage(Partner iPartner)
	{
		m_objectList[(int)eObjName.iconGroup0].SetActive(true);
		m_objectList[(int)eObjName.roleIcon].SetActive(false);
		m_objectList[(int)eObjName.levelUp].SetActive(false);

		SkillData tmpSkillData = iPartner.baseSkill[0];

		UpdateSkillData( tmpSkillData, iPartner.partnerSkill[0], 0);

		bool isExpMax = iPartner.partnerSkill[0].skill_exp >= tmpSkillData.maxEXP ? true : false;

		ChangeText(DC.GetGameText(eGameText.SELECT_TRAIN_ITEM), ref m_objectList[(int)eObjName.title]);
		ChangeText(DC.GetGameText(eGameText.SELECT_TRAIN_ITEM), ref m_objectList[(int)eObjName.titleShadow]);

		TeldatiaLayerSlideAndExtern tmpGems = m_objectList[(int)eObjName.trainList].GetComponent<TeldatiaLayerSlideAndExtern>();
		tmpGems.AddCompleteListener(SlideCreateFinished);
		tmpGems.MovingToStart(true);

		tmpGems.exampleExternObjectCount = GIFT_COUNT;
		tmpGems.SetExternObjectPosition();
	}


	/// <summary>
	///  Display Gift content data (Skill data)
	/// </summary>
	/// <param name="iContent"> Gift Content GameObject in Sequence layer </param>
	/// <param name="giftID"> Gift ID</param>
	private void SetGiftData(GameObject iContent, int giftID, bool isExpMax, int index)
	{
		// An id that DC doesn't know gets a bare Item with only that id, so the slot is still
		// built.
		Item tmpGift = DC.GetItem(giftID);
		if(tmpGift == null) 
		{
			tmpGift = new Item(){ id = giftID };
		}

		bool canClick = false;

		int tmpAmount = tmpGift.amount;
		// Gift 500002 shows the ecoin balance as its amount. It is clickable only when the panel
		// isn't maxed and the balance is at least GIFT_ECOINS_COST, so a cost of 50 with 40 coins
		// disables it. Other items need a positive amount.
		if(giftID == 500002)
		{
			tmpAmount = DC.ecoin;
			canClick = (isExpMax || tmpAmount < DC.GetOtherSettings(eOtherSettings.GIFT_ECOINS_COST)) ? false : true;
		}
		else
		{
			canClick = (isExpMax || tmpAmount <= 0) ? false : true;
		}

		TrainingItemSetting tmpSetting = null;
		// The TrainingItemSetting already on the slot is reused, or one is added if there is none.
		if(iContent != null)
		{
			tmpSetting = iContent.GetComponent<TrainingItemSetting>();
			if(tmpSetting == null)
			{
				tmpSetting = iContent.AddComponent<TrainingItemSetting>();
			}
		}

		// The ecoin slot's title is UPGRADE_SKILL_WITH_ECOIN with the cost filled in. Other slots
		// use the item's name.
		string iTitle = giftID == 500002 ? DC.GetGameText(eGameText.UPGRADE_SKILL_WITH_ECOIN , DC.GetOtherSettings(eOtherSettings.GIFT_ECOINS_COST)  ): tmpGift.detail.name;
		tmpSetting.SetItemData(tmpGift.detail.assetLittleIcon, tmpAmount, iTitle, string.Empty, canClick, DC.GetGameText(eGameText.USE), !canClick, DC.GetGameText(eGameText.USE));

		// The confirm action goes to OnYesClick, which takes a slot index.
		tmpSetting.SetYesCallback(OnYesClick);

		OpenReviewBtnLogic tmpReview = iContent.GetComponent<OpenReviewBtnLogic>();
		tmpReview.Target = OpenReviewBtnLogic.eTarget.GoToItemReview;
		tmpReview.SetObjects((object)tmpGift,(int)BattleData.eRoleStatus.REST, 
		                     eGameText.USE, canClick);

		// Records this slot's index, 0 to 2, under "Role_Gift_Index".
		SaveDataBtnLogic tmpSave = iContent.GetComponent<SaveDataBtnLogic>();
		if(tmpSave == null)
		{
			tmpSave = iContent.AddComponent<SaveDataBtnLogic>();
		}

		tmpSave.saveInt = index;
		tmpSave.saveType = "Role_Gift_Index";
	}

	/// <summary>
	/// Draws the skill panel texts and icons, then the bar. The bar is held at 1 once skill_exp
	/// reaches maxEXP.
	/// </summary>
	private void UpdateSkillData(SkillData iSkillData, PartnerSkill iPartnerSkill, int iExp = 0)
	{
		UpdateSkillDataWithOutBar(iSkillData, iPartnerSkill);

		bool isExpMax = iPartnerSkill.skill_exp >= iSkillData.maxEXP ? true : false;

		GameObject tmpBarObject = m_objectList[(int)eObjName.skill].transform.FindChild("skillExpBar").gameObject;
		TeldatiaLayerDefaultBar tmpExpBar = tmpBarObject.GetComponent<TeldatiaLayerDefaultBar>();
		tmpExpBar.barThumb = ((isExpMax) ? 1f : (float)iPartnerSkill.skill_exp / (float)iSkillData.maxEXP);

		m_objectList[(int)eObjName.skill].transform.FindChild("RedCloud").gameObject.SetActive(false);
		// The percent is skill_exp / maxEXP * 100, passed through Arith.round, for example 50 /
		// 200 gives 25.
		int skillexp = Arith.round((float)iPartnerSkill.skill_exp / (float)iSkillData.maxEXP * 100d);
		tmpBarObject = m_objectList[(int)eObjName.skill].transform.FindChild("Text0").gameObject;
		ChangeText( string.Format( DC.GetGameText(eGameText.SKILL_PERCENT), iSkillData.levelName, skillexp), ref tmpBarObject);

		tmpBarObject = m_objectList[(int)eObjName.skill].transform.FindChild("Text0Shadow").gameObject;
		ChangeText( string.Format( DC.GetGameText(eGameText.SKILL_PERCENT), iSkillData.levelName, skillexp), ref tmpBarObject);

		// Text1 shows the exp still needed while a next skill exists, and is cleared otherwise.
		if(iSkillData.nextSkillID != null)
		{
			tmpBarObject = m_objectList[(int)eObjName.skill].transform.FindChild("Text1").gameObject;
			ChangeText( string.Format( DC.GetGameText(eGameText.NEXTSKILL_NEED),(iSkillData.maxEXP - iPartnerSkill.skill_exp)), ref tmpBarObject);
			
			tmpBarObject = m_objectList[(int)eObjName.skill].transform.FindChild("Text1Shadow").gameObject;
			ChangeText( string.Format( DC.GetGameText(eGameText.NEXTSKILL_NEED),(iSkillData.maxEXP - iPartnerSkill.skill_exp)), ref tmpBarObject);
		}
		else
		{
			tmpBarObject = m_objectList[(int)eObjName.skill].transform.FindChild("Text1").gameObject;
			ChangeText( string.Empty, ref tmpBarObject);
			
			tmpBarObject = m_objectList[(int)eObjName.skill].transform.FindChild("Text1Shadow").gameObject;
			ChangeText( string.Empty, ref tmpBarObject);
		}
	}

	/// <summary>
	/// Loads the normal-skill and super-skill icons through ChangeIconList coroutines. It fills
	/// empty_text0 with the skill and empty_text1 with its super skill. Each levelText shows the
	/// next skill's effectValue, or a top-level text when there is no next skill.
	/// iSkillData.superSkillID must be set.
	/// </summary>
	private void UpdateSkillDataWithOutBar(SkillData iSkillData, PartnerSkill iPartnerSkill)
	{
		// Skill icon
		GameObject[] iconList0 = new GameObject[]{m_objectList[(int)eObjName.iconGroup0].transform.FindChild("icon").gameObject};
		GameObject _go0 = m_objectList[(int)eObjName.iconGroup0].transform.FindChild("icon").gameObject;
		GameObject[] iconList1 = new GameObject[]{m_objectList[(int)eObjName.iconGroup1].transform.FindChild("icon").gameObject};
		GameObject _go1 = m_objectList[(int)eObjName.iconGroup1].transform.FindChild("icon").gameObject;

		TeldatiaThread.Start(ChangeIconList(new string[]{iSkillData.assetLittleIcon}, iconList0, true, ()=>{_go0=iconList0[0];}));

		TeldatiaThread.Start(ChangeIconList(new string[]{iSkillData.superSkillID.assetLittleIcon}, iconList1, true, ()=>{_go1=iconList1[0];}));

		// msg text
		GameObject _msg = m_objectList[(int)eObjName.empty_text0].transform.FindChild("leveltitleText").gameObject;
		ChangeText(DC.GetGameText(eGameText.UNIQUE_SKILL) , ref _msg);

		_msg = m_objectList[(int)eObjName.empty_text0].transform.FindChild("levelUpText").gameObject;
		ChangeText( iSkillData.description, ref _msg);
		
		_msg = m_objectList[(int)eObjName.empty_text0].transform.FindChild("titleText").gameObject;
		ChangeText( iSkillData.name, ref _msg);

		_msg = m_objectList[(int)eObjName.empty_text0].transform.FindChild("levelText").gameObject;

		TeldatiaDebug.LogWarning("iSkillData.nextSkillID == null" + (iSkillData.nextSkillID == null));

		if(iSkillData.nextSkillID != null)
		{
			ChangeText(string.Format(DC.GetGameText(eGameText.NEXT_SKILL) , iSkillData.nextSkillID.effectValue), ref _msg);
		}
		else
		{
			ChangeText(DC.GetGameText(eGameText.SKILL_TO_TOP) , ref _msg);
		}

		_msg = m_objectList[(int)eObjName.empty_text1].transform.FindChild("leveltitleText").gameObject;
		ChangeText(DC.GetGameText(eGameText.SUPER_UNIQUE_SKILL) , ref _msg);
		
		_msg = m_objectList[(int)eObjName.empty_text1].transform.FindChild("levelUpText").gameObject;
		ChangeText( iSkillData.superSkillID.description, ref _msg);
		
		_msg = m_objectList[(int)eObjName.empty_text1].transform.FindChild("titleText").gameObject;
		ChangeText( iSkillData.superSkillID.name, ref _msg);
		
		_msg = m_objectList[(int)eObjName.empty_text1].transform.FindChild("levelText").gameObject;
		if(iSkillData.superSkillID.nextSkillID != null)
		{
			ChangeText(string.Format(DC.GetGameText(eGameText.NEXT_SKILL)
			                         , iSkillData.superSkillID.nextSkillID.effectValue), ref _msg);
		}
		else
		{
			ChangeText(DC.GetGameText(eGameText.SUPERSKILL_TO_TOP) , ref _msg);
		}
	}

	/// <summary>
	/// After a gift reply, the three existing slots are updated in place from gift1 to gift3 rather
	/// than rebuilt.
	/// </summary>
	private void UpdateItemsData(Partner iPartner, bool isExpMax )
	{
		TeldatiaLayerSlideAndExtern tmpGems = m_objectList[(int)eObjName.trainList].GetComponent<TeldatiaLayerSlideAndExtern>() ;

		UpdateGiftData(tmpGems.externObjects[0], iPartner.detail.gift1.itemID, isExpMax);
		UpdateGiftData(tmpGems.externObjects[1], iPartner.detail.gift2.itemID, isExpMax);
		UpdateGiftData(tmpGems.externObjects[2], iPartner.detail.gift3.itemID, isExpMax);
	}

	/// <summary>
	/// Uses the same clickable rule as SetGiftData and updates only the button and amount on an
	/// existing slot.
	/// </summary>
	private void UpdateGiftData(GameObject obj, int giftID, bool isExpMax)
	{
		Item tmpGift = DC.GetItem(giftID);
		if(tmpGift == null) 
		{
			tmpGift = new Item(){ id = giftID };
		}

		int tmpAmount = (giftID == 500002) ? DC.ecoin : tmpGift.amount;

		bool canClick = false;
		if(giftID == 500002)
		{
			canClick = (isExpMax || tmpAmount < DC.GetOtherSettings(eOtherSettings.GIFT_ECOINS_COST)) ? false : true;
		}
		else
		{
			canClick = (isExpMax || tmpAmount <= 0) ? false : true;
		}

		TrainingItemSetting tmpSetting = obj.GetComponent<TrainingItemSetting>();
		tmpSetting.SetButton(canClick);
		tmpSetting.SetAmount(tmpAmount);

		OpenReviewBtnLogic tmpEvt = obj.GetComponent<OpenReviewBtnLogic>();

		// DestroyImmediate removes the old review component at once, before the replacement is
		// added and given the new item and click state.
		GameObject.DestroyImmediate( tmpEvt );

		tmpEvt = obj.AddComponent<OpenReviewBtnLogic>();
		tmpEvt.Target = OpenReviewBtnLogic.eTarget.GoToItemReview;
		tmpEvt.SetObjects((object)tmpGift,(int)BattleData.eRoleStatus.REST, 
		                  eGameText.USE, canClick);
	}
	
	public void OnYesClick(int index)
	{
		// Touch stays off until the reply comes back.
		TeldatiaGUIManager.Instance.SetTouchStatus(false);

		// The snapshot is refreshed before the request, so the count-up starts from the values
		// before this use.
		OldPartner = new Partner(){	pack_id = SelectPartner.pack_id, partner_id = SelectPartner.partner_id, lv = SelectPartner.lv, exp = SelectPartner.exp,
			partnerSkill = new PartnerSkill[]{new PartnerSkill(){	skill_id = SelectPartner.partnerSkill[0].skill_id, 
				skill_exp = SelectPartner.partnerSkill[0].skill_exp}}};

		if(m_objectList[(int)eObjName.levelUp].activeInHierarchy)
		{
			m_objectList[(int)eObjName.levelUp].SetActive(false);
		}
		// Setting bStop and raising Gift_Index end any count-up still running from an earlier use.
		bStop = true;
		Gift_Index++;

		// The loading dialog shows a random NPC tip, or an empty string when none is found.
		NpcChatData tmpChat = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)BattleData.eRandomNpcChatMode.HomeWaiting);
		string _tipsContent = tmpChat == null ? string.Empty : tmpChat.context;
		DC.GetDialogController().ShowLoading(_tipsContent);

		if(eType == eTrainType.Skill)
		{
			// Sends the pack id, a mode byte (0 for skill, 1 for exp) and the slot index to
			// PartnerGiftCommand.
			ExceCommand(typeof(PartnerGiftCommand).ToString(), (int)SafeManager.Instance.Get("Role_List_PackID", null), (byte)0, (byte)index);
		}
		else
		{
			ExceCommand(typeof(PartnerGiftCommand).ToString(), (int)SafeManager.Instance.Get("Role_List_PackID", null), (byte)1, (byte)index);
		}
	}

	/// <summary>
	/// Shows the role icon and hides the skill icon group. The icon callback stores the loaded
	/// object back into the roleIcon slot. It then fills the name, exp and remaining-exp texts, the
	/// bar and the level, and rebuilds the list the same way UpdateSkillMessage does.
	/// </summary>
	private void UpdatePartnerMessage(Partner iPartner)
	{
		m_objectList[(int)eObjName.roleIcon].SetActive(true);
		m_objectList[(int)eObjName.iconGroup0].SetActive(false);
		m_objectList[(int)eObjName.levelUp].SetActive(false);
		
		GameObject[] iconList = new GameObject[]{m_objectList[(int)eObjName.roleIcon]};
		TeldatiaThread.Start(ChangeIconList(new string[]{iPartner.detail.assetMiddleIcon}, iconList, true, ()=>{m_objectList[(int)eObjName.roleIcon]=iconList[0];}));
		GameObject _msg = m_objectList[(int)eObjName.exp].transform.FindChild("levelUpText").gameObject;
		ChangeText( iPartner.detail.name, ref _msg);

		_msg = m_objectList[(int)eObjName.exp].transform.FindChild("expText").gameObject;
		ChangeText(DC.GetGameText(eGameText.EXP), ref _msg);

		if(iPartner.baseValue.nextExp != -1)
		{
			_msg = m_objectList[(int)eObjName.exp].transform.FindChild("RedCloud_Text").gameObject;
			ChangeText(string.Format( DC.GetGameText(eGameText.NEXTSKILL_NEED_LV),(iPartner.baseValue.nextExp - iPartner.exp)), ref _msg);
			
			_msg = m_objectList[(int)eObjName.exp].transform.FindChild("RedCloud_Textshadow").gameObject;
			ChangeText(string.Format( DC.GetGameText(eGameText.NEXTSKILL_NEED_LV),(iPartner.baseValue.nextExp - iPartner.exp)), ref _msg);
		}
		else
		{
			_msg = m_objectList[(int)eObjName.exp].transform.FindChild("RedCloud_Text").gameObject;
			ChangeText(DC.GetGameText(eGameText.LEVEL_TO_TOP), ref _msg);
			
			_msg = m_objectList[(int)eObjName.exp].transform.FindChild("RedCloud_Textshadow").gameObject;
			ChangeText(DC.GetGameText(eGameText.LEVEL_TO_TOP), ref _msg);
		}

		bool isExpMax = iPartner.lv < iPartner.baseValue.nextExp ? false : true;

		UpdatePartnerData( iPartner.lv, iPartner.exp, iPartner.baseValue.nextExp);

		ChangeText(DC.GetGameText(eGameText.SELECT_TRAIN_ITEM) , ref m_objectList[(int)eObjName.title]);
		ChangeText(DC.GetGameText(eGameText.SELECT_TRAIN_ITEM) , ref m_objectList[(int)eObjName.titleShadow]);

		TeldatiaLayerSlideAndExtern tmpGems = m_objectList[(int)eObjName.trainList].GetComponent<TeldatiaLayerSlideAndExtern>();
		tmpGems.AddCompleteListener(SlideCreateFinished);
		tmpGems.MovingToStart(true);

		tmpGems.exampleExternObjectCount = GIFT_COUNT;
		tmpGems.SetExternObjectPosition();
	}

	/// <summary>
	/// Removes itself as a listener, so it runs once per rebuild. It fills the slots from gift1 to
	/// gift3 in skill mode, or from expItem1 to expItem3 in exp mode. It then plays the list's
	/// entry and turns touch back on when that finishes.
	/// </summary>
	public void SlideCreateFinished(bool iState)
	{
		if(eType == eTrainType.Skill)
		{
			SkillData tmpSkillData = SelectPartner.baseSkill[0];
			bool isExpMax = SelectPartner.partnerSkill[0].skill_exp >= tmpSkillData.maxEXP ? true : false;

			TeldatiaLayerSlideAndExtern tmpGems = m_objectList[(int)eObjName.trainList].GetComponent<TeldatiaLayerSlideAndExtern>();
			tmpGems.RemoveCompleteListener(SlideCreateFinished);

			SetGiftData(tmpGems.externObjects[0], SelectPartner.detail.gift1.itemID, isExpMax, 0);
			SetGiftData(tmpGems.externObjects[1], SelectPartner.detail.gift2.itemID, isExpMax, 1);
			SetGiftData(tmpGems.externObjects[2], SelectPartner.detail.gift3.itemID, isExpMax, 2);

			TeldatiaLayerSequence tmpGemsSeq = m_objectList[(int)eObjName.trainList].GetComponent<TeldatiaLayerSequence>();
			tmpGemsSeq.SequenceMovingIn( ()=>{TeldatiaGUIManager.Instance.SetTouchStatus(true);} );
		}
		else if(eType == eTrainType.Partner)
		{	
			// In exp mode, the slots count as maxed only when nextExp is -1.
			bool isExpMax = SelectPartner.baseValue.nextExp != -1 ? false : true;

			TeldatiaLayerSlideAndExtern tmpGems = m_objectList[(int)eObjName.trainList].GetComponent<TeldatiaLayerSlideAndExtern>();
			tmpGems.RemoveCompleteListener(SlideCreateFinished);

			SetGiftData(tmpGems.externObjects[0], SelectPartner.detail.expItem1.itemID, isExpMax, 0);
			SetGiftData(tmpGems.externObjects[1], SelectPartner.detail.expItem2.itemID, isExpMax, 1);
			SetGiftData(tmpGems.externObjects[2], SelectPartner.detail.expItem3.itemID, isExpMax, 2);

			TeldatiaLayerSequence tmpGemsSeq = m_objectList[(int)eObjName.trainList].GetComponent<TeldatiaLayerSequence>();
			tmpGemsSeq.SequenceMovingIn( ()=>{TeldatiaGUIManager.Instance.SetTouchStatus(true);} );
		}
	}
	
	/// <summary>
	/// The bar shows exp / nextExp, or 1 once exp is at least nextExp. For example, 120 / 300 gives
	/// 0.4. With a nextExp of -1 at the top level, any exp of -1 or more gives a full bar.
	/// </summary>
	private void UpdatePartnerData(short iLevel, int iExp, int iNextExp)
	{
		bool isExpMax = iExp < iNextExp ? false : true;

		GameObject _obj = m_objectList[(int)eObjName.exp].transform.FindChild("expBar").gameObject;
		TeldatiaLayerDefaultBar expBar = _obj.GetComponent<TeldatiaLayerDefaultBar>();
		expBar.barThumb = isExpMax ? 1f : (float)iExp / (float)iNextExp;

		_obj = m_objectList[(int)eObjName.exp].transform.FindChild("levelText").gameObject;
		ChangeText(DC.GetGameText( eGameText.LEVEL, iLevel), ref _obj);
	}

	private void UpdateExpItemsData(Partner iPartner, bool isExpMax )
	{
		TeldatiaLayerSlideAndExtern tmpGems = m_objectList[(int)eObjName.trainList].GetComponent<TeldatiaLayerSlideAndExtern>() ;

		UpdateGiftData(tmpGems.externObjects[0], iPartner.detail.expItem1.itemID, isExpMax);
		UpdateGiftData(tmpGems.externObjects[1], iPartner.detail.expItem2.itemID, isExpMax);
		UpdateGiftData(tmpGems.externObjects[2], iPartner.detail.expItem3.itemID, isExpMax);
	}
	
	/// <summary>
	/// Ends any count-up and clears the list by setting its slot count to 0. It saves and applies
	/// the new mode, switches the selected markers and panels, reloads the partner, and rebuilds
	/// the list through UpdateDataMessage.
	/// </summary>
	public void OnButtonClick(int iValue)
	{
		bStop = true;

		TeldatiaLayerSlideAndExtern tmpGems = m_objectList[(int)eObjName.trainList].GetComponent<TeldatiaLayerSlideAndExtern>() ;
		tmpGems.MovingToStart(true);
		tmpGems.exampleExternObjectCount = 0;
		tmpGems.SetExternObjectPosition();

		SafeManager.Instance.Set("Role_Train_Type", iValue);
		eType = (eTrainType)iValue;

		if(eType == eTrainType.Skill)
		{
			m_objectList[(int)eObjName.btn_Skill].transform.FindChild("selected").gameObject.SetActive(true);
			m_objectList[(int)eObjName.btn_Exp].transform.FindChild("selected").gameObject.SetActive(false);

			m_objectList[(int)eObjName.skill].SetActive(true);
			m_objectList[(int)eObjName.exp].SetActive(false);
			m_objectList[(int)eObjName.L_Role_Anim].SetActive(true);
			animtorchange = true;
		}
		else if(eType == eTrainType.Partner)
		{
			m_objectList[(int)eObjName.btn_Skill].transform.FindChild("selected").gameObject.SetActive(false);
			m_objectList[(int)eObjName.btn_Exp].transform.FindChild("selected").gameObject.SetActive(true);

			m_objectList[(int)eObjName.skill].SetActive(false);
			m_objectList[(int)eObjName.exp].SetActive(true);
			m_objectList[(int)eObjName.L_Role_Anim].SetActive(false);
		}
		else 
		{
			m_objectList[(int)eObjName.btn_Skill].transform.FindChild("selected").gameObject.SetActive(false);
			m_objectList[(int)eObjName.btn_Exp].transform.FindChild("selected").gameObject.SetActive(false);
			m_objectList[(int)eObjName.skill].SetActive(false);
			m_objectList[(int)eObjName.exp].SetActive(false);
		}
		
		// Get Partner data from SafeManage record
		SelectPartner = DC.GetPartner( (int)SafeManager.Instance.Get( "Role_List_PackID", -1));

		UpdateDataMessage(SelectPartner, eType);
	}

	public void OnQuestClick(int iValue)
	{
	}

	/// <summary>
	/// Each tap alternates between the two Animator states and shows the matching mask shadow.
	/// </summary>
	public void SkillNameChange(int iValue)
	{

		if(animtorchange)
		{
			skillChangeAnimator.Play("Role_skill_move0");
			m_objectList[(int)eObjName.maskshadow0].SetActive(true);
			m_objectList[(int)eObjName.maskshadow1].SetActive(false);
			animtorchange = false;

		}
		else
		{
			skillChangeAnimator.Play("Role_skill_move1");
			m_objectList[(int)eObjName.maskshadow0].SetActive(false);
			m_objectList[(int)eObjName.maskshadow1].SetActive(true);
			animtorchange = true;
		}

	}

	/// <summary>
	/// Maps a child object's name to its eObjName index. A name with no case returns None (-1).
	/// </summary>
	protected override int GetEnumFromString(string inStr)
	{
		switch(inStr)
		{
			case "close":
				return (int)eObjName.close;
			case "btn_Skill":
				return (int)eObjName.btn_Skill;
			case "btn_Exp":
				return (int)eObjName.btn_Exp;
			case "iconText":
				return (int)eObjName.iconText;
			case "iconTextShadow":
				return (int)eObjName.iconTextShadow;
			case "title":
				return (int)eObjName.title;
			case "titleShadow":
				return (int)eObjName.titleShadow;
			case "levelUpTop":
				return (int)eObjName.levelUp;
			case "iconGroup0":
				return (int)eObjName.iconGroup0;
			case "iconGroup1":
				return (int)eObjName.iconGroup1;
			case "icon":
				return (int)eObjName.icon;
			case "roleIcon":
				return (int)eObjName.roleIcon;
			case "V_Role_TrainList":
				return (int)eObjName.trainList;
			case "titleName":
				return (int)eObjName.titleName;
			case "titleNameShadow":
				return (int)eObjName.titleNameShadow;
			case "skill":
				return (int)eObjName.skill;
			case "exp":
				return (int)eObjName.exp;
			case "Global_QBtn":
				return (int)eObjName.questBtn;
			case "Anim_Collider":
				return (int)eObjName.Anim_Collider;
			case "Role_Anim":
				return (int)eObjName.Role_Anim;
			case "empty_text0":
				return (int)eObjName.empty_text0;
			case "empty_text1":
				return (int)eObjName.empty_text1;
			case "L_Role_Anim":
				return (int)eObjName.L_Role_Anim;
			case "maskshadow0":
				return (int)eObjName.maskshadow0;
			case "maskshadow1":
				return (int)eObjName.maskshadow1;
			default:
				return (int)eObjName.None;
		}
	}
}
