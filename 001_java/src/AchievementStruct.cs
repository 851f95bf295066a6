/*
 * Holds one achievement's id, progress and done flag, and looks up its display data only when
 * asked. The data module is found through the module manager on first use and then kept. Detail
 * searches the achievement table for the current id, and Content fills that row's text with its
 * condition value. IsTrigger asks the achievement service once per id and keeps the answer. Reset
 * lets a pooled object take a new id, and it clears the stored trigger answer only when the id
 * really changes.
 */
using System;
using System.Linq;

public class AchievementStruct
{
    /// <summary>
    /// 進度文字取代
    /// </summary>
    private const string REPLACE = "{0}";
    /// <summary>
    /// ID類
    /// </summary>
    private int mID = -1;
    /// <summary>
    /// 進度類
    /// </summary>
    private int mProgress = -1;
    /// <summary>
    /// 是否完成
    /// </summary>
    private bool mIsDone = false;

    /// <summary>
    /// 此物件是否已經被觸發
    /// </summary>
    private sbyte mIsTrigger = -1;
    /// <summary>
    /// 資料存取中心
    /// </summary>
    private IDataForLogic mDataCenter;
    /// <summary>
    /// 成就資料
    /// </summary>
    private AchievementData mDetail;

    #region public method

    /// <summary>
    /// 成就資訊
    /// </summary>
    /// <param name="iAchievementID">ID</param>
    /// <param name="iProgress">進度</param>
    /// <param name="iIsDone">完成狀態</param>
    public AchievementStruct(int iAchievementID, int iProgress, bool iIsDone = false)
    {
        this.mID = iAchievementID;
        this.mProgress = iProgress;
        this.mIsDone = iIsDone;
    }    
    #endregion

    #region public member

    /// <summary>
    /// 此物件會提供的成就ID
    /// </summary>
    public int ID
    {
        get
        {
            return this.mID;
        }
    }

    /// <summary>
    /// 進度
    /// </summary>
    public int Progress
    {
        get {
            return this.mProgress;
        }
    }

    /// <summary>
    /// 是否已完成
    /// </summary>
    public bool IsDone
    {
        get {
            return this.mIsDone;
        }
    }

    /// <summary>
    /// 此物件是否已經被觸發
    /// </summary>
    public Boolean IsTrigger
    {
        get
        {
            // -1 means the service has not been asked yet, and 0 or 1 holds its answer. The
            // service is therefore called at most once for each id until Reset switches to a
            // different id.
            if (this.mIsTrigger == -1)
            {
                this.mIsTrigger = (sbyte)((DataCenter.achievementService.IsTrigger(this.ID)) ? 1 : 0);
            }
            return this.mIsTrigger == 1;
        }
    }
    #endregion

    #region public method
    /// <summary>
    /// 回收時進行初始設定
    /// </summary>
    /// <param name="iAchievementID"></param>
    /// <param name="iProgress"></param>
    /// <param name="iIsDone"></param>
    public void Reset(int iAchievementID, int iProgress, bool iIsDone)
    {
        // Only a new id clears the stored trigger state, while progress and done are overwritten
        // every time. Detail needs no reset here because its getter compares the stored row's
        // achievementID with mID by itself.
        if (this.mID != iAchievementID)
        {
            this.mID = iAchievementID;
            this.mIsTrigger = -1;
        }

        this.mProgress = iProgress;
        this.mIsDone = iIsDone;
    }
    #endregion

    /// <summary>
    /// 資料中心處理
    /// </summary>
    private IDataForLogic DataCenter
    {
        get
        {
            if (mDataCenter == null)
            {
                mDataCenter = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
            }
            return mDataCenter;
        }
    }

    /// <summary>
    /// 成就詳細內容
    /// </summary>
    public AchievementData Detail
    {
        get
        {
            // The table is searched again when nothing is stored yet or when Reset changed mID.
            // When no row has this id, FirstOrDefault gives null, and each later read then
            // searches again.
            if (this.mDetail == null || this.mDetail.achievementID != this.mID)
            {
                AchievementData[] details = DataCenter.LoadSourceData<AchievementData>();
                this.mDetail = details.Where(_Data => { return _Data.achievementID == this.mID; }).FirstOrDefault();
            }
            return this.mDetail;
        }
    }

    /// <summary>
    /// 成就描述文字
    /// </summary>
    public string Content
    {
        get
        {
            string wordResult = this.Detail.action.wordContent;
            // Lower-casing leaves "{0}" unchanged, so this is just a substring test. With
            // achievementDataCondition 10, the text "Win {0} battles" becomes "Win 10 battles".
            if (wordResult.ToLower().Contains(REPLACE))
            {
                wordResult = string.Format(wordResult, this.Detail.achievementDataCondition);
            }
            return wordResult;
        }
    }

    public override string ToString()
    {
        return TeldatiaDebug.ToString(this);
    }
}
