/*
 * Sends a review button's click to the matching detail view. CustomLogic switches on Target,
 * stores the objects given through SetObjects under a SafeManager key, and then calls ChangeView.
 * GoToGoodsReview looks up a bag item by the first object's id, rewrites Target and the objects to
 * the concrete review case, and calls CustomLogic again. Player reviews and full-size soul cards
 * may first have to wait for data: they show a loading tip and send a command or request, then
 * finish in OnMessageHandle or a texture callback. Those read m_object again, so SetObjects must
 * run before the click and must not change while waiting.
 */
#pragma warning disable 219

using UnityEngine;
using System;
using System.Linq;


public class OpenReviewBtnLogic : ButtonCustomLogic
{
    public enum eTarget
    {
        None,
        GoToPlayerReview,
        GoToRoleReview,
        GoToSkillReview,
        GoToComboSkillReview,
        GoToEquipReview,
        GoToSoulCardReview,
        GoToItemReview,
        GoToGoodsReview,
        GoToSoulCardFullSize,
        GoToVipItemReview,
        GoToSixFrameBoxRevies,
        GoToFuYingPlayerReview,
    }

	/// <summary>
	/// Picks the branch CustomLogic takes. GoToGoodsReview overwrites it with the concrete target,
	/// so after a goods click it holds the equip, item, soul card or skill target.
	/// </summary>
	public eTarget Target 
	{
		get; set;
	}

	/// <summary>
	/// Arguments for the chosen target; their layout depends on Target. For player reviews, [0] is
	/// the player id and [1] is the eSubFunction value that OpenPlayerReview(int) switches on.
	/// </summary>
	private object[] m_object;
	public void SetObjects( params object[] iArgs )
	{
		m_object = iArgs;
	}

	private IDataForGUI m_dc = null;
	/// <summary>
	/// Lazily fetches the data center from DataModule on first use and returns the cached one
	/// afterwards.
	/// </summary>
	private IDataForGUI DC
	{
		get 
		{ 
			return m_dc = (m_dc == null) ? DataModule.GetDataCenterForGUI() : m_dc;
			
		}
	}

