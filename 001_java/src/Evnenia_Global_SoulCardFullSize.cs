/*
 * Shows a soul card's full-size image for the id stored under "Global_SoulCardFullSize". A texture
 * the soul card service already returns is shown at once. Otherwise a loading tip is shown while
 * the image is requested. A missing id or a failed request sends ButtonUp to the exit collider.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Adh介面：SoulCardFullSight物件
/// </summary>
public class Evnenia_Global_SoulCardFullSize : Evnenia_Base_Display, IDataCenterAdhesives
{
	/// <summary>
	/// Condition passed when picking a random NPC tip for the loading message.
	/// </summary>
	private const int TIPS_CLUSTER_ID = 7;

	private enum eObjName
	{
		None	= -1,
		soulCard,
		exitBtn,
		MAX,
	}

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
		SetUpData(iDataCenter, string.Empty, null);

		FindGameObject<Transform>(ref m_objectList, iTargetObject);

		DisplaySoulCard();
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
		// Only the key is cleared; no assets are unloaded here.
		SafeManager.Instance.Remove("Global_SoulCardFullSize");
	}

	/// <summary>
	/// 字串轉enum
	/// </summary>
	/// <param name="iObjName">傳入"_"後的字串</param>
	protected sealed override int GetEnumFromString(string iObjectName)
	{
		switch (iObjectName)
		{
		// soulBigCardBg is the textured card; emptyCollider serves as the exit button.
		case "soulBigCardBg"		: return (int)eObjName.soulCard;
		case "emptyCollider":		return (int)eObjName.exitBtn;
		default:					return (int)eObjName.None;
		}
	}


	#region	---	SoulCard	---
	/// <summary>
	/// 顯示魂卡大圖
	/// </summary>
	private void	DisplaySoulCard()
	{
		// -1 when no id was stored, which leads to the exit branch unless a texture is returned
		// for it.
		int t_cardId = (int)SafeManager.Instance.Get("Global_SoulCardFullSize", -1);

		Texture t_card = DC.soulCardService.GetFullSizeCard(t_cardId);
		// The card object is activated only once a texture is available.
		System.Action<Texture> t_changeCard = (_iTexture) =>
		{
			m_objectList[(int)eObjName.soulCard].SetActive(true);
			m_objectList[(int)eObjName.soulCard].renderer.material.mainTexture = _iTexture;
		};
		System.Action t_exit = () =>
		{
			m_objectList[(int)eObjName.exitBtn].SendMessage(EffectStatus.ButtonUp.ToString(), SendMessageOptions.DontRequireReceiver);
		};
		if (t_card != null)
		{
			t_changeCard.Invoke(t_card);
		}
		else if (t_cardId == -1)
		{
			t_exit.Invoke();
		}
		else
		{
			NpcChatData t_npcChat = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, TIPS_CLUSTER_ID);
			string t_msg = (t_npcChat == null ? string.Empty : t_npcChat.context);
			DC.GetDialogController().ShowLoading(t_msg);
		    System.Action<Texture> t_getFullSizeCardResult = (_iTexture) =>
		    {
				// Loading is closed before either outcome.
				DC.GetDialogController().CloseLoading();
		        if (_iTexture != null)
		        {
					t_changeCard.Invoke(_iTexture);
		        }
		        else
		        {
					t_exit.Invoke();
				}
			};
			DC.soulCardService.RequestFullSizeCard(t_cardId, t_getFullSizeCardResult);
		}
	}
	#endregion
}
