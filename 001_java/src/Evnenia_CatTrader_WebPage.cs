/// <summary>
/// 商Ｍ—貓奴瀏覽網頁.cs
/// </summary>
public class Evnenia_CatTrader_WebPage : Evnenia_Base_Display, IDataCenterAdhesives
{
	private Evnenia_CatTrader_3DController m_3DCat_Evnenia;

	/// <summary>
	/// One slot per eObjName value before MAX, so the array holds four entries (close, page, title,
	/// titleShadow) indexed by the enum.
	/// </summary>
	private UnityEngine.GameObject[] m_objectList = new UnityEngine.GameObject[(int)eObjName.MAX];

	public enum eObjName
	{
		None = -1,
		close,
		page,
		title,
		titleShadow,
		MAX,
	}
	/// <summary>
	/// Maps a child object name to its eObjName slot. The name "shadow" fills the titleShadow slot,
	/// and any name not listed yields -1.
	/// </summary>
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
			case "shadow":
				return (int)eObjName.titleShadow;
			default:
				return -1;
		}
	}	
	/// <summary>
	/// The order matters: data is set up and the slots are filled before OpenWeb reads the page
	/// slot. ShowTrader is called with false here and with true in DoDestroy, so the two calls pair
	/// across the page's lifetime.
	/// </summary>
	public void DoStart(UnityEngine.GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{
		SetUpData(iDataCenter, string.Empty);
		FindGameObject(ref m_objectList, iTargetObject);
        Cat_Evnenia.ShowTrader(false, false);
		string _url = this.GetURL;
		this.OpenWeb(_url);		
    }

    public void DoGetMethod(UnityEngine.GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {        
    }

    /// <summary>
    /// Closes the browser that DoStart opened, then reverses the ShowTrader(false, …) call made on
    /// start.
    /// </summary>
    public void DoDestroy()
    {
        ExceCommand(typeof(CloseWebBrowser).ToString());
        Cat_Evnenia.ShowTrader(true, false);	
    }

    /// <summary>
    /// Virtual so a subclass can return another address. By default the URL is read from the game
    /// text table.
    /// </summary>
    protected virtual string GetURL
    {
        get
        {
            return DC.GetGameText(eGameText.CATTRADER_PRODUCT_URL);
        }
    }

    /// <summary>
    /// The browser size is the page plane's width and height times the page object's local scale.
    /// For example, a 400x300 plane at scale (2, 2) gives 800x600. The page object must carry a
    /// TeldatiaPlane, because its size is read directly.
    /// </summary>
    private void OpenWeb(string _url)
    {
        var page = m_objectList[(int)eObjName.page].GetComponent<TeldatiaPlane>();        
        TeldatiaDebug.LogWarning("URL " + _url);
        ExceCommand(typeof(OpenWebBrowser).ToString(), new object[] { m_objectList[(int)eObjName.page], _url, new UnityEngine.Vector2(page.width  * m_objectList[(int)eObjName.page].transform.localScale.x, page.height * m_objectList[(int)eObjName.page].transform.localScale.y)});
    }

    public Evnenia_CatTrader_3DController Cat_Evnenia
    {
        get
        {
            // Looked up lazily and cached; stays null if SafeManager has nothing under
            // "CatTrade_Evnenia".
            if (m_3DCat_Evnenia == null)
            {                
                m_3DCat_Evnenia = (Evnenia_CatTrader_3DController)(SafeManager.Instance.Get("CatTrade_Evnenia"));
            }
            return m_3DCat_Evnenia;
        }
    }
}
