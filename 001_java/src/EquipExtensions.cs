/*
 * Compares a candidate equip with the one it would replace and returns the stat differences in an
 * EquipCom1pareResult. The Partner overload takes the partner's equip in the slot given by the new
 * equip's detail.parts and passes it to the Equip overload. That overload reports the new equip's
 * own stats when there is no old equip or the two have different equip_parts. Otherwise it
 * subtracts old from new for each stat.
 */
using HibernateEntity;

public static class EquipExtensions
{
    /// <summary>
    /// iPartner.equips is indexed by detail.parts, so that value must be a valid index into the
    /// partner's array.
    /// </summary>
    public static EquipCom1pareResult CompareEquip(this Equip iEquip, Partner iPartner)
    {
        Equip iNewEquip = iEquip;
        Equip iOldEquip = iPartner.equips[iEquip.detail.parts];
        return CompareEquip(iNewEquip, iOldEquip);
    }
    public static EquipCom1pareResult CompareEquip(this Equip iNewEquip, Equip iOldEquip)
    {
        EquipCom1pareResult iCompareResult = new EquipCom1pareResult();

        // A null new equip gives an all-zero result; a null old equip reports the new equip's raw stats.
        if (iNewEquip == null)
            return iCompareResult;

        Equip iSelfEquipNew = iNewEquip;
        Equip iSelfEquipOld = null;

        // An old equip in a different part counts as absent, so the result shows the new equip's
        // raw values.
        if (iOldEquip != null && iOldEquip.equip_parts == iNewEquip.equip_parts)
        {
            iSelfEquipOld = iOldEquip;
        }

        if (iSelfEquipOld == null)
        {
            iCompareResult.equipValue = iSelfEquipNew.equipValue;
            iCompareResult.baseValue = iSelfEquipNew.baseValue;
            iCompareResult.addValue = iSelfEquipNew.addValue;
            iCompareResult.attSpeed = iSelfEquipNew.detail.attSpeed;
            iCompareResult.attGap = iSelfEquipNew.detail.attGap;

            iCompareResult.propertyType1 = iSelfEquipNew.detail.propertyType1;
            iCompareResult.propertyValue1 = iSelfEquipNew.detail.propertyValue1;

            iCompareResult.propertyType2 = iSelfEquipNew.detail.propertyType2;
            iCompareResult.propertyValue2 = iSelfEquipNew.detail.propertyValue2;
        }
        else
        {
            //upper
            iCompareResult.equipValue = iSelfEquipNew.equipValue - iSelfEquipOld.equipValue;
            iCompareResult.baseValue = iSelfEquipNew.baseValue - iSelfEquipOld.baseValue;
            iCompareResult.addValue = iSelfEquipNew.addValue - iSelfEquipOld.addValue;
            iCompareResult.attSpeed = iSelfEquipNew.detail.attSpeed - iSelfEquipOld.detail.attSpeed;
            iCompareResult.attGap = iSelfEquipNew.detail.attGap - iSelfEquipOld.detail.attGap;

            iCompareResult.propertyType1 = iSelfEquipNew.detail.propertyType1;
            // A property is only differenced when both equips have the same type in that slot;
            // otherwise the new value is reported whole. For example, new type A 30 against old
            // type A 12 gives 18, but against old type B it gives 30.
            iCompareResult.propertyValue1 = iSelfEquipNew.detail.propertyType1 == iSelfEquipOld.detail.propertyType1 ? iSelfEquipNew.detail.propertyValue1 - iSelfEquipOld.detail.propertyValue1 : iSelfEquipNew.detail.propertyValue1;

            iCompareResult.propertyType2 = iSelfEquipNew.detail.propertyType2;
            iCompareResult.propertyValue2 = iSelfEquipNew.detail.propertyType2 == iSelfEquipOld.detail.propertyType2 ? iSelfEquipNew.detail.propertyValue2 - iSelfEquipOld.detail.propertyValue2 : iSelfEquipNew.detail.propertyValue2;
        }

        return iCompareResult;
    }
}

/// <summary>
/// Per-stat deltas or raw values from CompareEquip. When a new equip is given, the property type
/// fields hold its types. The values are zero when the new equip is null.
/// </summary>
public class EquipCom1pareResult
{
    public int equipValue;
    public int baseValue;
    public int addValue;
    public float attSpeed;
    public int attGap;
    public PropertyTypeData propertyType1;
    public float propertyValue1;
    public PropertyTypeData propertyType2;
    public float propertyValue2;

    public EquipCom1pareResult()
    {
    }
}
