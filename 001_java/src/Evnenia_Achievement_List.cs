/*
 * Shows a paged list of achievements in two categories, Reward and Achievement. DoStart wires the
 * buttons, shows a loading dialog and runs AchievementFollowedListCommand, and AchievementListRes
 * then caches the lists per category. The category buttons only write "Achievement_Page_Type" into
 * SafeManager, and DoGetMethod polls that key to switch category. Page changes go through
 * MoveOutList, whose out animation ends in OnCompleteOut. OnCompleteOut recomputes the page, sizes
 * the slide list, hands each row its achievement ID and slides the list back in. Touch input stays
 * off from the start of each slide until OnCompleteIn.
 */
using UnityEngine;
using TeldatiaRuntime;

public class Evnenia_Achievement_List : Evnenia_Base_Display, IDataCenterAdhesives
{
    private enum eObjName { None = -1, helper, helpMsg, btn_Group, btn_0, btn_1, pageLayer, prePageBtn, nextPageBtn, progressPage, MAX }

    private int mCurrentPage;
    /// <summary>
    /// -1 means no category is chosen yet; DoGetMethod and AchievementListRes use it to decide
    /// whether to lay out the list.
    /// </summary>
    private int mAchievementType = -1;
    /// <summary>
    /// Rows per page, read from the listlimit entry of the attention data; always at least 1.
    /// </summary>
    private int mListLimit;

