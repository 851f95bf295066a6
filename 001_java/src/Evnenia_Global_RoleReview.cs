/*
 * Fills a role detail panel from a Partner handed over under the "Global_RoleReview" key. DoStart
 * looks up the named child objects, writes the fixed labels, then the partner's stats, experience
 * ring and icon slots. Skill, combo skill, equipment and soul card slots are filled through
 * SetIconField. An optional click flag decides there whether each slot opens a further review.
 * DoDestroy unloads assets and clears the key, so the data must be stored again before the next
 * opening.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Adh界面：Role詳細資訊
/// </summary>
public class Evnenia_Global_RoleReview : Evnenia_Base_Display, IDataCenterAdhesives
{
	private const int DEFAULT_SKILL_INDEX	= 0;	// 寫死角色只會有一種技能

	/// <summary>
	/// Members from picture to roleTypeText are indices into m_objectList.
	/// weaponField..bloodJadeField and soulCardField1..3 must stay consecutive, because SetAssets
	/// reaches them by adding a slot number: equips[1] lands on armorField.
	/// </summary>
	private enum eObjName
	{
		None	= -1,
		picture,
		lv,
		expBar,

		name,
		hpText,
		hp,
		atkText,
		atk,
		defText,
		def,
		hitText,
		hit,
		blockText,
		block,
		dodgeText,
		dodge,
		critText,
		crit,
		powerText,
		power,

		equipText,
		skillText,
		comboSkillText,
		soulCardText,

		weaponField,
		armorField,
		bloodJadeField,

		skillField,
		comboField,

		soulCardField1,
		soulCardField2,
		soulCardField3,

		type,
		roleTypeText,
		MAX,
	}

	/// <summary>
	/// Indices of the child objects inside one icon slot, matched by GetEnumFromSubObjString when
	/// SetIconField looks them up.
	/// </summary>
	private enum eObjNameIcon
	{
		None	= -1,
		iconField,
		iconFrame,
		iconName,
		MAX,
	}

	private Partner m_partner;
	/// <summary>
	/// When false, every filled icon slot has its collider disabled and gets no OpenReviewBtnLogic
	/// target.
	/// </summary>
	private bool m_isCanClick;
	private GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];


	#region	---	介面方法	---
	/// <summary>
	/// 初始化畫面
	/// </summary>
	/// <param name="iTargetObject">需要綁定的物件(此方法會處理)</param>
	/// <param name="iDataCenter">資料中心指標</param>
	/// <param name="iAttentionData">關注的資料索引(可傳空字串)</param>
	public void	DoStart (GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{
		// No target object is passed here; the panel objects are looked up by FindGameObject only
		// once a partner is known.
		SetUpData(iDataCenter, string.Empty, null);

		// Element 0 is the Partner; an optional element 1 is the click flag.
		object[] t_ = (object[])SafeManager.Instance.Get("Global_RoleReview");
		m_partner = (Partner)t_[0];
		// Without a partner the method returns before any object lookup, so nothing on the panel
		// is filled.
		if (m_partner == null)
		{
			return;
		}

		FindGameObject(ref m_objectList, iTargetObject);
		// A one-element array means clickable; otherwise element 1 must be a bool or the cast
		// throws.
		m_isCanClick = (t_.Length == 1 ? true : (bool)t_[1]);

		DisplayStatic();
		// Labels first, then values; DisplayDetail also starts the asynchronous icon loads.
		DisplayDetail();
	}

	/// <summary>
	/// 取得資料用方法(但不破壞完整度)
	/// </summary>
	/// <param name="iTargetObject">需要綁定的物件(此方法會處理)</param>
	/// <param name="iDataCenter">資料中心指標</param>
	/// <param name="iAttentionData">關注的資料索引(可傳空字串)</param>
	public void	DoGetMethod (GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{
	}
	#endregion

	/// <summary>
	/// 破壞本IDataCenterAdhesives時
	/// </summary>
	public void DoDestroy()
	{
		// Asks the asset module, when one is registered, to unload all assets before the
		// handed-over data is dropped.
		ITeldatiaAssetModule assetModule = TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>() as ITeldatiaAssetModule;
		if (assetModule != null)
		{
			assetModule.UnloadAll();
		}
		SafeManager.Instance.Remove("Global_RoleReview");
	}
	protected sealed override int GetEnumFromString(string iObjectName)
	{
		switch (iObjectName)
		{
		case "picture":			return (int)eObjName.picture;
		case "lv":				return (int)eObjName.lv;
		case "expBar":			return (int)eObjName.expBar;

		case "name":			return (int)eObjName.name;
		case "hpText":			return (int)eObjName.hpText;
		case "hp":				return (int)eObjName.hp;
		case "atkText":			return (int)eObjName.atkText;
		case "atk":				return (int)eObjName.atk;
		case "defText":			return (int)eObjName.defText;
		case "def":				return (int)eObjName.def;
		case "hitText":			return (int)eObjName.hitText;
		case "hit":				return (int)eObjName.hit;
		case "blockText":		return (int)eObjName.blockText;
		case "block":			return (int)eObjName.block;
		case "dodgeText":		return (int)eObjName.dodgeText;
		case "dodge":			return (int)eObjName.dodge;
		case "critText":		return (int)eObjName.critText;
		case "crit":			return (int)eObjName.crit;
		case "powerText":		return (int)eObjName.powerText;
		case "power":			return (int)eObjName.power;

		case "equipText":		return (int)eObjName.equipText;
		case "skillText":		return (int)eObjName.skillText;
		case "comboSkillText":	return (int)eObjName.comboSkillText;
		case "soulCardText":	return (int)eObjName.soulCardText;


		case "weaponField":		return (int)eObjName.weaponField;
		case "armorField":		return (int)eObjName.armorField;
		case "bloodJadeField":	return (int)eObjName.bloodJadeField;

		case "skillField":		return (int)eObjName.skillField;
		case "comboField":		return (int)eObjName.comboField;

		case "soulCardField1":	return (int)eObjName.soulCardField1;
		case "soulCardField2":	return (int)eObjName.soulCardField2;
		case "soulCardField3":	return (int)eObjName.soulCardField3;

		// The scene object is named typeText but fills the type slot, which DisplayDetail uses for
		// the two equipment types.
		case "typeText":		return (int)eObjName.type;
		case "roleTypeText":	return (int)eObjName.roleTypeText;
		// Any other child name maps to None (-1), which lies outside m_objectList's range.
		default:				return (int)eObjName.None;
		}
	}
	private int	GetEnumFromSubObjString (string iObjectName)
	{
		switch (iObjectName)
		{
		case "iconField":	return (int)eObjNameIcon.iconField;
		case "iconFrame":	return (int)eObjNameIcon.iconFrame;
		case "iconName":	return (int)eObjNameIcon.iconName;
		default:			return (int)eObjNameIcon.None;
		}
	}


	#region	---	DetailDisplay	---
	/// <summary>
	/// 顯示靜態文字
	/// </summary>
	private void	DisplayStatic ()
	{
		ChangeText(DC.GetGameText(eGameText.HP), ref m_objectList[(int)eObjName.hpText], false);
		ChangeText(DC.GetGameText(eGameText.ATK), ref m_objectList[(int)eObjName.atkText], false);
		ChangeText(DC.GetGameText(eGameText.DEF), ref m_objectList[(int)eObjName.defText], false);
		ChangeText(DC.GetGameText(eGameText.HIT), ref m_objectList[(int)eObjName.hitText], false);
		ChangeText(DC.GetGameText(eGameText.BLOCK), ref m_objectList[(int)eObjName.blockText], false);
		ChangeText(DC.GetGameText(eGameText.DODGE), ref m_objectList[(int)eObjName.dodgeText], false);
		// The crit label uses the HURT game text.
		ChangeText(DC.GetGameText(eGameText.HURT), ref m_objectList[(int)eObjName.critText], false);

		ChangeText(DC.GetGameText(eGameText.EQUIP), ref m_objectList[(int)eObjName.equipText], false);
		ChangeText(DC.GetGameText(eGameText.SKILL), ref m_objectList[(int)eObjName.skillText], false);
		ChangeText(DC.GetGameText(eGameText.SUPER_SKILL), ref m_objectList[(int)eObjName.comboSkillText], false);
		ChangeText(DC.GetGameText(eGameText.SOUL_CARD), ref m_objectList[(int)eObjName.soulCardText], false);
		// POWER is formatted with one empty argument.
		ChangeText(DC.GetGameText(eGameText.POWER, string.Empty), ref m_objectList[(int)eObjName.powerText], false);
	}
	/// <summary>
	/// 顯示各式屬性
	/// </summary>
	private void	DisplayDetail ()
	{

		ChangeText(m_partner.lv.ToString(), ref m_objectList[(int)eObjName.lv], false);
		ChangeText(m_partner.detail.name, ref m_objectList[(int)eObjName.name], false);
		ChangeText(m_partner.hp.ToString(), ref m_objectList[(int)eObjName.hp], false);
		ChangeText(m_partner.attack.ToString(), ref m_objectList[(int)eObjName.atk], false);
		ChangeText(m_partner.defense.ToString(), ref m_objectList[(int)eObjName.def], false);
		ChangeText(m_partner.hit.ToString(), ref m_objectList[(int)eObjName.hit], false);
		ChangeText(m_partner.block.ToString(), ref m_objectList[(int)eObjName.block], false);
		ChangeText(m_partner.dodge.ToString(), ref m_objectList[(int)eObjName.dodge], false);
		ChangeText(m_partner.crit.ToString(), ref m_objectList[(int)eObjName.crit], false);
		ChangeText(m_partner.GetPower().ToString(), ref m_objectList[(int)eObjName.power], false);

		ChangeText(m_partner.detail.description, ref m_objectList[(int)eObjName.roleTypeText], false);
		// Reads the type of equip slots 0 and 1; an empty slot shows an empty string, as SetAssets
		// allows empty slots.
		ChangeText(DC.GetGameText(eGameText.DIVIDE,
			m_partner.equips[0] != null ? m_partner.equips[0].detail.type.type : string.Empty,
			m_partner.equips[1] != null ? m_partner.equips[1].detail.type.type : string.Empty), ref m_objectList[(int)eObjName.type], false);

		// Both run after the text fields and read m_objectList as filled in DoStart.
		SetExpBar();
		SetAssets();
	}

	/// <summary>
	/// 設定經驗條
	/// </summary>
	private void	SetExpBar ()
	{
		// 設定進度條
		TeldatiaCustomRing expRing = m_objectList[(int)eObjName.expBar].GetComponent<TeldatiaCustomRing>();
		if (expRing != null)
		{
			// expPercen is a percentage: 45 becomes a progress of 0.45.
			expRing.progress = m_partner.expPercen / 100.0f;
		}
	}
	/// <summary>
	/// 設定Icon
	/// </summary>
	private void	SetAssets ()
	{
		// 頭像
		TeldatiaThread.Start(ChangeIconList(new string[]{ m_partner.detail.assetPortrait }, new GameObject[]{ m_objectList[(int)eObjName.picture] }, false, null));

		// Field

		SkillData skill = m_partner.baseSkill[DEFAULT_SKILL_INDEX];
		// Null when no combo skill is active; the combo slot then only has its collider disabled.
		ComboSkillData comboSkill = m_partner.GetActiveComboSkill();
		Equip[] equips = m_partner.equips;
		SoulCard[] soulCards = m_partner.soulCard;

		// 技能 必有
		SetIconField(m_objectList[(int)eObjName.skillField], skill.name, skill.assetLittleIcon, true, string.Empty, OpenReviewBtnLogic.eTarget.GoToSkillReview, skill, m_partner.baseSkill[DEFAULT_SKILL_INDEX].levelName);
		// 連擊技 可無
		if (comboSkill != null)
		{
			SetIconField(m_objectList[(int)eObjName.comboField], comboSkill.name, comboSkill.assetLittleIcon, false, comboSkill.quality.assetQualitySoulBack, OpenReviewBtnLogic.eTarget.GoToComboSkillReview, comboSkill);
		}
		else
		{
			m_objectList[(int)eObjName.comboField].GetComponent<BoxCollider>().enabled = false;
		}

		// 裝備
		for (int i = 0; i < equips.Length; i++)
		{
			if (equips[i] != null)
			{
				SetIconField(m_objectList[(int)eObjName.weaponField + i], equips[i].detail.name, equips[i].detail.assetLittleIcon, false, equips[i].detail.quality.assetQualityBack, OpenReviewBtnLogic.eTarget.GoToEquipReview, equips[i]);
			}
			else
			{
				m_objectList[(int)eObjName.weaponField + i].GetComponent<BoxCollider>().enabled = false;
			}
		}

		// 可開啟數 1 2
		for (int i = 0; i < soulCards.Length; i++)
		{
			// A slot whose unlock level is above the partner's level is hidden entirely:
			// unlockLevel 20 with lv 15 hides it, while lv 20 shows it.
			if (DC.GetSoulCardSpaceData(i).unlockLevel > m_partner.lv)
			{
				m_objectList[(int)eObjName.soulCardField1 + i].SetActive(false);
			}
			else if (soulCards[i] != null)
			{
				SetIconField(m_objectList[(int)eObjName.soulCardField1 + i], soulCards[i].detail.name, soulCards[i].detail.assetLittleIcon, false, soulCards[i].detail.quality.assetQualitySoulBack, OpenReviewBtnLogic.eTarget.GoToSoulCardReview, soulCards[i]);
			}
			else
			{
				// Unlocked but empty: the slot stays visible with no icon and cannot be clicked.
				m_objectList[(int)eObjName.soulCardField1 + i].GetComponent<BoxCollider>().enabled = false;
			}
		}
	}
	/// <summary>
	/// Fills one icon slot: the name text, an optional icon and frame, then clickability. iArgs are
	/// handed to OpenReviewBtnLogic for the review it opens.
	/// </summary>
	private void	SetIconField (GameObject iIconRootObj, string iIconName, string iIconAssetId, bool isSameTransform, string iFrameAssetId, OpenReviewBtnLogic.eTarget iBtnTarget, params object[] iArgs)
	{
		GameObject[] t_objs = new GameObject[(int)eObjNameIcon.MAX];
		FindGameObject(ref t_objs, iIconRootObj, GetEnumFromSubObjString);

		ChangeText(iIconName, ref t_objs[(int)eObjNameIcon.iconName], false);
		// An empty asset id skips that load.
		if (iIconAssetId != string.Empty)
		{
			TeldatiaThread.Start(ChangeIconList(new string[]{ iIconAssetId }, new GameObject[]{ t_objs[(int)eObjNameIcon.iconField] }, isSameTransform, null));
		}
		if (iFrameAssetId != string.Empty)
		{
			TeldatiaThread.Start(ChangeIconList(new string[]{ iFrameAssetId }, new GameObject[]{ t_objs[(int)eObjNameIcon.iconFrame] }, false, null));
		}

		// Set on every call, so the slot's clickability always follows m_isCanClick.
		iIconRootObj.GetComponent<BoxCollider>().enabled = m_isCanClick;
		if (!m_isCanClick)
		{
			return;
		}
		// Only reached when clickable; the slot object must carry an OpenReviewBtnLogic component.
		OpenReviewBtnLogic logic = iIconRootObj.GetComponent<OpenReviewBtnLogic>();
		logic.Target	= iBtnTarget;
		logic.SetObjects(iArgs);
	}
	#endregion
}
