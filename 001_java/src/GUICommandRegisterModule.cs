/*
 * Builds a name-to-command table for the GUI. When Start runs, it creates one instance of each UI
 * command and adds it to the inherited commandSystem under a string key. Execute later looks
 * commands up by that same string and passes the caller's arguments through. Most keys are the
 * command's type name from typeof(...).ToString(); the fighting entries use UI_CommandEnum member
 * names, and the Colosseum and Bag entries use literal strings. Many commands are given this
 * module when built, and the Colosseum ones also get commandSystem itself, so registration and
 * dispatch share one table that GetDataCenter and AddModule sit beside.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// commandSystem and dataCenter are inherited from GUIBaseModule. This class only fills
/// commandSystem, forwards calls to it, and hands out dataCenter.
/// </summary>
public class GUICommandRegisterModule : GUIBaseModule , IGUICommandRegisterModule
{
	/// <summary>
	/// The constructor adds nothing. Until Start runs, none of this class's entries are in
	/// commandSystem, so names passed to Execute before then have not been registered here.
	/// </summary>
	public GUICommandRegisterModule()
	{
	}

	/// <summary>
	/// Each command is instantiated once, here, and not on every Execute call. Any arguments it
	/// needs, such as an index or this module, are fixed at this point.
	/// </summary>
	private void Start(){
		//Screen Touch
		commandSystem.Add( typeof( ScreenTouchSwitch ).ToString(), new ScreenTouchSwitch());
		// typeof(T).ToString() yields the type's full name, including any namespace, so the string
		// a caller passes to Execute must match it exactly. Renaming or moving one of these
		// classes changes its key.
		commandSystem.Add( typeof( ExitGame ).ToString(), new ExitGame());
		commandSystem.Add( typeof( UI_LoadingCommand ).ToString(), new UI_LoadingCommand());
		commandSystem.Add( typeof( StoryChatFinished ).ToString(), new StoryChatFinished());

		//RolePage
		commandSystem.Add( typeof( RoleReviewPageSelectedCommand ).ToString(), new RoleReviewPageSelectedCommand());
		commandSystem.Add( typeof( RoleSkillPageSelectedCommand ).ToString(), new RoleSkillPageSelectedCommand());
		commandSystem.Add( typeof( RoleEquipPageSelectedCommand ).ToString(), new RoleEquipPageSelectedCommand());
		commandSystem.Add( typeof( RoleSellEquipPageSelectedCommand ).ToString(), new RoleSellEquipPageSelectedCommand());
		commandSystem.Add( typeof( RoleStrengthenEquipPageSelectedCommand ).ToString(), new RoleStrengthenEquipPageSelectedCommand());
		commandSystem.Add( typeof( RoleEvolveEquipPageSelectedCommand ).ToString(), new RoleEvolveEquipPageSelectedCommand());

		//基础控件
		commandSystem.Add( typeof( UI_Global_Back ).ToString(), new UI_Global_Back());
		commandSystem.Add( typeof( UI_Global_Base ).ToString(), new UI_Global_Base());

		commandSystem.Add( typeof( UI_Global_Story ).ToString(), new UI_Global_Story());
		commandSystem.Add( typeof( UI_Global_Role ).ToString(), new UI_Global_Role());
		commandSystem.Add( typeof( UI_Global_WuYing ).ToString(), new UI_Global_WuYing());
		commandSystem.Add( typeof( UI_Global_FuMo ).ToString(), new UI_Global_FuMo());
		commandSystem.Add( typeof( UI_Global_Soul ).ToString(), new UI_Global_Soul());
		commandSystem.Add( typeof( UI_Global_Home ).ToString(), new UI_Global_Home());
		commandSystem.Add( typeof( UI_Global_Menu ).ToString(), new UI_Global_Menu());

		commandSystem.Add( typeof( UI_Global_Option_Activity ).ToString(), new UI_Global_Option_Activity());
		commandSystem.Add( typeof( UI_Global_Option_Store ).ToString(), new UI_Global_Option_Store());
		commandSystem.Add( typeof( UI_Global_Option_Store_AndSetKeyFromMenu ).ToString(), new UI_Global_Option_Store_AndSetKeyFromMenu());
		commandSystem.Add( typeof( UI_Global_Option_Friend ).ToString(), new UI_Global_Option_Friend());
		commandSystem.Add( typeof( UI_Global_Option_Mail ).ToString(), new UI_Global_Option_Mail());
		// Unlike the entries above, MailProgressBtnCMD and MailNextBtnCMD are constructed with
		// this module, so they hold a reference back to it.
		commandSystem.Add( typeof( MailProgressBtnCMD ).ToString(), new MailProgressBtnCMD(this));
		commandSystem.Add( typeof( MailNextBtnCMD ).ToString(), new MailNextBtnCMD(this));
		commandSystem.Add( typeof( UI_Global_Option_Item ).ToString(), new UI_Global_Option_Item());
		commandSystem.Add( typeof( UI_Global_Option_LineUp ).ToString(), new UI_Global_Option_LineUp());
		commandSystem.Add( typeof( UI_Global_Option_Setting ).ToString(), new UI_Global_Option_Setting());
		commandSystem.Add( typeof( UI_Global_Option_AccountSet ).ToString(), new UI_Global_Option_AccountSet());
		commandSystem.Add( typeof( UI_Global_Option_FBFansBtn ).ToString() , new UI_Global_Option_FBFansBtn());
		commandSystem.Add( typeof( UI_Global_Option_Bonus ).ToString(), new UI_Global_Option_Bonus());
		commandSystem.Add( typeof( UI_Global_Option_ActivityBonus ).ToString(), new UI_Global_Option_ActivityBonus());
		commandSystem.Add( typeof( UI_ProductsLead_Bonus ).ToString(), new UI_ProductsLead_Bonus());
		commandSystem.Add( typeof( UI_Global_Option_Service ).ToString(), new UI_Global_Option_Service());

		commandSystem.Add( typeof( UI_Global_Role_View ).ToString(), new UI_Global_Role_View());
		commandSystem.Add( typeof( UI_Global_Role_Gift ).ToString(), new UI_Global_Role_Gift());
		commandSystem.Add( typeof( UI_Global_Role_Sell ).ToString(), new UI_Global_Role_Sell());
		commandSystem.Add( typeof( UI_Global_Role_Equip ).ToString(), new UI_Global_Role_Equip());
		commandSystem.Add( typeof( UI_Global_Role_Strengthens ).ToString(), new UI_Global_Role_Strengthens());
		commandSystem.Add( typeof( UI_Global_Role_Make ).ToString(), new UI_Global_Role_Make());

		commandSystem.Add( typeof( UI_Global_Soul_Draw ).ToString(), new UI_Global_Soul_Draw());
		commandSystem.Add( typeof( UI_Global_Soul_Equip ).ToString(), new UI_Global_Soul_Equip());
		commandSystem.Add( typeof( UI_Global_Soul_WakeUp ).ToString(), new UI_Global_Soul_WakeUp());
		commandSystem.Add( typeof( UI_Global_Soul_Sell ).ToString(), new UI_Global_Soul_Sell());
		commandSystem.Add( typeof( UI_Global_Soul_Combo ).ToString(), new UI_Global_Soul_Combo());
		commandSystem.Add( typeof( UI_Global_Soul_Collect ).ToString(), new UI_Global_Soul_Collect());

		//其他界面流程
		commandSystem.Add( typeof( UI_Global_OpenOrClosePlayerInfo ).ToString(), new UI_Global_OpenOrClosePlayerInfo());
		commandSystem.Add( typeof( UI_Global_OpenOrCloseGlobalButton ).ToString(),new UI_Global_OpenOrCloseGlobalButton());
		commandSystem.Add( typeof( UI_Global_ShowGlobalBackground ).ToString(),new UI_Global_ShowGlobalBackground());
		commandSystem.Add( typeof( UI_Global_ShowMarquees ).ToString(), new UI_Global_ShowMarquees());
		commandSystem.Add( typeof( FuMoRefreshCommand ).ToString(), new FuMoRefreshCommand( ));

		//Page流程
		commandSystem.Add( typeof( UI_FuMo_Challenge ).ToString(), new UI_FuMo_Challenge());
		commandSystem.Add( typeof( UI_FuMo_PublicBoss2Friend ).ToString(), new UI_FuMo_PublicBoss2Friend());
		commandSystem.Add( typeof( UI_FuMo_BossOpenCamera).ToString(), new UI_FuMo_BossOpenCamera());
		commandSystem.Add( typeof( UI_FuMo_TAReset ).ToString(), new UI_FuMo_TAReset());
		commandSystem.Add( typeof( UI_FuMo_TAResetAndLoading ).ToString(), new UI_FuMo_TAResetAndLoading());
		commandSystem.Add( typeof( UI_FuMo_GoToHomePage ).ToString(), new UI_FuMo_GoToHomePage());
		commandSystem.Add( typeof( UI_FuMo_ResetFuMoList ).ToString(), new UI_FuMo_ResetFuMoList());

		//Page流程
		commandSystem.Add( UI_CommandEnum.UI_Global_Fighting_PVE.ToString(), new UI_Global_Fighting_PVE(0));
		commandSystem.Add( UI_CommandEnum.UI_Global_Fighting_PVE_With_ECoin.ToString(), new UI_Global_Fighting_PVE(1));
		// ForceAttack is built with 0. The AfterDrink variant is a different class that takes no
		// argument.
		commandSystem.Add( UI_CommandEnum.UI_Global_Fighting_PVE_ForceAttack.ToString(), new UI_Global_Fighting_PVE_ForceAttack(0));
		commandSystem.Add( UI_CommandEnum.UI_Global_Fighting_PVE_ForceAttack_AfterDrink.ToString(), new UI_Global_Fighting_PVE_ForceAttack_AfterDrink());

		commandSystem.Add( UI_CommandEnum.UI_Global_Fighting_PVP.ToString(), new UI_Global_Fighting_PVP());

		// Normal, Boss, PVP and Empty are four distinct classes, each stored under the enum member
		// of the same name.
		commandSystem.Add( UI_CommandEnum.UI_Fighting_Normal.ToString(), new UI_Fighting_Normal());
		commandSystem.Add( UI_CommandEnum.UI_Fighting_Boss.ToString(), new UI_Fighting_Boss());
		commandSystem.Add( UI_CommandEnum.UI_Fighting_PVP.ToString(), new UI_Fighting_PVP());
		commandSystem.Add( UI_CommandEnum.UI_Fighting_Empty.ToString(), new UI_Fighting_Empty());

		commandSystem.Add( UI_CommandEnum.UI_Fighting_PVEResult.ToString(), new UI_Fighting_PVEResult());
		commandSystem.Add( UI_CommandEnum.UI_Fighting_PVPResult.ToString(), new UI_Fighting_PVPResult());
		commandSystem.Add( UI_CommandEnum.UI_Fighting_StoryApporach.ToString(), new UI_Fighting_StoryApporach());
		commandSystem.Add( UI_CommandEnum.UI_Fighting_StoryExit.ToString(), new UI_Fighting_StoryExit());

		//WuYing
		commandSystem.Add( typeof( UI_WuYing_Result ).ToString() , new UI_WuYing_Result());
		commandSystem.Add( typeof( UI_TianMing_Result ).ToString() , new UI_TianMing_Result());

		//Store
		commandSystem.Add( typeof( UI_SpecialStore_Enter ).ToString() , new UI_SpecialStore_Enter());
		commandSystem.Add( typeof(UI_SpecialStoreEcoinCallingCommand).ToString(), new UI_SpecialStoreEcoinCallingCommand());

		//from RoleMenu
		commandSystem.Add( typeof( GoToRoleGiftCommand ).ToString(), new GoToRoleGiftCommand());
		commandSystem.Add( typeof( GoToEquipmentCommand ).ToString(), new GoToEquipmentCommand());
		commandSystem.Add( typeof( GoToDrawSoulCommand ).ToString(), new GoToDrawSoulCommand());

		// Every GUIStrengthens list and equip command in this group receives this module.
		commandSystem.Add( typeof( GUIStrengthens_WeaponList ).ToString(), new GUIStrengthens_WeaponList(this));
		commandSystem.Add( typeof( GUIStrengthens_ArmorList ).ToString(), new GUIStrengthens_ArmorList(this));
		commandSystem.Add( typeof( GUIStrengthens_BloodJadeList ).ToString(), new GUIStrengthens_BloodJadeList(this));
		commandSystem.Add( typeof( GUIStrengthens_EnchEquip ).ToString(), new GUIStrengthens_EnchEquip(this));
		commandSystem.Add( typeof( GUIStrengthens_EvoEquip ).ToString(), new GUIStrengthens_EvoEquip(this));
		commandSystem.Add( typeof( GUIStrengthens_EvoRepercent ).ToString(), new GUIStrengthens_EvoRepercent(this));

		//from VIew
		commandSystem.Add( typeof( GUIMessage_Call ).ToString(), new GUIMessage_Call(this));

		commandSystem.Add( typeof( TianMingChapterbackBtn ).ToString(), new TianMingChapterbackBtn());
		commandSystem.Add( typeof( TianMingSectionbackBtn ).ToString(), new TianMingSectionbackBtn());
		commandSystem.Add( typeof( ChangeView2Chapter ).ToString(), new ChangeView2Chapter());
		commandSystem.Add( typeof( SendUnlockGuide ).ToString(), new SendUnlockGuide());
		commandSystem.Add( typeof( SendTeachingCount ).ToString(), new SendTeachingCount());

		//Match
		commandSystem.Add( "ColosseumSetChallengeTab", new ColosseumSelectTab(0,commandSystem));
		// Literal keys: ColosseumSelectTab is registered three times, with 0 for Challenge, 1 for
		// Revenge and 2 for Message. Each instance is also handed commandSystem, the very table it
		// is stored in.
		commandSystem.Add( "ColosseumSetRevengeTab", new ColosseumSelectTab(1,commandSystem));
		commandSystem.Add( "ColosseumSetMessageTab", new ColosseumSelectTab(2,commandSystem));
		// ColosseumSendFightingTarget gets four instances: 0 for SendChallenge, 1 for SendRevenge,
		// 2 for ClearTarget and 3 for SendChallengeAndLoading. Each receives both the table and
		// this module, and the integer is their only difference. For example,
		// Execute("ColosseumClearTarget") reaches the instance built with 2.
		commandSystem.Add( "ColosseumSendChallenge", new ColosseumSendFightingTarget(0,commandSystem,this));
		commandSystem.Add( "ColosseumSendRevenge", new ColosseumSendFightingTarget(1,commandSystem,this));
		commandSystem.Add( "ColosseumClearTarget", new ColosseumSendFightingTarget(2,commandSystem,this));
		commandSystem.Add( "ColosseumSendChallengeAndLoading", new ColosseumSendFightingTarget(3,commandSystem,this));


		//UIWuYingGoToHomePage
		commandSystem.Add( typeof( UI_WuYing_GoToHomePage ).ToString(), new UI_WuYing_GoToHomePage());

		//FuMo....
		commandSystem.Add( typeof( UI_FuMo_Encounter ).ToString(), new UI_FuMo_Encounter()); //fightingEncounter
		commandSystem.Add( typeof( UI_FuMo_WakeUp ).ToString(), new UI_FuMo_WakeUp()); //fightingWakeUp
		commandSystem.Add( typeof( UI_FuMo_FuMoLin ).ToString(), new UI_FuMo_FuMoLin()); //fumo forest
		commandSystem.Add( typeof( UI_FuMo_TDFuMoLin ).ToString(), new UI_FuMo_TDFuMoLin()); //fighting forest td fu mo ;

		//fuMo to Result
		commandSystem.Add( typeof( UI_FuMo_Result ).ToString(), new UI_FuMo_Result()); //fighting result

		//fuMo to Fighting
		commandSystem.Add( typeof( UI_FuMo_Fighting ).ToString(), new UI_FuMo_Fighting()); //fighting
		//equip sell

		commandSystem.Add( "Bag_SelectEquipWeapon" , new Bag_SelectEquipWeapon());
		// Bag keys are literals and need not equal the class name. "Bag_SelectEquipBloodjage" is
		// the key for Bag_SelectEquipBloodjade, and "Bag_AutoSellEquip" is the key for
		// Bag_AutoSellFlag. Callers must use the key text exactly as written here.
		commandSystem.Add( "Bag_SelectEquipArmor" , new Bag_SelectEquipArmor());
		commandSystem.Add( "Bag_SelectEquipBloodjage" , new Bag_SelectEquipBloodjade());
		commandSystem.Add( "Bag_SelectSellEquip" , new Bag_SelectSellEquip());
		commandSystem.Add( "Bag_SellEquip" , new Bag_SellEquip());
		commandSystem.Add( "Bag_ReturnSelectSellEquip" , new Bag_ReturnSelectSellEquip());
		commandSystem.Add( "Bag_AutoSellEquip" , new Bag_AutoSellFlag());

		// The key is the type name, built with typeof like the entries above, and the command
		// receives this module.
		commandSystem.Add( typeof( GUI_Global_SixFrameBox ).ToString() , new GUI_Global_SixFrameBox( this ));


		commandSystem.Add( typeof( Mail_SelectSystem ).ToString() , new Mail_SelectSystem());
		commandSystem.Add( typeof( Mail_SelectFriend ).ToString() , new Mail_SelectFriend());
		commandSystem.Add( typeof( Mail_SelectBonus ).ToString() , new Mail_SelectBonus());

		//Friend
		commandSystem.Add( typeof( GUIFriend_CheckList ).ToString() , new GUIFriend_CheckList(this) );
		// Every Friend list, button, paging, sharing and invite command in this block is built
		// with this module.
		commandSystem.Add( typeof( GUIFriend_DeleteList ).ToString() , new GUIFriend_DeleteList(this) );
		commandSystem.Add( typeof( GUIFriend_SearchList ).ToString() , new GUIFriend_SearchList(this) );
		commandSystem.Add( typeof( GUIFriend_Recommend ).ToString() , new GUIFriend_Recommend(this) );
		commandSystem.Add( typeof( GUIFriend_Line ).ToString() , new GUIFriend_Line(this) );
		commandSystem.Add( typeof( GUIFriend_InviiteList ).ToString() , new GUIFriend_InviiteList(this) );
		commandSystem.Add( typeof( GUIFriend_RandomSearch ).ToString() , new GUIFriend_RandomSearch(this) );
		commandSystem.Add( typeof( GUIFriend_FriendSearch ).ToString() , new GUIFriend_FriendSearch(this) );

		commandSystem.Add( typeof( GUIFriend_Btn_Check ).ToString(),new GUIFriend_Btn_Check(this) );
		commandSystem.Add( typeof( GUIFriend_Btn_Invite ).ToString(),new GUIFriend_Btn_Invite(this) );
		commandSystem.Add( typeof( GUIFriend_Btn_DeleteCallDiaLog ).ToString(),new GUIFriend_Btn_DeleteCallDiaLog(this) );
		commandSystem.Add( typeof( GUIFriend_Btn_Delete ).ToString(),new GUIFriend_Btn_Delete(this) );

		commandSystem.Add( typeof( GUIFriend_ShareSuccess ).ToString(),new GUIFriend_ShareSuccess(this));
		commandSystem.Add( typeof( GUIFriend_CopyBtn ).ToString(),new GUIFriend_CopyBtn(this));
		commandSystem.Add( typeof( GUIFriend_SendInviteBtn ).ToString(),new GUIFriend_SendInviteBtn(this));
		commandSystem.Add( typeof( GUIFriend_GetShareGift ).ToString(),new GUIFriend_GetShareGift(this));
		commandSystem.Add( typeof( GUIFriend_GetFriendLogInGift ).ToString(),new GUIFriend_GetFriendLogInGift(this));
		commandSystem.Add( typeof( GUIFriend_NextPage ).ToString(),new GUIFriend_NextPage(this));
		commandSystem.Add( typeof( GUIFriend_PrePage ).ToString(),new GUIFriend_PrePage(this));
		commandSystem.Add( typeof( GUIFriend_Share ).ToString(),new GUIFriend_Share(this));
		commandSystem.Add( typeof( GUIFriend_Invite ).ToString(),new GUIFriend_Invite(this));

		//FB 邀請好友
		commandSystem.Add( typeof( ConfirmInviteFBFriendCommand ).ToString(), new ConfirmInviteFBFriendCommand(this));

		//from FriednReviewViewController
		commandSystem.Add( typeof( DelFriendAndCloePlayerReview ).ToString(), new DelFriendAndCloePlayerReview());

		//ChangeIcon
		commandSystem.Add( typeof( GUIChangeIcon_NextPage ).ToString(),new GUIChangeIcon_NextPage(this));
		// The ChangeIcon paging, choose and confirm commands all receive this module.
		commandSystem.Add( typeof( GUIChangeIcon_PrePage ).ToString(),new GUIChangeIcon_PrePage(this));
		commandSystem.Add( typeof( GUIChangeIcon_ChooseIcon ).ToString(),new GUIChangeIcon_ChooseIcon(this));
		commandSystem.Add( typeof( GUIChangeIcon_Confirm ).ToString(),new GUIChangeIcon_Confirm(this));

		//Item
		commandSystem.Add( typeof( GUIItem_ShowBoxFinish ).ToString() , new GUIItem_ShowBoxFinish(this) );
		// The Item paging commands, like the Friend and ChangeIcon ones, take this module.
		commandSystem.Add( typeof( GUIItem_NextPage ).ToString(),new GUIItem_NextPage(this));
		commandSystem.Add( typeof( GUIItem_PrePage ).ToString(),new GUIItem_PrePage(this));

		//Dialog
		commandSystem.Add( typeof( DialogMsg_ChangeToItem ).ToString(), new DialogMsg_ChangeToItem() );
		
		//OtherView
		commandSystem.Add( typeof( CloseDialog ).ToString(),new CloseDialog(this));
		// CloseDialog, BackToGameSelect and ReConnectiingServer are each given this module.
		commandSystem.Add( typeof( BackToGameSelect ).ToString(),new BackToGameSelect(this));
		commandSystem.Add( typeof( ReConnectiingServer ).ToString(),new ReConnectiingServer(this));

		//soulView
		commandSystem.Add( typeof( SoulDrawCardPageSelectedCommand ).ToString(),new SoulDrawCardPageSelectedCommand());
		commandSystem.Add( typeof( SoulEquipSoulCardCommand ).ToString(),new SoulEquipSoulCardCommand());
		commandSystem.Add( typeof( SoulStrengthenSoulCardCommand ).ToString(),new SoulStrengthenSoulCardCommand());
		commandSystem.Add( typeof( SoulSellSoulCardCommand ).ToString(),new SoulSellSoulCardCommand());
		commandSystem.Add( typeof( SoulComboPreviewCommand ).ToString(),new SoulComboPreviewCommand());
		// The soul-card commands above take no arguments. The two combo-skill button commands here
		// are built with this module.
		commandSystem.Add( typeof( GUI_EquipComboSkillBtnCommand ).ToString(),new GUI_EquipComboSkillBtnCommand(this));
		commandSystem.Add( typeof( GUI_GiveUpEquipComboSkillBtnCommand ).ToString(),new GUI_GiveUpEquipComboSkillBtnCommand(this));

		//webview
		commandSystem.Add( typeof( OpenWebBrowser ).ToString(),new OpenWebBrowser(this));
		commandSystem.Add( typeof( CloseWebBrowser ).ToString(),new CloseWebBrowser(this));

		//change lineup
		commandSystem.Add( typeof( ChangeLineupBtnCommand ).ToString(),new ChangeLineupBtnCommand(this));
		//from HomeBackGroundViewController
		commandSystem.Add( typeof( GUILoginBonusGoNext ).ToString(),new GUILoginBonusGoNext(this));
		// Every login and login-bonus command in this group receives this module.
		commandSystem.Add( typeof( GUILoginCmd ).ToString(),new GUILoginCmd(this));
		commandSystem.Add( typeof( GUI_LoginBonusCheck ).ToString(),new GUI_LoginBonusCheck(this));
		commandSystem.Add( typeof( GUI_NormalLoginCheck ).ToString(),new GUI_NormalLoginCheck(this));

		// store
		commandSystem.Add( typeof( GUIStoreUpdateVip ).ToString(), new GUIStoreUpdateVip(this));
        // In the store group only GUIStoreUpdateVip gets this module; the other store and
        // consumed-item commands are built with no arguments.
        commandSystem.Add( typeof( UI_Store_GoToAccountSet ).ToString(), new UI_Store_GoToAccountSet());
        commandSystem.Add( typeof( Store_GoToBuy ).ToString(), new Store_GoToBuy());
        commandSystem.Add( typeof( Store_GoToOtherBuy ).ToString(), new Store_GoToOtherBuy());
		commandSystem.Add( typeof( ConsumedUseItemCommand ).ToString(), new ConsumedUseItemCommand());
		commandSystem.Add( typeof( ConsumedCancelCommand ).ToString(), new ConsumedCancelCommand());

		//Guide
		commandSystem.Add(typeof( GUI_GuideCheck ).ToString(), new GUI_GuideCheck( this ));
		// All guide and account commands here, from GUI_GuideCheck to GUI_CancelBindingFBAccount,
		// receive this module.
		commandSystem.Add( typeof( GUI_CloseGame ).ToString(),new GUI_CloseGame(this));
		commandSystem.Add( typeof( GUI_RestartGame ).ToString(),new GUI_RestartGame(this));
		commandSystem.Add( typeof( GUI_ReSetAccount ).ToString(),new GUI_ReSetAccount(this));
		commandSystem.Add( typeof( GUI_ChangeAccount ).ToString(),new GUI_ChangeAccount(this));
		commandSystem.Add( typeof( GUI_BindingFBAccount ).ToString(),new GUI_BindingFBAccount(this));
		commandSystem.Add( typeof( GUI_CancelBindingFBAccount ).ToString(),new GUI_CancelBindingFBAccount(this));

		//EcoinNotEnough
		commandSystem.Add( typeof( GUI_EcoinNotEnough_GoToStore ).ToString(),new GUI_EcoinNotEnough_GoToStore(this));
		// Both Ecoin commands, for the not-enough and enough cases, are given this module.
		commandSystem.Add( typeof( GUI_EcoinEnough_SupplyPay ).ToString(),new GUI_EcoinEnough_SupplyPay(this));

		//SpecialStore
		commandSystem.Add( typeof( GUI_SpecialStoreEcoinNotEnoughThenGoToStore ).ToString(),new GUI_SpecialStoreEcoinNotEnoughThenGoToStore(this));

		//Chat
		commandSystem.Add( typeof( GUI_ChatEcoinNotEnoughThenGoToStore ).ToString(),new GUI_ChatEcoinNotEnoughThenGoToStore(this));
		// GUI_ChatSendMsg takes this module, while UI_ChatStore_Enter and
		// UI_ExchangeViewToGlobalTInfo1 are built without arguments.
		commandSystem.Add( typeof( GUI_ChatSendMsg ).ToString(),new GUI_ChatSendMsg(this));
		commandSystem.Add( typeof( UI_ChatStore_Enter ).ToString() , new UI_ChatStore_Enter());
		commandSystem.Add( typeof( UI_ExchangeViewToGlobalTInfo1 ).ToString() , new UI_ExchangeViewToGlobalTInfo1());

		//LineShowOffMessage
		commandSystem.Add( typeof(UI_LineShowOffMessage ).ToString() , new UI_LineShowOffMessage());

		//Cat
		commandSystem.Add( typeof( CatTradeErrorMsgCloseCommand ).ToString(),new CatTradeErrorMsgCloseCommand(this));
		// Both Cat message-close commands receive this module.
		commandSystem.Add( typeof( CatTradeBuyMsgCloseCommand ).ToString(),new CatTradeBuyMsgCloseCommand(this));

		//TrainingTrip
		commandSystem.Add( typeof( TrainingTrip_TripRewardUICommand ).ToString() , new TrainingTrip_TripRewardUICommand( this ) );

		//Formation
		commandSystem.Add( typeof(FormationMsgCommand ).ToString(), new FormationMsgCommand( this ));

		// Fu Ying
		commandSystem.Add( typeof(UI_Global_FuYing).ToString(), new UI_Global_FuYing());
		// Last entry. UI_Global_FuYing is argument-free, while FuYing_OpenWeb gets this module
		// like the other commands above that were built with this.
		commandSystem.Add( typeof(FuYing_OpenWeb).ToString(), new FuYing_OpenWeb( this ));

	}

	/// <returns>The data for GUI.</returns>
	public IDataForGUI GetDataCenter ()
	{
		// Nothing is created or checked here. The result is whatever the inherited dataCenter
		// field holds at call time, exposed through the IDataForGUI type.
		return dataCenter;
	}
	
	/// <summary>
	/// The new modifier hides GUIBaseModule's AddModule instead of overriding it, so a call made
	/// through a GUIBaseModule-typed reference runs the base version, not this one. The as T cast
	/// turns a result that is not a T into null rather than throwing.
	/// </summary>
	public new T AddModule<T>() where T : GUIBaseModule
	{
		return base.AddModule<T>() as T;
	}
	
	/// <summary>
	/// This also hides the base Execute. commandName must equal a key added in Start; for example,
	/// "ColosseumSetRevengeTab" reaches the ColosseumSelectTab built with 1. eParams is forwarded
	/// as a single array.
	/// </summary>
	public new void Execute(string commandName, params object[] eParams)
	{
		// How an unknown or empty name is treated is left to commandSystem.Execute; this method
		// adds no check of its own.
		commandSystem.Execute(commandName,eParams);
	}

}
