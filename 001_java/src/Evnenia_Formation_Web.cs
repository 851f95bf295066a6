/// <summary>
/// Opens an in-game web view for a formation-study page. DoStart binds the data center and fills
/// m_objectList with the named children. It then reads the address from the overridable GetURL and
/// issues the OpenWebBrowser command on the page object. DoDestroy issues CloseWebBrowser, and
/// DoGetMethod does nothing.
/// </summary>
internal class Evnenia_Formation_Web : Evnenia_Base_Display, IDataCenterAdhesives
{
    public enum eObjName
    {
        None = -1,
        close,                  // GUI_Web_Close
        page,                   // GUI_Web_Page
        title,                  // GUI_Web_Title
        titleShadow,            // GUI_Web_TitleShadow
        MAX
    }

    UnityEngine.GameObject[] m_objectList = new UnityEngine.GameObject[(int)eObjName.MAX];

    public void DoStart(UnityEngine.GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // No attention data or target object is passed here, so the child lookup below is given
        // iTargetObject directly.
        SetUpData(iDataCenter, string.Empty, null);
        FindGameObject(ref m_objectList, iTargetObject);
        
        string url = GetURL;
        
        OpenWeb( url );        
    }

    public void DoGetMethod(UnityEngine.GameObject iTargetObject, object iDataCenter, string iAttentionData)
    { }

    public void DoDestroy()
    {
        ExceCommand(typeof(CloseWebBrowser).ToString());        
    }
    
    /// <summary>
    /// Virtual so a derived screen can reuse the same view with another address; this one returns
    /// the FORMATION_STUDY_URL game text.
    /// </summary>
    protected virtual string GetURL
    {
        get
        {
            return DC.GetGameText(eGameText.FORMATION_STUDY_URL);
        }
    }

    /// <summary>
    /// The page object must already have been found by DoStart, because its TeldatiaPlane supplies
    /// the browser size.
    /// </summary>
    private void OpenWeb(string _url)
    {
        // 找到GUI_Web_Page物件，為了要取得寬和長
        TeldatiaPlane webMask = m_objectList[(int)eObjName.page].GetComponent<TeldatiaPlane>();

        TeldatiaDebug.LogWarning("URL " + _url);

        // 開啟Web物件
        ExceCommand(typeof(OpenWebBrowser).ToString(),
                    m_objectList[(int)eObjName.page],
                    _url,
                    new UnityEngine.Vector2(webMask.width * m_objectList[(int)eObjName.page].transform.localScale.x, 
                                            webMask.height * m_objectList[(int)eObjName.page].transform.localScale.y));
    }

    #region BaseClass
    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "close":
                return (int)eObjName.close;
            case "page":
                return (int)eObjName.page;
            case "title":
                return (int)eObjName.title;
            // The child named "shadow", not "titleShadow", fills the titleShadow slot; any
            // unlisted name returns None and is not stored.
            case "shadow":
                return (int)eObjName.titleShadow;
            default:
                return (int)eObjName.None;
        }
    }
    #endregion
}