	/// <summary>
	/// iArgs is not read; every branch works only from Target and m_object.
	/// </summary>
	public override void CustomLogic( params object[] iArgs )
	{
		switch(Target)
		{
		case eTarget.GoToPlayerReview:
			
			// The whole array is stored, and OpenPlayerReview then reads the id and the origin
			// from it.
			SafeManager.Instance.Set("Global_PlayerReview", m_object);
			OpenPlayerReview();

			break;

		case eTarget.GoToRoleReview:

			SafeManager.Instance.Set("Global_RoleReview", m_object);	
			TeldatiaGUIManager.Instance.ChangeView("TInfo3", string.Empty, string.Empty, "View", "V_View_Role_TInfo3", false, false);

			break;

		case eTarget.GoToSkillReview:

			SafeManager.Instance.Set("Global_SkillReview", m_object);
			TeldatiaGUIManager.Instance.ChangeView("TInfo4", string.Empty, string.Empty, "View", "V_View_Skill_TInfo4", false, false);

			break;

		case eTarget.GoToComboSkillReview:

			// Only the first object is stored, cast to ComboSkillData. A second object is stored
			// as Partner only when its runtime type is exactly Partner.
			SafeManager.Instance.Set("Global_ComboSkillReview", (ComboSkillData)m_object[0]);
            if (m_object.Length > 1 && m_object[1].GetType().Equals(typeof(Partner)))
            {
                SafeManager.Instance.Set("Partner", (Partner)m_object[1]);
            }
			TeldatiaGUIManager.Instance.ChangeView("TInfo4", string.Empty, string.Empty, "View", "V_View_ComboSkill_TInfo4", false, false);

			break;

		case eTarget.GoToEquipReview:

			// Only the first object is stored, as an Equip, and not the whole array.
			SafeManager.Instance.Set("Global_EquipReview", (Equip)m_object[0]);
			TeldatiaGUIManager.Instance.ChangeView("TInfo4", string.Empty, string.Empty, "View", "V_View_Equip_TInfo4", false, false);

			break;

		case eTarget.GoToSoulCardReview:

			SafeManager.Instance.Set("Global_SoulCardReview", m_object);		
			TeldatiaGUIManager.Instance.ChangeView("TInfo4", string.Empty, string.Empty, "View", "V_View_SoulCard_TInfo4", false, false);

			break;

		case eTarget.GoToItemReview:

			// The flag defaults to true, so the item view opens unless the flag has been stored as
			// false.
			bool isBoxOk = (bool)SafeManager.Instance.Get("BE_Items_ShowBox_OK", true);
			
			if(isBoxOk)
			{		
				SafeManager.Instance.Set("Global_ItemReview", m_object);
				TeldatiaGUIManager.Instance.ChangeView("TInfo4", string.Empty, string.Empty, "View", "V_View_Item_TInfo4", false, false);
            }

            break;

        case eTarget.GoToGoodsReview:
            {
                // The first object is a goods id, and the item's goods type decides which review
                // branch handles it.
                BagGoods bagGoods = EquipItemProxy.GetGoods((int)m_object[0]);

                switch (bagGoods.GetGoodsType())
                {
                    case eItemType.Weapon:
                    case eItemType.Armor:
                    case eItemType.BloodJade:
                        {
                            // Weapons, armor and blood jade all go to the equip branch, with the
                            // item itself as the only object.
                            Target = eTarget.GoToEquipReview;
                            SetObjects((Equip)bagGoods);

                            break;
                        }

                    case eItemType.Item:
                        {
                            Target = eTarget.GoToItemReview;
                            SetObjects((Item)bagGoods);

                            break;
                        }

                    case eItemType.SoulCard:
                        {
                            Target = eTarget.GoToSoulCardReview;
                            SoulCard tempS = (SoulCard)bagGoods;

                            // A soul card with ATK, DEF and HP all at zero gets the maximum stats
                            // of the SoulCardData with the same id, written into the card object
                            // itself. If no data matches, the stats stay zero.
                            if (tempS.ATK == 0 && tempS.DEF == 0 && tempS.HP == 0)
                            {
                                IDataForGUI dc = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForGUI;
                                SoulCardData data = (from dc1 in dc.GetSoulCardFormSoureData()
                                                     where dc1.soulCardID == tempS.id
                                                     select dc1).FirstOrDefault();
                                if (data != null)
                                {
                                    tempS.ATK = data.maxATK;
                                    tempS.DEF = data.maxDEF;
                                    tempS.HP = data.maxHP;
                                }
                            }

                            // Keeps the caller's options at indexes 1 to 3 and fills the missing
                            // ones with true, false, true. For example, objects {id, false} become
                            // {card, false, false, true}.
                            SetObjects(tempS,
                                       (m_object.Length < 2) ? true: m_object[1],
                                       (m_object.Length < 3) ? false : m_object[2],
                                       (m_object.Length < 4) ? true : m_object[3]);

                            break;
                        }

                    // Formation goods open the skill review view with the formation as the only
                    // object.
                    case eItemType.Formation:
                        {
                            Target = eTarget.GoToSkillReview;
                            SetObjects((Formation)bagGoods);

                            break;
                        }
                }

                // Re-enters CustomLogic, which now takes the branch chosen above with the
                // rewritten objects.
                CustomLogic();
                break;
            }
			
        case eTarget.GoToSoulCardFullSize:

            // The first object is read as the soul card id.
            ShowFullSizeCard();
			break;

		case eTarget.GoToVipItemReview:
			// Uses the same Global_ItemReview key as the item review, but opens the VIP item view
			// on TInfo3 and skips the box flag check.
			SafeManager.Instance.Set("Global_ItemReview", m_object);
			TeldatiaGUIManager.Instance.ChangeView("TInfo3", string.Empty, string.Empty, "View", "V_View_ItemVIP_TInfo3", false, false);
			break;

		case eTarget.GoToSixFrameBoxRevies:
			SafeManager.Instance.Set("Global_SixFrameBoxRevies", m_object);
			TeldatiaGUIManager.Instance.ChangeView("TInfo4", string.Empty, string.Empty, "Global", "V_Global_ItemBox_TInfo4", false, false);
			break;
        case eTarget.GoToFuYingPlayerReview:// 符印歷史記錄戰鬥
            SafeManager.Instance.Set("Global_PlayerReview", m_object);
            OpenFuYingPlayerReview();
            break;

		default:
			// Reached for None and for any Target without a case.
			TeldatiaDebug.Log(typeof(SoulBtnLogic).ToString() +" of the "+ gameObject.name +" has not target.");
			break;
		}
	}


