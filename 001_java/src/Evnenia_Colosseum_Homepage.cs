/*
 * Drives the arena home page. On start it binds child objects into ObjectList and subscribes to
 * DataCenter messages, then either requests ranking data behind a loading dialog or fills the page
 * at once from cached data. Message handling and the repeated DoGetMethod call keep the challenge
 * count, bonus countdown, challenge button, report tip and FuYing wager panels current. State is
 * shared through three flags: isWuYingOpen follows the service, preState records what the
 * challenge button last showed, and updateFuYingTip asks DoGetMethod to refresh the FuYing
 * section. DoDestroy removes the message handler that DoStart added.
 */
using System;
using System.Collections.Generic;
using P31RestKit;
using UnityEngine;
using P31SMLocalNotification;

public class Evnenia_Colosseum_Homepage : Evnenia_Base_Display, IDataCenterAdhesives
{
    #region ObjectNameType
    /// <summary>
    /// Slot indices into ObjectList. GetEnumFromString maps child object names to these values,
    /// None (-1) stands for a name with no slot, and MAX is the array length.
    /// </summary>
    public enum ObjectNameType
    {
        None = -1,
        level,
        rankBase,
        rankText,
        range1,
        range2,
        range3,
        helperMsg,
        challengeAmount,
        nextBonusTime,
        pushButtle,
        reportTip,
        L_WuYing_BoxButtleN,
        L_WuYing_BoxButtle,
        dark,
        helperIcon,
        L_WuYing_3D,
        fuYingTip,
        FuYingBtn,
        fuying_one,
        fuying_tow,
        L_WuYing_fuying_total,
        boorman,
        L_WuYing_fuying_no,
        BonusBtn,
        MAX,
    }
    #endregion

    #region Definition Instance Variables
    /// <summary>
    /// Resolved through the module manager when the instance is constructed, before DoStart runs.
    /// </summary>
    private IDataForLogic aDataModule = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
    /// <summary>
    /// One child object per ObjectNameType slot, sized to MAX in DoStart; each slot starts null
    /// until FindGameObject fills it.
    /// </summary>
    public GameObject[] ObjectList;
    #endregion

    #region Buiid In Methods
    #endregion

