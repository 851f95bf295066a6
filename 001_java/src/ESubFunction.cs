public enum eSubFunction
{
    /// <summary>
    /// Values are set explicitly and grouped in blocks of ten, so gaps such as 9 and 11 to 19 are
    /// not values.
    /// </summary>
    Menu                    = 0,  //主畫面
    Action                  = 1,  //行動
    Friend                  = 2,
    Billing                 = 3,
    Backpack                = 4,
    Setting                 = 5,
    Mail                    = 6,
    AccountSet              = 7,
    FBFans                  = 8,
    /// <summary>
    /// 天命
    /// </summary>
    TiamMain                = 10,    //天命
                                     ///<summary>
                                     ///  角色系統
                                     ///</summary>
    #region 角色系統

    Partner                 = 20,
    PartnerDisplay          = 21,
    PartnerSkill            = 22,
    SellEquip               = 23,
    PartnerEquip            = 24,
    EquipEnch               = 25,
    BattleArray             = 26,   //布陣
    JiangJin                = 27,
    PartnerExp              = 28,
    PartnerExpTutorial      = 29,
    /// <summary>
    /// 5英
    /// </summary>
    WuYing                  = 30,   //5英
    WuYingChallenge         = 31,   //玩家挑戦區
    /// <summary>
    /// 5英挑戦
    /// </summary>
    FuYing                  = 32,
    #endregion

    #region 付魔系統
    /// <summary>
    /// 付魔系統
    /// </summary>
    FuMo                    = 40,   //付魔 
    #endregion

    #region

    /// <summary>
    /// This block uses 50 to 60, so Achievement at 60 sits in the block even though its value
    /// starts a new ten.
    /// </summary>
    JyuHun                  = 50,
    DrawCard                = 51,
    NormalDrawCard          = 52,
    SuperDrawCard           = 53,
    CardEquip               = 54,
    CardSell                = 55,
    ComboSkill              = 56,   //COMBO技
    CardCollect             = 57,
    CardActiveTutorial      = 58,
    AutoDrawSoulCard        = 59,
    /// <summary>
    /// 成就
    /// </summary>
    Achievement             = 60,   // 成就
    #endregion

    #region 召喚魔光系統
    /// <summary>
    /// The block starts at 71; 70 is not a value.
    /// </summary>
    OpenElite               = 71,
    SubBook                 = 72,   //副册
    ActivityBook            = 73,   //活动册
    SubBook2MineBook        = 74,   //副册转换
    #endregion

    /// <summary>
    /// 首頁
    /// </summary>
    Home                    = 80,   //首頁

    /// <summary>
    /// 三星推廣
    /// </summary>
    SamSung                 = 81,   //三星推廣

    /// <summary>
    /// 招財貓
    /// </summary>
    CatBusinessman          = 90,   //招財貓

    /// <summary>
    /// 夥伴修練
    /// </summary>
    PartnerPractice         = 91,   //夥伴修練

    /// <summary>
    /// 隊伍編成
    /// </summary>
    Formation               = 92,   //隊伍編成
    /// <summary>
    /// FormationTutorial and CardActive follow in sequence up to ActivityBonus at 95.
    /// </summary>
    FormationTutorial       = 93,   //隊伍編成
    CardActive              = 94,
    ActivityBonus           = 95,   //活勭奬勵

    // The main functions under the names Evnenia_Story_BookList gives them (the main menu
    // buttons main_menu_02..05 of HomePageService), and the functions it opens by name.
    Mission                 = Partner,
    StatusPages             = WuYing,
    Packs                   = FuMo,
    CatTrade                = JyuHun,
    SpecialStore            = CatBusinessman,
    HunSelect               = JiangJin,     //opens when HERO_03_JIANG_JIN joins
}