	/// <summary>
	/// With no objects, it opens the player's own view. Otherwise, cached details for the id in
	/// m_object[0] open the view at once. If there are none, it subscribes OnMessageHandle, shows a
	/// loading tip and executes WuYingPlayerDeital with the id, and message 75 later opens the
	/// view.
	/// </summary>
	private void OpenPlayerReview()
	{
		if (m_object == null)
		{
			TeldatiaGUIManager.Instance.ChangeView("TInfo2", string.Empty, string.Empty, "View", "V_View_Player_Self_TInfo2", false, false);
		}
		else
		{
			int tempID = (int)m_object[0];
			var tempDeital = DC.GetOtherPlayerDeital(tempID);

			if (tempDeital != null)
			{
				OpenPlayerReview((int)m_object[1]);
			}
			else
			{
				DC.OnMessageHandle += this.OnMessageHandle;

				var tempNpcStruct = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)4);
				// An empty tip is used when no NPC line is returned.
				string tipsText = (tempNpcStruct == null) ? string.Empty : tempNpcStruct.context;
				DC.GetDialogController().ShowLoading(tipsText);

				TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(WuYingPlayerDeital).ToString(), new object[]{tempID});
			}
		}

	}

    /// <summary>
    /// Follows the same flow as OpenPlayerReview, but checks the cached replay packet data for the
    /// id instead. On a miss it sends FuYingWagerPlayerDetailCommand with the id and two zero
    /// bytes, and the reply arrives as message 249.
    /// </summary>
    private void OpenFuYingPlayerReview()
    {
        if (m_object == null)
        {
            TeldatiaGUIManager.Instance.ChangeView("TInfo2", string.Empty, string.Empty, "View", "V_View_Player_Self_TInfo2", false, false);
        }
        else
        {
            int tempID = (int)m_object[0];
            var tempDeital = DC.fuYingService.GetReplayPacketData(tempID);

            if (tempDeital != null)
            {
                // The origin value in m_object[1] picks which player view opens.
                OpenPlayerReview((int)m_object[1]);
            }
            else
            {
                // A refused reply leaves the handler subscribed; it is removed before it is added again.
                DC.OnMessageHandle -= this.OnMessageHandle;
                DC.OnMessageHandle += this.OnMessageHandle;

                var tempNpcStruct = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)5);
                string tipsText = (tempNpcStruct == null) ? string.Empty : tempNpcStruct.context;
                DC.GetDialogController().ShowLoading(tipsText);

                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuYingWagerPlayerDetailCommand).ToString(), new object[] { tempID,(byte)0,(byte)0 });
            }
        }
    }
    /// <summary>
    /// FuYing, Friend and Mail open the plain player view, and WuYing opens the other-player view.
    /// Any other value opens nothing.
    /// </summary>
    private void OpenPlayerReview(int iOriginate)
    {
        switch (iOriginate)
        {
			case (int) eSubFunction.FuYing:
			case (int) eSubFunction.Friend:
			case (int) eSubFunction.Mail:
                TeldatiaGUIManager.Instance.ChangeView("TInfo2", string.Empty, string.Empty, "View", "V_View_Player_TInfo2", false, false);
                
                    break;

			case (int) eSubFunction.WuYing:
                TeldatiaGUIManager.Instance.ChangeView("TInfo2", string.Empty, string.Empty, "View", "V_View_Player_Another_TInfo2", false, false);
                
                    break;
        }
    }

	/// <summary>
	/// Handles data center messages while a player detail request is pending. Other codes are
	/// ignored, and the handler stays subscribed until a handled case removes it.
	/// </summary>
	private void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
	{
		switch(iMsgCode)
		{
		// Closes loading, opens the view and unsubscribes, so later detail replies don't reopen
		// it.
		case 75: // Get Other player detail
			DC.GetDialogController().CloseLoading();
			OpenPlayerReview((int)m_object[1]);
			DC.OnMessageHandle -= this.OnMessageHandle;
			break;
        case 249: // fuyingReplay OK
            {
                DC.GetDialogController().CloseLoading();
               
                // The first payload item is a result code. Loading closes in every case, but only
                // result 0 opens the view.
                int result = (int)iObject[0];
                if (result == 0)
                {
                    OpenPlayerReview((int)m_object[1]);
                    DC.OnMessageHandle -= this.OnMessageHandle;
                }
            }
            break;
		}
	}


    /// <summary>
    /// Opens the full-size card view once its texture is available. A cached texture goes straight
    /// to the callback; otherwise a loading tip shows and the service calls back later. A null
    /// texture only closes the loading dialog.
    /// </summary>
    private void ShowFullSizeCard()
    {
        Action<Texture> callback = (iTexture) =>
        {
            DC.GetDialogController().CloseLoading();

            if(iTexture != null)
            {
                // The card id, not the texture, is what gets stored for the view.
                SafeManager.Instance.Set("Global_SoulCardFullSize", (int)m_object[0]);
                TeldatiaGUIManager.Instance.ChangeView("TInfo4", string.Empty, string.Empty, "View", "V_View_SoulBigCard_TInfo4", false, false);
            }
        };

        var result = DC.soulCardService.GetFullSizeCard((int)m_object[0]);

        if(result == null)
        {
            // 名牌大小圖顯示等待訊息
            var tempNpcStruct = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)7);
            string tipsText = (tempNpcStruct == null) ? string.Empty : tempNpcStruct.context;
            DC.GetDialogController().ShowLoading(tipsText);

            // 設定名牌大小圖回調
            DC.soulCardService.RequestFullSizeCard((int)m_object[0], callback);
        }
        else
        {
            // Goes through the same callback as the requested case, so both paths close loading
            // and store the id in the same way.
            callback(result);
        }
    }
}
