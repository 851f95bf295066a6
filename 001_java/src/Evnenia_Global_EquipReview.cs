/*
 * Fills an equipment review panel from the Equip stored under "Global_EquipReview" in SafeManager.
 * DoStart maps child objects to eObjName slots by name, then DisplayStatic writes the label texts.
 * DisplayDetail then writes the equip's values, icon, user, level fields and tag effect. Hit,
 * dodge, block and crit are each given a value, with zero for any the equip lacks. DoDestroy sends
 * OnHideReview through TeldatiaModuleManager and removes the SafeManager key.
 */
using System.Collections.Generic;
using UnityEngine;

public class Evnenia_Global_EquipReview : Evnenia_Base_Display, IDataCenterAdhesives
{
    #region [使用全域内部物件设置]
    /// <summary>
    /// Hint:由enum eObjName开始，进行对物件的对应路径设置
    /// Hint:开始递增，在没有遇到多层别指定时，可以使用递增物件数量设置，但若使用遇到子物件归类时，要在原先的物件数中减去并重新计算子系物件在父亲物件的数量并重新指定
    /// </summary>
    private enum eObjName
    {
        None = -1,
        picture = 0,
        people,
        peopleBg,
        equipName,
        qualityText,
        quality,
        propertyText,
        property,
        equipText,
        equip,
        hitText,
        hit,
        blockText,
        block,
        dodgeText,
        dodge,
        critText,
        crit,
        evoText,
        evo,
        enchText,
        ench,
        typeText,
        type,
        MAX
    }

    /// <summary>
    /// Seven scene names differ from their enum names. Global_Frame12 gives peopleBg,
    /// special/specialText give property/propertyText, make/makeText give evo/evoText and
    /// streng/strengText give ench/enchText. Unknown names give None.
    /// </summary>
    protected override int GetEnumFromString(string iObjName)
    {
        switch (iObjName)
        {
            //一、圖片區
            case "picture":
                return (int)eObjName.picture;
            case "people":
                return (int)eObjName.people;
            case "Global_Frame12":
                return (int)eObjName.peopleBg;
            //二、文字區
            case "equipName":
                return (int)eObjName.equipName;
            case "qualityText":
                return (int)eObjName.qualityText;
            case "quality":
                return (int)eObjName.quality;
            case "specialText":
                return (int)eObjName.propertyText;
            case "special":
                return (int)eObjName.property;
            case "equipText":
                return (int)eObjName.equipText;
            case "equip":
                return (int)eObjName.equip;
            case "hitText":
                return (int)eObjName.hitText;
            case "hit":
                return (int)eObjName.hit;
            case "blockText":
                return (int)eObjName.blockText;
            case "block":
                return (int)eObjName.block;
            case "dodgeText":
                return (int)eObjName.dodgeText;
            case "dodge":
                return (int)eObjName.dodge;
            case "critText":
                return (int)eObjName.critText;
            case "crit":
                return (int)eObjName.crit;
            case "makeText":
                return (int)eObjName.evoText;
            case "make":
                return (int)eObjName.evo;
            case "strengText":
                return (int)eObjName.enchText;
            case "streng":
                return (int)eObjName.ench;
            case "typeText":
                return (int)eObjName.typeText;
            case "type":
                return (int)eObjName.type;
            default:
                return (int)eObjName.None;
        }
    }
    #endregion

    #region[開發中程式記錄]
    /// <summary>
    /// The equip under review, read in DoStart. The display methods run only after it is found to
    /// be non-null.
    /// </summary>
    Equip m_equip = null;

    GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];
    #endregion

public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData) {
	// No target object is passed to SetUpData here.
	SetUpData(iDataCenter, string.Empty, null);

    m_equip = (Equip)SafeManager.Instance.Get("Global_EquipReview");

    // With no equip stored, the panel's objects are never looked up or filled.
    if (m_equip == null)
        return;

    FindGameObject(ref m_objectList, iTargetObject);

    DisplayStatic();
    DisplayDetail();
}

public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData) {
}

public void DoDestroy() {
	// Notifies listeners through the module manager, using this type's name with OnHideReview,
	// before the key is removed.
	TeldatiaModuleManager.Instance.SendMessage(GetType().ToString(), (int)eMsgCode.OnHideReview);
	SafeManager.Instance.Remove("Global_EquipReview");
}

