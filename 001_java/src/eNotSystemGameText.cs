public enum eNotSystemGameText
{
    //DialogList
    CONFIRM,
    CANCEL,
    /// <summary>
    /// T and C pairs sit next to each other and form two separate entries with two indices.
    /// </summary>
    MSG_T_VERSION_CHECK_ERROR,
    MSG_C_VERSION_CHECK_ERROR,
    MSG_C_SERVER_MAINTAIN,
    MSG_T_SERVER_CONNECTION_FAIL,
    MSG_C_SERVER_CONNECTION_FAIL,
    MSG_T_SOFTUPDATE_FAIL,
    MSG_C_SOFTUPDATE_FAIL,
    MSG_T_BUNDLE_SUCCESS,
    MSG_C_BUNDLE_SUCCESS,
    MSG_C_BUNDLE_SUCCESS_CHANGE_ACCOUNT,
    MSG_T_SERVER_LIST_GET_FAIL,
    MSG_C_SERVER_LIST_GET_FAIL,
    CHANGE,//切換regin 變更伺服器
    SERVER_CLOSE,//關閉
    SERVER_LIST,//伺服器列表
    ALL_SERVER,//全部伺服器
    RETURN, //返回
    LOGIN_OPTION, //登入選項
    ACCOUNT_SETTING,//帳號設定
    FB_BINDING_DESCRIPTION,//已綁定可登入
    FB_NOBINGING_DESCRIPTION,//請綁定帳號以防遺失
    NOW_CHOICE_SERVER,//目前選擇的伺服器
    SERVER_OPTION,//伺服器選項
    WAITING,//等待中
    DOWNLOAD_DESCROPTION,//遊戲內容需要下載約
    DOWNLOADING,//下載中
    /// <summary>
    /// Unit entries come in two sets with different values, with MBYTES and MBYTES_2 as separate
    /// entries.
    /// </summary>
    PERCENT,//%
    DRIVE,
    FILE_LOADING,//個檔案加載中
    MBYTES, //Mb
    KBYTES, //Kb
    BYTES, //BytesEnd
    DOWNLOADING_SPEED, //Speed
    CHANGE_LINE, //網路線連線異常

    AUTO_LOGIN_DESCRIPTION, //是否使用前次登入的帳號快速登入遊戲
    GAME_TIP,       //遊戲小幫手
    GO_TO_GAME,     //進入遊戲

    /// <summary>
    /// The URL entries are text keys like the rest and are looked up by their index.
    /// </summary>
    ANNOUNCEMENT_URL,//遊戲小幫手 : 換成網址加帳號id
    ANNOUNCEMENT_URL_IOS,//遊戲小幫手 : 換成網址加帳號id

    MSG_FB_BINDING_FAIL,    //FB_帳號綁定失敗

    GAME_APPLICATION_NEED_UPDATE,  //遊戲程式需更新
    GO_TO_GOOGLE_PLAY_SHOP,        //日版前往google pay 更新
    GO_TO_APP_STORE_SHOP,          //日版前往app storm 更新

    GAME_RESOURCE_NEED_UPDATE,         //遊戲資源需更新
    USE_3G_UPDATE,                  //使用3G更新需額外收費 
    USE_WIFI_UPDATE,                //使用WIFI連線環境有些檔案才能下載
    CHECK_NOW_INTERNENT_STATUS,     //請檢查您目前的網路狀態

    GO_TO_ANNOUNCEMENT_PAGE, //前往查看公告

    MSG_C_BUNDLE_CHANGE_ACCOUNT,            //切換帳號成功
    MSG_C_BUNDLE_CHANGE_ACCOUNT_SUSCESS,    //驗證切換帳號成功
    MSG_T_BUNDLE_FAIL,          //檢查最新檔案 : 比對AB包錯誤
    MSG_C_BUNDLE_FAIL,          //檢查最新檔案 : 比對AB包錯誤

    MSG_C_LOGIN_FAIL,           //無法連線到伺服器
    VERSION, //版本

    FACEBOOK_LOGIN, //Fb 登入

    MSG_C_FACEBOOK_NAME_CHECK,  //臉書驗證失敗

    EXIT_GAME,
    MSG_C_ARE_U_EXIT_GAME, //是否離開遊戲

    MSG_T_CHANGE_SERVER,
    MSG_C_CHANGE_SERVER,
    MSG_C_ACCANDPWERROR,

    /// <summary>
    /// The second set of size units follows later, so it has higher indices than the first.
    /// </summary>
    MBYTES_2, //Mb
    KBYTES_2, //Kb
    BYTES_2, //Bytes

    ANDROID_DownloadURL, //Android底版檔案
    IOS_DownloadURL,    //IOS底版檔案

    LINE_Lisence,   //LINE相關服務條款
    GUESTS_LOGIN,   //訪客登入
    LINE_LOGIN,     //LINE登入
    SELECT_LOGIN_DESCRIPTION, //選擇登入描述
    LINE_AGREE,//同意使用
    AGREE,//同意
    NOT_AGREE,//拒絕
    /// <summary>
    /// MAX is not a text; it equals the number of entries before it and can serve as a loop bound
    /// or array size.
    /// </summary>
    MAX,                    //終結標記
}
