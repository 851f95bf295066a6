/*
 * Shows an embedded web page under a title. On start it sets the title and its shadow from
 * AttentionData. It then opens a browser on the page object, sized to the page plane scaled by
 * that object's local scale. On destroy it sends the command that closes the browser.
 */
using UnityEngine;

public class Evnenia_FuMo_WebPage : Evnenia_Base_Display, IDataCenterAdhesives
{
    public enum ObjectNameType
    {
        None = -1,
        title = 0, 
        titleShadow,
        page,
        MAX,
    };

    public GameObject[] ObjectList;

    /// <summary>
    /// 初始化
    /// </summary>
    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        ObjectList = new GameObject[(int)ObjectNameType.MAX];

        SetUpData(datacenter, attentionData, targetObject);

        FindGameObject(ref ObjectList, targetObject);

        UpdateData();
        OpenWeb();
    }

    /// <summary>
    /// databydefine
    /// </summary>
    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
    }

    /// <summary>
    /// destory
    /// </summary>
    public void DoDestroy()
    {
        // Closes the browser that OpenWeb opened during DoStart.
        ExceCommand(typeof(CloseWebBrowser).ToString());
    }

    /// <summary>
    /// update資料
    /// </summary>
    bool UpdateData()
    {
        string title = string.Empty;

        // Only the exact string "FuMoBonus" selects the reward title. Any other value, including
        // an empty one, gives the ranking title.
        if (AttentionData == "FuMoBonus")
        {
            title = DC.GetGameText(eGameText.FUMO_COLLECT_REWARD);
        }
        else
        {
            title = DC.GetGameText(eGameText.FUMO_COLLECT_RANKING);
        }   

        // The title and its shadow get the same text, so the two layers stay aligned.
        ChangeText(title, ref ObjectList[(int)ObjectNameType.title]);
        ChangeText(title, ref ObjectList[(int)ObjectNameType.titleShadow]);  

        return true;
    }

    /// <summary>
    /// 開啟網頁
    /// </summary>
    void OpenWeb()
    {
        TeldatiaPlane plane = ObjectList[(int)ObjectNameType.page].GetComponent<TeldatiaPlane>();
        string url = string.Empty;

        url = DC.GetGameText(eGameText.FUMO_COLLECT_REWARD_URL);

        // Each dimension is the plane size times the page object's local scale. For example, a
        // plane 4 wide at localScale.x 0.5 gives a browser width of 2.
        ExceCommand(typeof(OpenWebBrowser).ToString(), ObjectList[(int)ObjectNameType.page], url, new Vector2(plane.width * ObjectList[(int)ObjectNameType.page].transform.localScale.x, plane.height * ObjectList[(int)ObjectNameType.page].transform.localScale.y));
    }


    /// <summary>
    /// 取得物件Enum值
    /// </summary>
    /// <param name="inStr">此Adhesives要求ObjectEnum的Name</param>
    protected override int GetEnumFromString(string inStr)
    {
        // The object name "shadow" fills the titleShadow slot. Unknown names return -1.
        switch (inStr)
        {
            case "title":
                {
                    return (int)ObjectNameType.title;
                }
            case "shadow":
                {
                    return (int)ObjectNameType.titleShadow;
                }  
            case "page":
                {
                    return (int)ObjectNameType.page;
                }
            default:
                {
                    break;
                }
        }
        return -1;
    }
}