    #region Implement of Interface
    /// <summary>
    /// IDataCenterAdhesives相關-一開始需執行
    /// </summary>
    /// <param name="targetObject">附加目標物件</param>
    /// <param name="datacenter">DataCenter</param>
    public void DoStart( GameObject targetObject, object datacenter, string attentionData )
    {
        // 戰報關閉後顯示2
        if ( SafeManager.Instance.ContainsKey( "ClickPVPPageGoReplay" ) )
        {
            // The flag is removed before the report view opens, so a later DoStart on this page
            // does not open the report a second time.
            SafeManager.Instance.Remove( "ClickPVPPageGoReplay" );
            TeldatiaGUIManager.Instance.ChangeView( "TSecond", string.Empty, string.Empty, "WuYing", "V_WuYing_Report_TSecond", false, false );
        }

        //預設
        ObjectList = new GameObject[ ( int )ObjectNameType.MAX ];

        // Binds the data center, attention data and target object before the DC message
        // subscription and the ObjectList lookup below.
        SetUpData( datacenter, attentionData, targetObject );

        DC.OnMessageHandle += new DataModuleMsgHandle( OnMessageHandler );
        // Fills ObjectList from targetObject; every ObjectList index used from here on needs this
        // to have run.
        FindGameObject( ref ObjectList, targetObject );

        isWuYingOpen = DC.wuYingService.wuYingActive;
        // preState starts as the opposite of the current state, so the first preState !=
        // isWuYingOpen check, in UpdateStaticData or DoGetMethod, calls setChallengeButton once.
        preState = !isWuYingOpen;

        setFuYingTip ();

        // With no cached ranking data the page asks for it and waits for
        // WuYingRankingListDataReady, whose handler calls UpdateStaticData; otherwise the cached
        // data is shown now.
        if ( DC.wuYingRankingData == null )
        {
            GetWuYingRanking_ByFunctionOpenState ();
        }
        else
        {
            UpdateStaticData ();
        }
        // 好友列表
        AddGUIModule<GUIFriendModule> ();
        // The wager section is built here whether or not ranking data is ready yet.
        UpdateWagerList();

        AddComponent<Evnenia_Global_Tutorial_Btn>( ObjectList[ (int) ObjectNameType.L_WuYing_BoxButtle ] );

        // 對戰抵銷順利+副英任務提示順利
        if ( (DC.IsFunctionNew( eSubFunction.WuYingChallenge ) ))
        {
            // At most one tutorial condition is sent per start: 31 when the challenge function is
            // new, otherwise the FuYing check below.
            TeldatiaModuleManager.Instance.SendMessage( typeof( GUITutorialsModule ).ToString(), ( int )CommonDefineCode.GUI_Messages_222.GUILessonSystem_ConditionControl, new object[]{
        	new sbyte[] { 31 },
                                                                                                                              null,
                                                                                                                              null
        	} );
        }
        else
        {
            // Condition 32 needs FuYing to be open and new while the challenge function is not
            // new.
            if ( DC.fuYingService.IsOpenFuYing && !DC.IsFunctionNew( eSubFunction.WuYingChallenge ) && DC.IsFunctionNew( eSubFunction.FuYing ) )
            {
                TeldatiaModuleManager.Instance.SendMessage( typeof( GUITutorialsModule ).ToString(), ( int )CommonDefineCode.GUI_Messages_222.GUILessonSystem_ConditionControl, new object[]{
        		new sbyte[] { 32 },
                                                                                                                                  null,
                                                                                                                                  null
	        	} );
            }
        }
        // The bonus button follows the all-web switch and is set on each DoStart only.
        ObjectList[ ( int )ObjectNameType.BonusBtn ].SetActive (DC.functionStateService.isAllWeb_Switch);
    }

    /// <summary>
    /// Requests ranking data only when the arena function is usable and currently open. It shows a
    /// loading dialog with a random NPC tip and blocks touch until OnMessageHandler receives
    /// WuYingRankingListDataReady. If the arena is closed nothing is requested, so UpdateStaticData
    /// is not reached through this path.
    /// </summary>
    private void GetWuYingRanking_ByFunctionOpenState ()
    {
        if ( !DC.CanUseSubFunction( eSubFunction.WuYing ) )
        {
            TeldatiaDebug.LogError( "can not use eSubFunction.WuYing" );
            return;
        }

        if ( isWuYingOpen )
        {

            var temp = TeldatiaModuleManager.Instance.FindModule<GUICommandModule> ();
            temp.ExecuteCommand (typeof(WuYingRankingList).ToString ());

            var npcData = DC.npcService.RandomNpcChatWithCondirion (eNPC.TipsText, (int)eNpcTypeData.w_TipsAndLoading);
            // A null NPC chat result falls back to an empty tip.
            var tips = (npcData == null) ? string.Empty : npcData.context;

            DC.GetDialogController().ShowLoading(tips);
            TeldatiaGUIManager.Instance.SetTouchStatus( false );
        }
    }
    /// <summary>
    /// Current open state of the arena, taken from the service in DoStart and on each WuYingActive
    /// message.
    /// </summary>
    bool isWuYingOpen;
    /// <summary>
    /// State last applied to the challenge button by setChallengeButton.
    /// </summary>
    bool preState;
    /// <summary>
    /// Set by a FuYingSetTip message; while true, DoGetMethod refreshes the FuYing tip and wager
    /// list.
    /// </summary>
    bool updateFuYingTip;

