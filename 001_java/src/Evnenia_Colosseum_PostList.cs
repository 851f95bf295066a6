/*
 * Shows the arena reward page. DoStart binds the title, title shadow and page objects, writes the
 * reward title into both labels and opens a web browser over the page object at the reward URL
 * taken from the game text. DoDestroy closes that browser, and DoGetMethod does nothing.
 */
using UnityEngine;
using P31RestKit;

public class Evnenia_Colosseum_PostList : Evnenia_Base_Display, IDataCenterAdhesives
{
    #region ObjectNameType
    public enum ObjectNameType
    {
        None = -1,
        title,
        titleShadow,
        page,
        MAX
    }
    #endregion

    #region Definition Instance Variables
    public GameObject[] ObjectList;
    #endregion
    #region Buiid In Methods
    #endregion
    #region Implement of Interface
    /// <summary>
    /// IDataCenterAdhesives相關-一開始需執行
    /// </summary>
    /// <param name="targetObject">附加目標物件</param>
    /// <param name="datacenter">DataCenter</param>
    public void DoStart( GameObject targetObject, object datacenter, string attentionData )
    {
        //預設
        ObjectList = new GameObject[ ( int )ObjectNameType.MAX ];
        SetUpData( datacenter, attentionData, targetObject );
        FindGameObject( ref ObjectList, targetObject );
        UpdateData();
        // OpenWeb reads the page object from ObjectList, so it runs after FindGameObject.
        OpenWeb();
    }

    /// <summary>
    /// IDataCenterAdhesives相關
    /// </summary>
    /// <param name="targetObject">附加目標物件</param>
    /// <param name="datacenter">DataCenter</param>
    public void DoGetMethod( GameObject targetObject, object datacenter, string attentionData )
    {
    }

    /// <summary>
    /// IDataCenterAdhesives相關
    /// </summary>
    public void DoDestroy()
    {
        // Closes the browser opened in OpenWeb when this display goes away.
        ExceCommand( typeof( CloseWebBrowser ).ToString() );
    }

    #endregion

    #region AdhesiveFunctions
    //更新資料
    private bool UpdateData()
    {
        string text = DC.GetGameText( eGameText.WUYING_REWARD );
        ChangeText( text, ref ObjectList[( int )ObjectNameType.title] );
        ChangeText( text, ref ObjectList[( int )ObjectNameType.titleShadow] );
        return true;
    }

    private void OpenWeb()
    {
        // The browser size is the plane's width and height times the page's local scale; a 10 by 6
        // plane at scale 2 by 1 gives 20 by 6.
        TeldatiaPlane plane = ObjectList[( int )ObjectNameType.page].GetComponent<TeldatiaPlane>();
        string rankUrl_new = DC.GetGameText( eGameText.WUYING_RANKING_REWARD_URL );
        ExceCommand( typeof( OpenWebBrowser ).ToString(), ObjectList[( int )ObjectNameType.page],
                     rankUrl_new, new Vector2( plane.width * ObjectList[( int )ObjectNameType.page].transform.localScale.x, plane.height * ObjectList[( int )ObjectNameType.page].transform.localScale.y ) );
    }


    #endregion

    #region Functions
    protected override int GetEnumFromString( string inStr )
    {
        switch ( inStr )
        {
            case "title":
                return ( int )ObjectNameType.title;

            case "titleShadow":
                return ( int )ObjectNameType.titleShadow;

            case "page":
                return ( int )ObjectNameType.page;
        }

        return ( int )ObjectNameType.None;
    }
    #endregion
}
