/*
 * Shows the general tutorial web page. DoStart titles the view and its shadow with the TUTORIALS
 * text and makes the exit button close the browser. It then opens TUTORIALS_URL over the page
 * object, sized as the page plane's size times its local scale.
 */
using UnityEngine;

public class Evnenia_Setting_OpenToturials : Evnenia_Base_Display, IDataCenterAdhesives
{
    public enum eObjName
    {
        None = -1,
        Global_ExitBtn,
        title,
        shadow,
        page,
        MAX
    }

    private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];


    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "Global_ExitBtn":
                return (int)eObjName.Global_ExitBtn;
            case "title":
                return (int)eObjName.title;
            case "shadow":
                return (int)eObjName.shadow;
            case "page":
                return (int)eObjName.page;
            default:
                return (int)eObjName.None;
        }
    }

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // No target object is passed to SetUpData; children are looked up under iTargetObject.
        SetUpData(iDataCenter, string.Empty, null);
        FindGameObject(ref mObjectList, iTargetObject);

        ChangeText(DC.GetGameText(eGameText.TUTORIALS), ref mObjectList[(int)eObjName.title], false);
        ChangeText(DC.GetGameText(eGameText.TUTORIALS), ref mObjectList[(int)eObjName.shadow], false);

        OnButtonUpDelegateBtnLogic logic_1 = AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.Global_ExitBtn]);
        logic_1.OnButtonUpHandle = delegate
        {
            // The exit button closes the browser as soon as it is released; DoDestroy sends the
            // same close command when the view goes away.
            ExceCommand(typeof(CloseWebBrowser).ToString());
        };

        OpenWeb();
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData) { }
    public void DoDestroy()
    {
        ExceCommand(typeof(CloseWebBrowser).ToString());
    }

    private void OpenWeb()
    {
        TeldatiaPlane plane = mObjectList[(int)eObjName.page].GetComponent<TeldatiaPlane>();
        string url = DC.GetGameText(eGameText.TUTORIALS_URL);
        ExceCommand(typeof(OpenWebBrowser).ToString(), new object[] { mObjectList[(int)eObjName.page], url, new UnityEngine.Vector2(plane.width * mObjectList[(int)eObjName.page].transform.localScale.x
            , plane.height * mObjectList[(int)eObjName.page].transform.localScale.y) });
    }
}