    /// <summary>
    /// IDataCenterAdhesives相關
    /// </summary>
    /// <param name="targetObject">附加目標物件</param>
    /// <param name="datacenter">DataCenter</param>
    public void DoGetMethod( GameObject targetObject, object datacenter, string attentionData )
    {
        // Rewrites the countdown text on every call, which keeps the bonus timer live.
        checkWuYingTime ();
        // isWuYingOpen can change through the WuYingActive message, and the button is reapplied
        // only when it differs from what was last shown.
        if (preState != isWuYingOpen) {
            setChallengeButton ();
        }
        // The flag is cleared only inside setFuYingTip, when the apply window is on and the player
        // has not applied. Until then both refreshes repeat on each call.
        if (updateFuYingTip) {
            setFuYingTip ();
            UpdateWagerList();
        }

    }

    /// <summary>
    /// IDataCenterAdhesives相關
    /// </summary>
    public void DoDestroy()
    {

        if ( DC != null )
        {
            // Removes a new delegate built from the same method and target; delegate equality
            // makes this remove the one added in DoStart.
            DC.OnMessageHandle -= new DataModuleMsgHandle( OnMessageHandler );
        }
    }

    #endregion

    #region AdhesiveFunctions
    /// <summary>
    /// Dispatches DataCenter messages by code; codes not listed are ignored.
    /// </summary>
    void OnMessageHandler( int iMsgCode, string iSender, params object[] iObject )
    {
        if ( (int)GUIMessages.WuYingRankingListDataReady == iMsgCode )
        {
            // Ranking data has arrived: fill the page, then close the loading dialog and restore
            // the touch that GetWuYingRanking_ByFunctionOpenState blocked.
            UpdateStaticData();

            DC.GetDialogController().CloseLoading();
            TeldatiaGUIManager.Instance.SetTouchStatus( true );
        }
        else if ( (int)GameMessages.WuYingChallengeAmount == iMsgCode )
        {
            string objectString = DC.GetGameText( eGameText.WUYING_CHALLENGE_AMOUNT ) + DC.GetGameText( eGameText.AMOUNT, DC.wuYingChallengeAmount.ToString() );
            ChangeText( objectString, ref ObjectList[( int )ObjectNameType.challengeAmount] );
        }
        else if ( (int)GameMessages.WuYingActive == iMsgCode )
        {
            // Only records the new state; DoGetMethod notices the difference from preState and
            // updates the button.
            isWuYingOpen = DC.wuYingService.wuYingActive;
        }
        else if ( (int)GameMessages.WuYingSetTip == iMsgCode )
        {
            setTip ();
        }else if((int)GameMessages.FuYingSetTip == iMsgCode)
        {
            // The tip refresh is handed to DoGetMethod through the flag, while the wager list is
            // rebuilt at once.
            updateFuYingTip = true;
            UpdateWagerList();
        }
    }

