/*
 * Shows the web store. DoStart finds the close button and page object and opens a browser over the
 * page, and DoDestroy announces the closing with message 266 before closing the browser.
 */
using UnityEngine;

public class Evnenia_Store_Web : Evnenia_Base_Display , IDataCenterAdhesives
{
    public enum eObjName
    {
        None = -1,
        close = 0,
        page,
        MAX,
    };
    private const int StoreOnDestroyCode = 266;
    GameObject[] mObjectList = new GameObject[( int )eObjName.MAX];
    public void DoStart( GameObject iTargetObject, object iDataCenter, string iAttentionData )
    {
        SetUpData( iDataCenter );
        FindGameObject( ref mObjectList, iTargetObject );
        OpenWeb();
    }
    public void DoGetMethod( GameObject iTargetObject, object iDataCenter, string iAttentionData )
    {

    }
    public void DoDestroy()
    {
        TeldatiaModuleManager.Instance.SendMessage(string.Empty, StoreOnDestroyCode, new object[]{ });
        ExceCommand( typeof( CloseWebBrowser ).ToString() );
    }
    private void OpenWeb()
    {        
        var lPlane = mObjectList[( int )eObjName.page].GetComponent<TeldatiaPlane>();
        // The URL comes from SafeManager under Store_Web_URL, with the OPTION_ACTIVITY_URL game
        // text passed as its second argument.
        string lURL = (string)SafeManager.Instance.Get("Store_Web_URL", DC.GetGameText( eGameText.OPTION_ACTIVITY_URL ) );
        // Browser size is the plane size times the page's local scale, so an 800-wide plane at
        // scale 0.5 gives 400.
        ExceCommand( typeof( OpenWebBrowser ).ToString() , mObjectList[( int )eObjName.page],
                                                      lURL , new Vector2( lPlane.width * mObjectList[( int )eObjName.page].transform.localScale.x ,
                                                                          lPlane.height * mObjectList[( int )eObjName.page].transform.localScale.y ) );        
    }
    protected override int GetEnumFromString( string iObjectName )
    {
        switch ( iObjectName )
        {
            // The exit button maps to close; other names get -1.
            case "Global_ExitBtn":
                return ( int )eObjName.close;
            case "page":
                return ( int )eObjName.page;
            default:
                return -1;
        }
    }
}
