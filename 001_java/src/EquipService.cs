/*
 * Keeps the player's equips in one untyped list and answers queries over it. An equip with a user
 * set is worn; one with a null user is in the bag. GetEquips gathers those groups by flag, keeps
 * the equips whose part bit is also set in the flags, and can narrow the result to what one
 * partner can use. Other methods look equips up by pack id, sort them by a chosen key, filter bag
 * equips by quality and read static equip data through dataModule.
 */
using HibernateEntity;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class EquipService : ServiceBase, IEquipService
{
    #region Others
    public EquipService()
    {
    }
    #endregion

    #region Members

    /// <summary>
    /// Must hold only Equip objects, because the equips getter converts with
    /// ToArray(typeof(Equip)), which throws on any other element type.
    /// </summary>
    private ArrayList mEquips = new ArrayList();

    #endregion

    #region Properties

    /// <summary>   装备数据集合  
    /// </summary>    
    public Equip[] equips
    {
        // Every read builds a new array, so each use of equips below copies the whole list.
        get
        {
            return mEquips.ToArray(typeof(Equip)) as Equip[];
        }
        // A null value is ignored and leaves the list as it is; any other array replaces the
        // contents.
        set
        {
            if (value == null)
                return;

            mEquips.Clear();
            mEquips.AddRange(value);
        }
    }

    #endregion

    #region Implements IEquipService

    /// <summary>
    /// iFlags both selects sources (Partner, Bag) and masks parts: an equip passes only if bit 1
    /// &lt;&lt; equip_parts is also set. For example, an equip with equip_parts 3 needs bit 8 in
    /// iFlags.
    /// </summary>
    public Equip[] GetEquips(eDataTypeFlags iFlags, Partner iPartner = null)
    {
        var flag = (int)iFlags;

        List<Equip> iAllEquips = new List<Equip>();

        if ((flag & (int)eDataTypeFlags.Partner) == (int)eDataTypeFlags.Partner)
        {
            var _Equips = equips.Where(_Eq => _Eq.user != null);
            if (_Equips != null && _Equips.Count() != 0)
                iAllEquips.AddRange(_Equips.ToArray());
        }

        if ((flag & (int)eDataTypeFlags.Bag) == (int)eDataTypeFlags.Bag)
        {
            var _Equips = equips.Where(_Eq => _Eq.user == null);
            if (_Equips != null && _Equips.Count() > 0)
                iAllEquips.AddRange(_Equips.ToArray());
        }

        List<Equip> Results = new List<Equip>();
        if (iAllEquips != null && iAllEquips.Count > 0)
        {
            int iCompareresult = 0;
            for (int i = 0, iMax = iAllEquips.Count; i < iMax; i++)
            {
                if (iAllEquips[i] != null)
                {
                    iCompareresult = 1 << iAllEquips[i].equip_parts;
                    if ((iCompareresult & (int)iFlags) != 0)
                    {
                        //找到满足条件的装备  
                        Results.Add(iAllEquips[i]);
                    }
                }
            }
        }

        // With a partner, only jewels or equips whose type matches the partner's weapon or armor
        // type are kept. Every path returns an array, empty when nothing matches, never null.
        if (iPartner != null)
        {
            if (Results != null && Results.Count > 0)
            {
                List<Equip> result = new List<Equip>();
                for (int i = 0; i < Results.Count; i++)
                {
                    if (Results[i].detail.parts == (int)eEquipBodyPart.BODYPART_JEWEL
                        || Results[i].detail.type.equipTypeID == iPartner.detail.weaponType.equipTypeID
                        || Results[i].detail.type.equipTypeID == iPartner.detail.armorType.equipTypeID)
                    {
                        result.Add(Results[i]);
                    }
                }

                if (result.Count > 0)
                    return result.ToArray<Equip>();
                else
                    return new Equip[0];
            }
            else
                return new Equip[0];
        }
        else
        {
            if (Results == null || Results.Count <= 0)
                return new Equip[0];
        }

        return Results.ToArray();
    }

    /// <summary>
    /// Returns null, not an empty array, when dataModule has no partner for iPack.
    /// </summary>
    public Equip[] GetPartnerEquips(int iPack)
    {
        Partner iPartner = dataModule.GetPartner(iPack);

        if (iPartner == null)
            return null;

        return iPartner.equips;
    }

    /// <summary>
    /// Returns the first equip in list order with that pack id, or null.
    /// </summary>
    public Equip GetEquip(int iPackID)
    {
        return equips.Where(_Equip => _Equip.pack_id == iPackID).FirstOrDefault();
    }

    /// <summary>
    /// An unhandled sort flag returns null instead of the source order. CreateTime sorts by
    /// pack_id. The sort is descending unless Desc is false.
    /// </summary>
    public Equip[] SortEquip(Equip[] iSource, eEquipSort iSortFlag, bool Desc = true)
    {
        System.Func<Equip, int> iFunc = null;

        if (iSortFlag == eEquipSort.Hit)
        {
            iFunc = iEquip => (int)new EquipItemProxy(iEquip).hit;
        }
        else if (iSortFlag == eEquipSort.Dodge)
        {
            iFunc = iEquip => (int)new EquipItemProxy(iEquip).dodge;
        }
        else if (iSortFlag == eEquipSort.Block)
        {
            iFunc = iEquip => (int)new EquipItemProxy(iEquip).block;
        }
        else if (iSortFlag == eEquipSort.Crit)
        {
            iFunc = iEquip => (int)new EquipItemProxy(iEquip).crit;
        }
        else if (iSortFlag == eEquipSort.Quality)
        {
            iFunc = iEquip => iEquip.Quality;
        }
        else if (iSortFlag == eEquipSort.PropertyAdd)
        {
            iFunc = iEquip => iEquip.equipValue;
        }
        else if (iSortFlag == eEquipSort.CreateTime)
        {
            iFunc = iEquip => iEquip.pack_id;
        }
        else if (iSortFlag == eEquipSort.EnchLevel)
        {
            iFunc = iEquip => iEquip.equip_lv;
        }

        if (iFunc == null)
            return null;

        if (Desc)
            return iSource.OrderByDescending(iFunc).ToArray();

        return iSource.OrderBy(iFunc).ToArray();
    }
    /// <summary>
    /// No duplicate check is made, and a null array makes ArrayList.AddRange throw.
    /// </summary>
    public void AddEquips(Equip[] equips)
    {
        mEquips.AddRange(equips);
    }
    /// <summary>
    /// Removes the first equip with the pack id and returns false when there is none.
    /// </summary>
    public bool RemoveEquip(int iPackID)
    {
        Equip iEquip = GetEquip(iPackID);
        if (iEquip == null)
            return false;

        if (!mEquips.Contains(iEquip))
            return false;

        mEquips.Remove(iEquip);
        return true;
    }

    /// <summary>
    /// Only bag equips with a null user match, even when a caller passes iDatas.
    /// </summary>
    public Equip[] GetPackIdsWithQuality(eEquipQuality iQualityTypeID, Equip[] iDatas = null)
    {
        Equip[] iSourceDatas = iDatas == null ? equips : iDatas;

        var iResult = from _Eq in iSourceDatas
                      where _Eq.user == null && _Eq.detail.quality.qualityTypeID == (int)iQualityTypeID
                      select _Eq;

        return iResult.ToArray();
    }

    /// <summary>
    /// Asks dataModule for the whole EquipBaseData table on each call and returns the first row
    /// with equipID, or null.
    /// </summary>
    public EquipBaseData GetEquipSourceData(int iEquipID)
    {
        EquipBaseData[] iDatas = dataModule.LoadSourceData<EquipBaseData>();
        return iDatas.Where(_Equip => _Equip.equipID == iEquipID).FirstOrDefault();
    }
    #endregion
}
