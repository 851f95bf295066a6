/*
 * Sets up the login form once data loading reaches 100 and a LoginModule exists, and afterwards
 * copies the entered account and password into SafeManager on every poll. DoGetMethod is polled
 * repeatedly, and isDCOK both limits setup to a single run and gates the copying. Setup shows the
 * login widgets, hides the placeholder object, gives the button its command, labels it, and
 * pre-fills the fields from PlayerPrefs.
 */
using UnityEngine;

public class Evnenia_Login_All : Evnenia_Base_Display, IDataCenterAdhesives
{

	#region Variable
	public enum eObjName
	{
		None = -1,
		account = 0,
		password,
		yesBtn,
		btnText,
		shadow,
        L_Login_Account,
        L_Login_Password,
        L_Login_Btn,
        login_stage_root,
        tempLogin_static,
        MAX
    }
    public GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];

    private TeldatiaLayerKeyInText accountText;
    private TeldatiaLayerKeyInText passwordText;
    /// <summary>
    /// Becomes true after the one-time setup; until then neither the setup is skipped nor the text
    /// is copied.
    /// </summary>
    private bool isDCOK = false;
	#endregion

	public void DoStart(GameObject targetObject, object datacenter, string attentionData)
	{
        //無需任何處理
	}

	public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
	{
        if (isDCOK)
        {
            // Copying on every poll keeps the SafeManager values in step with what is typed.
            if (accountText != null && passwordText != null)
            {
                SafeManager.Instance.Set("LoginAccount", accountText.GetText());
                SafeManager.Instance.Set("LoginPassword", passwordText.GetText());
            }
        }

        // Both conditions are checked again on every poll until setup succeeds.
        bool dcOK = DataModule.progressRate == 100;
        bool loginOK = null!=TeldatiaModuleManager.Instance.FindModule<LoginModule>();

        if (dcOK && !isDCOK && loginOK)
        {
            SetUpData(datacenter, attentionData, targetObject);

            this.FindGameObject(ref ObjectList, TargetObject, null);
            ObjectList[(int)eObjName.L_Login_Account].SetActive(true);
            ObjectList[(int)eObjName.L_Login_Password].SetActive(true);
            ObjectList[(int)eObjName.L_Login_Btn].SetActive(true);
            ObjectList[(int)eObjName.login_stage_root].SetActive(true);
            ObjectList[(int)eObjName.tempLogin_static].SetActive(false);

            accountText = ObjectList[(int)eObjName.account].GetComponent<TeldatiaLayerKeyInText>();
            passwordText = ObjectList[(int)eObjName.password].GetComponent<TeldatiaLayerKeyInText>();
            // The login button runs the command registered under GUILoginCmd's type name.
            ObjectList[(int)eObjName.yesBtn].GetComponent<ButtonExternBase>().command = typeof(GUILoginCmd).ToString();

            this.ChangeText(DC.GetGameText(eGameText.LOGIN), ref ObjectList[(int)eObjName.btnText], false);
            this.ChangeText(DC.GetGameText(eGameText.LOGIN), ref ObjectList[(int)eObjName.shadow], false);

            if (accountText != null && passwordText != null)
            {
                // PlayerPrefs.GetString returns an empty string for a missing key, so the fields
                // start blank on first use.
                accountText.SetText(PlayerPrefs.GetString("BooAccount"));
                passwordText.SetText(PlayerPrefs.GetString("BooPassword"));
            }

            isDCOK = true;
        }
	}

    public void DoDestroy()
    {
    }

    /// <summary>
    /// Unknown names give -1.
    /// </summary>
    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "account": return (int)eObjName.account;
			case "password": return (int)eObjName.password;
			case "yesBtn": return (int)eObjName.yesBtn;
			case "btnText": return (int)eObjName.btnText;
			case "shadow": return (int)eObjName.shadow;
            case "L_Login_Account": return (int)eObjName.L_Login_Account;
            case "L_Login_Password": return (int)eObjName.L_Login_Password;
            case "L_Login_Btn": return (int)eObjName.L_Login_Btn;
            case "login_stage_root": return (int)eObjName.login_stage_root;
            case "tempLogin_static": return (int)eObjName.tempLogin_static;
        }
        return (int)eObjName.None;
    }
}
