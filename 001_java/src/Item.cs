/*
 * Bag item entry: its amount goes over the network, and its static ItemData is looked up from the
 * DataModule table by matching itemID to the entry's id. The lookup is cached and runs again when
 * the id changes.
 */
using System.Linq;
using TelnoRa.Framework;

// 背包中道具条目
public class Item : BagGoods
{
    /// <summary>
    /// This backing field carries the NeedIO mark, while the amount property that wraps it is
    /// marked DontNeedWrite.
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.NeedIO)]
    private int mAmount;

    [NetIOStatus(NetIOStatus.eIOStatus.DontNeedWrite)]
    private ItemData mDetail;

    [NetIOStatus(NetIOStatus.eIOStatus.DontNeedWrite)]
    public int amount
    {
        get { return mAmount; }
        set { mAmount = value; }
    }

    [NetIOStatus(NetIOStatus.eIOStatus.DontNeedWrite)]
    public ItemData detail
    {
        get
        {
            // Reloads when nothing is cached or the id no longer matches; if no row matches,
            // mDetail stays null and the scan repeats on the next read.
            if (null == mDetail || mDetail.itemID != this.id)
            {
                var dataModule = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;

                var dataList = dataModule.LoadSourceData<ItemData>();

                mDetail = dataList.Where(_Data => _Data.itemID == this.id).FirstOrDefault();
            }

            return mDetail;
        }
    }

    /// <summary>
    /// Returns the detail through the same lazy, cached lookup.
    /// </summary>
    protected override object GetDetailObject()
    {
        return this.detail;
    }

    /// <summary>
    /// Item IDs the commands name by purpose.
    /// </summary>
    public static class eItemData
    {
        public enum TYPEID
        {
            /// <summary>FuMo spirit power, kept as a value item.</summary>
            FUMO_SPIRITPOWER_ITEM_SERIAL = (int)eItemTypeFlags.spiritPower,
        }
    }
}
