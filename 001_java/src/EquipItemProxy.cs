/*
 * Wraps an Equip or Item object in one read-only view for display. It reads the configured name
 * and small icon through reflection, and exposes an amount and stat values that fall back to 0 for
 * the wrong kind of goods. Static helpers map a numeric goods ID to its kind by its range prefix
 * and create an empty goods object of that kind. GoodsDetailProxy gives the same reflective field
 * reads over a detail object, with fallbacks for missing fields.
 */
using System;

public class EquipItemProxy
{
    /// <summary>
    /// Holds the wrapped object only when it is exactly an Equip or an Item; otherwise it stays
    /// null and every stat reads 0.
    /// </summary>
    private object mEquipItem = null;
    private object mDetail = null;
    private string mName = string.Empty;
    private string mIconAssetID = string.Empty;

    public EquipItemProxy(object iObject)
    {
        // A null argument logs an error and leaves all fields at their defaults, so name and icon
        // read as empty strings.
        if (iObject == null)
        {
            TeldatiaDebug.LogError("Equip or item is null");
            return;
        }
        Type tType = iObject.GetType();
        // Exact type match, so subclasses of Equip or Item are not accepted.
        if (tType.Equals(typeof(Equip)) || tType.Equals(typeof(Item)))
        {
            mEquipItem = iObject;
        }
        try
        {
            // Reads the public detail property, then its public name and assetLittleIcon fields.
            // If mEquipItem stayed null or a member is missing, the exception is caught and
            // logged, and name and icon stay empty.
            mDetail = mEquipItem.GetType().GetProperty("detail").GetGetMethod().Invoke(mEquipItem, null);
            Type detailType = mDetail.GetType();
            mName = detailType.GetField("name").GetValue(mDetail) as string;
            mIconAssetID = detailType.GetField("assetLittleIcon").GetValue(mDetail) as string;
        }
        catch (Exception e)
        {
            TeldatiaDebug.LogError("EquipItemProxy Create Error : " + e);
        }
    }
    /// <summary>
    /// 从背包里获取装备或物品
    /// </summary>
    /// <param name="iID"></param>
    /// <returns></returns>
    public static BagGoods GetGoods(int iID)
    {
        eItemType tGoodsType = eItemType.Armor;

        try
        {
            // An ID outside every known range makes GetGoodsType throw; that case returns null
            // here.
            tGoodsType = GetGoodsType(iID);
        }
        catch
        {
            return null;
        }

        TeldatiaDebug.LogWarning(tGoodsType.ToString());

        BagGoods tGoods = null;

        // Weapon, Armor and BloodJade all become Equip; Pet, and any type without a case, returns
        // null.
        switch (tGoodsType)
        {
            case eItemType.Weapon:
            case eItemType.Armor:
            case eItemType.BloodJade:
                {
                    // Only the ID is set, so pack_id stays 0 and amount stays -1 from the BagGoods
                    // defaults.
                    tGoods = new Equip() { id = iID };
                    break;
                }
            case eItemType.Item:
                {
                    tGoods = new Item() { id = iID };
                    break;
                }
            case eItemType.Formation:
                {
                    tGoods = new Formation() { id = iID };
                    break;
                }
            case eItemType.SoulCard:
                {
                    tGoods = new SoulCard() { id = iID };
                    break;
                }
        }

        return tGoods;
    }
    public static eItemType GetGoodsType(int iID)
    {
        // The ID's range prefix picks one bit: 250001 / 100000 = 2 gives flag 4, the weapon bit;
        // 512345 gives 5 and flag 32, the item bit; 800000 gives 8 and flag 256, the soul card
        // bit. C# masks the shift count to its low 5 bits, so a prefix of 33 shifts by 1.
        int flag = 1 << (iID / BagGoodsConst.SECTION_COUNT);

        if ((flag & BagGoodsConst.WEAPON_FALG) > 0)
        {
            return eItemType.Weapon;
        }
        else if ((flag & BagGoodsConst.ARMOR_FLAG) > 0)
        {
            return eItemType.Armor;
        }
        else if ((flag & BagGoodsConst.JADE_FLAG) > 0)
        {
            return eItemType.BloodJade;
        }
        else if ((flag & BagGoodsConst.ITEM_FLAG) > 0)
        {
            return eItemType.Item;
        }
        else if ((flag & BagGoodsConst.FORMATION_FLAG) > 0)
        {
            return eItemType.Formation;
        }
        else if ((flag & BagGoodsConst.PET_FLAG) > 0)
        {
            return eItemType.Pet;
        }
        else if ((flag & BagGoodsConst.SOULCARD_FLAG) > 0)
        {
            return eItemType.SoulCard;
        }
        else
        {
            // Prefixes 0 and 1, and any prefix with no matching bit, end here; GetGoods turns this
            // into null.
            throw new NotSupportedException("not support this type : " + flag);
        }
    }