    /// <summary>
    /// Fills the page from the player's own ranking entry and the ranking data. It returns false
    /// without touching the page when the ColosseumSelectTarget key is present or the own entry is
    /// null, and true after everything is set.
    /// </summary>
    private bool UpdateStaticData()
    {
        // 選戰鬥
        if ( SafeManager.Instance.ContainsKey( "ColosseumSelectTarget" ) )
        {
            return false;
        }

        // 改為換看戰功返回
        RankingStruct a = DC.selfRankingStruct;
        if ( a == null )
        {
            return false;
        }

        // The stage root is looked up by name under L_WuYing_3D, and its icon is loaded through
        // TeldatiaThread.
        var obj = ObjectList[ ( int )ObjectNameType.L_WuYing_3D ].transform.FindChild( "arena_stage_root" ).gameObject;
        TeldatiaThread.Start( ChangeIconList( new string[] {
                "arena_stage_root" },
                                          new GameObject[] { obj }, true ) );

        // 我的戰功數
        ChangeText( DC.GetGameText( eGameText.TOTAL_POWER, DC.TotalPower() ), ref ObjectList[( int )ObjectNameType.level] );

        // 我的名次	
        if ( a.playerRanking <= 99 )
        {
            // The rank goes to one label by size: 1 to 99 in range1, 100 to 999 in range2, larger
            // in range3. For example, 150 lands in range2, and the other two labels are not
            // written here.
            ChangeText( a.playerRanking.ToString(), ref ObjectList[( int )ObjectNameType.range1] );
        }
        else if ( a.playerRanking <= 999 )
        {
            ChangeText( a.playerRanking.ToString(), ref ObjectList[( int )ObjectNameType.range2] );
        }
        else
        {
            ChangeText( a.playerRanking.ToString(), ref ObjectList[( int )ObjectNameType.range3] );
        }

        // 「等第」
        ChangeText( DC.GetGameText( eGameText.RANKING ), ref ObjectList[( int)ObjectNameType.rankText] );

        // 我所階級的Icon	
        TeldatiaThread.Start( ChangeIconList( new string[] {
                DC.wuYingRankingData.assetRankIcon },
                                          new GameObject[] { ObjectList[( int )ObjectNameType.rankBase] }, false ) );

        // 戰功NPC一位
        int index = DC.wuYingRankingData.wuYingRankingDataID;
        // Random.Range(0, 2) returns 0 or 1, so the NPC chat condition is the ranking data ID half
        // the time and 99 otherwise.
        if ( UnityEngine.Random.Range( 0, 2 ) == 0 )
            index = DC.wuYingRankingData.wuYingRankingDataID;
        else
            index = 99;

        TeldatiaThread.Start( ChangeIconList( new string[] {
                DC.npcService.GetNpcData( eNPC.WuYingHomePage ).assetID },
                                          new GameObject[] { ObjectList[( int )ObjectNameType.helperIcon] }, true ) );
        // The AutoTypeText on the target object is set up, given a random NPC line for the chosen
        // condition and started.
        var b = TargetObject.GetComponent<AutoTypeText> ();
        b.SetUIText ();
        b.SetTextContent (string.Empty, DC.npcService.RandomNpcChatWithCondirion (eNPC.WuYingHomePage, index).context);
        b.StartAutoContent();
        // 挑戰群雄數
        string text = DC.GetGameText( eGameText.WUYING_CHALLENGE_AMOUNT ) + DC.GetGameText( eGameText.AMOUNT, DC.wuYingChallengeAmount.ToString() );
        ChangeText( text, ref ObjectList[( int )ObjectNameType.challengeAmount] );

        // Same button-state check as DoGetMethod, so the first fill also applies the challenge
        // button.
        checkWuYingTime ();
        if (preState != isWuYingOpen) {
            setChallengeButton ();
        }
        setTip ();
        return true;
    }

    /// <summary>
    /// When the arena is open this writes the countdown, with days folded into hours: 1 day 3 h 5
    /// min 9 s becomes 27, 5, 9. When it is closed, the challenge count label is overwritten with
    /// the reward-sending text and the countdown with the closed text.
    /// </summary>
    void checkWuYingTime(){
        if ( isWuYingOpen )
        {
            TimeSpan time = DC.wuYingNextBonusTimer;
            ChangeText( DC.GetGameText( eGameText.NEXT_BOUNS_TIME, ( time.Days * 24 + time.Hours ).ToString(), time.Minutes.ToString(), time.Seconds.ToString() ), ref ObjectList[( int )ObjectNameType.nextBonusTime] );
        }
        else
        {
            ChangeText( DC.GetGameText( eGameText.WUYING_SENDING_REWARDS ), ref ObjectList[( int )ObjectNameType.challengeAmount] );
            ChangeText( DC.GetGameText( eGameText.WUYING_CLOSED ), ref ObjectList[( int )ObjectNameType.nextBonusTime] );
        }
    }

