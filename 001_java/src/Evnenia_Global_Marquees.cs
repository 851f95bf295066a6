/*
 * Scrolls the current marquee messages one after another in a banner, either through the Marquees
 * component's smooth move or by jumping to the next text every mJumpTime seconds. DoStart parses
 * the attention data, starts a run if DC.marqueesInfos has entries, and subscribes to
 * UpdateMarqueesForHomePage so a new list can start a run when idle. Each run walks the array
 * through DisplayMarquees, which schedules itself for the next index. After the last entry it
 * reads the list again and either starts over or moves the banner out. mIsShow keeps a second run
 * from starting during one, and mIsMoveIn records whether the banner is in.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Evnenia_Global_Marquees : Evnenia_Base_Display, IDataCenterAdhesives
{
    #region 自訂Enum
    /// <summary>
    /// 物件列舉
    /// </summary>
    public enum eObjName
    {
        None = -1,
        marqueesGroup,
        marqueesText,
        frame,
        MAX
    }
    
    #endregion

    /// <summary>
    /// 是否為平滑移動
    /// </summary>
    private bool mIsEffectMove = true;

    /// <summary>
    /// 跳動時間
    /// </summary>
    private float mJumpTime = 5.0f;

    /// <summary>
    /// 是否顯示中
    /// </summary>
    private bool mIsShow;

    /// <summary>
    /// 是否已進入
    /// </summary>
    private bool mIsMoveIn;

    /// <summary>
    /// 物件群
    /// </summary>
    private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];

    /// <summary>
    /// 框
    /// </summary>
    private MeshRenderer mFrameMesh;

    /// <summary>
    /// 跑馬燈資訊
    /// </summary>
    private IMarqueesInfo[] mMarqueesInfo;

    /// <summary>
    /// 平滑移動腳本
    /// </summary>
    private Marquees mMoveMarquees;

    #region Start、Destroy
    /// <summary>
    /// Start
    /// </summary>
    /// <param name="iTargetObject">根節點物件</param>
    /// <param name="iDataCenter">資料中心</param>
    /// <param name="iAttentionData">特別資料字串(格式：參數，參數...)</param>
    public void DoStart(GameObject iTargetObject, System.Object iDataCenter, string iAttentionData)
    {
        // 設置存取首頁服務
        DC.homePageService.IsReceiveMarquees = true;

        // 設置資料
        SetUpData(iDataCenter);

        // 尋找物件
        FindGameObject(ref mObjectList, iTargetObject);

        // 設置物件
        if (mIsEffectMove) { mMoveMarquees = mObjectList[(int)eObjName.marqueesText].GetComponent<Marquees>(); }
        mFrameMesh = mObjectList[(int)eObjName.frame].GetComponent<MeshRenderer>();

        // 解析資料
        AnalyzeAttentionData(iAttentionData);

        // 嘗試開始
        TryStartMarquees();

        // 添加訊息吃到事件
        DC.OnMessageHandle += new DataModuleMsgHandle(OnMessageHandle);
    }

    /// <summary>
    /// Re-enables the frame renderer whenever it has been switched off.
    /// </summary>
    public void DoGetMethod(GameObject iTargetObject, System.Object iDataCenter, string iAttentionData)
    {
        // 確認啟動按鈕
        if (mFrameMesh != null && !mFrameMesh.enabled) { mFrameMesh.enabled = true; }
    }

    /// <summary>
    /// Destroy
    /// </summary>
    public void DoDestroy()
    {
        DC.homePageService.IsReceiveMarquees = false;
        // Turns off marquee reception and unsubscribes. The -= removes the handler added in
        // DoStart, because delegates to the same method on the same instance compare equal.
        DC.OnMessageHandle -= OnMessageHandle;
    }
    #endregion

    #region - OnMessageHandle -
    /// <summary>
    /// 訊息回應
    /// </summary>
    /// <param name="iMsgCode">訊息代號</param>
    /// <param name="iSender">訊息發送者名字</param>
    /// <param name="iObject">額外物件</param>
    public void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        if (iMsgCode == (int)eMsgCode.UpdateMarqueesForHomePage)
        {
            // While a run is active TryStartMarquees returns at once, so an update takes effect
            // only when the current run reaches its end.
            TryStartMarquees();
        }
    }
    #endregion

    #region - AnalyzeAttentionData -
    /// <summary>
    /// 分析注意資料，並設置
    /// </summary>
    /// <param name="iAttentionData">特別資料字串(格式：參數，參數...)</param>
    private void AnalyzeAttentionData(string iAttentionData)
    {
        string[] allKey = iAttentionData.Split(',');

        foreach (string key in allKey)
        {
            // Keys are matched without case, so "Time=3" sets mJumpTime to 3 seconds. The value
            // goes through int.Parse, so "time=2.5" throws. Keys without this prefix are ignored.
            if (key.ToLower().StartsWith("time="))
            {
                mJumpTime = int.Parse(key.Substring("time=".Length));
            }
        }
    }
    #endregion
    #region TryStartMarquees
    /// <summary>
    /// 嘗試開始
    /// </summary>
    /// <returns>是否成功開始</returns>
    private bool TryStartMarquees()
    {
        // 表示無法啟動
        if (mIsShow) { return false; }

        // 收集今日跑馬燈
        IMarqueesInfo[] infos = DC.marqueesInfos;
        // A null list counts as empty, so nothing starts and false is returned.
        mMarqueesInfo = infos == null ? new IMarqueesInfo[0] : infos;

        // 有跑馬燈可顯示則開始顯示
        if (mMarqueesInfo.Length > 0)
        {
            mIsShow = true;
            MoveMarquees(true);
            DisplayMarquees(0);
            return true;
        }

        return false;
    }
    #endregion
    #region DisplayMarquees
    /// <summary>
    /// 顯示跑馬燈
    /// </summary>
    /// <param name="iIndex">目前路線編號</param>
    private void DisplayMarquees(int iIndex)
    {
        // 移動到盡頭
        if (iIndex >= mMarqueesInfo.Length)
        {
            // Past the end, the text is cleared and the end callback dropped so a finished move
            // cannot re-enter. mIsShow must be cleared before TryStartMarquees, which would
            // otherwise refuse to restart. If the fresh list is empty, the banner moves out.
            ChangeText(string.Empty, ref mObjectList[(int) eObjName.marqueesText]);
            if (mIsEffectMove) { mMoveMarquees.endDelegate = null; }
            mIsShow = false;
            if (!TryStartMarquees()) { MoveMarquees(false); }
            return;
        }

        // 依路線回應
        if (mMarqueesInfo[iIndex].word != null)
        {
            ChangeText(mMarqueesInfo[iIndex].word, ref mObjectList[(int)eObjName.marqueesText]);

            // The index is incremented before it is passed on, so the next call shows the
            // following entry. With three entries, indices 0, 1 and 2 are shown and index 3 ends
            // the run.
            if (mIsEffectMove) { MoveText(++iIndex); }
            else { TeldatiaThread.Start(JumpText(++iIndex)); }
        }
    }
    #endregion

    #region - MoveText -
    /// <summary>
    /// 移動文字
    /// </summary>
    /// <param name="iNextIndex">下個編號</param>
    private void MoveText(int iNextIndex)
    {
        // The closure keeps iNextIndex, and the end of each Play calls DisplayMarquees with it,
        // chaining the entries without a loop.
        mMoveMarquees.endDelegate = delegate()
        {
            DisplayMarquees(iNextIndex);
        };
        mMoveMarquees.Play();
    }
    #endregion
    #region - JumpText -
    /// <summary>
    /// 跳躍文字
    /// </summary>
    /// <param name="iNextIndex">下個編號</param>
    private IEnumerator JumpText(int iNextIndex)
    {
        // Used when smooth movement is off. It waits mJumpTime seconds (5 unless set by "time=")
        // before showing the next entry.
        yield return new WaitForSeconds(mJumpTime);
        DisplayMarquees(iNextIndex);
    }
    #endregion

    #region MoveMarquees
    /// <summary>
    /// 進入跑馬燈
    /// </summary>
    /// <param name="iIsMoveIn">是否進入</param>
    private void MoveMarquees(bool iIsMoveIn)
    {
        // 同步
        if (mIsMoveIn == iIsMoveIn) { return; }

        // 目前已進入
        if (mIsMoveIn)
        {
            mFrameMesh.enabled = true;
            // Moving out re-enables the frame renderer and sends ButtonUp only if the group is
            // below y 400. Moving in sends ButtonDown only if it is above 400. The flag is updated
            // even when no message is sent. RequireReceiver makes Unity log an error if the group
            // has no handler.
            if (mObjectList[(int)eObjName.marqueesGroup].transform.position.y < 400f)
            {
                mObjectList[(int)eObjName.marqueesGroup].SendMessage(EffectStatus.ButtonUp.ToString(), SendMessageOptions.RequireReceiver);
            }
        }
        // 目前未進入
        else if (mObjectList[(int)eObjName.marqueesGroup].transform.position.y > 400f)
        {
            mObjectList[(int)eObjName.marqueesGroup].SendMessage(EffectStatus.ButtonDown.ToString(), SendMessageOptions.RequireReceiver);
        }

        // 設置參數
        mIsMoveIn = iIsMoveIn;
    }
    #endregion

    /// <summary>
    /// 取得處理物件代號
    /// </summary>
    /// <param name="inStr">處理物件名稱</param>
    /// <returns>處理物件代號</returns>
    protected override int GetEnumFromString(string inStr)
    {
        // "L_Global_Marquees" fills the group slot, "text" the text and "frame" the frame. Any
        // other name gives None.
        switch (inStr)
        {
            case "L_Global_Marquees": return (int)eObjName.marqueesGroup;
            case "text": return (int)eObjName.marqueesText;
            case "frame": return (int)eObjName.frame;
        }
        return (int)eObjName.None;
    }
}
