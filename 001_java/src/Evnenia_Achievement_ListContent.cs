/*
 * Displays one row of the achievement list. DoStart finds the row's objects and adds a claim
 * button logic on yesBtn and a review button logic on noBtn. DoGetMethod redraws the row whenever
 * the host passes a new achievement ID as attention data. DisplayDetail swaps the reward icon and
 * writes the name, condition and progress text. It shows yesBtn only for finished achievements and
 * noBtn otherwise, then hands the achievement to both button logics.
 */
using UnityEngine;

public class Evnenia_Achievement_ListContent : Evnenia_Base_Display, IDataCenterAdhesives
{
    private enum eObjName { None = -1, iconField, yesBtn, noBtn, nameText, condition, progress, MAX }
    private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];

    private AchievementStruct mAchievement;
    private ItemReviewBtnLogic mGetBtnLogic;
    private OpenReviewBtnLogic mReviewBtnLogic;

    #region IDataCenterAdhesives implementation
    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // Starting with empty attention data lets the first non-empty ID in DoGetMethod count as a
        // change.
        SetUpData(iDataCenter, string.Empty, iTargetObject);
        FindGameObject(ref mObjectList, iTargetObject);
        SetBtnLogic();
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // Redraws only on a new non-empty ID, so repeated calls with the same ID do no work; the
        // ID must be numeric or int.Parse throws.
        if (iAttentionData != string.Empty && AttentionData != iAttentionData)
        {
            AttentionData = iAttentionData;
            int _id = int.Parse(AttentionData);
            mAchievement = DC.achievementService.GetAchievement(_id);
            DisplayDetail();
        }
    }

    public void DoDestroy()
    {
    }
    #endregion IDataCenterAdhesives implementation

    #region help functions
    private void SetBtnLogic()
    {
        mGetBtnLogic = AddComponent<ItemReviewBtnLogic>(mObjectList[(int)eObjName.yesBtn]);
        mGetBtnLogic.Target = ItemReviewBtnLogic.eTarget.Achievement;

        mReviewBtnLogic = AddComponent<OpenReviewBtnLogic>(mObjectList[(int)eObjName.noBtn]);
        mReviewBtnLogic.Target = OpenReviewBtnLogic.eTarget.GoToItemReview;
    }
    #endregion help functions

    #region Function: Get data from server
    private void DisplayDetail()
    {
        // A null achievement leaves the previous content on screen.
        if (mAchievement == null)
        {
            return;
        }

        System.Action<eObjName, bool, string> _func = (_iEnum, _iIsWithShadow, _iStr) =>
        {
            ChangeText(_iStr, ref mObjectList[(int)_iEnum], _iIsWithShadow);
        };

        var _itemData = mAchievement.Detail.rewardItem;
        var _icon = new GameObject[] { mObjectList[(int)eObjName.iconField] };
        // The renderer's enabled state is read before the swap and reapplied to the new icon in
        // the callback, which also stores the new object back in mObjectList.
        bool _meshIcon = mObjectList[(int)eObjName.iconField].GetComponent<MeshRenderer>().enabled;
        System.Action _func2 = () =>
        {
            mObjectList[(int)eObjName.iconField] = _icon[0];
            mObjectList[(int)eObjName.iconField].GetComponent<MeshRenderer>().enabled = _meshIcon;
        };

        TeldatiaThread.Start(ChangeIconList(new string[] { _itemData.assetLittleIcon }, _icon, false, _func2));

        _func(eObjName.nameText, false, mAchievement.Detail.action.titleContent + DC.GetGameText(eGameText.MULTIPLY, _itemData.name, mAchievement.Detail.rewardCount));
        _func(eObjName.condition, false, mAchievement.Content);
        // Progress shows the complete label when IsDone is set; otherwise it shows Progress over
        // achievementDataCondition through the DIVIDE text.
        _func(eObjName.progress, false, DC.GetGameText(eGameText.COLOR_GREEN3, DC.GetGameText(eGameText.SCHEDULE))
            + ((mAchievement.IsDone)
                ? DC.GetGameText(eGameText.COLOR_GREEN3, DC.GetGameText(eGameText.COMPLETE))
                : DC.GetGameText(eGameText.DIVIDE, mAchievement.Progress, mAchievement.Detail.achievementDataCondition)));
        mObjectList[(int)eObjName.yesBtn].SetActive(mAchievement.IsDone);
        mObjectList[(int)eObjName.noBtn].SetActive(!mAchievement.IsDone);

        mGetBtnLogic.AchievementStruct = mAchievement;
        mReviewBtnLogic.SetObjects(mAchievement, eSubFunction.Achievement, eGameText.RECEIVE, mAchievement.IsDone);
    }
    #endregion Function: Get data from server

    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "iconField": return (int)eObjName.iconField;
            case "yesBtn": return (int)eObjName.yesBtn;
            case "noBtn": return (int)eObjName.noBtn;
            case "nameText": return (int)eObjName.nameText;
            // Slot names are mapped as they stand: priceText feeds condition and dateText feeds
            // progress.
            case "priceText": return (int)eObjName.condition;
            case "dateText": return (int)eObjName.progress;
            default: return -1;
        }
    }
}