    /// <summary>
    /// Applies isWuYingOpen and records it in preState so the change check stops firing. Closed
    /// enables the BoxButtleN collider and shows the dark overlay; open shows pushButtle.
    /// </summary>
    void setChallengeButton(){
        ObjectList[( int )ObjectNameType.L_WuYing_BoxButtleN].GetComponent<BoxCollider> ().enabled = !isWuYingOpen;
        ObjectList[( int )ObjectNameType.dark].SetActive( !isWuYingOpen );

        ObjectList[( int )ObjectNameType.pushButtle].SetActive( isWuYingOpen);
        preState = isWuYingOpen;
    }

    /// <summary>
    /// The report tip shows only when is_NewReport equals 1.
    /// </summary>
    void setTip(){
        ObjectList[( int )ObjectNameType.reportTip].SetActive( DC.wuYingService.is_NewReport == 1 );
    }

    /// <summary>
    /// Shows the FuYing button only when FuYing is open. The tip then shows during the apply window
    /// for a player who has not applied, or during wager time. When FuYing is closed, the tip
    /// object's state is left as it was.
    /// </summary>
    private void setFuYingTip(){
        ObjectList[( int )ObjectNameType.FuYingBtn].SetActive (DC.fuYingService.IsOpenFuYing);
        if (DC.fuYingService.IsOpenFuYing) {
            bool isOpen = false;
            if (DC.fuYingService.isApplyTimeOn && !DC.fuYingService.IsApply) {
                isOpen = true;
                // Clearing the flag here stops DoGetMethod from repeating the refresh.
                updateFuYingTip = false;
            }
            if(DC.fuYingService.IsWagerTimeNow()){
                isOpen = true;
            }
            ObjectList[( int )ObjectNameType.fuYingTip].SetActive(isOpen);
        }

    }
    // updateFuYing
    private void UpdateWagerList(){
        // Rebuilds the FuYing section. All three slots and the not-supported panel are hidden
        // first, then filled according to the wager list's length.
        var wagerDataArray = DC.fuYingService.GetWagerList();

        GameObject parent = ObjectList[(int)ObjectNameType.L_WuYing_fuying_no];
        // Both helpers show the slot and fill it for non-null data, and hide it for null.
        Action<GameObject, FuYingBattleData> UpdateCompetition =
            (iSetting, iData) => {
                if (iData != null) {
                    iSetting.SetActive (true);
                    UpdateCompetitionData (iSetting, iData);
                } else {
                    iSetting.SetActive (false);
                }
            };
        Action<GameObject, FuYingBattleData> UpdateChampionship =
            (iSetting, iData) => {
                if (iData != null) {
                    iSetting.SetActive (true);
                    UpdateChampionshipData (iSetting, iData);
                } else {
                    iSetting.SetActive (false);
                }
            };
        // Everything is reset to hidden before deciding, so an early return leaves the section
        // empty.
        UpdateCompetition (ObjectList [(int)ObjectNameType.fuying_one], null);
        UpdateCompetition (ObjectList [(int)ObjectNameType.fuying_tow], null);
        UpdateChampionship (ObjectList [(int)ObjectNameType.L_WuYing_fuying_total], null);
        parent.SetActive (false);

        if (DC.fuYingService.IsOpenFuYing) {
            ObjectList [(int)ObjectNameType.boorman].SetActive (true);
            // Boorman is shown even when the wager list is null; the slots then stay hidden.
            if (wagerDataArray == null) {
                return;
            }
            // Lengths 1 and 2 fill the competition slots in order. Length 3 shows the first two
            // while the third wager has not started, and only the championship slot once it has.
            // Any other length, including 0, leaves all slots hidden.
            switch (wagerDataArray.Length) {
            case 1:
                UpdateCompetition (ObjectList [(int)ObjectNameType.fuying_one], wagerDataArray [0]);
                UpdateCompetition (ObjectList [(int)ObjectNameType.fuying_tow], null);
                UpdateChampionship (ObjectList [(int)ObjectNameType.L_WuYing_fuying_total], null);
                break;
            case 2:
                UpdateCompetition (ObjectList [(int)ObjectNameType.fuying_one], wagerDataArray [0]);
                UpdateCompetition (ObjectList [(int)ObjectNameType.fuying_tow], wagerDataArray [1]);
                UpdateChampionship (ObjectList [(int)ObjectNameType.L_WuYing_fuying_total], null);
                break;
            case 3:
                if (wagerDataArray [2].GetWagerStartTime () > DC.Now) {
                    UpdateCompetition (ObjectList [(int)ObjectNameType.fuying_one], wagerDataArray [0]);
                    UpdateCompetition (ObjectList [(int)ObjectNameType.fuying_tow], wagerDataArray [1]);
                    UpdateChampionship (ObjectList [(int)ObjectNameType.L_WuYing_fuying_total], null);
                } else {
                    UpdateCompetition (ObjectList [(int)ObjectNameType.fuying_one], null);
                    UpdateCompetition (ObjectList [(int)ObjectNameType.fuying_tow], null);
                    UpdateChampionship (ObjectList [(int)ObjectNameType.L_WuYing_fuying_total], wagerDataArray [2]);
                }
                break;
            }
        } else if(DC.functionStateService.isAllWeb_Switch) {
            ObjectList [(int)ObjectNameType.boorman].SetActive (false);
            GameObject no_text = parent.transform.FindTransform ("stageText").gameObject;
            ChangeText (DC.GetGameText (eGameText.FUYING_NOT_SUPPORT), ref no_text);
            parent.SetActive (true);
        }
    }