    public string name
    {
        get
        {
            return mName;
        }
    }

    public int amount
    {
        get
        {
            // An equip always counts as one, and anything that is neither an equip nor an item
            // reads 0.
            if (mEquipItem is Equip)
            {
                return 1;
            }
            else if (mEquipItem is Item)
            {
                return (mEquipItem as Item).amount;
            }
            return 0;
        }
    }

    public string iconAssetID
    {
        get
        {
            return mIconAssetID;
        }
    }

    public bool isValueItem
    {
        get
        {
            Item tItem = mEquipItem as Item;
            if (tItem == null)
            {
                return false;
            }
            // Only items whose configured type is 2 count.
            if (tItem.detail.type != 2)
            {
                return false;
            }
            return true;
        }
    }

    public int hp
    {
        get
        {
            Equip tEquip = mEquipItem as Equip;
            // hp, defense and attack each return equipValue only for their own equipTypeID (2, 1
            // and 0 respectively) and 0 otherwise.
            if (tEquip == null || tEquip.detail.type.equipTypeID != 2)
            {
                return 0;
            }
            return tEquip.equipValue;
        }
    }

    public int defense
    {
        get
        {
            Equip tEquip = mEquipItem as Equip;
            if (tEquip == null || tEquip.detail.type.equipTypeID != 1)
            {
                return 0;
            }
            return tEquip.equipValue;
        }
    }

    public int attack
    {
        get
        {
            Equip tEquip = mEquipItem as Equip;
            if (tEquip == null || tEquip.detail.type.equipTypeID != 0)
            {
                return 0;
            }
            return tEquip.equipValue;
        }
    }

    public float hit
    {
        get
        {
            Equip tEquip = mEquipItem as Equip;
            if (tEquip == null)
            {
                return 0;
            }
            // hit, dodge, block and crit read property IDs 1, 2, 3 and 4 respectively.
            return GetPropertyValue(tEquip, 1);
        }
    }

    public float crit
    {
        get
        {
            Equip tEquip = mEquipItem as Equip;
            if (tEquip == null)
            {
                return 0;
            }
            return GetPropertyValue(tEquip, 4);
        }
    }

    public float dodge
    {
        get
        {
            Equip tEquip = mEquipItem as Equip;
            if (tEquip == null)
            {
                return 0;
            }
            return GetPropertyValue(tEquip, 2);
        }
    }

    public float block
    {
        get
        {
            Equip tEquip = mEquipItem as Equip;
            if (tEquip == null)
            {
                return 0;
            }
            return GetPropertyValue(tEquip, 3);
        }
    }

    private float GetPropertyValue(Equip iEquip, int iPropertyID)
    {
        // Each property slot is checked on its own; an unset slot is skipped.
        if (iEquip.detail.propertyType1 == null && iEquip.detail.propertyType2 == null)
        {
            return 0;
        }
        // If both slots hold the same property ID, slot 1 wins because it is checked first; no
        // match gives 0.
        if (iEquip.detail.propertyType1 != null && iEquip.detail.propertyType1.propertyTypeID == iPropertyID)
        {
            return iEquip.detail.propertyValue1;
        }
        if (iEquip.detail.propertyType2 != null && iEquip.detail.propertyType2.propertyTypeID == iPropertyID)
        {
            return iEquip.detail.propertyValue2;
        }
        return 0;
    }
}

public class GoodsDetailProxy
{
    private object mDetail = null;

    public GoodsDetailProxy(object iDetail)
    {
        mDetail = iDetail;
    }

    public string assetLittleIcon
    {
        get
        {
            // A missing field, a null detail or a non-string value all yield the ERROR
            // placeholder.
            string tAssetLittleIcon = GetDetailValue("assetLittleIcon") as string;
            if (tAssetLittleIcon != null)
            {
                return tAssetLittleIcon;
            }
            return "ERROR";
        }
    }

    public string name
    {
        get
        {
            string tName = GetDetailValue("name") as string;
            if (tName != null)
            {
                return tName;
            }
            return "ERROR";
        }
    }

    public QualityTypeData quality
    {
        get
        {
            QualityTypeData tQuality = GetDetailValue("quality") as QualityTypeData;
            if (tQuality != null)
            {
                return tQuality;
            }
            return null;
        }
    }

    private object GetDetailValue(string iFieldName)
    {
        if (mDetail == null)
        {
            return null;
        }
        else
        {
            // Looks up a public field by name on the detail's runtime type; properties are not
            // found by this lookup.
            var tField = mDetail.GetType().GetField(iFieldName);
            if (tField == null)
            {
                return null;
            }
            return tField.GetValue(mDetail);
        }
    }
}
