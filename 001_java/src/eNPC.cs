public enum eNPC
{
    /// <summary>
    /// Values count up from 0 in declaration order; the comma on its own line still just separates
    /// entries.
    /// </summary>
    TianMingHomePage,           //天命首頁
    WuYingHomePage,             //五英首頁

    /// 付魔系列 START
    FuMoHurtReport,             //付魔Boss戰傷害報告
    FuMoGlobalList,             //付魔公眾NPC
    JyHumHomePage,              //吟遊詩人NPC
    /// <summary>
    /// The START and END remarks are plain comments, so TianMainEliteBookElf and FuMoFriendList
    /// stay adjacent values.
    /// </summary>
    TianMainEliteBookElf        //天命天命精英
    /// 付魔系列 END
    ,
    FuMoFriendList,             //付魔朋友列表
    PVPResult,                  //PVP結果
    TianMainActivityBookElf,    //天明活動
    AchievementPage,            //成就
    PVEResult,                      //天明關卡完成
    FuMoResult,                     //付魔結果
    /// 活動商城 
    SpecialStoreA,                  //活動商城A
    SpecialStoreB,                  //活動商城B
    FormationTeacher,                  //布陣教師
    SpecialStoreC,                      //跳轉折價商城
    TipsText,                          //提示對話框
}
