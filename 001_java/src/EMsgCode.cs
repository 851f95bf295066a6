public enum eMsgCode
{
    /// <summary>
    /// Values are implicit and count up from 0 in declaration order, so inserting, removing or
    /// moving any entry shifts the number of every entry after it.
    /// </summary>
    PlayerInit,                 //開始
    ChangeEquip,                //換裝 
    StrengthenEquip,            //強化裝備
    #region UI 訊息處理
    /// <summary>
    /// Region directives only group entries; they do not restart or change the numbering.
    /// </summary>
    AddUIModule,                //增加新的UI
    #endregion

    #region 網路包
    /// <summary>
    /// Any code that keeps or compares these values as plain integers sees the shift when the list
    /// changes, so add new codes at the end.
    /// </summary>
    PacketResponse,             //回應
    #endregion

    #region 主要角色
    PartnerGiftForSkill,        //夥伴贈予技巧
    PartnerGiftForExp,          //夥伴贈予經驗
    #endregion

    #region 戰鬥相關 
    /// <summary>
    /// The stage codes below keep their relative order, which is also their numeric order.
    /// </summary>
    StageLoading,               //導入讀取動畫
    StageOpponentInit,          //小怪訊息初始化
    StagePlayerInitEnd,         //玩家初始化完畢
    StageOpponentInitEnd,       //敵人初始化完畢
    StagePathInit,          //初始化關卡進度條進度
    StageCenterAttention,       //中間文字訊息(一個顯示模式)
    StageCenterWin,             //中間文字訊息    贏
    StageCenterFail,            //中間文字訊息    輸
    StageCenterAllWin,          //中間文字訊息    連勝
    StageSkillStart,            //顯示大絕訊息
    StageSkillEnd,              //關閉大絕訊息
    StageSomebodyDead,          //死掉了
    StageSomebodyAlive,         //活下來
    StageStone,                 //魔晶
    StageChest,                 //寶箱
    StageResult,                //關卡完成
    StageEnemyBar,              //怪獸 right
    StagePathBar,               //路徑 left
    StageRedden,                //充血    
    StageCanUpdateBlood,        //充血開始計數
    StageSmallIconIn,           //小紅點
    StagePathSet,               //設置昔日路徑    
    #endregion

    StoryResultRequestRes,

    #region 戰鬥畫面
    /// <summary>
    /// This group is long and in the middle of the list, so a change here moves every later code,
    /// including the store and chat codes.
    /// </summary>
    FightingFightingTip,
    FightingButtonInit,
    FightingChatStart,
    FightingChatContinue,
    FightingChatNext,
    FightingChatEnd,
    FightingStageInit,
    FightingTitle,
    FightingManual,
    FightingManualVisible,
    FightingManualEnabled,
    FightingNormal,
    FightingNormalVisible,
    FightingEnableUI,
    FightingButtonVisible,
    FightingButtonEnabled,
    FightingButtonActive,
    FightingChatReady,
    FightingCrusade,
    FightingDestroy,
    FightingFail,
    FightingShowdown,
    FightingVictory,
    FightingFuMoHPBarEnabled,
    FightingFuMoHPBar,
    FightingType,
    FightingEnergyFull,
    FightingFuMoLv,
    FightingDie,
    FightingRevive,
    FightingStatusInit,
    FightingStatusText,
    FightingStatusClear,
    FightingCombo,
    FightingButtonGuideActive,
    FightingManualGuideActive,
    FightingSkillLaunching,
    FightingFuMoSkipActive,
    FightingTimeTip,
    FightingCaveat,
    IsSkipDialogue,
    #endregion

    /// <summary>
    /// These entries sit outside any region but are numbered in sequence with the codes around
    /// them.
    /// </summary>
    StrengthensEquipNum,
    MessageCall,
    LoginBonusCall,
    NormalLoginCall,

    /// <summary>
    /// Names stand as written; keep spellings, since renaming breaks every reference by name.
    /// </summary>
    WuYingPlayerDeitalRes,      //取得五英演出來的資料
    WuYingChallengeRes,         //取得向玩家挑戰的回應
    WuYingRankingReady,
    WuYingRevengeReady,
    WuYingTopReady,
    WuYingUpdateRankingList,
    WuYingUpdateReportFinish,
    WuYingChallengeState,
    WuYingOpen,
    WuYingReportTip,
    EnchEquipRes,               //附魔
    EnchEquipError,             //附魔失敗
    EvoEquipRes,                //進化
    EvoRepercentRes,            //免費附魔消息回應

    RefreshFreeRepercentAmount, //刷新免費附魔次數
    RemoveNewPartnerTag,        //刷新列表
    RefreshRoleList,            //刷新角色列表
    CloseStrengthensList,       //關閉

    //天命相關
    TianMingProgressReady,      //取得資料封包準備完成
    TianMingProgressChapterReady, //取得資料封包準備完成
    TianMingProgressSectionReady, //取得資料封包準備完成
    ChapterLimitListRequestReady, //取得章節限時列表準備完成

    #region NPC 對話
    TianMingChatReady,              //天命對話開始
    TianMingChatContinue,           //天明對話繼續
    #endregion

    #region 新手小幫手
    TeachingTips,               //顯示教學小幫手
    TeachingCount,              //新手小幫手計時消息
    #endregion

    #region NPC
    TianMingSetNPCContent,          //NPC 設置內容
    #endregion

    #region 畫面刷新
    TianMingActivityChapterListReady,   //取得活動關卡準備完成
    TianMingResetActivityChapterList,   //重設活動關卡列表
    #endregion

    #region 翻頁
    TianMingBrushPage,        //頁面訊息轉換

    TianMingBackUpdataChapterList,         //點擊背景回到章節列表 
    #endregion

    #region 付魔
    /// <summary>
    /// This region holds a nested region; both close at the end, and numbering runs straight
    /// through.
    /// </summary>
    FuMoEncounterFinish,        //付魔遭遇戰資料準備完成

    FuMoSystemStateFinish,      //付魔執行狀態封包準備完成
    FuMoFriendListFinish,       //付魔朋友列表封包準備完成
    FuMoGlobalListFinish,       //付魔大眾列表封包準備完成
    FuMoKillRewardFinish,       //付魔戰鬥結算奬勵封包準備完成
    FuMoPublicFinish,           //付魔大眾傷害封包準備完成
    FuMoRepRankingListFinish,   //付魔全體排行榜封包準備完成
    FuMoRepRewardStatusFinish,  //付魔全體排行榜是否可以領取獎勵資料封包準備完成
    FuMoRepRewardFinish,        //付魔全體排行榜領取獎勵封包準備完成
    FuMoChallengeFinish,        //付魔挑戰封包準備完成
    FuMoSupportListFinish,      //取得Boss戰站位封包準備完成
    FuMoSelfRaningFinish,       //取得自身排名封包準備完成
    FuMoRepTop10Finish,         //取得排行榜Top10封包準備完成

    #region 付魔 UI訊息處理
    FuMoOpen,                   //付魔開啟
    FuMoBoss3DCamera,           //付魔3D Boss 攝影機生成
    FuMoTAClose,                //付魔TA播放完畢
    FuMoBossInfoClose,          //付魔Boss回合計算攻擊資訊結束
    FuMoGlobalListResetFail,    //付魔
    FuMoGlobalListNextRefreshTimeFinish,//付魔大眾下次重新整理時間計算
    #endregion
    #endregion
    
    #region 布陣
    /// <summary>
    /// Local and response variants are separate codes, so a listener must handle both to cover
    /// every change.
    /// </summary>
    ChangeLineupRes,            //布陣更換回應
    ChangeLineupLocal,          //本地布陣更換回應
    #endregion

    #region 背包    
    SellItemRes,                //販賣道具回應
    #endregion

    #region 首頁
    UpdateHomePageMessageCount, //更新首頁信箱通知計數器
    UpdatePlayerInfo,           //更新玩家資訊(通知GlobalButton更新數據)
    UpdateGlobalTipBar,         //更新上方小紅點
    UpdateVipInfo,              //更新VIP訊息資訊
    #endregion


    #region 召喚英霊
    /// <summary>
    /// The two tutorial finish codes are distinct values and are not interchangeable.
    /// </summary>
    DrawCardFinish,                 //撲克演出結束
    NormalDrawTutorialFinish,       //一般抽卡引導結束
    SuperDrawTutorialFinish,        //高級抽卡引導結束
    UnlockSummoner,                 //可解鎖召喚師
    #endregion

    //GUIChangeEquip
    ChangeEquipRes,             //更換裝備回應

    #region 戦魂
    /// <summary>
    /// Codes from here through the chat and line gift entries all depend on the total count above
    /// them.
    /// </summary>
    SellSoulCardRes,            //賣出戦魂回應
    ChangeComboSkillRes,        //改變COMBO技能
    ActivateSoulCardRes,        //戦魂激活特效
    ActivateNumericalValueSaveResPacket,//數值結果紀錄
    WakeSoulCardRes,            //戦魂覚醒特效

    //GUIWakeSoulCardResultMsg
    ActivateOrWakeSoulCardEffectFinish,//跳動數字結束

    ActivateSoulCardAbilityLock,    //戦魂鎖定
    CollectNewCard,             //收集列表新的卡片
    CollectNewComboSkill,       //收集列表新的COMBO技
    #endregion

    #region 吟遊詩人
    SoulCardShardRewardRes,     //請求領取進度獎勵回應
    RefreshActiveAmount,        //請求吟唱活動資料成功(刷新活動次數)
    ChangeSoulCardRequestRes,   //變更編成戦魂回應
    ChangeSoulCardRes,          //變更編成戦魂
    #endregion

    #region 召喚魔光
    //撲克
    //GUIBagUseItemResult
    BagUseItemRes,              //背包使用道具
    SellEquipRes,               //販賣裝備
    ExtendPackSpaceRes,         //延伸包包空間

    #region 朋友
    //朋友資料訊息通告
    FriendListFinish,           //朋友列表
    FriendFindFinish,           //查詢朋友結果
    FriendFindStart,            //把昵稱拿去查詢好友
    LineFriendListFinish,       //Line朋友資訊列表

    FriendAskToJoinFinish,      //發出請求
    FriendDeleteFinish,         //解除朋友
    FriendShareGiftFinish,      //分享回應
    FriendLoginGiftFinish,      //回應
    FriendJoinInviteCodeFinish,     //好友邀請碼回應
    FriendShareSuccessFinish,       //給予成功朋船家資訊
    FriendRewordStatusFinish,       //好友獎賞
    FriendRankOfFightingCapacityOver,   //好友戰鬥力超越
    #endregion

    #region 信件處理
    MailGetListByType,         //取得信件列表成功
    MailFriendResult,          //操作回應
    MailDelete,                //Mail 
    MailOpenParcel,            //開啟郵包
    MailListUpdata,            //更新信件列表

    #endregion
    #endregion


    #region Global 相關
    OnNewMarquees,              //有新的跑馬燈
    OnFunctionUpdate,           //功能更新了！
    #endregion

    #region Global UI 訊息處理
    ShowGlobalBackground,       //打開全域背景
    OpenOrClosePlayerInfo,      //開啟角色資訊Action(關閉玩家資訊Action)
    OpenOrCloseGlobalButton,    //開啟按鈕資訊 Action(關閉按鈕資訊Action)

    UpdateGlobalBtnStatu,       //更新Global按鈕狀態
    #endregion

    #region

    OnCameraEffectStart,        //攝影機特效開始
    OnCameraEffectEnd,          //攝影機特效結束

    #endregion

    #region 通知 UI訊息處理
    /// <summary>
    /// MsgEnd sits in the middle of the list, so it is not the last value and cannot be used as a
    /// count.
    /// </summary>
    MsgEnd,                     //一般訊息結束
    LoadingIsOK,                //Loading安全模式初始化完畢
    DialogIsOK,                 //對話框安全模式初始化完畢
    AnimaIsOK,                  //過場動畫安全模式初始化完畢
    ChangeIconOK,               //首頁切換底部主選單圖標完成
    SixFrameIsOK,               //六方安全模式初始化完畢
    Broadcast,                  //廣播
    #endregion

    #region 天明相關
    SectionUpdateUIByEnergy,    //依據體力刷新關卡UI
    #endregion

    #region Store
    /// <summary>
    /// Store codes run in order from the version response to the ECoin title update.
    /// </summary>
    StoreProductListVersionRes, //請求商城道具列表版本回應
    StoreProductListRes,        //請求商城道具列表成功
    StoreProductListUpdate,     //更新道具限制數量和時間

    PurchaseProductRes,         //請求購買道具回應

    EnterStoreSerialNumberRes,          //送出序號驗證回應(花費助言成功)

    GetMonthCardDeital,                 //取得月卡詳細資料
    GetMonthCardDeitalRes,              //取得月卡詳細資料回應
    GetMonthCardProductRes,             //請求月卡產品成功
    GetMonthCardStateRes,               //請求月卡狀態成功

    GUIStoreUpdateVip,                  //更新Vip狀態
    GUIStoreUpdateEcoin,                //更新ECoin數量
    GUIStoreUpdateEcoinTitle,                //更新ECoin數量左上
    #endregion
    #region FaceBook
    InviteFBFriendsCountRes,    //取得已邀請好友數量回應
    InviteFBFriendsDataRes,     //取得FB好友資料回應
    InviteFBFriendsRes,         //邀請FB好友回應
    FBFriendsUpdate,            //更新FB頁面(設定頁面磁磚狀態、填寫FB好友邀請碼)
    FBFriendPicPageUpdate,      //更新所有FB好友頭像
    #endregion


    /// <summary>
    /// Three binding codes are separate, so checking, binding alone and binding with a switch are
    /// told apart.
    /// </summary>
    FB_CheckBindingAccount,         //Facebook檢查帳號綁定
    FB_BindingAccount_AndChange,    //Facebook綁定帳號並且切換
    FB_BindingAccount,              //Facebook綁定帳號

    /// <summary>
    /// Login and LoginFail are adjacent values, one apart.
    /// </summary>
    Login,            //登入
    LoginFail,        //登入失敗


    #region 道具限制使用
    ConsumedItem,           //道具限制數量與限制時間消耗
    #endregion

    #region 成就
    AchievementListRes,     //請求成就資料成功
    AchievementRewardRes,   //請求領獎成功(成就累積獎勵完成或失敗)
    #endregion

    #region AD
    OnCloseGlobalActivity,  //關閉活動框後有下一個循序發生的動作
    #endregion

    #region 設定與紀錄
    OnChangeName,               //改名按下
    OnSetUserNameRes,           //改名回應
    OnSetTeachingProgressRes,   //設定引導編號回應
    #endregion

    ActivityBannerUpdate,       //更新上方活動區域圖片轉換
    ProductsLeadUpdate,

    #region Info
    /// <summary>
    /// Tutorial control codes follow each other in order from call through forced close.
    /// </summary>
    SamsungFinished,           //Samsung完成
    CallTutorials,              //呼叫教學
    ContinueTutorials,          //繼續下一個教學
    FinishTutorialStep,         //結束曾曾教學
    CloseAllTutorials,          //強行關閉教學

    ConnectionError,            //連線錯誤(無網路連線)
    ConnectionFail,             //連線失敗

    ResetAccount,                   //重置帳號
    #endregion

    #region 招財貓
    CatMoveIn,                      //招財貓移動進來
    CatBuyItem,                     //購買招財貓道具
    CatRefreshItemList,             //重刷招財貓道具
    #endregion

    #region 功能關閉
    OpenReviewClosed,               //評論對話框關閉
    CatErrorMessageClosed,          //招財貓特別商城錯誤訊息框關閉
    CatCloseDialog,                  //招財貓過場結束
    CatBuyMsgClosed,//打折購入完成結束

    RequestSpecialStoreCostCoin,            //取得折價券發票金額
    RequestSpecialStoreCostCoinVipLaking,   //取得折價券發票金額Vip不足
    #endregion

    /// <summary>
    /// These training entries are outside any region but stay in the running sequence.
    /// </summary>
    OnServerRequestTrainingTripStateRes,        //修練之旅狀態請求成功
    OnServerTrainingTripRes,//修練之旅送出要求回應成功
    OnTrainingTripCDisOver,     //修練之旅CD時間結束
    OnTrainingTripCDisOver_ModuleToEvnenia,//修練之前CD時間連同模組底部吟遊詩人更新

    OnTrainingTrip_InternalMsg,

    #region FormationAddExp
    FormationAddExp,            //布陣教師增加經驗值   

    FormationNewFormation,      //開啟新布陣
    FormationEquip,             //布陣裝備

    StudyMsgClosed,             //結束

    #endregion

    #region 
    /// <summary>
    /// This unnamed region only groups the entries; it adds nothing to the values.
    /// </summary>
    FuYingWagerList,                  //onServerWagerListRes 下注清單
    UpdateWagerList,                //獲得新下注資料
    #endregion

    #region 普通金額和VIP
    FuYingWagerAction,                //onServerWagerPlayerRes 普通玩家和VIP玩家資料
    #endregion

    FuYingBattleListRes,//戦鬥列表回應
    FuYingRewardRes,//領取挑戦賞金回應

    FuYingChallengeApplyRes,

    FuYingWagerPlayerDataRes,           //布陣更換玩家資料
    FightingvsHpName,                   //布鬥VS提示血量和錢顯示
    FinghtingvsIcon,                    //布鬥VS提示頭像

    FinghtingvsHpBar,                   //布鬥VS提示頭像換血條

    FightingVs,                          //布鬥VS

    FightingCloseUI,                //布鬥VS 結束關破UI


    #region 五英
    UpdateFuYingChallApplyUI,           //刷新挑戦ui
    UpdateFuYingBattleList,             //刷新戰鬥列表
    #endregion

    FuYingFinghtingReplayResPonseOverTime,  //鬥英重播功能過時

    /// <summary>
    /// New codes belong after the last entry so that existing values keep their numbers.
    /// </summary>
    FightingRpSwitchUpdate,              //跳轉UI按鈕解鎖更新
    ActivityForActBouns,                 //活動清單 
    GetChatRoomMsg,                 //取得聊天室資訊
    GetChatMsgFromMySelf,                       //取得自己說過的話

    UpdateChatList,             //更新聊天列表

    Chat_SendMsg,
    UpdateChatPushState,            //推送變更 更新

    Hami_OpenWeb,                   //打開哈咪移動的網頁
    Hami_GetHamiMember,

    Hami_CheckHamiState,            //檢查哈咪會員狀態
    BanShowOff, //阻擋額外訊息成功

    ShowOffOver, //額外訊息關閉
    ShowOffResPacketReceive,//封包取回
    OpenMessageDialog,//開啟顯示訊息框
    LineGiftStateCheck,             //line朋友並且都E0以上要領取勾勾圖示
    InviteLineFriendSuccess,            //成功傳送line邀請
    /// <summary>
    /// The last of the original codes; codes added later follow it, so no value moves.
    /// </summary>
    InviteLineFriendGetGift,            //LIne獲得贈禮成功
    ErrorHendle,                        //the virtual server's log code for an unclaimed packet

    // Codes the stage, dialogue, login and training-trip modules send (added after the others so no value moves).
    StageHUDInitPlayerLifeBar,          //stage HUD: players' life bars
    StageHUDInitEnemyLifeBar,           //stage HUD: enemies' life bars
    StageHUDSetHeroDie,                 //stage HUD: a hero died
    StageStopSlowMotion,                //stage: slow motion ends
    StageFight,                         //stage: fighting on/off
    StageTitle,                         //stage: chapter and section title
    StageMainDie,                       //stage: the player's side lost
    StageMainVictory,                   //stage: the player's side won
    StageMainTellStoty,                 //stage: story before the fight
    FightingTeamInit = FightingButtonInit, //fighting UI: teams, as L_Fighting_3D binds the skill buttons
    // What the PVE stage sends at a fight's start, under the names L_Fighting_3D reads (the boss stage's names for them).
    FightingRoundInit = FightingStageInit,      //fighting UI: the stage's type (PVE shows the autoplay button)
    FightingState = FightingEnableUI,           //fighting UI: shown or hidden
    FightingSkillState = FightingButtonEnabled, //fighting UI: a team's skill buttons
    FightingTimeState = FightingNormalVisible,  //fighting UI: the fast-play button and its time scale
    FightingLocation = StageMainTellStoty + 6,  //fighting UI: positions (its number as before)
    ShowSkipBtn,                        //fighting UI: skip button
    ScreenBlock,                        //block or free the screen
    SoulCardEffectInit,                 //soul card effects
    SoulCardEffectFooledInit,           //soul card effects, fooled side
    Attack_SeeThroughSkill,             //a see-through skill hit
    GetProductListVersionReceive,       //store product list version reply
    INIT_FINISH,                        //start-up finished (TextGUIModule)
    SHOW_CONSUMED_MSG,                  //ask to refill a missing consumed item (GUIConsumedItemModule)
    // Codes the data services send and read (SoulCardService, TianMingService).
    DATA_server_normalInfo,             //server notice (ServerNormalInfoResPacket state), e.g. midnight
    Event_SoulCardInfoChanged,          //soul card counts changed (free activations)
    POP_SOUL_CARD_LVL_UP,               //a soul card levelled up: recount the draw badge
    StartLoadCfg,                       //the tables are loaded
    SceneActivated,                     //a scene became active
    UpdateTianMingPageEndEvent,         //TianMing's activity chapters are rebuilt
    ShowPreLevelUpTip,                  //show a tip before a level up (payload: eTipsType as byte)
    FuYingUnderAttackUpdate,            //the player's own FuYing battles changed: ask for them again
    // Codes the screens send and read.
    FuMoGetPlayerDetailSuccess,         //a FuMo ranking player's detail arrived: ask for the next
    FuMoUpdateData = FuMoRepTop10Finish, //the FuMo ranking data changed (FuMoResponseModule sends it as 118)
    OnHideReview = FuMoGetPlayerDetailSuccess + 2, //the equip review closes (its number as before)
    DestroyModal,                       //the item review closes
    UpdateMarqueesForHomePage,          //new marquee data for the home page
    UserDataJuHunPathRecordRet,         //the soul draw path record answered
    MixProductIconAndProductInfos,      //a store product's icon and data are ready
    GUIStoreUpdateProduct,              //the store's product list changed
    EnterHamiLoginNumber,               //a Hami number was entered
    HomePageDelConversation,            //the home page hides its NPC talk (the store opens)
    HomePageAddConversation,            //the home page shows its NPC talk again
    MailOpenParcelFail,                 //a mail parcel could not be claimed: the mail list goes on with the next
    WaitingSocket,                      //a screen waits for a reply (payload: byte WaitSocketType)
    StoryHunYanBack,                    //the story book goes back with its stored back command
    // Aliases with a set value stay last, so codes added above them keep counting on.
    OnTrainingTrip = OnTrainingTrip_InternalMsg, //TrainingTripModule's show start (0) and trip button (1) notices, which the training trip screens read as internal messages
    TOUCH_CAN_USE_ITEM = BagUseItemRes, //the use-item result, as GUIConsumedItemModule reads it
    DATA_all = PlayerInit,              //every login packet has arrived, as the services read it
    Event_CollectNewCard = CollectNewCard,              //a new soul card entered the collection
    Event_CollectNewComboSkill = CollectNewComboSkill,  //a new combo skill entered the collection
    VIPUpGrageInfoRes = UpdateVipInfo,  //the VIP level went up
    FuYingUpdateListView = UpdateFuYingBattleList,       //the FuYing battle list is ready to show
    RefreshBroadcast = Broadcast,       //a server broadcast (type, id, time), as its listeners read it
    StageStoryChat = StageMainTellStoty, //a story chat line (payload: the chat), as the fighting chat shows it
    TianMingChat = StageMainTellStoty,  //a guide chat line (payload: the chat), as the fighting chat shows it
}
