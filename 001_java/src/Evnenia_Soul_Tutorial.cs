/*
 * Shows a tutorial web page for the soul sub-page stored in SafeManager under
 * SafeKeyGlobal.Soul_Page_Type, titled with that sub-page's function name. DoStart finds the UI
 * objects, opens the browser over the page object, and writes the same title to the title and its
 * shadow. DoDestroy closes the browser through the CloseWebBrowser command.
 */
using UnityEngine;

public class Evnenia_Soul_Tutorial : Evnenia_Base_Display, IDataCenterAdhesives
{
    //========================================================================
    #region 列舉
    public enum eObjName : int
    {
        None = -1,
        close,
        page,
        title,
        titleShadow,
        MAX
    }
    #endregion

    //========================================================================
    #region 字串所對應到的列舉
    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "Global_ExitBtn": return (int)eObjName.close;
            case "page": return (int)eObjName.page;
            case "title": return (int)eObjName.title;
            case "titleShadow": return (int)eObjName.titleShadow;
            default: return (int)eObjName.None;
        }
    }
    #endregion

    private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter, string.Empty, null);
        FindGameObject(ref mObjectList, iTargetObject);
        OpenWeb();

        string title = GetSubFunctionName();

        ChangeText(title, ref mObjectList[(int)eObjName.title]);
        ChangeText(title, ref mObjectList[(int)eObjName.titleShadow]);


    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {

    }

    public void DoDestroy()
    {
        ExceCommand(typeof(CloseWebBrowser).ToString());
    }

    void OpenWeb()
    {
        TeldatiaPlane temp = mObjectList[(int)eObjName.page].GetComponent<TeldatiaPlane>();
        string strPath = GetTutorialURL();

        TeldatiaDebug.LogWarning("URL " + strPath);

        // The browser size is the page plane's size scaled by its transform; for example, a plane
        // 800 wide at local scale 0.5 gives a width of 400.
        ExceCommand(typeof(OpenWebBrowser).ToString(), mObjectList[(int)eObjName.page], strPath, new Vector2(
                                                                            temp.width * mObjectList[(int)eObjName.page].transform.localScale.x,
                                                                            temp.height * mObjectList[(int)eObjName.page].transform.localScale.y));
    }

    string GetTutorialURL()
    {
        // Returns an empty string when no page type is stored or the type has no tutorial text.
        // SellSoulCard has a title in GetSubFunctionName but no case here, so it gets an empty
        // URL.
        object temp = SafeManager.Instance.Get(SafeKeyGlobal.Soul_Page_Type);

        if (temp == null)
        {
            return string.Empty;
        }


        // The stored object is unboxed to int before the enum cast.
        switch ((eSoulPageType)(int)temp)
        {
            case eSoulPageType.DrawCard:        return DC.GetGameText(eGameText.DRAW_SOUL_CARD_TUTORIALS_URL);
            case eSoulPageType.EquipSoulCard:   return DC.GetGameText(eGameText.EQUIP_SOUL_CARD_TUTORIALS_URL);
            case eSoulPageType.ComboPreview:    return DC.GetGameText(eGameText.COMBO_SOUL_CARD_SKILL_TUTORIALS_URL);
            case eSoulPageType.StrengthenSoulCard: return DC.GetGameText(eGameText.ACTIVE_SOUL_TUTORIALS_URL);
            default: return string.Empty;
        }
    }

    string GetSubFunctionName()
    {
        // Reads the same stored page type as GetTutorialURL and maps it to a sub-function name.
        // The title is empty when no type is stored.
        object temp = SafeManager.Instance.Get(SafeKeyGlobal.Soul_Page_Type);

        if (temp == null)
        {
            return string.Empty;
        }


        switch ((eSoulPageType)(int)temp)
        {
            case eSoulPageType.DrawCard:
                return DC.GetSubFunctionData(eSubFunction.DrawCard).name;

            case eSoulPageType.EquipSoulCard:
                return DC.GetSubFunctionData(eSubFunction.CardEquip).name;

            case eSoulPageType.StrengthenSoulCard:
                return DC.GetSubFunctionData(eSubFunction.CardActive).name;

            case eSoulPageType.SellSoulCard:
                return DC.GetSubFunctionData(eSubFunction.CardSell).name;

            case eSoulPageType.ComboPreview:
                return DC.GetSubFunctionData(eSubFunction.ComboSkill).name;

            default: return string.Empty;
        }
    }

}