#region[Display Area逻辑区]
    private void DisplayStatic()
    {

        var t_equipParts = string.Empty;

        // Only the ATK, DEF and HP parts get a label. Any other parts value leaves the equip label
        // empty.
        switch (m_equip.equip_parts)
        {
            case (int)eGameEquipParts.ATK:
                t_equipParts = DC.GetGameText(eGameText.ATK);
                break;
            case (int)eGameEquipParts.DEF:
                t_equipParts = DC.GetGameText(eGameText.DEF);
                break;
            case (int)eGameEquipParts.HP:
                t_equipParts = DC.GetGameText(eGameText.HP);
                break;
            default:
                break;
        }

        ChangeText(t_equipParts, ref m_objectList[(int)eObjName.equipText]);
        ChangeText(DC.GetGameText(eGameText.QUALITY), ref m_objectList[(int)eObjName.qualityText]);
        ChangeText(DC.GetGameText(eGameText.SPECIALIZATION), ref m_objectList[(int)eObjName.propertyText]);

        ChangeText(DC.GetGameText(eGameText.HIT), ref m_objectList[(int)eObjName.hitText]);
        ChangeText(DC.GetGameText(eGameText.BLOCK), ref m_objectList[(int)eObjName.blockText]);
        ChangeText(DC.GetGameText(eGameText.DODGE), ref m_objectList[(int)eObjName.dodgeText]);
        ChangeText(DC.GetGameText(eGameText.HURT), ref m_objectList[(int)eObjName.critText]);
        ChangeText(DC.GetGameText(eGameText.EVO_LEVEL), ref m_objectList[(int)eObjName.evoText]);
        ChangeText(DC.GetGameText(eGameText.ENCH_LEVEL), ref m_objectList[(int)eObjName.enchText]);
        ChangeText(DC.GetGameText(eGameText.TYPE), ref m_objectList[(int)eObjName.typeText]);
    }

    private void DisplayDetail()
    {
        // No completion callback is passed, so nothing waits on this icon load.
        TeldatiaThread.Start(ChangeIconList(new string[] { m_equip.detail.assetMiddleIcon }, new GameObject[] { m_objectList[(int)eObjName.picture] }, false, null, false));

        // With no user, only the frame image is hidden and the people text is left as it was.
        if (m_equip.user != null)
        {
            ChangeText(DC.GetGameText(eGameText.EQUIP_USING, m_equip.user.detail.name.ToString()), ref m_objectList[(int)eObjName.people]);
        }
        else
        {
            m_objectList[(int)eObjName.peopleBg].SetActive(false); //remove just image
        }

        ChangeText(m_equip.detail.name, ref m_objectList[(int)eObjName.equipName]);

        ChangeText(m_equip.equipValue.ToString(), ref m_objectList[(int)eObjName.equip]);
        ChangeText(m_equip.detail.quality.type, ref m_objectList[(int)eObjName.quality]);

        ChangeText(m_equip.detail.rank.ToString(), ref m_objectList[(int)eObjName.evo]);
        ChangeText(m_equip.equip_lv.ToString(), ref m_objectList[(int)eObjName.ench]);
        ChangeText(m_equip.detail.type.type.ToString(), ref m_objectList[(int)eObjName.type]);

        SetPropertyDisplay();

        // The special-effect text is written only when a tag is set. Otherwise the property field
        // keeps its existing text.
        if (m_equip.detail.tfxTagID != null)
        {
            ChangeText(DC.GetGameText(eGameText.TAG_EFFECT, m_equip.detail.tfxTagID.name
                , m_equip.detail.tfxType.Name, m_equip.detail.tfxValue), ref m_objectList[(int)eObjName.property]);
        }
    }

    private void SetPropertyDisplay()
    {
        // Starts with all four displayed properties. Each one the equip sets is removed, so the
        // ones left can be zeroed. Example: propertyType1 Crit with value 5 and no propertyType2
        // shows crit 5 and hit, dodge and block 0.
        List<ePropertyType> lztOfPropertyType = new List<ePropertyType>();
        lztOfPropertyType.Add(ePropertyType.Hit);
        lztOfPropertyType.Add(ePropertyType.Dodge);
        lztOfPropertyType.Add(ePropertyType.Block);
        lztOfPropertyType.Add(ePropertyType.Crit);

        if (m_equip.detail.propertyType1 != null)
        {
            SetPropertyDisplay((ePropertyType)m_equip.detail.propertyType1.propertyTypeID, m_equip.detail.propertyValue1);
            // List.Remove drops the first match and does nothing if the type is absent. So if both
            // properties share a type, the second value overwrites the first, and a type other
            // than these four changes no field.
            lztOfPropertyType.Remove((ePropertyType)m_equip.detail.propertyType1.propertyTypeID);
        }

        if (m_equip.detail.propertyType2 != null)
        {
            SetPropertyDisplay((ePropertyType)m_equip.detail.propertyType2.propertyTypeID, m_equip.detail.propertyValue2);
            lztOfPropertyType.Remove((ePropertyType)m_equip.detail.propertyType2.propertyTypeID);
        }

        foreach (var item in lztOfPropertyType)
        {
            SetPropertyDisplay(item, 0f);
        }
    }

    /// <summary>
    /// Writes the value's ToString form to the field of one of the four types. None and any other
    /// type are ignored.
    /// </summary>
    private void SetPropertyDisplay(ePropertyType iPropertyType, float iValue)
    {
        switch (iPropertyType)
        {
            case ePropertyType.None:
                break;
            case ePropertyType.Hit:
                ChangeText(iValue.ToString(), ref m_objectList[(int)eObjName.hit]);
                break;
            case ePropertyType.Dodge:
                ChangeText(iValue.ToString(), ref m_objectList[(int)eObjName.dodge]);
                break;
            case ePropertyType.Block:
                ChangeText(iValue.ToString(), ref m_objectList[(int)eObjName.block]);
                break;
            case ePropertyType.Crit:
                ChangeText(iValue.ToString(), ref m_objectList[(int)eObjName.crit]);
                break;
            default:
                break;
        }
    }
#endregion
}
