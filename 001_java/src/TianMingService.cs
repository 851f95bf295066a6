/*
 * Tracks the state behind the TianMing story screens. It looks up story, chapter, section and
 * enemy rows from the data module's config tables, caches four special stories by mission type,
 * and keeps server progress packets in hashtables held in the data module's object cache. Activity
 * chapters are built from deadline entries. checkSectionSave then sets section and chapter states
 * from player level and from per-section save timestamps kept in player prefs, and flags the
 * activity story when something is open. Data-module messages drive the refresh. Last-visited
 * page, mode, partner, chapter and section are stored in player prefs so GetLastSectionData can
 * resolve them against the cached progress.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

// 天命系统
public class TianMingService : ServiceBase , ITianMingService
{
	/// <summary>
	/// Starts as an empty array so the getter never returns null before the setter first runs; the
	/// setter only ever replaces it with a filtered copy.
	/// </summary>
	private StoryDataStruct[] mEnabledStoryIDs = new StoryDataStruct[]{};
	/* tian ming page state */
	private StoryData mActivityStoryData;
	/// <summary>
	/// These story fields stay null until their property getters fill them from the StoryData
	/// table. After that the same object is returned each time and is changed in place by
	/// setStoryDataState.
	/// </summary>
	private StoryData mEliteStoryData;
	private StoryData mEverydayStoryData;
	
	private StoryData mTeachingStoryData;
	
	/// <summary>
	/// Holds -1 until a caller sets it through challengeSectionID.
	/// </summary>
	private int _challengeSectionID = -1;

	private const string TIANMING_PROGRESS_KEY = "TIANMING_PROGRESS";
	/// <summary>
	/// Object-cache key for the hashtable that maps a story ID to its chapter progress packet.
	/// </summary>
	private const string TIANMING_PROGRESS_CHAPTER_KEY = "TIANMING_PROGRESS_CHAPTER_KEY";
	/// <summary>
	/// Object-cache key for the hashtable that maps a chapter ID to its section progress packet.
	/// </summary>
	private const string TIANMING_PROGRESS_SECTION_KEY = "TIANMING_PROGRESS_SECTION_KEY";
	/* last enter info */
	private const string TIANMING_LAST_PAGE = "TIANMING_LAST_PAGE";
	/// <summary>
	/// These keys name player-prefs entries that the tianMingLast properties read and write
	/// directly, so the values persist across sessions.
	/// </summary>
	private const string TIANMING_LAST_MODE = "TIANMING_LAST_MODE";
	private const string TIANMING_LAST_PARTNER = "TIANMING_LAST_PARTNER";
	private const string TIANMING_LAST_CHAPTER = "TIANMING_LAST_CHAPTER";
	private const string TIANMING_LAST_SECTION = "TIANMING_LAST_SECTION";
	private const string TIANMING_IS_NEW_ELITE = "TIANMING_IS_NEW_ELITE";
	/// <summary>
	/// Player-prefs key under which sectionSaveList is stored as an int array; each listed section
	/// also has its own prefs entry, keyed by its ID string, holding its save-time ticks.
	/// </summary>
	private string SectionSaveListKey = "SectionSaveListKey";
	/// <summary>
	/// Null until initSectionSaveList or addSectionSave2List runs; checkSectionSave reads Count
	/// without a null check, so one of them must come first.
	/// </summary>
	private System.Collections.Generic.List<int> sectionSaveList;
	
	public TianMingService() : base()
	{
		
	}

	/// <summary>
	/// Subscribes to data-module messages and clears the ready flag, so the enabledStoryIDs setter
	/// does not rebuild activity chapters until StartLoadCfg arrives.
	/// </summary>
	public override void InitService()
	{
		this.dataModule.OnMessageHandle += OnMessageHandle;
		this.isActivityChapterReady = false;
	}
	
	public StoryDataStruct[] enabledStoryIDs
	{
		get
		{
			return this.mEnabledStoryIDs;
		}

		// A null value is ignored and the old array is kept. Each entry is routed by story ID: the
		// activity story triggers a chapter rebuild once config is ready, the elite and everyday
		// stories copy isHaveNew into their storyState, the teaching story is dropped, and all
		// other stories are kept. The four special IDs are read through the lazy getters, so those
		// stories are loaded here if they are not yet cached.
		set
		{
			if (value == null)
				return;

			System.Collections.Generic.List<StoryDataStruct> tList = new System.Collections.Generic.List<StoryDataStruct>();
			int activityID = this.activityStoryData.storyID;
			int eliteID1 = this.eliteStoryData.storyID;
			int everydayID = this.everydayStoryData.storyID;
			int teachingID = this.teachingStoryData.storyID;
			
			for (int i = 0; i < value.Length; ++i)
			{
				if (activityID == value[i].storyID)
				{
                    
                    // Rebuilding also runs checkSectionSave, which may set the activity story
                    // state; the activity entry itself is not kept in the array.
                    if (this.isActivityChapterReady)
                    {
                        GetActivityChapterDataArray(this.activityStoryData.storyID);
                    }
				}
				else if (eliteID1 == value[i].storyID)
				{
					eliteStoryData.storyState = value[i].isHaveNew;
				}
				else if (everydayID == value[i].storyID)
				{
					everydayStoryData.storyState = value[i].isHaveNew;
				}
				else if (teachingID == value[i].storyID)
				{
				}
				else
				{
					// Compares runtime type names, so an instance of a subclass of StoryDataStruct
					// is logged and left out rather than kept.
					if(value[i].GetType().ToString()== typeof(StoryDataStruct).ToString())
					{
						tList.Add(value[i]);
					}
					else
					{
						TeldatiaDebug.LogError("value[i].GetType().ToString() = "+value[i].GetType().ToString());
					}
				}
			}
			// The stored array holds only ordinary stories, and GetLastSectionData indexes it with
			// tianMingLastPartner in mode 0.
			this.mEnabledStoryIDs = tList.ToArray();
		}
	}

	public StoryData activityStoryData
	{
		get
		{
			// The first StoryData whose mission type ID is 2 is cached. If none matches,
			// FirstOrDefault gives null and the search runs again on the next access.
			if (mActivityStoryData == null)
			{
				StoryData[] tStoryDataArray = this.dataModule.LoadSourceData<StoryData>();
				mActivityStoryData = tStoryDataArray.Where(_Data => _Data.misstionType.misstionTypeID == 2).FirstOrDefault();
			}
			return mActivityStoryData;
		}
	}
	
	public StoryData eliteStoryData
	{
		get
		{
            // Same lazy lookup as activityStoryData, for mission type ID 3.
            if (mEliteStoryData == null)
            {
                StoryData[] tStoryDataArray = this.dataModule.LoadSourceData<StoryData>();
                mEliteStoryData = tStoryDataArray.Where(_Data => _Data.misstionType.misstionTypeID == 3).FirstOrDefault();
            }
			return mEliteStoryData;
		}
	}
	
	public StoryData everydayStoryData
	{
		get
		{
            // Same lazy lookup, for mission type ID 4.
            if (mEverydayStoryData == null)
            {
                StoryData[] tStoryDataArray = this.dataModule.LoadSourceData<StoryData>();
                mEverydayStoryData = tStoryDataArray.Where(_Data => _Data.misstionType.misstionTypeID == 4).FirstOrDefault();
            }
            return mEverydayStoryData;
		}
	}
	
	public StoryData teachingStoryData
	{
		get
		{
            // Same lazy lookup, for mission type ID 5.
            if (mTeachingStoryData == null)
            {
                StoryData[] tStoryDataArray = this.dataModule.LoadSourceData<StoryData>();
                mTeachingStoryData = tStoryDataArray.Where(_Data => _Data.misstionType.misstionTypeID == 5).FirstOrDefault();
            }
            return mTeachingStoryData;
		}
	}
	/* end of tian ming page state */
	
	// 配置表getter
	public TianMingModeData[] allTianMingModeData
	{
		get
		{
			// Reads the table on every access; nothing is cached here.
			return this.dataModule.LoadSourceData<TianMingModeData>();
		}
	}

	public TianMingModeData[] GetTianMingModeData()
	{
		// Keeps only modes whose enable field equals 1; any other value, including 0, filters the
		// mode out.
		return allTianMingModeData.Where(x => x.enable == 1).ToArray();
	}

	public int challengeSectionID
	{
		get
		{
			return _challengeSectionID;
		}
		set
		{
			_challengeSectionID = value;
		}
	}
	
	public int[] GetEnemyIDs(int iGroupID)
	{
		EnemyGroupData[] tEnemyGroupArray=this.dataModule.LoadSourceData<EnemyGroupData>();
		// Returns one row per enemy in the group, in table order, and an empty array for an
		// unknown group. Each row's enemyID is an EnemyData reference, so its own enemyID field
		// holds the numeric ID.
		EnemyGroupData[] tEnemyArray = tEnemyGroupArray.Where(_Group => _Group.enemyGroupID == iGroupID).ToArray();
		int[] tData = new int[tEnemyArray.Length];
		for(int i=0; i<tData.Length; ++i)
		{
			tData[i] = tEnemyArray[i].enemyID.enemyID;
		}
		return tData;
	}
	
	
	
	public EnemyData[] GetEnemyDatas(int iGroupID)
	{
		EnemyGroupData[] tEnemyGroupArray=this.dataModule.LoadSourceData<EnemyGroupData>();
		// Filters the same way as GetEnemyIDs but returns the referenced EnemyData objects
		// themselves.
		EnemyGroupData[] tEnemyArray = tEnemyGroupArray.Where(_Group => _Group.enemyGroupID == iGroupID).ToArray();
		EnemyData[] tData = new EnemyData[tEnemyArray.Length];
		for(int i=0; i<tData.Length; ++i)
		{
			tData[i] = tEnemyArray[i].enemyID;
		}
		return tData;
	}
	
	public StoryData GetStoryData(int iStoryID)
	{
		StoryData[] tStoryDataArray=this.dataModule.LoadSourceData<StoryData>();
        // Returns the first row with the story ID, or null when none matches.
        System.Collections.Generic.IEnumerable<StoryData> w = tStoryDataArray.Where(_Data => _Data.storyID == iStoryID);

		return w.FirstOrDefault();
	}
	
	public SectionData GetSectionData(int iSection)
	{
		SectionData[] tSectionArray = this.dataModule.LoadSourceData<SectionData>();
		// Returns the first matching section row, or null; checkSectionSave dereferences the
		// result, so every saved section ID must exist in the table.
		var w = tSectionArray.Where(_Data => _Data.sectionID == iSection);

		return w.FirstOrDefault();
	}
	
	/// <summary>
	/// Sets the boss FG power.
	/// </summary>
	/// <param name="_Section">Section.</param>
	private void SetSectionEnemyGroupData(SectionData _Section)
	{
		// Sums fgPower over the enemies of the section's enemyGroupID4 group and stores the total
		// on the section; for example, enemies with 120, 80 and 50 give 250. The lookup goes
		// through DataModule.GetEnemyDatas, not through this class's method.
		int power = 0;
		EnemyData[] tEnemyArray = DataModule.GetEnemyDatas(_Section.enemyGroupID4.enemyGroupID);
		for (int i = 0, count = tEnemyArray.Length; i < count; i++) {
			power += tEnemyArray [i].fgPower;
		}
        _Section.enemyGroupPower  = power;
	}

    private void SetFightingPower_ToSettings(SectionData _Section)
    {
        // Computes the same sum as SetSectionEnemyGroupData but uses this class's GetEnemyDatas;
        // the result overwrites enemyGroupPower.
        int tPower = 0;
        EnemyData[] tEnemyArray = this.GetEnemyDatas(_Section.enemyGroupID4.enemyGroupID);
        for (int i = 0; i < tEnemyArray.Length; ++i)
        {
            tPower += tEnemyArray[i].fgPower;
        }
        _Section.enemyGroupPower = tPower;
    }

	#region tian ming chapter and section progress
	public void AddTianMingChapterProgress(int iStroyID, GetChapterProgressByStoryIDResPacket iProgress)
	{
		System.Collections.Hashtable tHashtable = null;
		// Creates the shared hashtable on first use so all four progress methods can cast the
		// cached object without a null check. The packet then replaces any earlier packet stored
		// for the same story ID.
		if (!this.dataModule.mObjectCache.isExist(TIANMING_PROGRESS_CHAPTER_KEY))
			this.dataModule.mObjectCache.Cache(TIANMING_PROGRESS_CHAPTER_KEY, new System.Collections.Hashtable());
		
		tHashtable = (System.Collections.Hashtable)this.dataModule.mObjectCache.Get(TIANMING_PROGRESS_CHAPTER_KEY);
		
		if (tHashtable.ContainsKey(iStroyID))
		{
			tHashtable[iStroyID] = iProgress;
		}
		else
		{
			tHashtable.Add(iStroyID, iProgress);
		}
	}
	
	public void AddTianMingSectionProgress(int iChapterID, GetSectionProgressByChapterIDResPacket iProgress)
	{
		System.Collections.Hashtable tHashtable = null;
		// Uses the same lazy creation and replace-or-add as the chapter version, keyed by chapter
		// ID in a separate hashtable.
		if (!this.dataModule.mObjectCache.isExist(TIANMING_PROGRESS_SECTION_KEY))
			this.dataModule.mObjectCache.Cache(TIANMING_PROGRESS_SECTION_KEY, new System.Collections.Hashtable());
		
		tHashtable = (System.Collections.Hashtable)this.dataModule.mObjectCache.Get(TIANMING_PROGRESS_SECTION_KEY);
		
		if (tHashtable.ContainsKey(iChapterID))
		{
			tHashtable[iChapterID] = iProgress;
		}
		else
		{
			tHashtable.Add(iChapterID, iProgress);
		}
	}
	
	
	public GetChapterProgressByStoryIDResPacket GetChapterProgressByStoryID(int iStroyID)
	{
		System.Collections.Hashtable tHashtable = null;
		// Reading also creates the empty table if it is missing, so a lookup before any Add
		// returns null rather than failing.
		if (!this.dataModule.mObjectCache.isExist(TIANMING_PROGRESS_CHAPTER_KEY))
			this.dataModule.mObjectCache.Cache(TIANMING_PROGRESS_CHAPTER_KEY, new System.Collections.Hashtable());
		
		tHashtable = (System.Collections.Hashtable)this.dataModule.mObjectCache.Get(TIANMING_PROGRESS_CHAPTER_KEY);
		
		if (tHashtable.ContainsKey(iStroyID))
			return (GetChapterProgressByStoryIDResPacket)tHashtable[iStroyID];
		else
			return null;
	}
	
	public GetSectionProgressByChapterIDResPacket GetSectionProgressByChapterID(int iChapterID)
	{
		System.Collections.Hashtable tHashtable = null;
		// Returns null when no section progress has been stored for the chapter.
		if (!this.dataModule.mObjectCache.isExist(TIANMING_PROGRESS_SECTION_KEY))
			this.dataModule.mObjectCache.Cache(TIANMING_PROGRESS_SECTION_KEY, new System.Collections.Hashtable());
		
		tHashtable = (System.Collections.Hashtable)this.dataModule.mObjectCache.Get(TIANMING_PROGRESS_SECTION_KEY);
		
		if (tHashtable.ContainsKey(iChapterID))
			return (GetSectionProgressByChapterIDResPacket)tHashtable[iChapterID];
		else
			return null;
	}
	#endregion
	
	/// <summary>
	/// Set false by InitService and true on StartLoadCfg; it gates the activity rebuild in the
	/// enabledStoryIDs setter.
	/// </summary>
	public bool isActivityChapterReady
	{ 
		get; 
		set;
	}
	
	public ChapterData[] GetChapterDataWithStoryID(int iStroyID)
	{
		ChapterData[] tChapterArray = this.dataModule.LoadSourceData<ChapterData>();
		// Skips chapters whose storyID reference is null; the result keeps table order.
		var w = tChapterArray.Where(_Data => (_Data.storyID != null) && (_Data.storyID.storyID == iStroyID));
		
		return w.ToArray();
	}
	
	public SectionData[] GetSectionDataWithChapterID(int iChapterID)
	{
		SectionData[] tSectionArray = this.dataModule.LoadSourceData<SectionData>();
		SectionData[] w = tSectionArray.Where(_Data => _Data.chapterID.chapterID == iChapterID).ToArray();
        // Fills enemyGroupPower only where it is 0 or below, so a group whose power really sums to
        // 0 is recomputed on every call.
        for (int i = 0; i < w.Length; ++i)
        {
            if (w[i].enemyGroupPower <= 0)
            {
                SetSectionEnemyGroupData(w[i]);
            }
        }
		return w;
	}

    private void SetFightingPower_ToSettings(int iChapterID, int _iSectionId)
    {
        SectionData[] tSectionArray = this.dataModule.LoadSourceData<SectionData>();
        // Recomputes power only for the one section in the chapter whose ID matches and whose
        // power is not yet set.
        SectionData[] w = tSectionArray.Where(_Data => _Data.chapterID.chapterID == iChapterID).ToArray();
        for (int i = 0; i < w.Length; ++i)
        {
            if (w[i].sectionID == _iSectionId && w[i].enemyGroupPower <= 0)
            {
                SetFightingPower_ToSettings(w[i]);
            }
        }
    }

	#region 上次进入天命信息
	/// <summary>
	/// 天命上次进入界面事记录
	/// 
	/// 0 默认，1 发光序确定， 2 发光序选择， 3 队伍界面
	/// </summary>
	/// <value>The tian ming last page.</value>
	public int tianMingLastPage
	{
		get
		{
            // Reads from and writes to player prefs on every access, with no in-memory copy; the
            // default is 0.
            return this.dataModule.PlayerPrefsGetInt(TIANMING_LAST_PAGE, 0);
		}
		set
		{
            this.dataModule.PlayerPrefsSetInt(TIANMING_LAST_PAGE, value);
		}
	}

	/// <summary>
	/// 上次天命界面的模式
	/// 
	/// 0 普通普通， 1 天命精英， 2 天命合作， 3 天命每日
	/// </summary>
	/// <value>The tian ming last mode.</value>
	public int tianMingLastMode
	{
		get
		{
            // The default of 0 selects the enabledStoryIDs branch in GetLastSectionData.
            return this.dataModule.PlayerPrefsGetInt(TIANMING_LAST_MODE, 0);
		}
		set
		{
            this.dataModule.PlayerPrefsSetInt(TIANMING_LAST_MODE, value);
		}
	}

	public int tianMingLastPartner
	{
		get
		{
            // GetLastSectionData uses this as an index into enabledStoryIDs, not as a story ID.
            return this.dataModule.PlayerPrefsGetInt(TIANMING_LAST_PARTNER, 0);
		}
		set
		{
            this.dataModule.PlayerPrefsSetInt(TIANMING_LAST_PARTNER, value);
		}
	}

	public int tianMingLastChapter
	{
		get
		{
            // An index into a chapter progress packet's chapterIDs, defaulting to 0.
            return this.dataModule.PlayerPrefsGetInt(TIANMING_LAST_CHAPTER, 0);
		}
		set
		{
            this.dataModule.PlayerPrefsSetInt(TIANMING_LAST_CHAPTER, value);
		}
	}

	/// <summary>
	/// 上次进入的副本
	/// </summary>
	public int tianMingLastSection
	{
		get
		{
            // Defaults to -1 rather than 0; GetLastSectionData uses it as an index into
            // sectionData.
            return this.dataModule.PlayerPrefsGetInt(TIANMING_LAST_SECTION, -1);
		}
		set
		{
            this.dataModule.PlayerPrefsSetInt(TIANMING_LAST_SECTION, value);
		}
	}
	
	public bool tianMingIsNewElite
	{
		get
		{
            // Stored through PlayerPrefsModule's bool helpers, with a default of false.
            return this.dataModule.PlayerPrefsModule.GetBool(TIANMING_IS_NEW_ELITE, false, true);
		}
		set
		{
            this.dataModule.PlayerPrefsModule.SetBool(TIANMING_IS_NEW_ELITE, value, true);
		}
	}

	/// <summary>
	/// 新功能介绍事件容器
	/// </summary>
	/// <value>The new function events.</value>
	public NewFunctionEvent[] tianMingNewFunctionEvents
	{
		get; 
		set;
	}
	#endregion

	public SectionData GetLastSectionData()
	{
		// Resolves the story from the saved mode: mode 0 takes
		// enabledStoryIDs[tianMingLastPartner], and modes 1 to 3 take the elite, activity or
		// everyday story. Any other mode leaves storyId at 0, and the method returns null.
		int _tianMingLastMode = this.tianMingLastMode;
		SectionData section = null;
		GetChapterProgressByStoryIDResPacket tGetChapterProgressByStoryIDResPacket = null;
		GetSectionProgressByChapterIDResPacket tGetSectionProgressByChapterIDResPacket = null;
		int storyId = 0;
		switch (_tianMingLastMode)
		{
		case 0:
			storyId = this.enabledStoryIDs[this.tianMingLastPartner].storyID;
			break;
		case 1:
			storyId = this.eliteStoryData.storyID;
			break;
		case 2:
			storyId = this.activityStoryData.storyID;
			break;
		case 3:
			storyId = this.everydayStoryData.storyID;
			break;
		}
		if (storyId != 0)
		{
			// Chapter progress for the story and section progress for the chosen chapter must
			// already have been stored by the Add methods. For example, a last chapter of 1 and a
			// last section of 2 pick chapterIDs[1], then that chapter's sectionData[2].
			tGetChapterProgressByStoryIDResPacket = GetChapterProgressByStoryID(storyId);
			tGetSectionProgressByChapterIDResPacket = GetSectionProgressByChapterID(tGetChapterProgressByStoryIDResPacket.chapterIDs[this.tianMingLastChapter]);
			section = tGetSectionProgressByChapterIDResPacket.sectionData[this.tianMingLastSection];
		}
		return section;
	}

	// interface -- ITianMingService
	public StoryRequestPacket storyRequestPacket { get; set; }
	public StoryMulitRequestResPacket storyMulitRequestResPacket { get; set; }
	public PVEType CurrentPVEType { get; set; }
	public StoryResponsePacket storyResponsePacket { get; set; }
	public StoryResultRequestPacket storyResultRequestPacket { get; set; }
	public StoryResultRequestResPacket storyResultRequestResPacket { get; set; }

	public ChapterData[] GetActivityChapterDataArray(int storyID)
	{
		DeadlineLimitStruct[] allDeadline = this.dataModule.deadlineService.GetDeadlineLimitStructArray();
		// Keeps only the story's chapters that have a deadline entry, in deadline order, and
		// stamps each with the deadline's start and end as tick strings; checkSectionSave later
		// parses activeTime back with Convert.ToInt64. The inner break stops at the first matching
		// chapter for each deadline.
		ChapterData[] chapterDataArray = this.GetChapterDataWithStoryID(storyID);
		System.Collections.Generic.List<ChapterData> chapterList = new System.Collections.Generic.List<ChapterData>();

		foreach (DeadlineLimitStruct deadLine in allDeadline)
		{
			foreach (ChapterData chapterData in chapterDataArray)
			{
				if (chapterData.chapterID != deadLine.chapterID)
					continue;

				chapterData.activeTime = deadLine.startTime.Ticks.ToString();
				chapterData.endTime = deadLine.endTime.Ticks.ToString();

				chapterList.Add(chapterData);
				break;
			}
		}

		// Each build also updates section and chapter states, the saved-section list and possibly
		// the activity story state as a side effect.
		checkSectionSave(chapterList);

		return chapterList.ToArray();
	}

	private void checkSectionSave(System.Collections.Generic.List<ChapterData> chapterListAll)
	{
		// Makes three passes over the same chapters: reset states from level, mark saved sections,
		// then mark chapters that have an available section.
		System.Collections.Generic.List<int> removeSectionIDs = new System.Collections.Generic.List<int>();

		// init sectionState
		foreach (ChapterData chapterData in chapterListAll)
		{
			chapterData.chapterState = 0;
			SectionData[] sectionDataArray = this.GetSectionDataWithChapterID(chapterData.chapterID);
			foreach (SectionData sectionData in sectionDataArray)
			{
                // Sets state 3 when the section's level limit is above the player's level and 0
                // otherwise; every chapter starts at state 0.
                if (sectionData.levelLimit > this.dataModule.playerLevel)
                {
                    sectionData.sectionState = 3;
                }
                else
                {
                    sectionData.sectionState = 0;
                }
			}
		}

		if (this.sectionSaveList.Count > 0)
		{
			// A saved section becomes state 2 only if its save ticks are later than its chapter's
			// activeTime. For example, saved 500 against an activeTime of "400" gives 2, and the
			// ID stays. Saved 300 leaves the earlier state and queues the ID for removal, as
			// happens to any saved section whose chapter is not in the list.
			foreach (int sectionID in this.sectionSaveList)
			{
				SectionData sectionData = this.GetSectionData(sectionID);

				foreach (ChapterData chapterData in chapterListAll)
				{
					if (sectionData.chapterID.chapterID == chapterData.chapterID)
					{
						// Reads the tick string that addSectionSave2List wrote under the section
						// ID's prefs key.
						string saveTimeStr = this.dataModule.PlayerPrefsModule.GetString(sectionID.ToString(), null, true);
						long saveTimeLong = System.Convert.ToInt64(saveTimeStr);
						string activityTimeStr = chapterData.activeTime;
						long activityTimeLong = System.Convert.ToInt64(activityTimeStr);
						if (saveTimeLong > activityTimeLong)
						{
							sectionData.sectionState = 2;
						}
					}
				}

				if (sectionData.sectionState != 2)
				{
					removeSectionIDs.Add(sectionID);
				}
			}
		}

		foreach (ChapterData chapterData in chapterListAll)
		{
			SectionData[] sectionDataArray = this.GetSectionDataWithChapterID(chapterData.chapterID);
			foreach (SectionData sectionData in sectionDataArray)
			{
				// A chapter becomes state 1 if any of its sections is in state 0; sections in
				// state 2 or 3 do not count.
				if (sectionData.sectionState == 0)
				{
					chapterData.chapterState = 1;
				}
			}
		}

		// remove the section ids beyond the activity
		foreach (int ids in removeSectionIDs)
		{
			// Removal runs after the loop over sectionSaveList has finished, because removing
			// items during that foreach would break the enumeration. Both the list entry and its
			// timestamp key are deleted.
			this.sectionSaveList.Remove(ids);
			this.dataModule.PlayerPrefsModule.DeleteKey(ids.ToString(), true);
		}
		// Writes the list back to prefs on every call, even when nothing was removed.
		this.dataModule.PlayerPrefsModule.SetIntArray(SectionSaveListKey, true, this.sectionSaveList.ToArray());
        // While the activity function is not known to be open, the story flag is left unchanged.
        if (!this.isShowActivityBook)
        {
            return;
        }
		// Resets the flag first so it clears when no chapter has state 1; any chapter in state 1
		// then sets NewOpen.
		this.setStoryDataState(this.activityStoryData.storyID, eTianMingStateType.None);
        foreach (ChapterData tData in chapterListAll)
        {
            if (tData.chapterState == 1)
            {
                this.setStoryDataState(this.activityStoryData.storyID, eTianMingStateType.NewOpen);
                break;
            }
        }
	}

	public void setStoryDataState(int _storyID, eTianMingStateType _tianMingStateType)
	{
		// Checks the special stories in a fixed order; a teaching story ID changes nothing.
		if (_storyID == this.activityStoryData.storyID)
		{
			this.activityStoryData.storyState = (sbyte) _tianMingStateType;
		}
		else if (_storyID == this.eliteStoryData.storyID)
		{
			this.eliteStoryData.storyState = (sbyte) _tianMingStateType;
		}
		else if (_storyID == this.everydayStoryData.storyID)
		{
			this.everydayStoryData.storyState = (sbyte) _tianMingStateType;
		}
		else if (_storyID == this.teachingStoryData.storyID)
		{
		}
		else
		{
			// StoryDataStruct is a class, so assigning through the loop variable changes the entry
			// in the stored array; every entry with the ID is updated.
			foreach (StoryDataStruct tStoryDataStruct in this.mEnabledStoryIDs)
			{
				if (_storyID == tStoryDataStruct.storyID) {
					tStoryDataStruct.isHaveNew = (sbyte)_tianMingStateType;
				}
			}
		}
	}

	public void initSectionSaveList()
	{
		// Loads the saved IDs from prefs only on the first call; later calls keep the in-memory
		// list.
		if (this.sectionSaveList == null)
		{
			this.sectionSaveList = new System.Collections.Generic.List<int>();
			this.sectionSaveList.AddRange(this.dataModule.PlayerPrefsModule.GetIntArray(SectionSaveListKey, 0, 0, true));
		}
	}

	public void addSectionSave2List(int sectionID)
	{
		// If the list is still null here, it starts empty without loading the saved IDs.
		if (this.sectionSaveList == null)
		{
			this.sectionSaveList = new System.Collections.Generic.List<int>();
		}
		// A duplicate ID is not added again, but its save time below is still refreshed.
		if (!sectionSaveList.Contains(sectionID))
		{
			this.sectionSaveList.Add(sectionID);
		}
		this.dataModule.PlayerPrefsModule.SetIntArray(SectionSaveListKey, true,  this.sectionSaveList.ToArray());
		// Records the current DataModule.Now in ticks; checkSectionSave compares this value with
		// the chapter's start ticks.
		this.dataModule.PlayerPrefsModule.SetString(sectionID.ToString(), this.dataModule.Now.Ticks.ToString(), true);
	}

    public bool isShowActivityBook
    {
        get;
        set;
    }

    public void CheckCanShowActivityBook()
    {
        // Sets the flag and rebuilds activity chapters when the game-function list contains the
        // active function. It never sets the flag back to false, and a duplicate entry would
        // rebuild twice.
        byte[] _functions = this.dataModule.gameFunctions;
        foreach (byte tFunctionsID in _functions)
        {
            if (tFunctionsID == (byte)eDataGameFunctionType.active)
            {
                this.isShowActivityBook = true;
                this.GetActivityChapterDataArray(this.activityStoryData.storyID);
            }
        }
    }

    public void CheckActivityChapterIndex(int storyID)
    {
        // Resets TianMing_LastChapter to 0, then overwrites it with the position of the saved
        // chapter ID in the current activity list. For example, chapters 101, 105 and 108 with a
        // saved ID of 105 give 1; a missing ID leaves 0.
        if (SafeManager.Instance.ContainsKey("TianMing_LastChapterID"))
        {
            int chapterID = (int)SafeManager.Instance.Get("TianMing_LastChapterID");
            SafeManager.Instance.Set("TianMing_LastChapter", 0);

            ChapterData[] dataArray = this.GetActivityChapterDataArray(storyID);
            for (int i = 0; i < dataArray.Length; i++)
            {
                if (dataArray[i].chapterID == chapterID)
                {
                    SafeManager.Instance.Set("TianMing_LastChapter", i);
                    TeldatiaDebug.LogWarning("----------------------------------(" + SafeManager.Instance.Get("TianMing_LastChapter") + ")------------------------------------");
                    break;
                }
            }
        }
    }

    public bool IsActivityLastChapterActive(int storyID)
    {
        // Returns true only when a last chapter ID is saved and that chapter still has a deadline
        // entry for the story.
        if (SafeManager.Instance.ContainsKey("TianMing_LastChapterID"))
        {
            int chapterID = (int)SafeManager.Instance.Get("TianMing_LastChapterID");
            ChapterData[] dataArray = this.GetActivityChapterDataArray(storyID);
            for (int i = 0; i < dataArray.Length; i++)
            {
                if (dataArray[i].chapterID == chapterID)
                {
                    return true;
                }
            }
        }
        return false;
    }

    private void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        // StartLoadCfg marks config as ready and checks the activity function. SceneActivated
        // rebuilds the activity chapters before sending UpdateTianMingPageEndEvent, so listeners
        // see fresh states.
        eMsgCode tMessageType = (eMsgCode)iMsgCode;
        if (tMessageType == eMsgCode.StartLoadCfg)
        {
            TeldatiaDebug.Log("------------------------------------------------------TianMingService------------------------------------------------------");
            this.isActivityChapterReady = true;
            this.CheckCanShowActivityBook();
        }
        else if (tMessageType == eMsgCode.SceneActivated)
        {
            this.GetActivityChapterDataArray(this.activityStoryData.storyID);
            TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)eMsgCode.UpdateTianMingPageEndEvent);
        }
        else if (tMessageType == eMsgCode.ShowPreLevelUpTip)
        {
            // Expects the first argument to be a boxed byte; only the TianMingPartner tip type
            // runs the level-up command.
            byte tTipsType = (byte)iObject[0];
            if (tTipsType == (byte)eTipsType.TianMingPartner)
            {
                GUICommandModule tCommandModule = (GUICommandModule)TeldatiaModuleManager.Instance.FindModule<GUICommandModule>();
                tCommandModule.ExecuteCommand(typeof(TianMingLvUpDateCommand).ToString());
            }
        }
    }
}

/// <summary>
/// A reference type, so changes that setStoryDataState makes to isHaveNew are visible to anyone
/// holding the array.
/// </summary>
public class StoryDataStruct
{
	public int storyID;
	public sbyte isHaveNew;
}