    private System.Collections.Generic.Dictionary<eAchievementType, AchievementStruct[]> mAchievementList = new System.Collections.Generic.Dictionary<eAchievementType,AchievementStruct[]>();
    private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];

    private TeldatiaLayerSlideAndExtern mSlid;
    private TeldatiaLayerSequence mSlidSequence;

    #region IDataCenterAdhesives implementation
    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter);
        SetDefault(iAttentionData);
        FindGameObject(ref mObjectList, iTargetObject);
        mSlid = iTargetObject.GetComponentInChildren<TeldatiaLayerSlideAndExtern>();
        mSlidSequence = iTargetObject.GetComponentInChildren<TeldatiaLayerSequence>();

        DisplayStatic();
        SetBtnGroupAndBtnLogic();
        DC.OnMessageHandle += OnMessageHandle;

        var _npc = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText);
        string _text = (_npc == null) ? string.Empty : _npc.context;
        DC.GetDialogController().ShowLoading(_text);

        ExceCommand(typeof(AchievementFollowedListCommand).ToString());
    }
    
    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // The category buttons write this key. A missing key reads as -1, which matches the
        // initial state, so nothing happens until a button is pressed.
        int _type = (int)SafeManager.Instance.Get("Achievement_Page_Type", -1);
        if (_type != mAchievementType)
        {
            // A new category always starts from the first page.
            mCurrentPage = 0;

            int _lastType = mAchievementType;
            mAchievementType = _type;

            if (!mAchievementList.ContainsKey((eAchievementType)_type))
            {   // The list has not arrived yet; AchievementListRes lays out the chosen category.
                return;
            }

            if (_lastType == -1)
            {   // First time enter this page, OnCompleteOut will call first.
                OnCompleteOut(true);
            }
            else
            {
                MoveOutList();
            }
        }
    }

    public void DoDestroy()
    {
        // Removing the key makes the next opening of this page start again with no category
        // chosen.
        SafeManager.Instance.Remove("Achievement_Page_Type");

        DC.OnMessageHandle -= OnMessageHandle;
        DC.catTraderService.OnDialogClose();
    }

    public void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        switch ((eMsgCode)iMsgCode)
        {
            case eMsgCode.AchievementListRes:
                DC.GetDialogController().CloseLoading();

                // The whole cached dictionary is replaced, so any category missing from the
                // service's answer becomes absent here.
                UpdateAchievementListID();
                ChangeView();
                UpdateBtn();

                // Covers a category chosen before the list arrived, the case in which DoGetMethod
                // returned early.
                if (mAchievementType >= 0)
                {
                    OnCompleteOut(true);
                }
                break;
            case eMsgCode.AchievementRewardRes:
                byte _errNum = (byte)iObject[0];

                // Values 0 and 1 both refresh the current category in place; OnCompleteOut(false)
                // skips the slide-in unless the page had to be pulled back.
                if (_errNum == 0 || _errNum == 1)
                {
                    UpdateAchievementList((eAchievementType)mAchievementType);
                    UpdateBtn();
                    OnCompleteOut(false);
                }
                break;
            case eMsgCode.Broadcast:
                byte _subCode = (byte)iObject[0];
                // A broadcast whose first byte is 7 repeats the initial request, with the loading
                // dialog.
                if (_subCode == 7)
                {
                    var _npc = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText);
                    string _text = (_npc == null) ? string.Empty : _npc.context;
                    DC.GetDialogController().ShowLoading(_text);

                    ExceCommand(typeof(AchievementFollowedListCommand).ToString());
                }
                break;
        }
    }
    #endregion IDataCenterAdhesives implementation

    #region help functions
    private void SetBtnGroupAndBtnLogic()
    {
        // setup button group
        var _group = mObjectList[(int)eObjName.btn_Group].GetComponent<ButtonGroup>();
        int _count = 2;
        var _members = new GroupMember[_count];
        for (int i = 0; i < _count; ++i)
        {
            _members[i] = new GroupMember();
            _members[i].groupObject = mObjectList[(int)eObjName.btn_0 + i];
        }
        // The first member, btn_0, starts selected.
        _members[0].groupStatus = true;
        _group.SetGroupObject(_members);

        // setup button logic
        System.Action<eObjName, int> _func = (iEnum, iType) =>
        {
            var _logic = AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)iEnum]);
            // Each button writes its category into SafeManager, and DoGetMethod picks it up on the
            // next poll.
            _logic.OnButtonUpHandle = () => SafeManager.Instance.Set("Achievement_Page_Type", iType);
        };
        _func(eObjName.btn_0, (int)eAchievementType.Reward);
        _func(eObjName.btn_1, (int)eAchievementType.Achievement);

        // setup page button
        var _logicPre = AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.prePageBtn]);
        _logicPre.OnButtonUpHandle = () =>
        {
            // The index stays in range because UpdatePage hides prePageBtn on the first page and
            // nextPageBtn on the last.
            mCurrentPage--;
            MoveOutList();
        };
        var _logicNext = AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.nextPageBtn]);
        _logicNext.OnButtonUpHandle = () =>
        {
            mCurrentPage++;
            MoveOutList();
        };
    }

    private void ChangeView()
    {
        var _group = mObjectList[(int)eObjName.btn_Group].GetComponent<ButtonGroup>(); // Because of there is only one page to display, always restart the first page.
        _group.groupMs[0].groupObject.SendMessage(EffectStatus.ButtonUp.ToString(), SendMessageOptions.DontRequireReceiver);
        _group.groupMs[0].groupStatus = true;
    }
    #endregion help functions

    #region Function: Get data from server
    private void SetDefault(string iAttentionData)
    {
        string[] _attentionLine = iAttentionData.Split(new char[] { ',' });
        foreach (var _line in _attentionLine)
        {
            if (_line.ToLower().StartsWith("listlimit="))
            {
                // Substring runs on the original line, so any letter case of the prefix works; for
                // example "ListLimit=4" gives 4. A later entry overrides an earlier one, and a
                // non-numeric value makes int.Parse throw.
                mListLimit = int.Parse(_line.Substring("listlimit=".Length));
            }
        }
        if (mListLimit <= 0)
        {
            mListLimit = 1;
        }
    }

    private void DisplayStatic()
    {
        // A one-element array lets ChangeIconList hand back the replaced helper object, which the
        // callback then stores in mObjectList.
        GameObject[] _helperObj = new GameObject[] { mObjectList[(int)eObjName.helper] };
        System.Action _func = () =>
        {
            mObjectList[(int)eObjName.helper] = _helperObj[0];
            var _npcData = DC.npcService.RandomNpcChatWithCondirion(eNPC.AchievementPage, -1);
            ChangeText(_npcData.context, ref mObjectList[(int)eObjName.helpMsg]);
            // Turns on the child named face_ followed by the chosen NPC's face value.
            mObjectList[(int)eObjName.helper].transform.FindTransform(string.Format("face_{0}", _npcData.face)).gameObject.SetActive(true);
        };
        TeldatiaThread.Start(ChangeIconList(new string[] { DC.npcService.GetNpcData(eNPC.AchievementPage).assetID }, _helperObj, true, _func));
    }

    private void UpdateBtn()
    {
        System.Action<eObjName, eGameText, eAchievementType> _func = (_iObjEnum, _iBtnName, iType) =>
        {
            var _btnName = mObjectList[(int)_iObjEnum].transform.FindTransform("btnText").gameObject;
            ChangeText(DC.GetGameText(_iBtnName), ref _btnName, true);
            var _tip = mObjectList[(int)_iObjEnum].transform.FindTransform("tip").gameObject;
            // The tip marker shows when the achievement service reports a tip for that category.
            _tip.SetActive(DC.achievementService.GetTip(iType));
        };
        _func(eObjName.btn_0, eGameText.DAILY, eAchievementType.Reward);
        _func(eObjName.btn_1, eGameText.TASK, eAchievementType.Achievement);
    }

    private void UpdateAchievementListID()
    {
        mAchievementList = DC.achievementService.GetAchievementList();
    }

    private void UpdateAchievementList(eAchievementType iAchievementType)
    {
        if (mAchievementList.ContainsKey(iAchievementType))
        {
            mAchievementList[iAchievementType] = DC.achievementService.GetAchievementList(iAchievementType);
        }
        else
        {
            mAchievementList.Add(iAchievementType, DC.achievementService.GetAchievementList(iAchievementType));
        }
    }

    private void SetListCount()
    {
        // Rows on the current page: with 7 achievements and a limit of 3, pages 0 and 1 show 3
        // rows and page 2 shows 7 - 3*2 = 1. An empty list gives 0.
        if ((mCurrentPage + 1) * mListLimit > mAchievementList[(eAchievementType)mAchievementType].Length)
        {
            mSlid.exampleExternObjectCount = mAchievementList[(eAchievementType)mAchievementType].Length - mListLimit * mCurrentPage;
        }
        else
        {
            mSlid.exampleExternObjectCount = mListLimit;
        }
        mSlid.SetExternObjectPosition();
    }

    private void UpdateListContentStatus()
    {
        var _externObjects = mSlid.externObjects;
        foreach (var _go in _externObjects)
        {
            var _goItem = _go.GetComponent<TeldatiaExtenGameItemBase>();
            var _go_AA = _go.GetComponent<TeldatiaAdhesives>();
            // Row num on the current page maps to index page*limit + num; for example page 2, row
            // 0 and limit 3 give index 6. The row receives that achievement's ID as its attention
            // data.
            _go_AA.attentionData = mAchievementList[(eAchievementType)mAchievementType][mCurrentPage * mListLimit + _goItem.num].ID.ToString();
        }
    }

    private void OnCompleteIn()
    {
        TeldatiaGUIManager.Instance.SetTouchStatus(true);
    }

    private void OnCompleteOut(bool iIsMoveIn = true)
    {
        bool _isResetPage = UpdatePage();
        SetListCount();
        UpdateListContentStatus();
        // Slides in when asked to, or when UpdatePage pulled the page back so the content changed.
        if (iIsMoveIn || _isResetPage)
        {
            MoveInList();
        }
    }

    private void MoveInList()
    {
        TeldatiaGUIManager.Instance.SetTouchStatus(false);
        // Touch comes back in OnCompleteIn when the slide-in finishes.
        mSlidSequence.SequenceMovingIn(OnCompleteIn);
    }

    private void MoveOutList()
    {
        TeldatiaGUIManager.Instance.SetTouchStatus(false);
        mSlid.MovingToStart();
        // The lambda calls OnCompleteOut with its default of true, so every move-out ends with a
        // move-in.
        mSlidSequence.SequenceMovingOut(()=> OnCompleteOut());
    }

    private bool UpdatePage()
    {
        var _isResetPage = false;
        // Ceiling division: 7 items with a limit of 3 give 3 pages, and 6 items give 2.
        int _page = Mathf.CeilToInt((float)mAchievementList[(eAchievementType)mAchievementType].Length / (float)mListLimit);
        
        if (_page <= 0)
        {
            mObjectList[(int)eObjName.pageLayer].SetActive(false);
        }
        else
        {
            mObjectList[(int)eObjName.pageLayer].SetActive(true);
        }

        // Pulls the page back when the list has shrunk; for example, current page 2 with only 2
        // pages becomes page 1, and with no pages it becomes 0.
        if (mCurrentPage > _page - 1)
        {
            _isResetPage = true;
            mCurrentPage = (_page <= 0) ? 0 : _page - 1;
        }

        ChangeText(DC.GetGameText(eGameText.DIVIDE, mCurrentPage + 1, _page), ref mObjectList[(int)eObjName.progressPage]);

        // A single page hides both arrows; otherwise the first page hides only prePageBtn and the
        // last page hides only nextPageBtn.
        if (_page == 1)
        {
            mObjectList[(int)eObjName.prePageBtn].SetActive(false);
            mObjectList[(int)eObjName.nextPageBtn].SetActive(false);
        }
        else if (mCurrentPage == 0)
        {
            mObjectList[(int)eObjName.prePageBtn].SetActive(false);
            mObjectList[(int)eObjName.nextPageBtn].SetActive(true);
        }
        else if (mCurrentPage >= _page - 1)
        {
            mObjectList[(int)eObjName.prePageBtn].SetActive(true);
            mObjectList[(int)eObjName.nextPageBtn].SetActive(false);
        }
        else
        {
            mObjectList[(int)eObjName.prePageBtn].SetActive(true);
            mObjectList[(int)eObjName.nextPageBtn].SetActive(true);
        }

        return _isResetPage;
    }
    #endregion Function: Get data from server

    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "helperIcon": return (int)eObjName.helper;
            case "helpMsg": return (int)eObjName.helpMsg;
            case "V_Achievement_BtnGroup": return (int)eObjName.btn_Group;
            case "L_Achievement_Btn0": return (int)eObjName.btn_0;
            case "L_Achievement_Btn1": return (int)eObjName.btn_1;
            case "pageLayer": return (int)eObjName.pageLayer;
            case "prePageBtn":return (int)eObjName.prePageBtn;
            case "nextPageBtn":return (int)eObjName.nextPageBtn;
            case "progressPage":return (int)eObjName.progressPage;
            default: return -1;
        }
    }
}