    /// <summary>
    /// Fills one competition slot from its battle: stage name, stage group, player names and
    /// levels, and win or loss marks, all found under fixed child paths.
    /// </summary>
    private void UpdateCompetitionData(GameObject information, FuYingBattleData battleData){
        if (battleData == null) {
            information.SetActive (false);
        } else {
            GameObject playerleft = information.transform.Find ("one_Player0").Find("NameText").gameObject;
            GameObject playerleft_level = information.transform.Find ("one_Player0").Find("LvText").gameObject;
            GameObject playerright = information.transform.Find ("one_Player1").Find("NameText").gameObject;
            GameObject playerright_level = information.transform.Find ("one_Player1").Find("LvText").gameObject;
            GameObject led0_failure = information.transform.Find ("one_Player0/End_Failure").gameObject;
            GameObject led0_victory = information.transform.Find ("one_Player0/End_Victory").gameObject;
            GameObject led1_failure = information.transform.Find ("one_Player1/End_Failure").gameObject;
            GameObject led1_victory = information.transform.Find ("one_Player1/End_Victory").gameObject;

            GameObject nameStageText = information.transform.Find ("stageText").gameObject;
            GameObject stageText = information.transform.Find ("stageGroup").gameObject;

            //改成階段名稱拿DataCenter那層，為了讓多語系可用
            string text = battleData.WagerData.name;
            // The wager name is split at angle brackets. The stage name is the text before the
            // first '<' minus the one character just before it, and the group is the text between
            // the first '>' and the next '<'. For "AB <x>C<y>", end is 3, giving "AB", and the
            // group gives "C".
            int start = 0;
            int end = text.IndexOf("<");
            text = text.Substring(start, end - 1);
            ChangeText(text, ref nameStageText);

            // 改成階段競賽名稱拿DataCenter那層，為了讓多語系可用	
            text = battleData.WagerData.name;
            start = text.IndexOf(">") + 1;
            text = text.Substring(start);
            end = text.IndexOf("<");
            text = text.Substring(0, end);
            ChangeText(text, ref stageText);
    
            // All four marks are cleared before the state decides which to show.
            led0_failure.SetActive (false);
            led0_victory.SetActive (false);
            led1_failure.SetActive (false);
            led1_victory.SetActive (false);
            // Before the wager start time, both name labels show the loading text and the level
            // labels keep what they had.
            if (battleData.GetWagerStartTime() > DC.Now) {  //尚未開始
                ChangeText(DC.GetGameText(eGameText.LOADING, battleData.mRightLevel), ref playerleft);
                ChangeText(DC.GetGameText(eGameText.LOADING, battleData.mRightLevel), ref playerright);
            } else{
                ChangeText(battleData.mLeftName, ref playerleft);
                ChangeText(DC.GetGameText(eGameText.LEVEL, battleData.mLeftLevel), ref playerleft_level);
                ChangeText(battleData.mRightName, ref playerright);
                ChangeText(DC.GetGameText(eGameText.LEVEL, battleData.mRightLevel), ref playerright_level);
                // After the start but before the fight time, names and levels show with no result
                // marks.
                if (DC.deadlineService.GetWagerFightTime(battleData.WagerData.wagerTime.deadlineID) > DC.Now) { //等候階段開始
                    return;
                }
    
                // mLeftWinLose 0 marks the left player as winner and 1 the right; -1 or any other
                // value leaves no marks.
                switch (battleData.mLeftWinLose) {
                case -1:
                    break;
                case 0:
                    led0_victory.SetActive(true);
                    led1_failure.SetActive(true);
                    break;
                case 1:
                    led0_failure.SetActive(true);
                    led1_victory.SetActive(true);
                    break;
                }
    		}
        }
	}

