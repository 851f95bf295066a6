/*
 * Shows the LINE licence page in an embedded web view with agree and disagree buttons. Start
 * resolves the children, labels the title and buttons, gives both buttons a change to the shared
 * message view and wires them to the static AgreeAction and NotAgreeAction. It then opens the
 * browser with the size of the Login_Web plane, scaled by this object's local scale, and OnDestroy
 * closes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonoLoginLINELisenceWeb : MonoBaseDisplay
{
    /// <summary>
    /// Static, so shared by every instance; they are read only in Start, and each must be set
    /// before this screen starts, because a null action means that button gets no up handler.
    /// </summary>
    public static System.Action AgreeAction;
    public static System.Action NotAgreeAction = null;

    #region UI Object

    #region UI Object Enum
    /// <summary>
    /// UI物件列舉 本頁
    /// </summary>
    public enum eObjName
    {
        None = -1,
        L_Login_Web = 0,
        BtnTitle,
        ONBtn,
        ONBtnText,
        OFFBtn,
        OFFBtnText,
        Login_Web,
        MAX
    }
    #endregion

    #region UI Object String Dictionary

    /// <summary>
    /// L_Login_LINELisence
    /// </summary>
    static Dictionary<string, int> C_uiObjStrDic_L_Login_Web = new Dictionary<string, int>()
    {
        {"L_Login_Web",(int)eObjName.L_Login_Web},
        {"BtnTitleText",(int)eObjName.BtnTitle},
        {"ONBtn",(int)eObjName.ONBtn},
        {"ONBtnText",(int)eObjName.ONBtnText},
        {"OFFBtn",(int)eObjName.OFFBtn},
        {"OFFText",(int)eObjName.OFFBtnText},
        {"Login_Web",(int)eObjName.Login_Web},
    };


    #endregion

    #region UI Object Array
    /// <summary>
    /// UI物件陣列
    /// L_Login_LINELisence
    /// </summary>
    GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];
    #endregion

    #endregion

    #region Enum -> String

    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "L_Login_Web": return (int)eObjName.L_Login_Web;

            case "BtnTitleText": return (int)eObjName.BtnTitle;

            case "ONBtn": return (int)eObjName.ONBtn;

            case "ONBtnText": return (int)eObjName.ONBtnText;

            case "OFFBtn": return (int)eObjName.OFFBtn;

            case "OFFText": return (int)eObjName.OFFBtnText;

            case "Login_Web": return (int)eObjName.Login_Web;
        }
        return (int)eObjName.None;
    }
    #endregion

    void Start()
    {
        FindGameObject(ref ObjectList, gameObject);
        
        // Raw indices follow eObjName: 1 is BtnTitle, 3 is ONBtnText and 5 is OFFBtnText.
        ChangeText(BeforeGameManager.instance.GetGameText(eNotSystemGameText.LINE_AGREE), ref ObjectList[1],false);
        ChangeText(BeforeGameManager.instance.GetGameText(eNotSystemGameText.AGREE), ref ObjectList[3], false);
        ChangeText(BeforeGameManager.instance.GetGameText(eNotSystemGameText.NOT_AGREE), ref ObjectList[5], false);

        // Index 4 is OFFBtn and 2 is ONBtn; both get the message-view change, and the delegate
        // handlers below are added on top of it.
        AddChangeViewEmpty(ObjectList[4]);
        AddChangeViewEmpty(ObjectList[2]);

        if (NotAgreeAction != null)
        {
            ObjectList[4].AddComponent<OnButtonUpDelegateBtnLogic>().OnButtonUpHandle = NotAgreeAction;
        }

        if (AgreeAction != null)
        {
            ObjectList[2].AddComponent<OnButtonUpDelegateBtnLogic>().OnButtonUpHandle = AgreeAction;
        }

        var tempCPlane = ObjectList[(int)eObjName.Login_Web].GetComponent<TeldatiaBasePlane>();
        string targetUrl = string.Empty;
        targetUrl = BeforeGameManager.instance.GetGameText(eNotSystemGameText.LINE_Lisence);

        if (tempCPlane != null)
        {
            // The view size is the mesh size times the local scale: a meshWidth of 4 with scale.x
            // 0.5 gives a width of 2.
            WebBrowser.Instance.OpenBrowser(gameObject, targetUrl, new Vector2(tempCPlane.meshWidth * this.gameObject.transform.localScale.x, tempCPlane.meshHeight * this.gameObject.transform.localScale.y), null);
        }
        else
        {
            TeldatiaDebug.LogError("WebView is Null");
        }
    }

    /// <summary>
    /// Adds a ButtonChangeView pointed at the global TMessage view; a null target adds nothing, and
    /// because AddComponent adds a new component on each call, calling this twice adds two.
    /// </summary>
    public void AddChangeViewEmpty(GameObject targetO)
    {
        ButtonChangeView tempCButtonChangeView = null;
        if (targetO != null)
        {
            tempCButtonChangeView = targetO.AddComponent<ButtonChangeView>();
        }

        if(tempCButtonChangeView != null)
        {
            tempCButtonChangeView.tagName = "TMessage";
            tempCButtonChangeView.changingXml = "Global";
            tempCButtonChangeView.changingView = "V_Global__TMessage";
        }
    }

    void Update()
    {

    }


    void OnDestroy()
    {
        // Closes the browser that Start opened, so the web view does not outlive this screen.
        WebBrowser.Instance.CloseBrowser();
    }
}
