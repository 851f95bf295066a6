/*
 * Shows the game rules page. On start it opens a web browser over the page object at the rule URL
 * taken from game text, and it closes the browser when the view is destroyed.
 */
using UnityEngine;
using iGame;
using P31RestKit;

public class Evnenia_Guide_Rule : Evnenia_Base_Display, IDataCenterAdhesives{
  
    public enum eObjName
    {
        None = -1,
        Global_ExitBtn,
        page,
        MAX
    }

    private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];

    void IDataCenterAdhesives.DoStart(UnityEngine.GameObject targetObject, object datacenter, string attentionData)
    {
        // SetUpData gets no attention data and no target; the objects are found under targetObject
        // directly.
        this.SetUpData(datacenter, string.Empty, null);
        this.FindGameObject(ref mObjectList, targetObject, null);

        string url = DC.GetGameText(eGameText.ZHEN_SHEN_GAME_RULE_URL);
        var plane = mObjectList[(int)eObjName.page].GetComponent<TeldatiaPlane>();
        
		// The browser's size is the plane's size times its local scale; a 400 by 300 plane at
		// scale 1.5 gives 600 by 450.
		this.ExceCommand(typeof(OpenWebBrowser).ToString(),
			mObjectList[(int)eObjName.page],
			url,
			new Vector2( plane.width * plane.transform.localScale.x, plane.height * plane.transform.localScale.y ));            
    }

    void IDataCenterAdhesives.DoGetMethod(UnityEngine.GameObject targetObject, object datacenter, string attentionData)
    {
    }
    void IDataCenterAdhesives.DoDestroy()
    {
		this.ExceCommand(typeof(CloseWebBrowser).ToString());
    }

    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "Global_ExitBtn":	             return (int)eObjName.Global_ExitBtn;	
            case "page":	                     return (int)eObjName.page;	
            default:					             return (int)eObjName.None;
        }
    }
}