    /// <summary>
    /// Same flow as UpdateCompetitionData for the championship slot. It switches between an off
    /// panel, shown before the start with a default player image on both sides, and an on panel
    /// with names, levels and player icons.
    /// </summary>
    private void UpdateChampionshipData(GameObject information, FuYingBattleData battleData){
        if(battleData == null){
            information.SetActive(false);
        }else{
        GameObject pOPoff0 = information.transform.Find("Player0/off").gameObject;
        GameObject PlayerDefault0 = information.transform.Find("Player0/off/PlayerDefault").gameObject;
        GameObject pOPoff1 = information.transform.Find("Player1/off").gameObject;
        GameObject PlayerDefault1 = information.transform.Find("Player1/off/PlayerDefault").gameObject;

        GameObject POPon0 = information.transform.Find("Player0/on").gameObject;
        GameObject playerleft = information.transform.Find("Player0/on/NameText").gameObject;
        GameObject playerleft_level = information.transform.Find("Player0/on/NameText/LvText").gameObject;
        GameObject playerleft_icon = information.transform.Find("Player0/on/PlayerPhoto").gameObject;
        GameObject POPon1 = information.transform.Find("Player1/on").gameObject;
        GameObject playerright =information.transform.Find ("Player1/on/NameText").gameObject;
        GameObject playerright_level = information.transform.Find ("Player1/on/NameText/LvText").gameObject;
        GameObject playerright_icon = information.transform.Find("Player1/on/PlayerPhoto").gameObject;


        GameObject led0_failure = information.transform.Find ("Player0/End_Failure").gameObject;
        GameObject led0_victory = information.transform.Find ("Player0/End_Victory").gameObject;
        GameObject led1_failure = information.transform.Find ("Player1/End_Failure").gameObject;
        GameObject led1_victory = information.transform.Find ("Player1/End_Victory").gameObject;

        // Both panels and all marks are reset first, so only the branch below decides what shows.
        pOPoff0.SetActive (false);
        POPon0.SetActive (false);
        pOPoff1.SetActive (false);
        POPon1.SetActive (false);
        led0_failure.SetActive (false);
        led0_victory.SetActive (false);
        led1_failure.SetActive (false);
        led1_victory.SetActive (false);
        if (battleData.GetWagerStartTime() > DC.Now) {  //尚未開始
            pOPoff0.SetActive (true);
            pOPoff1.SetActive (true);
            TeldatiaThread.Start( ChangeIconList( new string[] {
                    "FuYing_player_default",
                    "FuYing_player_default"},
                                              new GameObject[] { PlayerDefault0, PlayerDefault1}, true ) );

        } else{
            POPon0.SetActive (true);
            POPon1.SetActive (true);
            ChangeText(battleData.mLeftName, ref playerleft);
            ChangeText(DC.GetGameText(eGameText.LEVEL, battleData.mLeftLevel), ref playerleft_level);
            ChangeText(battleData.mRightName, ref playerright);
            ChangeText(DC.GetGameText(eGameText.LEVEL, battleData.mRightLevel), ref playerright_level);
            TeldatiaThread.Start( ChangeIconList( new string[] {
                    battleData.LeftPlayerIconAssetId,
                    battleData.RightPlayerIconAssetId },
                                              new GameObject[] { playerleft_icon, playerright_icon }, true ) );
            if (DC.deadlineService.GetWagerFightTime(battleData.WagerData.wagerTime.deadlineID) > DC.Now) { //等候階段開始
                return;
            }

            // Result marks follow the same mLeftWinLose mapping as the competition slot.
            switch (battleData.mLeftWinLose) {
            case -1:
                break;
            case 0:
                led0_victory.SetActive(true);
                led1_failure.SetActive(true);
                break;
            case 1:
                led0_failure.SetActive(true);
                led1_victory.SetActive(true);
                break;
            }
        }
        }
    }




