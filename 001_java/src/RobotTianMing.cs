/*
 * Plays story battles automatically as a per-frame state machine. While isPlay is set, Update
 * advances _robotTianMingFlow by finding GUI objects by name and reading flags that data messages
 * set: 95 means data ready, 208 means use an item and 150 means item use finished. The normal
 * cycle is SetData, Fight, AccountPVE, LevelUp, CheckState, List and back to SetData. Each pass
 * stores the next section or chapter in SafeManager for the following SetData to read.
 */
using UnityEngine;
using com.weldanix.corgi.protocol;

public class RobotTianMing {
    public enum RobotTianMingFlow {
        None,
        InitRobotTianMing,
        SetData,
        Fight,
        AccountPVE,
        LevelUp,
        CheckState,
        List,
        WaitUseItem,
        GameOver,
    }
    
    IDataForGUI dc;
    public bool isPlay { get; set; }
    RobotTianMingFlow _robotTianMingFlow;
    /// <summary>
    /// Frame countdown for the None state; it starts at 0, so the first None tick moves on, then it
    /// is reset to 5.
    /// </summary>
    int _standBy;

    bool isDataReady;
    bool isUseItem;
    bool isUseItemFinsh;

    public RobotTianMing() {
        dc = DataModule.GetDataCenterForGUI();
        dc.OnMessageHandle += new DataModuleMsgHandle(OnMessageHandler);
    }
    
    public void InitRobot() {
        _robotTianMingFlow = RobotTianMingFlow.SetData;
    }
    
    /// <summary>
    /// Proceeds only when a last story id is stored; otherwise the flow stays at SetData and
    /// retries every frame. Mission type 3 maps to mode 1, type 2 to mode 2, type 4 to mode 3, and
    /// any other type to mode 0 with a partner index.
    /// </summary>
    public void SetData() {
        if (SafeManager.Instance.ContainsKey("TianMing_LastStoryID")) {
            int lastStoryID = (int)SafeManager.Instance.Get("TianMing_LastStoryID");
            StoryData storyData = dc.GetStoryData(lastStoryID);
            if (storyData.misstionType.misstionTypeID == 3) {
                dc.tianMingLastMode = 1;
            }
            else if (storyData.misstionType.misstionTypeID == 2) {
                dc.tianMingLastMode = 2;
            }
            else if (storyData.misstionType.misstionTypeID == 4) {
                dc.tianMingLastMode = 3;
            }
            else {
                dc.tianMingLastMode = 0;
                for (int i = 0; i < dc.enabledStoryIDs.Length; i++) {
                    if (lastStoryID == dc.enabledStoryIDs[i].storyID) {
                        // For example, if the last story id equals enabledStoryIDs[2].storyID, the
                        // partner becomes 2; with no match the partner keeps its old value.
                        dc.tianMingLastPartner = i;
                        break;
                    }
                }
            }
            dc.tianMingLastChapter = (int)SafeManager.Instance.Get("TianMing_LastChapter");
            dc.tianMingLastSection = (int)SafeManager.Instance.Get("TianMing_LastSection");
            SafeManager.Instance.Set("TianMing_IsNew", true);
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_Fighting_PVE).ToString(), new object[] { });  
            _robotTianMingFlow = RobotTianMingFlow.Fight;
        }
    }
    
    public void Update() {
        if (!isPlay) { return; }
        switch(_robotTianMingFlow) {
            case RobotTianMingFlow.None:
                _standBy--;
                if (_standBy <= 0) {
                    _robotTianMingFlow = RobotTianMingFlow.InitRobotTianMing;
                    _standBy = 5;
                }
                break;
            case RobotTianMingFlow.InitRobotTianMing:
                InitRobot();
                break;
            case RobotTianMingFlow.SetData:
                SetData();
                // The flags are cleared on every SetData frame, including frames where SetData did
                // not move on.
                isDataReady = false;
                isUseItem = false;
                isUseItemFinsh = false;
                break;
            case RobotTianMingFlow.Fight:
                // The PVE result dialog showing means the fight is over, so it is closed and the
                // flow moves to settlement.
                if (GameObject.Find("V_Account_PVE_TSub")) {
                    TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(CloseDialog).ToString(), new object[] { });
                    _robotTianMingFlow = RobotTianMingFlow.AccountPVE;
                }
                if (GameObject.Find("L_Fighting_Chat")) {
                    // Finishes the typing text at once so battle chat does not hold the robot up.
                    GameObject.Find("L_Fighting_Chat").GetComponent<AutoTypeText>().EndAutoContent();
                }
                // Set by message 208; the robot uses an item and then waits for message 150 before
                // it returns to Fight.
                if (isUseItem) {
                    TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(ConsumedUseItemCommand).ToString(), new object[] { });
                    _robotTianMingFlow = RobotTianMingFlow.WaitUseItem;
                }
                break;
            case RobotTianMingFlow.WaitUseItem:
                if (isUseItemFinsh) {
                    isDataReady = false;
                    isUseItem = false;
                    isUseItemFinsh = false;
                    _robotTianMingFlow = RobotTianMingFlow.Fight;
                }
                break;
            case RobotTianMingFlow.AccountPVE:
                AccountPVE();
                break;
            case RobotTianMingFlow.LevelUp:
                if (GameObject.Find("V_Account_LevelUp_TSub")) {
                    LevelUp();
                }
                break;
            case RobotTianMingFlow.CheckState:
                if (GameObject.Find("V_Story_Task_TStory")) {
                    int lastStoryID = (int)SafeManager.Instance.Get("TianMing_LastStoryID");
                    StoryData storyData = dc.GetStoryData(lastStoryID);
                    // For stories other than mission type 2, the robot moves on to the next
                    // chapter and sets the section to -1; List's +1 then stores section 0.
                    if (storyData.misstionType.misstionTypeID != 2) {
                        SafeManager.Instance.Set("TianMing_LastChapter", (dc.tianMingLastChapter + 1));
                        dc.tianMingLastSection = -1;
                        TeldatiaGUIManager.Instance.ChangeView("TStory", string.Empty, string.Empty, "Story", "V_Story_Chapter_TStory", false, false);
                        _robotTianMingFlow = RobotTianMingFlow.List;
                    }
                }   
                if (GameObject.Find("V_Story_Chapter_TStory")) {
                    _robotTianMingFlow = RobotTianMingFlow.List;
                }
                break;
            case RobotTianMingFlow.List:
                // Waits for both the chapter view and message 95 before it stores the next section
                // and starts again.
                if (GameObject.Find("V_Story_Chapter_TStory") && isDataReady) {
                    SafeManager.Instance.Set("TianMing_LastSection", (dc.tianMingLastSection + 1));
                    _robotTianMingFlow = RobotTianMingFlow.SetData;
                }
                break;
            case RobotTianMingFlow.GameOver:
                break;
        }
    }
    
    void AccountPVE() {
        // Opens the level-up view, and LevelUp then waits until that view is found by name.
        TeldatiaGUIManager.Instance.ChangeView("TSub", string.Empty, string.Empty, "Account", "V_Account_LevelUp_TSub", false, false);
        _robotTianMingFlow = RobotTianMingFlow.LevelUp;
    }
    
    void LevelUp() {
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_Base).ToString(), new object[] { });  
        _robotTianMingFlow = RobotTianMingFlow.CheckState;
    }
    
    void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject) {
        if (iMsgCode == 95) {
            isDataReady = true;
        }
        else if (iMsgCode == 208) {
            isUseItem = true;
        }
        else if (iMsgCode == 150) {
            isUseItemFinsh = true;
        }
    }

}
