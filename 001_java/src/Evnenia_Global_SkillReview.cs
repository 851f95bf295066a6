/*
 * Shows a skill, or a formation when element 0 of the "Global_SkillReview" array is not a
 * SkillData, with name, description, level text and icon. Once the icon has loaded, IsComplete
 * sends ButtonOver to the target object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Adh介面：Skill物件
/// </summary>
public class Evnenia_Global_SkillReview : Evnenia_Base_Display, IDataCenterAdhesives
{
	private enum eObjName
	{
		None	= -1,
		icon,
		iconName,
		skillLevel,
		msgText,
		MAX,
	}

	private SkillData m_skill;
	private Formation m_formation;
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
		SetUpData(iDataCenter, string.Empty, iTargetObject);

		// Element 0 is a SkillData or a Formation; element 1, read only when the array has exactly
		// two entries, is the level text for a skill.
		object[] t_ = (object[])SafeManager.Instance.Get("Global_SkillReview");
		m_skill = t_[0] as SkillData;
		if(m_skill != null)
		{
			string t_skillLvName = string.Empty;
			if (t_.Length == 2)
			{
				t_skillLvName = t_[1] as string;
			}
			
			FindGameObject(ref m_objectList, iTargetObject);
			DisplayDetail(t_skillLvName);
		}
		else
		{
			// Any element 0 that is not a SkillData is taken as a Formation.
			m_formation = t_[0] as Formation;
			FindGameObject(ref m_objectList, iTargetObject);
			DisplayDetailFormation();
		}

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
		ITeldatiaAssetModule assetModule = TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>() as ITeldatiaAssetModule;
		if (assetModule != null)
		{
			assetModule.UnloadAll();
		}
		// Clears the handed-over data after the assets are unloaded.
		SafeManager.Instance.Remove("Global_SkillReview");
	}

	/// <summary>
	/// 字串轉enum
	/// </summary>
	/// <param name="iObjName">傳入"_"後的字串</param>
	protected sealed override int GetEnumFromString(string iObjName)
	{
		switch (iObjName)
		{
		case "icon":		return (int)eObjName.icon;
		case "iconName":	return (int)eObjName.iconName;
		// The scene's titleText object carries the level text.
		case "titleText":	return (int)eObjName.skillLevel;
		case "msgText":		return (int)eObjName.msgText;
		default:			return (int)eObjName.None;
		}
	}


	#region	---	Detail	---
	/// <summary>
	/// 顯示Skill詳情
	/// </summary>
	/// <param name="iSkillLevel">"第?層"文字</param>
	private void	DisplayDetail (string iSkillLevel)
	{
		ChangeText(m_skill.name, ref m_objectList[(int)eObjName.iconName], false);
		ChangeText(m_skill.description, ref m_objectList[(int)eObjName.msgText], false);
		ChangeText(iSkillLevel, ref m_objectList[(int)eObjName.skillLevel], false);

		TeldatiaThread.Start(ChangeIconList(new string[]{ m_skill.assetLittleIcon }, new GameObject[]{ m_objectList[(int)eObjName.icon] }, true, IsComplete));
	}
	
	private void DisplayDetailFormation()
	{
		// The name is wrapped in the game text chosen by the formation's quality type, cast to
		// eEquipQuality.
		ChangeText(DC.GetGameText(GetEquipQualityColor((eEquipQuality)m_formation.detail.quality.qualityTypeID),m_formation.detail.name), ref m_objectList[(int)eObjName.iconName], false);
		ChangeText(m_formation.detail.description, ref m_objectList[(int)eObjName.msgText], false);
		ChangeText(DC.GetGameText(eGameText.LEVEL,m_formation.detail.Level), ref m_objectList[(int)eObjName.skillLevel], false);
		
		// Unlike the skill icon, this passes false as the isSameTransform flag.
		TeldatiaThread.Start(ChangeIconList(new string[]{ m_formation.detail.assetLittleIcon }, new GameObject[]{ m_objectList[(int)eObjName.icon] }, false, IsComplete));
	}
	#endregion

	#region - IsComplete -
	private void IsComplete()
	{
		TargetObject.SendMessage(EffectStatus.ButtonOver.ToString());
	}
	#endregion
}