    #endregion

    #region Functions
    /// <summary>
    /// Maps a child object name to its ObjectList slot; unknown names give None (-1). The child
    /// named "tip" maps to fuYingTip, the only case where the name and the enum value differ.
    /// </summary>
    protected override int GetEnumFromString( string inStr )
    {
        switch ( inStr )
        {
            case "level":
                return ( int )ObjectNameType.level;

            case "rankBase":
                return ( int )ObjectNameType.rankBase;

            case "rankText":
                return ( int )ObjectNameType.rankText;

            case "range1":
                return ( int )ObjectNameType.range1;

            case "range2":
                return ( int )ObjectNameType.range2;

            case "range3":
                return ( int )ObjectNameType.range3;

            case "helperMsg":
                return ( int )ObjectNameType.helperMsg;

            case "challengeAmount":
                return ( int )ObjectNameType.challengeAmount;

            case "nextBonusTime":
                return ( int )ObjectNameType.nextBonusTime;

            case "pushButtle":
                return ( int )ObjectNameType.pushButtle;

            case "reportTip":
                return ( int )ObjectNameType.reportTip;

            case "L_WuYing_BoxButtleN":
                return ( int )ObjectNameType.L_WuYing_BoxButtleN;

            case "L_WuYing_BoxButtle":
                return ( int )ObjectNameType.L_WuYing_BoxButtle;

            case "dark":
                return ( int )ObjectNameType.dark;

            case "helperIcon":
                return ( int )ObjectNameType.helperIcon;

            case "L_WuYing_3D":
                return ( int )ObjectNameType.L_WuYing_3D;

            case "tip":
                return ( int )ObjectNameType.fuYingTip;
            
            case "FuYingBtn":
                return ( int )ObjectNameType.FuYingBtn;

            case "fuying_one":
                return ( int )ObjectNameType.fuying_one;
            
            case "fuying_tow":
                return ( int )ObjectNameType.fuying_tow;
            
            case "L_WuYing_fuying_total":
                return ( int )ObjectNameType.L_WuYing_fuying_total;
            
            case "boorman":
                return ( int )ObjectNameType.boorman;
            
            case "L_WuYing_fuying_no":
                return ( int )ObjectNameType.L_WuYing_fuying_no;
            
            case "BonusBtn":
                return ( int )ObjectNameType.BonusBtn;

        }

        return ( int )ObjectNameType.None;
    }
    #endregion
}
