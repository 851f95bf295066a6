using UnityEngine;

/// <summary>
/// Login界面控制: the server-chosen state for an account with no LINE binding (LINE or guest
/// login) and the data-loading bar that leads into the book.
/// </summary>
public partial class MonoLoginAll
{
    /// <summary>
    /// 設置FB登入物件: shows the FBLogin panel with the chosen server; the LINE button starts the
    /// LINE login, the game button the login-type choice (LINE or guest on first play).
    /// </summary>
    private void SetFBLoginObject()
    {
        ObjectList[(int)eObjName.L_Login_Bar].SetActive(false);
        ObjectList[(int)eObjName.L_Login_FBLogin].SetActive(true);
        ObjectList[(int)eObjName.L_Login_Game].SetActive(false);
        ObjectList[(int)eObjName.L_Login_Update].SetActive(false);

        // The announcement is cancelled when the server-choice view appears.
        BeforeGameManager.instance.InstaitateCancelAnnouncementGUI();

        var tempS = BeforeGameManager.instance.GetNowChoiceServer();

        ChangeText(BeforeGameManager.instance.GetGameText(eNotSystemGameText.LOGIN_OPTION), ref L_Login_FBLogin_List[(int)eL_Login_FBLogin.btnText]);
        ChangeText(BeforeGameManager.instance.GetGameText(eNotSystemGameText.LOGIN_OPTION), ref L_Login_FBLogin_List[(int)eL_Login_FBLogin.btnTextShadow]);

        if (tempS != null)
            ChangeText(tempS.server_name, ref L_Login_FBLogin_List[(int)eL_Login_FBLogin.severNameText]);

        AddBtnHandler(ref L_Login_FBLogin_List[(int)eL_Login_FBLogin.fbBtn], CallLineLogin);
        AddBtnHandler(ref L_Login_FBLogin_List[(int)eL_Login_FBLogin.gameBtn], SelectLoginType);
    }

    /// <summary>
    /// 需要播放讀取資料進度條: polled by Update while data loads; shows DataModule's progress and,
    /// once DataModule has finished, stops the polling and goes into the book.
    /// </summary>
    public void NeedDisplayLoadingDataProgress()
    {
        float tempF = Mathf.Clamp01(DataModule.progressRate / 100f);
        string numS = Mathf.FloorToInt(tempF * 100) + BeforeGameManager.instance.GetGameText(eNotSystemGameText.PERCENT);

        SetBarObject(BeforeGameManager.instance.GetGameText(eNotSystemGameText.FILE_LOADING), numS, tempF);

        DataModule data = TeldatiaModuleManager.Instance.FindModule<DataModule>();
        if (data != null && data.initFinish)
        {
            BeforeGameManager.instance.SetLoadingDataStatus(false);
            GoIntoBook();
        }
    }
}
