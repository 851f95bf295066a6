/*
 * This is a Unity panel that shows one selected piece of equipment, in either a plain, a
 * strengthen (next level) or a make (next rank) view. DoStart registers the panel with
 * SafeManager, finds its child objects by name and reads the selected pack ID and equipment. It
 * then opens the make part if the equipment can evolve, or else the strengthen part if it can be
 * enchanted. Each Setup method loads the equipment by Pack_ID, falling back to the SafeManager
 * copy, and fills the shared DetailSetting component. CompareGoodOrBad formats every changed
 * value. The Show and Hide methods switch the part views, the result effects and a full-screen
 * collider that blocks touch.
 */
using UnityEngine;
using Res31;
using System;
using System.Collections.Generic;

public class Evnenia_RoleEquipStrengthen_Detail : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Indexes into m_objectList. MAX sizes the array, and None (-1) is returned for child names
    /// that GetEnumFromString does not recognise.
    /// </summary>
    public enum eObjName
    {
        None = -1,
        picture = 0,
        peopleBackGround,
        people,
        equipName,
        equipText,
        equip,
        detail,
        emptyCollider,
        godMakeSuccess,
        godMakeFail,
        strengthenPart,
        makePart,
        strengthenAnim,
        MAX
    }
    private enum eStrengthenObjName
    {
        None = -1,
        number,
        MAX
    }
    /// <summary>
    /// ShowStrengthenAnim returns this fixed duration whichever clip the Animator plays.
    /// </summary>
    private const float StrengthenAnimLength = 1.0f;

    /// <summary>
    /// Detail of Equipment Details
    /// </summary>
    private EquipDetailValueSetting DetailSetting;
    
    protected GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];
    protected GameObject[] m_strengthenList = new GameObject[(int)eStrengthenObjName.MAX];
    private GameObject m_dataPart;
    /// <summary>
    /// Equip Select Pack ID
    /// </summary>
    protected int Pack_ID;
    /// <summary>
    /// Scene names differ from the enum names. For example, "picture2" fills the picture slot,
    /// "L_Role_InfoDataBg" is the object that holds the detail setting component, and
    /// "L_Role_InfoDataBg2" is the strengthen animator. If a child is renamed in the scene, its
    /// case here must be renamed too.
    /// </summary>
    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "picture2":
                return (int)eObjName.picture;
            case "peopleBackGround":
                return (int)eObjName.peopleBackGround;
            case "people":
                return (int)eObjName.people;
            case "equipName":
                return (int)eObjName.equipName;
            case "equipText":
                return (int)eObjName.equipText;
            case "equip":
                return (int)eObjName.equip;
            case "L_Role_InfoDataBg":
                return (int)eObjName.detail;
            case "emptyCollider":
                return (int)eObjName.emptyCollider;
            case "role_goodmade1":
                return (int)eObjName.godMakeSuccess;
            case "role_goodmade2":
                return (int)eObjName.godMakeFail;
            case "L_Role_StrengData":
                return (int)eObjName.strengthenPart;
            case "L_Role_MakeData":
                return (int)eObjName.makePart;
            case "L_Role_InfoDataBg2":
                return (int)eObjName.strengthenAnim;
            default:
                return (int)eObjName.None;
        }
    }
    /// <summary>
    /// Applied only to children of the strengthenAnim object. "number" fills slot 0, which
    /// ShowStrengthenAnim reads.
    /// </summary>
    private int GetStrrengthenObjFromString(string inStr)
    {
        switch (inStr)
        {
            case "number":
                return (int)eStrengthenObjName.number;
            default:
                return (int)eStrengthenObjName.None;
        }
    }
    #region Net Command
    private static Dictionary<string, int> netCommands;
    #endregion
    #region Local Command
    private static Dictionary<string, int> localCommands;
    #endregion

    #region 必須實作的Function
    /// <summary>
    /// The order of steps matters. m_objectList must be filled before the strengthen children are
    /// searched under m_objectList[strengthenAnim]. DetailSetting and Pack_ID must both be set
    /// before either Setup method runs at the end.
    /// </summary>
    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        SafeManager.Instance.Set("Role_Strengthen_Evnenia_Detail", this);
        SetUpData(iDataCenter, iAttentionData, iTargetObject);

        FindGameObject(ref m_objectList, iTargetObject, null);
        this.FindGameObject<Transform>(ref m_strengthenList, m_objectList[(int)eObjName.strengthenAnim], GetStrrengthenObjFromString);

        // DetailSetting is fetched or added here, so it is never null when the Setup methods call
        // it.
        DetailSetting = m_objectList[(int)eObjName.detail].GetComponent<EquipDetailValueSetting>();
        if(DetailSetting == null)
        {
            DetailSetting = m_objectList[(int)eObjName.detail].AddComponent<EquipDetailValueSetting>();
        }
        
        // This subscription must be undone in DoDestroy, otherwise DC keeps a reference to this
        // panel after it is gone.
        DC.OnMessageHandle += OnDCMessageHandler;

        EventHandlerBtnLogic evetnHandler = m_objectList[(int)eObjName.emptyCollider].AddComponent<EventHandlerBtnLogic>();
        evetnHandler.OnClickHandler = OnFullScreenClick;

        // Unboxing to int throws if "Role_Equip_ItemSelected_PackID" was never stored, so the
        // caller must set it before this panel starts.
        Pack_ID = (int)SafeManager.Instance.Get("Role_Equip_ItemSelected_PackID", null);
        Equip _temEquip = (Equip)SafeManager.Instance.Get("Role_Selected_Equip", null);

        // canEvo takes precedence over canEnch. If the equipment has neither flag, no part is
        // opened and no detail data is filled.
        if (_temEquip.canEvo)
        {
            m_objectList[(int)eObjName.makePart].SendMessage(EffectStatus.ButtonDown.ToString());
            SetupMakeDetailData();
        }
        else if (_temEquip.canEnch)
        {
            m_objectList[(int)eObjName.strengthenPart].SendMessage(EffectStatus.ButtonDown.ToString());
            SetupStrengthenDetailData();
        }
    }
    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
    }
    public void DoDestroy()
    {
        DC.OnMessageHandle -= OnDCMessageHandler;
    }
    private void OnDCMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {

        switch (iMsgCode)
        {
            case (int)MsgCode.LST_Equip_All:
                break;
            case (int)MsgCode.ST_LocalStorage:
                break;
        }
    }
    
    #endregion

    /// <summary>
    /// Shows the collider and disables GUI touch. Every call should be matched by
    /// HideEmptyCollider, which reverses both, or touch stays disabled.
    /// </summary>
    public void ShowEmptyCollider()
    {
        m_objectList[(int)eObjName.emptyCollider].SetActive(true);
        TeldatiaGUIManager.Instance.SetTouchStatus(false);
    }

    public void HideEmptyCollider()
    {
        m_objectList[(int)eObjName.emptyCollider].SetActive(false);
        TeldatiaGUIManager.Instance.SetTouchStatus(true);
    }

    /// <summary>
    /// call animator.play Criticle or Normal.
    /// </summary>
    /// <param name="_critical">true=criticle;false=normal effect.</param>
    /// <param name="iValue">need impact number.</param>
    public float ShowStrengthenAnim(bool _critical, sbyte iValue)
    {
        // The horizontal texture offset is iValue / 12. For example, iValue 3 gives an offset of
        // 0.25 and iValue 0 gives 0.
        Vector2 v2 = new Vector2(((float)iValue) / 12.0f, 0f);
        // Slot 0 is the "number" child. Reading Renderer.material gives that renderer its own
        // material instance, so the offset affects only this object.
        m_strengthenList[0].GetComponent<Renderer>().material.SetTextureOffset("_MainTex", v2);

        float _length = StrengthenAnimLength;
        var anim = m_objectList[(int)eObjName.strengthenAnim].GetComponent<Animator>();
        if (_critical)
        {
            anim.Play("criticle");
        }
        else
        {
            anim.Play("normal");
        }
        // The caller can wait this long before continuing. The value does not come from the clip's
        // real length.
        return _length;
    }

    /// <summary>
    /// hide the make result effect.
    /// </summary>
    public void HideMakeAnim()
    {
        m_objectList[(int)eObjName.godMakeSuccess].SetActive(false);
        m_objectList[(int)eObjName.godMakeFail].SetActive(false);
    }

    /// <summary>
    /// show the make result effect.
    /// true=success；false=fail；
    /// </summary>
    public void ShowMakeAnim(bool _result)
    {
        // Only one effect is switched on and the other is left as it was, so HideMakeAnim should
        // run before a new result is shown.
        if (_result)
        { 
            m_objectList[(int)eObjName.godMakeSuccess].SetActive(true); 
        }
        else 
        { 
            m_objectList[(int)eObjName.godMakeFail].SetActive(true); 
        }
    }

    /// <summary>
    /// turn on the Strengthen effect.
    /// </summary>
    public void ShowStrengthenPart()
    {
        // Unity SendMessage calls the method named "ButtonDown" on the components of this object.
        // The data is refreshed every time the part is shown.
        m_objectList[(int)eObjName.strengthenPart].SendMessage(EffectStatus.ButtonDown.ToString());
        SetupStrengthenDetailData();
    }

    /// <summary>
    /// turn off the Strengthen effect.
    /// </summary>
    public void HideStrengthenPart()
    {
        // Only sends "ButtonUp"; the detail data is left as it is.
        m_objectList[(int)eObjName.strengthenPart].SendMessage(EffectStatus.ButtonUp.ToString());
    }

    /// <summary>
    /// turn on the MakePart.
    /// </summary>
    public void ShowMakePart()
    {
        m_objectList[(int)eObjName.makePart].SendMessage(EffectStatus.ButtonDown.ToString());
        SetupMakeDetailData();
    }

    /// <summary>
    /// turn off the MakePart.
    /// </summary>
    public void HideMakePart()
    {
        m_objectList[(int)eObjName.makePart].SendMessage(EffectStatus.ButtonUp.ToString());
    }

    /// <summary>
    /// Shows the current values only, with no comparison against a next level or rank.
    /// </summary>
    public void SetupEquipDetailData()
    {
        // If the pack no longer holds this equipment, the copy stored in SafeManager when it was
        // selected is used instead.
        Equip _equip = DC.GetEquip(Pack_ID);
        if (_equip == null)
        { _equip = (Equip)SafeManager.Instance.Get("Role_Selected_Equip", null); }
        GameObject[] _team = { m_objectList[(int)eObjName.picture] };
        // The icon load runs as a coroutine. The callback writes _team[0] back into the picture
        // slot, so the slot holds whatever object ChangeIconList leaves in the array.
        TeldatiaThread.Start(ChangeIconList(new string[] { _equip.detail.assetMiddleIcon.ToString() }, _team, true, () => 
        { m_objectList[(int)eObjName.picture] = _team[0]; }));

        // The wearer's name label and its background are shown only while some character is using
        // the equipment.
        if (_equip.user != null)
        {
            m_objectList[(int)eObjName.people].SetActive(true);
            ChangeText(DC.GetGameText(eGameText.EQUIP_USING, _equip.user.detail.name.ToString()), ref m_objectList[(int)eObjName.people]);
            m_objectList[(int)eObjName.peopleBackGround].SetActive(true);
        }
        else
        {
            m_objectList[(int)eObjName.people].SetActive(false);
            m_objectList[(int)eObjName.peopleBackGround].SetActive(false);
        }

        DetailSetting.SetStaticData(
            DC.GetGameText(eGameText.EVO_LEVEL),
            DC.GetGameText(eGameText.HIT),
            DC.GetGameText(eGameText.BLOCK),
            DC.GetGameText(eGameText.ENCH_LEVEL),
            DC.GetGameText(eGameText.DODGE),
            DC.GetGameText(eGameText.HURT)
            );

        // Equipment parts other than Weapon, Armor and BloodJade get an empty type label.
        string _type = GetMainTypeString((eItemType)_equip.equip_parts);

        DetailSetting.SetEquipData(
            _equip.detail.name,
            _type,
            _equip.equipValue.ToString(),
            _equip.detail.rank.ToString(),
            DC.GetGameText(eGameText.DIVIDE, _equip.equip_lv, _equip.detail.maxLV),
            "0",
            "0",
            "0",
            "0"
            );

        // Property values are cast to int, so any fraction is dropped before display.
        DetailSetting.SetPropertyValue(_equip.detail.propertyType1.propertyTypeID, ((int)_equip.detail.propertyValue1).ToString());
        DetailSetting.SetPropertyValue(_equip.detail.propertyType2.propertyTypeID, ((int)_equip.detail.propertyValue2).ToString());
    }

    /// <summary>
    /// setup the equipment data when doing strengthen.
    /// </summary>
    public void SetupStrengthenDetailData()
    {
        Equip _equip = DC.GetEquip(Pack_ID);
        if (_equip == null)
        { _equip = (Equip)SafeManager.Instance.Get("Role_Selected_Equip", null); }
        GameObject[] _team = { m_objectList[(int)eObjName.picture] };
        TeldatiaThread.Start(ChangeIconList(new string[] { _equip.detail.assetMiddleIcon.ToString() }, _team, true, () =>
        { m_objectList[(int)eObjName.picture] = _team[0]; }));
        if (_equip.user != null)
        {
            m_objectList[(int)eObjName.people].SetActive(true);
            ChangeText(DC.GetGameText(eGameText.EQUIP_USING, _equip.user.detail.name.ToString()), ref m_objectList[(int)eObjName.people]);
            m_objectList[(int)eObjName.peopleBackGround].SetActive(true);
        }
        else
        {
            m_objectList[(int)eObjName.people].SetActive(false);
            m_objectList[(int)eObjName.peopleBackGround].SetActive(false);
        }

        // The next level is taken from a temporary copy of the equipment. The result holds the
        // differences between the next level and the current one, and each is formatted by
        // CompareGoodOrBad.
        Equip _nextLevelEquip = _equip.GetNextLevelTempEquip();
        EquipCom1pareResult _result = _nextLevelEquip.CompareEquip(_equip);

        DetailSetting.SetStaticData(
           DC.GetGameText(eGameText.EVO_LEVEL),
           DC.GetGameText(eGameText.HIT),
           DC.GetGameText(eGameText.BLOCK),
           DC.GetGameText(eGameText.ENCH_LEVEL),
           DC.GetGameText(eGameText.DODGE),
           DC.GetGameText(eGameText.HURT)
           );

        string _type = GetMainTypeString((eItemType)_equip.equip_parts);

        // At max level, for example 10 of 10, only "lv/max" is shown. Below it, for example 4 of
        // 10, the "4/10" text is wrapped in the good format with a gain of 1.
        string _level = (_equip.equip_lv == _equip.detail.maxLV) ? 
            DC.GetGameText(eGameText.DIVIDE, _equip.equip_lv, _equip.detail.maxLV) :
            DC.GetGameText(eGameText.COMPARE_EQUIP_GOOD,
            DC.GetGameText(eGameText.DIVIDE, _equip.equip_lv, _equip.detail.maxLV),
            1);

        DetailSetting.SetEquipData(
            _equip.detail.name,
            _type,
            CompareGoodOrBad(_equip.equipValue, _result.equipValue),
            _equip.detail.rank.ToString(),
            _level,
            "0",
            "0",
            "0",
            "0"
            );

        DetailSetting.SetPropertyValue(_equip.detail.propertyType1.propertyTypeID,
            CompareGoodOrBad((int)_equip.detail.propertyValue1, (int)_result.propertyValue1));
        
        DetailSetting.SetPropertyValue(_equip.detail.propertyType2.propertyTypeID,
            CompareGoodOrBad((int)_equip.detail.propertyValue2, (int)_result.propertyValue2));
    }

    /// <summary>
    /// setup the equipment data when doing upgrade.
    /// </summary>
    public void SetupMakeDetailData()
    {
        Equip _equip = DC.GetEquip(Pack_ID);
        if (_equip == null)
        { _equip = (Equip)SafeManager.Instance.Get("Role_Selected_Equip", null); }
        GameObject[] _team = { m_objectList[(int)eObjName.picture] };
        TeldatiaThread.Start(ChangeIconList(new string[] { _equip.detail.assetMiddleIcon.ToString() }, _team, true, () =>
        { m_objectList[(int)eObjName.picture] = _team[0]; }));
        if (_equip.user != null)
        {
            m_objectList[(int)eObjName.people].SetActive(true);
            ChangeText(DC.GetGameText(eGameText.EQUIP_USING, _equip.user.detail.name.ToString()), ref m_objectList[(int)eObjName.people]);
            m_objectList[(int)eObjName.peopleBackGround].SetActive(true);
        }
        else
        {
            m_objectList[(int)eObjName.people].SetActive(false);
            m_objectList[(int)eObjName.peopleBackGround].SetActive(false);
        }

        // The next rank is compared the same way, but by rank instead of level.
        Equip _nextRankEquip = _equip.GetNextRankTempEquip();
        EquipCom1pareResult _result = _nextRankEquip.CompareEquip(_equip);

        // This switch matches GetMainTypeString and likewise leaves the label empty for other
        // parts.
        string _type = String.Empty;

        switch (_equip.equip_parts)
        {
            case (int)eItemType.Weapon:
                _type = DC.GetGameText(eGameText.ATK);
                break;
            case (int)eItemType.Armor:
                _type = DC.GetGameText(eGameText.DEF);
                break;
            case (int)eItemType.BloodJade:
                _type = DC.GetGameText(eGameText.HP);
                break;
        }

        DetailSetting.SetStaticData(
        DC.GetGameText(eGameText.EVO_LEVEL),
        DC.GetGameText(eGameText.HIT),
        DC.GetGameText(eGameText.BLOCK),
        DC.GetGameText(eGameText.ENCH_LEVEL),
        DC.GetGameText(eGameText.DODGE),
        DC.GetGameText(eGameText.HURT)
        );

        // The rank is shown as a gain of 1, and the level column shows the equip_lv of the
        // next-rank copy instead of the current level.
        DetailSetting.SetEquipData(
            _equip.detail.name,
            _type,
            CompareGoodOrBad(_equip.equipValue, _result.equipValue),
            DC.GetGameText(eGameText.COMPARE_EQUIP_GOOD, _equip.detail.rank, 1),
            _nextRankEquip.equip_lv.ToString(),
            "0",
            "0",
            "0",
            "0"
            );

        //properyType1 is old but not the same with new.properyType1 or new properyType2
        if (_equip.detail.propertyType1.propertyTypeID != _nextRankEquip.detail.propertyType1.propertyTypeID &&
            _equip.detail.propertyType1.propertyTypeID != _nextRankEquip.detail.propertyType2.propertyTypeID)
        {
            // A property that the next rank drops is shown as losing all of its value. For
            // example, an old value of 40 gives CompareGoodOrBad(40, -40), which uses the bad
            // format.
            DetailSetting.SetPropertyValue(_equip.detail.propertyType1.propertyTypeID,
                CompareGoodOrBad((int)_equip.detail.propertyValue1, (-1 * (int)_equip.detail.propertyValue1)));
        }
        //properyType2 is old but not the same with new.properyType1 or new properyType2
        if (_equip.detail.propertyType2.propertyTypeID != _nextRankEquip.detail.propertyType1.propertyTypeID &&
            _equip.detail.propertyType2.propertyTypeID != _nextRankEquip.detail.propertyType2.propertyTypeID)
        {
            DetailSetting.SetPropertyValue(_equip.detail.propertyType2.propertyTypeID,
                CompareGoodOrBad((int)_equip.detail.propertyValue2, (-1 * (int)_equip.detail.propertyValue2)));
        }
        
        // Properties of the next rank are shown with the current values paired by slot, so slot 1
        // uses propertyValue1 and the slot-1 difference even when the type ID has changed.
        DetailSetting.SetPropertyValue(_nextRankEquip.detail.propertyType1.propertyTypeID,
            CompareGoodOrBad((int)_equip.detail.propertyValue1, (int)_result.propertyValue1));
        DetailSetting.SetPropertyValue(_nextRankEquip.detail.propertyType2.propertyTypeID,
            CompareGoodOrBad((int)_equip.detail.propertyValue2, (int)_result.propertyValue2));
    }

    /// <summary>
    /// compareValue is a difference, not a new total. With oldValue 120: a compareValue of 15 gives
    /// the good text with 120 and 15, 0 gives "120", and -5 gives the bad text with 120 and -5.
    /// </summary>
    protected string CompareGoodOrBad(int oldValue, int compareValue)
    {
        string _result;
        if (compareValue > 0)
        {
            _result = DC.GetGameText(eGameText.COMPARE_EQUIP_GOOD, oldValue, compareValue);
        }
        else if (compareValue == 0)
        {
            _result = oldValue.ToString();
        }
        else
        {
            _result = DC.GetGameText(eGameText.COMPARE_EQUIP_BAD, oldValue, compareValue);
        }
        return _result;
    }

    private void OnFullScreenClick(int iValue)
    {
    }

    /// <summary>
    /// Gives the ATK, DEF or HP label for the three known parts, and an empty string for any other
    /// part.
    /// </summary>
    private string GetMainTypeString(eItemType iPart)
    {
        string _result = string.Empty;
        switch (iPart)
        {
            case eItemType.Weapon:
                _result = DC.GetGameText(eGameText.ATK);
                break;
            case eItemType.Armor:
                _result = DC.GetGameText(eGameText.DEF);
                break;
            case eItemType.BloodJade:
                _result = DC.GetGameText(eGameText.HP);
                break;
        }
        return _result;
    }
}
