/*
 * Shows a tutorial web page for the role sub-page last chosen on the partner home screen. DoStart
 * opens the browser over the page object and titles the view; both the URL and the title come from
 * the page type stored under "Role_Page_Type" in SafeManager. DoDestroy closes the browser.
 */
using UnityEngine;

public class Evnenia_Role_Tutorial : Evnenia_Base_Display, IDataCenterAdhesives
{
    public enum eObjName
    {
        None = -1,
        close,
        page,
        title,
        titleShadow,
        MAX
    }

    private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];
    

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter, string.Empty, null);
        FindGameObject(ref mObjectList, iTargetObject);

        OpenWeb();

        string objName = GetSubFunctionName();
        ChangeText(objName, ref mObjectList[(int)eObjName.title], false);
        ChangeText(objName, ref mObjectList[(int)eObjName.titleShadow], false);
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData) { }

    public void DoDestroy()
    {
        ExceCommand(typeof(CloseWebBrowser).ToString());
    }

    private void OpenWeb()
    {
        TeldatiaPlane plane = mObjectList[(int)eObjName.page].GetComponent<TeldatiaPlane>();
        string url = GetTutorialURL() ;
        TeldatiaDebug.Log("URL " + url);
        // The browser size is the page plane's size scaled by the object's local scale: a 400 by
        // 300 plane at scale 0.5 gives 200 by 150.
        ExceCommand(typeof(OpenWebBrowser).ToString(), new object[] { mObjectList[(int)eObjName.page], url, new UnityEngine.Vector2(plane.width * mObjectList[(int)eObjName.page].transform.localScale.x
            , plane.height * mObjectList[(int)eObjName.page].transform.localScale.y) });
    }

    /// <summary>
    /// Only the line-up, strengthen and training pages have a tutorial URL. Every other page type,
    /// or no stored type at all, yields an empty string, which OpenWeb still passes to the browser
    /// command.
    /// </summary>
    private string GetTutorialURL()
    {
        object pageTypeObj = SafeManager.Instance.Get("Role_Page_Type", null);
        if (null == pageTypeObj) return string.Empty;

        // The boxed page type stored by the home screen is unboxed through int before the switch.
        eRolePageType pageType = (eRolePageType)(int)pageTypeObj;
        switch (pageType)
        {
            case eRolePageType.BattleArray: //陣型
                return DC.GetGameText(eGameText.LINE_UP_TUTORIALS_URL);
            case eRolePageType.StrengthenEquip: //強化
                return DC.GetGameText(eGameText.EQUIP_STRENGTH_TUTORIALS_URL);
            case eRolePageType.Skill: //訓練
                return DC.GetGameText(eGameText.TRAIN_SKILL_TUTORIALS_URL);
            case eRolePageType.Review:  //確認
            case eRolePageType.Equip:   //裝備
            case eRolePageType.SellEquip:   //裝備售出
            default: //基本
                return string.Empty;
        }
    }

    /// <summary>
    /// Uses the same stored key to pick the sub-function name. Unlike the URL, it also covers the
    /// review, equipment and equipment-selling pages. No stored value gives an empty title.
    /// </summary>
    private string GetSubFunctionName()
    {
        object pageTypeObj = SafeManager.Instance.Get("Role_Page_Type", null);
        if (null == pageTypeObj) return string.Empty;

        eRolePageType pageType = (eRolePageType)(int)pageTypeObj;
        switch (pageType)
        {
            case eRolePageType.Review:  //確認
                return DC.GetSubFunctionData(eSubFunction.PartnerDisplay).name;
            case eRolePageType.Skill: //訓練
                return DC.GetSubFunctionData(eSubFunction.PartnerSkill).name;
            case eRolePageType.Equip:   //裝備
                return DC.GetSubFunctionData(eSubFunction.PartnerEquip).name;
            case eRolePageType.SellEquip:   //裝備售出
                return DC.GetSubFunctionData(eSubFunction.SellEquip).name;
            case eRolePageType.StrengthenEquip: //強化
                return DC.GetSubFunctionData(eSubFunction.EquipEnch).name;
            case eRolePageType.BattleArray: //陣型
                return DC.GetSubFunctionData(eSubFunction.BattleArray).name;
            default: //基本
                return string.Empty;
        }
    }

    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            // The exit button's child is named Global_ExitBtn but is kept in the close slot.
            case "Global_ExitBtn":
                return (int)eObjName.close;
            case "title":
                return (int)eObjName.title;
            case "titleShadow":
                return (int)eObjName.titleShadow;
            case "page":
                return (int)eObjName.page;
            default:
                return (int)eObjName.None;
        }
    }
}
