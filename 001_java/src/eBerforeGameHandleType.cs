/// <summary>
/// Null is -1 and Max is a count sentinel. These values are the pre-game flow steps handled in
/// order of request.
/// </summary>
public enum eBerforeGameHandleType
{
    Null = -1,
    StartGame,
    NeedUpdateGame,                 //需要進行APP Update
    NeedSoftUpdate,                 //需要進行Soft Update
    NeedCheckOfficialUrl,           //驗證OfficialURL
    UpdateAllSoftData,              //更新整個SoftData(跑到204的有該需求時)
    NeedDisplaySoftUpdateProgress,  //跑畫面顯示Soft Update的資訊
    ChoiceServer,                   //需要進行選擇Server
    NeedChoiceServer_NoBinding,     //進行選擇Server
    NeedChoiceServer_Binding,       //有進行過綁定再額外呼叫的Server Page PC
    StartLogin,                     //告知模塊我要開始Login了,OSX底下會使用到
    StartAnySDK_Login,              //告知模塊我要開始Login了,Andorid 底下會使用到
    StartFB_Login,                  //告知模塊我要開始Login了,Andorid 底下會使用到
    ServerListChangePage,           //SERVER 換頁呼叫
    AllServerListChangePage,        //ALLServer 換頁呼叫
    ResetLoginSetting,              //重開LoginSetting
	PlayGoingInToBook,              //播放書進入動畫
	StartModuleForGUIAndLOGIC,      //開始GUI、Logic
    CloseAll2DUI,                   //關閉所有的ＧＵＩ
    StartLINE_Login,                //開始走LINE_Login流程
    StartLINE_BindingLogin,         //帳號處理告知要進行LINE登入
    BackToGameManagerScene,         //送出最後登出封包,且回到了GameManager
    BackToGameManagerSceneMsg,      //送出最後登出封包,且回到了GameManager

    Max
}
