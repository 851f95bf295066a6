/*
 * Packets for story chapters, sections, stage challenges and battle results, with a few
 * client-side members that merge the received fields with static table data from the data module.
 * The chapter-progress response matches the server's chapter id list against the story's chapter
 * rows and writes each row's state from isHaveNew. The section-progress response fills section
 * rows by position from the state and clear-count arrays. Both responses sort their result by id.
 * ItemStruct turns a received item id and count into an Item so it can reach that item's data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

/// <summary>
/// 封包: 限时章节时间请求
/// </summary>
public class ChapterLimitListRequestPacket : GamePacket
{
}


/// <summary>
/// 封包: 限时章节时间回应
/// </summary>
public class ChapterLimitListRequestResPacket : GamePacket
{
    public int[] chapterIDs;
    public long[] startTime;
    public long[] endTime;
}

/// <summary>
/// 封包: 取得故事的章节进度
/// </summary>
public class GetChapterProgressByStoryIDPacket : GamePacket
{
    public int storyID;
}


/// <summary>
/// 封包: 当前章节清单
/// </summary>
public class GetChapterProgressByStoryIDResPacket : GamePacket
{
    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    private class SortedCompare : IComparer<ChapterData>
    {
        #region IComparer<ChapterData> Members

        public int Compare(ChapterData x, ChapterData y)
        {
           // Ascending by chapterID, e.g. rows 3, 1, 2 come out as 1, 2, 3.
           return x.chapterID.CompareTo(y.chapterID);
        }
        #endregion
    }

	public int storyID;
	public int[] chapterIDs;
    /// <summary>
    /// Read in step with chapterIDs: entry i is written as the state of the row whose id is
    /// chapterIDs[i], so this array needs at least as many entries as chapterIDs.
    /// </summary>
    public byte[] isHaveNew;

    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    private ChapterData[] mChapterData;
    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    public ChapterData[] enabledChapterData
    {
        // Rebuilt on every read, unlike sectionData. mChapterData only keeps the latest result.
        get
        {
             IDataForLogic dataCenter = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
             ChapterData[] details = dataCenter.GetChapterDataWithStoryID(this.storyID);
             List<ChapterData> _resutList = new List<ChapterData>();

             for (int i = 0; i < this.chapterIDs.Length; i++)
             {
                 // Every row of the story is compared against each requested id. A row is added
                 // once for each time its id appears in chapterIDs, and requested ids that have no
                 // row are dropped. The state is written onto the row objects the data module
                 // returned.
                 foreach (ChapterData tmpData in details)
                 {
                     if (tmpData.chapterID == this.chapterIDs[i])
                     {
                         tmpData.chapterState = (sbyte)this.isHaveNew[i];
                         _resutList.Add(tmpData);
                     }
                 }
             }
             
             // Sorting by id happens after matching, so the output order does not follow the order
             // of chapterIDs.
             _resutList.Sort(new SortedCompare());
            this.mChapterData = _resutList.ToArray();

            return this.mChapterData;
        }
    }
}

public class GetSectionProgressByChapterIDPacket : GamePacket
{
    public int storyID;
    public int chapterID;

    public override string ToString()
    {
        return TeldatiaDebug.ToString(this);
    }
}

/// <summary>
/// 封包: 关卡清单
/// </summary>
public class GetSectionProgressByChapterIDResPacket : GamePacket
{
    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    private class SortedCompare : IComparer<SectionData>
    {
        #region IComparer<SectionData> Members

        public int Compare(SectionData x, SectionData y)
        {
            return x.sectionID.CompareTo(y.sectionID);
        }
        #endregion
    }
      

    public int chapterID;
    public byte[] sectionState;
    public byte[] sectionClearCount;

    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    private SectionData[] mSectionData;

    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    public SectionData[] sectionData
    {
        get
        {
            // Built on the first read only, so later changes to chapterID or the arrays are not
            // reflected.
            if (this.mSectionData == null)
            {
                var index = 0;
                List<SectionData> _resutList = new List<SectionData>();
                var dataCenter = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
                SectionData[] details = dataCenter.GetSectionDataWithChapterID(this.chapterID);
                // Rows are filled in the order the table returns them. The first N rows take state
                // and count from the arrays, where N is sectionClearCount.Length, and the last of
                // those N rows is flagged. Example: 5 rows and 3 counts fill rows 0 to 2, flag row
                // 2, and give rows 3 and 4 a count of -1 while their state is left untouched.
                foreach (SectionData tmpData in details)
                {
                    // The flag lives on the row objects, so it is cleared first to keep only this
                    // pass's final filled row marked.
                    tmpData.isLaseSection = false;
                    if (index >= this.sectionClearCount.Length)
                    {
                        tmpData.currentChallngeCount = -1;
                        continue;
                    }
                    // sectionState is indexed by the same counter, so it needs at least as many
                    // entries as sectionClearCount.
                    tmpData.sectionState = (sbyte)this.sectionState[index];
                    tmpData.currentChallngeCount = this.sectionClearCount[index];
                    index++;
                    if (index >= this.sectionClearCount.Length)
                    {
                        tmpData.isLaseSection = true;
                    }
                }

                // Sorting by sectionID happens after the arrays were applied, so positions in the
                // arrays follow the table's order, not id order.
                _resutList.AddRange(details);
                _resutList.Sort(new SortedCompare());
                this.mSectionData = _resutList.ToArray();
            }
            return this.mSectionData;
        } 
    }
}

/// <summary>
/// 封包: 取得故事最新章节
/// </summary>
public class GetStoryState : GamePacket
{
}

/// <summary>
/// 封包: 关卡多次挑战请求
/// </summary>
public class StoryMulitRequestPacket : GamePacket
{
    public int chapterID;
    public int sectionID;
    public byte times;
}

/// <summary>
/// 封包: 关卡多次挑战回应
/// </summary>
public class StoryMulitRequestResPacket : GamePacket
{
    public sbyte error_code;
    public Equip[] equips_data;
    public Item[] items_data;
    public SoulCard[] soulCards_data;
    public NewFunctionEvent[] newEvent;
}

/// <summary>
/// 封包: 关卡挑战请求
/// </summary>
public class StoryRequestPacket : GamePacket
{
    public int chapterID;
    public int sectionID;
    public byte mode;
}

/// <summary>
/// 封包: 关卡挑战回应
/// </summary>
public class StoryResponsePacket : GamePacket
{
    public int battleID;
    public ItemStruct[] battle1_items;
    public ItemStruct[] battle2_items;
    public ItemStruct[] battle3_items;
    public ItemStruct[] battle4_items;
    public short costEcoin;
}

/// <summary>
/// 战利品资料
/// </summary>
public class ItemStruct
{
    public int itemid;
    public int itemnumber;

    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    private Item mItem;

    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    public ItemData itemData
    {
        get
        {
            // The Item is created on the first read and reused afterwards. The count is narrowed
            // to short, so only values up to 32767 carry over unchanged.
            if (this.mItem == null)
            {
                this.mItem = new Item() { id = this.itemid, amount = (short)this.itemnumber };
            }
            return this.mItem.detail;
        }
    }
}

/// <summary>
/// 封包: 关卡战斗结果请求
/// </summary>
public class StoryResultRequestPacket : GamePacket
{
    public int battleID;
    public byte winlose;
}

/// <summary>
/// 封包: 关卡战斗结果回应
/// </summary>
public class StoryResultRequestResPacket : GamePacket
{
    public int battleID;
    public int sectionID;
    public NewFunctionEvent[] newEvent;
    public Equip[] equips_data;
    public Item[] items_data;
    public SoulCard[] soulCards_data;
}

/// <summary>
/// 新功能事件
/// </summary>
public class NewFunctionEvent
{
    public byte type;
    public int[] values;
    public Equip[] newEquips;
    public SoulCard[] newSoulCards;
    public Partner[] newPartners;

    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    public bool processed;
}

/// <summary>
/// 封包: 故事初始资料
/// </summary>
public class TianMingInitPacket : GamePacket
{
    public int[] storyIDs;
    public byte[] isHaveNew;
}
