/*
 * Holds the player's game data for the client and serves it to both screens and game logic. At
 * start it downloads and parses every data table into an object cache, links rows across tables
 * from the DataRelative file, builds lookup tables, and then creates the service objects that most
 * properties and methods here forward to. Currency-like items such as money, ecoin and soul stones
 * are read and changed through a small cache of Item objects, each with its own cap. Server times
 * arrive as millisecond counts and are converted with a fixed eight-hour offset and a measured gap
 * to the server clock. A ReLogin message destroys the services, reloads the GameManager scene,
 * checks the server version and resets every module.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Implements both IDataForGUI and IDataForLogic, so screens and game logic share one instance.
/// Most members forward to a service object that SettingService creates, so reading them before
/// Start reaches that call meets null services.
/// </summary>
public class DataModule : TeldatiaModule, IDataForGUI, IDataForLogic
{
	#region GeneralFields

	public string account { get; set; }

	public string password { get; set; }

	public int playerID { get; set; }

	public string playerName { get; set; }

	public string playerTmpName { get; set; }

	public int RequestCatCoinCost { get; set; }

	#endregion // GeneralFields

	#region ValueItemFields

	/// <summary>
	/// Upper limits passed to AddValueItemAmount, which clips positive changes to them. For
	/// example, 999999990 money plus 20 ends at 999999999.
	/// </summary>
	private const int MAX_MONEY = 999999999;
	private const int MAX_SOUL_STONE = 999999999;
	private const int MAX_PRESTIGE = 999999999;
	private const int MAX_ENERGY = 999999;
	private const int MAX_ACTIVE_BOLL = 999999999;
	private const int MAX_SPIRIT_POWER = 999999999;
	public const int HERO_03_JIANG_JIN = 100003;

	// Messages the response modules send to DataModule: the eMsgCode the listening screens handle.
	public const int SET_PLAYER_NAME_RESPONSE = (int)eMsgCode.OnSetUserNameRes;             //payload (SetUserNameResPacket)
	public const int SET_GUIDE_PROGRESS_RESPONSE = (int)eMsgCode.OnSetTeachingProgressRes;  //payload (SetTeachingProgressResPacket)
	public const int UPDATE_MAIL_LIST_END = (int)eMsgCode.MailGetListByType;                //payload (eMailType)
	public const int EVENT_REFRESH_FRIEND_MAIL_LIST = (int)eMsgCode.MailFriendResult;       //payload (error_code, result)
	public const int EVENT_OPEN_MAIL_PARCEL = (int)eMsgCode.MailOpenParcel;                 //payload (mailSerialID, reply)
	public const int REFRESH_FUNCTION_EXCLAMAION = (int)eMsgCode.UpdateHomePageMessageCount;
	public const int REFRESH_FUYING_DATA = (int)eMsgCode.FuYingUpdateListView;                //the player's own battle list arrived (Evnenia_FuYing_List shows it)
	public const int REFRESH_FUYING_QUEST_DATA = (int)eMsgCode.FuYingRewardRes;             //payload (errorCode, battle serial)
	public const int FUYING_CHANLLENGE_APPLY_RES = (int)eMsgCode.FuYingChallengeApplyRes;   //payload (errorCode)
	public const int SET_WAGER_INFO = (int)eMsgCode.FuYingWagerList;                        //payload (errorCode)
	public const int FUYING_WAGER_RES = (int)eMsgCode.FuYingWagerAction;                    //payload (errorCode, ecoins still needed)
	public const int LEAVE_REPLAY = (int)eMsgCode.FuYingFinghtingReplayResPonseOverTime;

	/// <summary>
	/// Messages the chat and dialog screens broadcast, under the eMsgCode numbers of the same events.
	/// </summary>
	public enum MethodType
	{
		StartChat = eMsgCode.FightingChatReady,      //the chat view is up: the stage and the opening story wait for it
		InChat = eMsgCode.FightingChatContinue,
		OutChat = eMsgCode.FightingChatEnd,
		Press_Any_Key = eMsgCode.IsSkipDialogue,        //payload (bool skip)
		PlayShowOffViewAnimation = eMsgCode.ShowOffOver,
	}
	/// <summary>
	/// Set only by the LineGetMyProfile callback and polled each frame by Start on mobile; reset to
	/// false at the top of Start.
	/// </summary>
	private bool isLineSDKEnd;

	/// <summary>
	/// Reads a value item's amount through the mValueItem cache. A cached Item is read directly, a
	/// cached null entry is dropped and the lookup retried, and a cache miss asks itemService and
	/// caches the result only when it is not null. A missing item reads as 0 and is not cached, so
	/// the next read asks itemService again.
	/// </summary>
	private int GetValueItemAmount(int iItemID)
	{
		if (mValueItem.ContainsKey(iItemID) == true)
		{
			if (mValueItem[iItemID] == null)
			{
				mValueItem.Remove(iItemID);
				return GetValueItemAmount(iItemID);
			}

			return mValueItem[iItemID].amount;
		}

		Item _Item = itemService.GetItem(iItemID);
		if (_Item == null)
		{
			return 0;
		}
		mValueItem.Add(iItemID, _Item);
		return _Item.amount;
	}

	/// <summary>
	/// Applies a signed change to a value item and returns the amount afterwards. A negative iAdd
	/// goes through RemoveItem, which can drop the item from the pack. A positive iAdd is added and
	/// then capped at iMax.
	/// </summary>
	private int AddValueItemAmount(int iItemID, int iAdd, int iMax)
	{
		if (mValueItem.ContainsKey(iItemID) == false)
		{
			// GetItem can return null; the null entry is handled just below.
			mValueItem.Add(iItemID, GetItem(iItemID));
		}

		Item _Item = mValueItem[iItemID];
		// When no Item exists for the id, an Item with only its id set is added through AddItems
		// and the whole call is repeated on the cache it then finds.
		if (_Item == null)
		{
			mValueItem.Remove(iItemID);
			Item[] _Items = new Item[1];
			_Items[0] = new Item() { id = iItemID };

			AddItems(_Items);
			return AddValueItemAmount(iItemID, iAdd, iMax);
		}

		if (iAdd < 0)
		{
			// RemoveItem takes a positive amount, hence the sign flip: AddMoney(-30) removes 30.
			RemoveItem(_Item, -1 * iAdd);
		}
		else
		{
			_Item.amount += iAdd;
			// Energy and spirit power are passed maxEnergy and maxSpiritPower but skip this clamp,
			// so rewards can push them above those maxima.
			if (iItemID != (int)eItemTypeFlags.energy &&
				iItemID != (int)eItemTypeFlags.spiritPower)
			{
				_Item.amount = Mathf.Min(iMax, _Item.amount);
			}
		}

		// _Item is not null here, so this returns the amount after the change. After a removal
		// that took a visibleInPack item to zero or below, it is the value left on the removed
		// object, e.g. 5 minus 8 returns -3.
		return _Item == null ? 0 : _Item.amount;
	}

	/// <summary>錢錢</summary>
	public int money
	{
		get
		{
			return GetValueItemAmount((int)eItemTypeFlags.money);
		}
	}

	/// <summary>增減錢錢</summary>
	/// <param name="iAdd">增減量</param>
	/// <returns>增減後金額</returns>
	public int AddMoney(int iAdd)
	{
		// Returns the new money amount; the cap and the removal rules are those of
		// AddValueItemAmount.
		return AddValueItemAmount((int)eItemTypeFlags.money, iAdd, MAX_MONEY);
	}

	/// <summary>貓幣</summary>
	public int ecoin
	{
		get
		{
			return GetValueItemAmount((int)eItemTypeFlags.ecoin);
		}
	}

	/// <summary>增減貓幣</summary>
	/// <param name="iCoin">增減量</param>
	/// <param name="iIsAddVipExp">是否要把扣除的貓幣轉為VipExp</param>
	/// <returns>增減後貓幣</returns>
	public int AddECoin(int iCoin, bool iIsAddVipExp = false)
	{
		iIsAddVipExp = false;
		int oldCoin = ecoin;
		int fixCoin = AddValueItemAmount((int)eItemTypeFlags.ecoin, iCoin, MAX_MONEY);
		// oldCoin now holds the old balance minus the new one, so it is negative when coins were
		// gained: 100 before and 130 after gives -30.
		oldCoin -= fixCoin;

		if (oldCoin < 0 && iIsAddVipExp == true)
		{
			vipExp += Mathf.Abs(oldCoin);
		}

		// Every ecoin change, gain or spend, sends PlayerInfoChange to the global player info view
		// so the shown balance refreshes.
		TeldatiaModuleManager.Instance.SendMessage(typeof(Evnenia_Global_PlayerInfo).ToString(), (int)eMessageFromGameLogic.PlayerInfoChange);
		
		return fixCoin;
	}

	/// <summary>魂石</summary>
	public int soulStone
	{
		get
		{
			return GetValueItemAmount((int)eItemTypeFlags.soulStone);
		}
	}

	/// <summary>增減魂石</summary>
	/// <param name="iSoulStone">增減量</param>
	/// <returns>增減後魂石</returns>
	public int AddSoulStone(int iSoulStone)
	{
		return AddValueItemAmount((int)eItemTypeFlags.soulStone, iSoulStone, MAX_SOUL_STONE);
	}

	/// <summary>聲望</summary>
	public int prestige
	{
		get
		{
			return GetValueItemAmount((int)eItemTypeFlags.prestige);
		}
	}

	/// <summary>增減聲望</summary>
	/// <param name="iPrestige">增減量</param>
	/// <returns>增減後聲望</returns>
	public int AddPrestige(int iPrestige)
	{
		return AddValueItemAmount((int)eItemTypeFlags.prestige, iPrestige, MAX_PRESTIGE);
	}

	/// <summary>行動力</summary>
	public int energy
	{
		get
		{
			return GetValueItemAmount((int)eItemTypeFlags.energy);
		}
	}

	/// <summary>增減行動力</summary>
	/// <param name="iEnergy">增減量</param>
	/// <returns>增減後行動力</returns>
	public int AddEnergy(int iEnergy)
	{
		// The new amount is also passed to LocalNotification_PORPG.SetCurrentEnergy, so every
		// energy change goes through there as well.
		int _Amount = AddValueItemAmount((int)eItemTypeFlags.energy, iEnergy, maxEnergy);
		LocalNotification_PORPG.instance.SetCurrentEnergy(_Amount);
		return _Amount;
	}

	/// <summary>精神力</summary>
	public int spiritPower
	{
		get
		{
			return GetValueItemAmount((int)eItemTypeFlags.spiritPower);
		}
	}

	/// <summary>增減精神力</summary>
	/// <param name="iSpiritPower">增減量</param>
	/// <returns>增減後精神力</returns>
	public int AddSpiritPower(int iSpiritPower)
	{
		int _Amount = AddValueItemAmount((int)eItemTypeFlags.spiritPower, iSpiritPower, maxSpiritPower);
		return _Amount;
	}

	/// <summary>活力豆</summary>
	public int activeBoll
	{
		get
		{
			return GetValueItemAmount((int)eItemTypeFlags.activeBoll);
		}
	}

	/// <summary>增減活力豆</summary>
	/// <param name="iActiveBoll">增減量</param>
	/// <returns>增減後活力豆</returns>
	public int AddActiveBoll(int iActiveBoll)
	{
		return AddValueItemAmount((int)eItemTypeFlags.activeBoll, iActiveBoll, MAX_ACTIVE_BOLL);
	}

	/// <summary>增減靈魂碎片</summary>
	/// <param name="iFragmentAmount">增減量</param>
	/// <returns>增減後魂石</returns>
	public int AddSoulCardFragment(int iFragmentAmount)
	{
		// The cap argument is the isHeap value of the fragment's ItemData row. If no row has that
		// id, data is null and reading isHeap throws a NullReferenceException.
		ItemData data = GetItemFormSoureData((int)eItemTypeFlags.soulCardFragment);
		return AddValueItemAmount((int)eItemTypeFlags.soulCardFragment, iFragmentAmount, data.isHeap);
	}

	private long mNextEnergyTime { get; set; }
	private DateTime mRemainRecoverEnergyTime;// 下一次恢復的時間

	/// <summary>
	/// Setting the server millisecond timestamp also stores its converted local DateTime, which
	/// remainRecoverEnergyTime measures against Now.
	/// </summary>
	public long nextEnergyTime
	{
		get
		{
			return mNextEnergyTime;
		}
		set
		{
			mNextEnergyTime = value;
			mRemainRecoverEnergyTime = ConvertLongToDateTime(mNextEnergyTime);
		}
	}
	/// <summary>
	/// 恢復精力剩餘時間
	/// </summary>
	public TimeSpan remainRecoverEnergyTime
	{
		get
		{
			TimeSpan _GapTime = mRemainRecoverEnergyTime - Now;
			// Once the recovery moment has passed the gap is negative. Subtracting it from itself
			// clamps it to zero and logs a warning, so callers never see a negative countdown.
			if (_GapTime.TotalMilliseconds < 0)
			{
				_GapTime -= _GapTime;
				TeldatiaDebug.LogWarning("remainRecoverEnergyTime is less than zero!");
			}
			return _GapTime;
		}
	}

	/// <summary>恢復精力時間</summary>
	public long nextEnergyGap { get; set; }

	/// <summary>玩家VIP等級</summary>
	public byte vip { get; set; }

	private int mVipExp;

	/// <summary>玩家VIP經驗</summary>
	public int vipExp
	{
		get { return mVipExp; }
		// Setting experience lets vipService.SetVIPLevel recompute vip. If the level changed, the
		// rise in freeActiveSoulCardAmount between the old and new VIPData rows is added to the
		// soul card service's free activations; for example, 2 at the old level and 5 at the new
		// adds 3. A drop in level adds nothing.
		set
		{
			mVipExp = value;
			byte _VIPLV = vip;
			vipService.SetVIPLevel();

			if (_VIPLV != vip)
			{
				VIPData _OldVIPData = GetVIPData(_VIPLV);
				VIPData _NewVIPData = GetVIPData(vip);
				int _ActiveSoulCardChangeAmount = _NewVIPData.freeActiveSoulCardAmount - _OldVIPData.freeActiveSoulCardAmount;
				if (_ActiveSoulCardChangeAmount > 0)
				{
					soulCardService.FreeActivateAmount += (byte)_ActiveSoulCardChangeAmount;
				}
			}
		}
	}

	/// <summary>玩家經驗最大精力</summary>
	public int maxEnergy
	{
		get
		{
			// Reads the PlayerLevelData row for the current playerLevel. Before SettingService has
			// run, playerService is null and the value is 0; the next three properties follow the
			// same pattern.
			if (playerService != null)
			{
				return playerService.GetPlayerLevelData(playerLevel).maxEnergy;
			}

			return 0;
		}
	}
	/// <summary>玩家經驗可達到的最大精神力</summary>
	public int maxSpiritPower
	{
		get
		{
			if (playerService != null)
			{
				return playerService.GetPlayerLevelData(playerLevel).maxSpiritPower;
			}

			return 0;
		}
	}
	/// <summary>玩家升級後獲得的體力</summary>
	public int LevelUpRecoverEnergy
	{
		get
		{
			if (playerService != null)
			{
				return playerService.GetPlayerLevelData(playerLevel).lvUpAp;
			}

			return 0;
		}
	}

	/// <summary>玩家可達到的最大隨從等級</summary>
	public int maxPartnerLevel
	{
		get
		{
			if (playerService != null)
			{
				return playerService.GetPlayerLevelData(playerLevel).partnerLevelMax;
			}

			return 0;
		}
	}

	/// <summary>登入次數</summary>
	public byte loginCount { get; set; }

	public int playerIcon { get; set; }

	/// <summary>玩家等級</summary>
	public int playerLevel { get; set; }

	/// <summary>玩家經驗值</summary>
	public int playerExp { get; set; }

	public int playerMaxExp
	{
		get
		{
			// Unlike the level properties above it has no null check, so it needs playerService to
			// exist already.
			return playerService.GetLevelMaxExp(playerLevel);
		}
	}

	/// <summary>近幾天內有活動的次數，若連續三天以上無遊戲登入，登入遊戲時，會+1</summary>
	public byte playerActiveScore { get; set; }

	/// <summary>每日跟好友聊天的次數</summary>
	public short chat_count_daily { get; set; }

	/// <summary>今日送出的邀請數</summary>
	public short invite_count { get; set; }

	/// <summary>
	/// (接受他人餽贈+接受貓貓蟲人氣度+登入領取) 今日總計
	/// 實際數目請看 GameTextID_Data
	/// </summary>
	public short get_gift_count_daily { get; set; }

	#endregion // ValueItemFields

	#region EquipFields
	
	/// <summary>身上的裝備</summary>
	public Equip[] equips
	{
		get
		{
			// Pure forwarding to equipService; like the other forwarding members below, it only
			// works after SettingService has created the services.
			return equipService.equips;
		}
		set
		{
			equipService.equips = value;
		}
	}

	/// <summary>用裝備類型與隨從取的全部或單一陣營裝備</summary>
	/// <param name="iFlags">裝備類型(OR)</param>
	/// <param name="iPartner">null=全部陣營,!null=單一陣營</param>
	/// <returns></returns>
	public Equip[] GetEquips(eDataTypeFlags iFlags, Partner iPartner = null)
	{
		return equipService.GetEquips(iFlags, iPartner);
	}

	/// <summary>用隨從取的全部裝備</summary>
	/// <param name="iPack">流水號</param>
	public Equip[] GetPartnerEquips(int iPack)
	{
		return equipService.GetPartnerEquips(iPack);
	}

	/// <summary>取得身上的裝備</summary>
	/// <param name="iPackID">流水號</param>
	/// <returns></returns>
	public Equip GetEquip(int iPackID)
	{
		return equipService.GetEquip(iPackID);
	}

	/// <summary>增加多個裝備</summary>
	/// <param name="iEquips">增加的裝備</param>
	public void AddEquips(Equip[] iEquips)
	{
		equipService.AddEquips(iEquips);
	}

	public EquipBaseData GetEquipSourceData(int iEquipID)
	{
		return equipService.GetEquipSourceData(iEquipID);
	}

	/// <summary>取得液體單價</summary>
	/// <param name="iRank">稀有度</param>
	/// <param name="iQuality">品質</param>
	public int GetEnchCost(sbyte iRank, int iEquipLevel, sbyte iQuality)
	{
		return enchService.GetEnchCost(iRank, iEquipLevel, iQuality);
	}

	/// <summary>本日裝備進化免費次數</summary>
	public int evolvChanceForFree
	{
		get
		{
			return enchService.evolvChanceForFree;
		}
	}

	#endregion // EquipFields

	#region SoulCardFields

	/// <summary>靈魂卡</summary>
	public SoulCard[] soulCards
	{
		get
		{
			return soulCardService.soulCards;
		}
		set
		{
			soulCardService.soulCards = value;
		}
	}

	public SoulCard[] GetPartnerSoulCards(int iPartner)
	{
		return soulCardService.GetPartnerSoulCards(iPartner);
	}

	/// <summary>取得靈魂卡</summary>
	public SoulCard[] GetSoulCards(eSoulCardDataTypeFlags iFlags, SoulCard[] iSoulCard = null)
	{
		return soulCardService.GetSoulCards(iFlags, iSoulCard);
	}

	/// <summary>取得靈魂卡</summary>
	/// <param name="iPackID">流水號</param>
	public SoulCard GetSoulCard(int iPackID)
	{
		return soulCardService.GetSoulCard(iPackID);
	}

	/// <summary>透過靈魂卡編號取得靈魂卡</summary>
	public SoulCard[] GetSoulCardWithCardID(int iCardID)
	{
		return soulCardService.GetSoulCardWithCardID(iCardID);
	}

	public int drawCardWithCoin
	{
		get
		{
			return soulCardService.drawCardWithCoin;
		}
		set
		{
			soulCardService.drawCardWithCoin = value;
		}
	}

	public SoulCard preDrawCard
	{
		get
		{
			return soulCardService.preDrawCard;
		}
		set
		{
			soulCardService.preDrawCard = value;
		}
	}

	public bool isAutoSellCard
	{
		get
		{
			return soulCardService.isAutoSellCard;
		}
		set
		{
			soulCardService.isAutoSellCard = value;
		}
	}

	public SoulCardSpaceData GetSoulCardSpaceData(int iIndex)
	{
		return soulCardService.GetSoulCardSpaceData(iIndex);
	}

	public bool RemoveSoulCard(int iPackID)
	{
		return soulCardService.RemoveSoulCard(iPackID);
	}

	public SoulCardData[] GetSoulCardFormSoureData()
	{        
        SoulCardData[] _SoulCardDatas = LoadSourceData<SoulCardData>();
        return _SoulCardDatas;
	}
    
	/// <summary>
	/// 透過靈魂卡編號取得靈魂卡原始資料
	/// </summary>
	public SoulCardData GetSoulCardFormSoureData(int iSoulCardID)
	{
		SoulCardData[] _SoulCardDatas = LoadSourceData<SoulCardData>();
		// Linear search over the whole table on every call: the first row with the id wins, and
		// null means no match.
		SoulCardData _SoulCardData = _SoulCardDatas.Where(_SoulCard => _SoulCard.soulCardID == iSoulCardID).FirstOrDefault();
		return _SoulCardData;
	}

	public ComboSkillData GetComboSkillFormSoureData(int iComboSkillID)
	{
		ComboSkillData[] _ComboSkillDatas = LoadSourceData<ComboSkillData>();
		ComboSkillData _ComboSkillData = _ComboSkillDatas.Where(_ComboSkill => _ComboSkill.comboSkillID == iComboSkillID).FirstOrDefault();
		return _ComboSkillData;
	}

	public byte FreeActivateAmount
	{
		get
		{
			return soulCardService.FreeActivateAmount;
		}

		set
		{
			soulCardService.FreeActivateAmount = value;
		}
	}

	public byte FreeDrawCardAmount
	{
		get
		{
			return soulCardService.FreeDrawCardAmount;
		}
		set
		{
			soulCardService.FreeDrawCardAmount = value;
		}
	}

	#endregion // SoulCardFields

	#region ItemFields

	/// <summary>道具</summary>
	public Item[] items
	{
		get
		{
			return itemService.items;
		}
		set
		{
			itemService.items = value;
		}
	}

	/// <summary>用道具類型取得所有道具</summary>
	public object[] GetItems(eItemTypeFlags iItemType)
	{
		return itemService.GetItems(iItemType);
	}

	/// <summary>取得道具</summary>
	/// <param name="iItemID">道具ID</param>
	public Item GetItem(int iItemID)
	{
		return itemService.GetItem(iItemID);
	}

	/// <summary>取得道具</summary>
	/// <param name="iPackID">道具ID</param>
	public Item GetItemFormPack(int iPackID)
	{
		return itemService.GetItemFormPack(iPackID);
	}

	/// <summary>
	/// Drops the cache entry only when the service reports success, so mValueItem never keeps an
	/// Item the service has removed.
	/// </summary>
	public bool RemoveItem(int iItemID)
	{
		bool _IsSuccess = itemService.RemoveItem(iItemID);
		if (_IsSuccess == true)
		{
			mValueItem.Remove(iItemID);
		}

		return _IsSuccess;
	}

	/// <summary>
	/// Subtracts iAmount in place. An item that reaches zero or below leaves the pack through
	/// RemoveItem(id) when its detail is visibleInPack; otherwise it stays with amount 0. A null
	/// item gives false; every other case returns true, including a removal.
	/// </summary>
	private bool RemoveItem(Item iItem, int iAmount)
	{
		if (iItem == null)
		{
			return false;
		}

		iItem.amount -= iAmount;
		if (iItem.amount <= 0)
		{
			if (iItem.detail.visibleInPack == true)
			{
				RemoveItem(iItem.id);
			}
			else
			{
				iItem.amount = 0;
			}
		}

		return true;
	}

	/// <summary>道具存放空間</summary>
	/// <returns>空間大小</returns>
	public int packCount
	{
		get
		{
			return bagService.packCount;
		}
		set
		{
			bagService.packCount = value;
		}
	}

	/// <summary>目前背包中的物品件數</summary>
	public int currentPackCount { get { return bagService.currentPackCount; } }

	public void AddItems(Item[] iItems)
	{
		itemService.AddItems(iItems);
	}

	public bool RemoveItemByItemID(int iItemId, int iAmount = 1)
	{
		// Looks the item up by item id; an unknown id reaches RemoveItem as null and returns
		// false.
		Item _Item = itemService.GetItem(iItemId);
		return RemoveItem(_Item, iAmount);
	}

	public bool RemoveItemByPackID(int iItemPackId, int iAmount = 1)
	{
		// Same as RemoveItemByItemID but looks the item up by pack serial number.
		Item _Item = itemService.GetItemFormPack(iItemPackId);
		return RemoveItem(_Item, iAmount);
	}

	#endregion // ItemFields

	#region PartnerFields

	/// <summary>隨從</summary>
	public Partner[] partners
	{
		get
		{
			return partnerService.partners;
		}
		set
		{
			partnerService.partners = value;
		}
	}

	/// <summary>用流水號取得隨從</summary>
	/// <param name="iPackID">流水號</param>
	public Partner GetPartner(int iPackID)
	{
		return partnerService.GetPartner(iPackID);
	}

	#endregion // PartnerFields

	#region BattleFields

	/// <summary>戰鬥陣型</summary>
	public int[] battleArrayIDs
	{
		get
		{
			return battleService.battleArrayIDs;
		}
		set
		{
			battleService.battleArrayIDs = value;
		}
	}

	public Partner[] battleArray()
	{
		return battleService.battleArray();
	}

	/// <summary>戰鬥獲得EXP</summary>
	public int rewardEXP
	{
		get
		{
			return battleService.rewardEXP;
		}
		set
		{
			battleService.rewardEXP = value;
		}
	}

	/// <summary>戰鬥獲得Money</summary>
	public int rewardMoney
	{
		get
		{
			return battleService.rewardMoney;
		}
		set
		{
			battleService.rewardMoney = value;
		}
	}

	/// <summary>戰鬥升級隨從</summary>
	public Partner[] levelUpPartner
	{
		get
		{
			return battleService.levelUpPartner;
		}
		set
		{
			battleService.levelUpPartner = value;
		}
	}

	public void SetWuYingResultData()
	{
		wuYingService.SetWuYingResultData();
	}

	public void ApplyBattleResultData()
	{
		battleService.ApplyBattleResultData();
	}

	/// <summary>勝利或敗北</summary>
	public bool winOrLose
	{
		get { return battleService.winOrLose; }
		set { battleService.winOrLose = value; }
	}


	/// <summary>戰鬥獲得道具數量</summary>
	public int rewardItemCount
	{
		get { return battleService.rewardItemCount; }
		set { battleService.rewardItemCount = value; }
	}

	/// <summary>戰鬥獲得裝備</summary>
	public Equip[] rewardEquip
	{
		get { return battleService.rewardEquip; }
		set { battleService.rewardEquip = value; }
	}

	/// <summary>戰鬥獲得道具</summary>
	public Item[] rewardItem
	{
		get { return battleService.rewardItem; }
		set { battleService.rewardItem = value; }
	}

	/// <summary>戰鬥解鎖分頁</summary>
	public NewFunctionEvent[] newFunctionEvent
	{
		// Stored on tianMingService rather than battleService, unlike the other battle result
		// members around it.
		get { return tianMingService.tianMingNewFunctionEvents; }
		set { tianMingService.tianMingNewFunctionEvents = value; }
	}

	#endregion // BattleFields

	#region WuYingFields

	/// <summary>已挑戰五影次數</summary>
	public byte wuYingChallengeAmount
	{
		get { return wuYingService.wuYingChallengeAmount; }
		set { wuYingService.wuYingChallengeAmount = value; }
	}
	/// <summary>五影下次挑戰時間點</summary>
	public long wuYingNextChallngeTime
	{
		set { wuYingService.wuYingNextChallngeTime = value; }
	}

	public TimeSpan wuYingNextChallngeTimer
	{
		get { return wuYingService.wuYingNextChallngeTimer; }
	}

	/// <summary>五影下次獎勵時間點</summary>
	public long wuYingNextBonusTime
	{
		set { wuYingService.wuYingNextBonusTime = value; }
	}

	public TimeSpan wuYingNextBonusTimer
	{
		get { return wuYingService.wuYingNextBonusTimer; }
	}
	/// <summary>挑戰時間過遠，要消耗貓幣直接挑戰的貓幣數</summary>
	public short wuYingCoolDownCost
	{
		get { return wuYingService.wuYingCoolDownCost; }
		set { wuYingService.wuYingCoolDownCost = value; }
	}
	public short wuYingAddedChallngeCost
	{
		get { return wuYingService.wuYingAddedChallngeCost; }
		set { wuYingService.wuYingAddedChallngeCost = value; }
	}
	/// <summary>剩餘免費復仇次數</summary>
	public byte wuYingFreeRevengeAmount
	{
		get { return wuYingService.wuYingFreeRevengeAmount; }
		set { wuYingService.wuYingFreeRevengeAmount = value; }
	}
	/// <summary>是否正在讀取五影排行榜</summary>
	public bool isLoadingWuYingRankingList
	{
		get { return wuYingService.isLoadingWuYingRankingList; }
		set { wuYingService.isLoadingWuYingRankingList = value; }
	}
	/// <summary>是否正在讀取五影排行榜</summary>
	public bool isLoadingWuYingTopList
	{
		get { return wuYingService.isLoadingWuYingTopList; }
		set { wuYingService.isLoadingWuYingTopList = value; }
	}
	/// <summary>玩家目前名次</summary>
	public int selfRanking
	{
		get { return wuYingService.selfRanking; }
		set { wuYingService.selfRanking = value; }
	}
	public RankingStruct selfRankingStruct
	{
		get { return wuYingService.selfRankingStruct; }
	}
	/// <summary>排名獎勵資訊</summary>
	public WuYingRankingData wuYingRankingData
	{
		get { return wuYingService.wuYingRankingData; }
	}
	/// <summary>戰鬥報告</summary>
	public WuYingReport[] allWuYingReport
	{
		get { return wuYingService.allWuYingReport; }
		set { wuYingService.allWuYingReport = value; }
	}
	public void AddNewReport(WuYingReport[] iWuYingReport)
	{
		wuYingService.AddNewReport(iWuYingReport);
	}
	public WuYingReport[] allWuYingFastReport
	{
		get { return wuYingService.allWuYingFastReport; }
	}
	public void ClearFastReport()
	{
		wuYingService.ClearFastReport();
	}
	public void AddNewFastReport(WuYingReport[] iWuYingReport)
	{
		wuYingService.AddNewFastReport(iWuYingReport);
	}
	/// <summary>五影排行榜</summary>
	public RankingStruct[] allWuYingRankingStruct
	{
		get { return wuYingService.allWuYingRankingStruct; }
		set { wuYingService.allWuYingRankingStruct = value; }
	}
	/// <summary>是否正在讀取復仇名單</summary>
	public bool isLoadingWuYingRevengeList
	{
		get { return wuYingService.isLoadingWuYingRevengeList; }
		set { wuYingService.isLoadingWuYingRevengeList = value; }
	}
	/// <summary>復仇名單</summary>
	public RankingStruct[] allWuYingRevengeStruct
	{
		get { return wuYingService.allWuYingRevengeStruct; }
		set { wuYingService.allWuYingRevengeStruct = value; }
	}

	public void AddOtherPlayerInCache(int PID, WuYingPlayerDeitalResPacket iWuYingPlayerDeitalResPacket)
	{
		wuYingService.AddOtherPlayerInCache(PID, iWuYingPlayerDeitalResPacket);
	}
	public WuYingPlayerDeitalResPacket GetOtherPlayerDeital(int PID)
	{
		return wuYingService.GetOtherPlayerDeital(PID);
	}

	/// <summary>五影玩家資料封包</summary>
	public WuYingPvPDataPacket wuYingPvPDataPacket
	{
		get { return wuYingService.wuYingPvPDataPacket; }
		set { wuYingService.wuYingPvPDataPacket = value; }
	}
	/// <summary>要挑戰的敵人名稱</summary>
	public string enemyName { get { return wuYingService.enemyName; } set { wuYingService.enemyName = value; } }

	/// <summary>下一場地</summary>
	public SceneData wuYingSceneData
	{
		get
		{
			return wuYingService.wuYingSceneData;
		}
	}
	
	public SceneData FuYingNewSceneData
	{
		get { return fuYingService.FuYingNewSceneData; }
	}

	/// <summary>
	/// 計算目前隨從的總戰力
	/// </summary>
	/// <returns></returns>
	public int TotalPower()
	{
		// Prefers the player's own detail from the WuYing player cache, keyed by playerID. Only
		// when that entry is absent does it sum the current battle array, skipping empty slots.
		int _Power = 0;
		WuYingPlayerDeitalResPacket _MyData = GetOtherPlayerDeital(playerID);
		if (_MyData == null)
		{
			foreach (Partner _Partner in battleArray().Where(x => (x != null)))
			{
				_Power += _Partner.GetPower();
			}	
		}
		else
		{
			// Cached partner entries with partnerID 0 or below are empty slots and add nothing.
			foreach (WuYingPartnerData _Partner in _MyData.wuYingPartnerData.Where(x => x.partnerID > 0))
			{
				_Power += ((Partner)_Partner).GetPower();
			}
		}

		return _Power;
	}

    #endregion // WuYingFields

    #region 天命

	 /// <summary>可以打天命關卡編號</summary>
	public StoryDataStruct[] enabledStoryIDs
	{
		get
		{
			return tianMingService.enabledStoryIDs;
		}
		set
		{
			tianMingService.enabledStoryIDs = value;
		}
	}

	/// <summary>活動關卡資料</summary>
	public StoryData activityStoryData
	{
		get
		{
			return tianMingService.activityStoryData;
		}
	}

	/// <summary>菁英關卡資料</summary>
	public StoryData eliteStoryData
	{
		get
		{
			return tianMingService.eliteStoryData;
		}
	}

	/// <summary>日常關卡資料</summary>
	public StoryData everydayStoryData
	{
		get
		{
			return tianMingService.everydayStoryData;
		}
	}

	/// <summary>所有天命關卡模式資料</summary>
	public TianMingModeData[] allTianMingModeData
	{
		get
		{
			return tianMingService.allTianMingModeData;
		}
	}

	/// <summary>取得所有天命關卡模式資料</summary>
	/// <returns></returns>
	public TianMingModeData[] GetTianMingModeData()
	{
		return tianMingService.GetTianMingModeData();
	}

	/// <summary>挑戰的關卡編號</summary>
	public int challengeSectionID
	{
		get
		{
			return tianMingService.challengeSectionID;
		}
		set
		{
			tianMingService.challengeSectionID = value;
		}
	}

	public int[] GetEnemyIDs(int iGroupID)
	{
		return tianMingService.GetEnemyIDs(iGroupID);
	}

	/// <summary>取得關卡資料</summary>
	/// <returns>關卡資料</returns>
	public StoryData GetStoryData(int iStoryID)
	{
		return tianMingService.GetStoryData(iStoryID);
	}

	/// <summary>取得關卡資料</summary>
	/// <returns>關卡資料</returns>
	public SectionData GetSectionData(int iSectionID)
	{
		return tianMingService.GetSectionData(iSectionID);
	}

	/// <summary>伺服器端回應的章節資料</summary>
	public void AddTianMingChapterProgress(int iStroyID, GetChapterProgressByStoryIDResPacket iProgress)
	{
		tianMingService.AddTianMingChapterProgress(iStroyID, iProgress);
	}

	/// <summary>伺服器端回應的關卡資料</summary>
	public void AddTianMingSectionProgress(int iChapterID, GetSectionProgressByChapterIDResPacket iProgress)
	{
		tianMingService.AddTianMingSectionProgress(iChapterID, iProgress);
	}

	/// <summary>取得伺服器端回應的章節資料</summary>
	public GetChapterProgressByStoryIDResPacket GetChapterProgressByStoryID(int iStroyID)
	{
		return tianMingService.GetChapterProgressByStoryID(iStroyID);
	}

	/// <summary>取得伺服器端回應的關卡資料</summary>
	public GetSectionProgressByChapterIDResPacket GetSectionProgressByChapterID(int iChapterID)
	{
		return tianMingService.GetSectionProgressByChapterID(iChapterID);
	}

	/// <summary>透過StoryID取得ChapterData</summary>
	public ChapterData[] GetChapterDataWithStoryID(int iStroyID)
	{
		return tianMingService.GetChapterDataWithStoryID(iStroyID);
	}

	/// <summary>透過ChapterData取得SectionData</summary>
	public SectionData[] GetSectionDataWithChapterID(int iChapterID)
	{
		return tianMingService.GetSectionDataWithChapterID(iChapterID);
	}

	/// <summary>主頁最後一次檢視的天命關卡頁碼</summary>
	public int tianMingLastPage
	{
		get
		{
			return tianMingService.tianMingLastPage;
		}
		set
		{
			tianMingService.tianMingLastPage = value;
		}
	}

	/// <summary>天命主頁最後一次檢視的天命關卡編號</summary>
	public int tianMingLastMode
	{
		get
		{
			return tianMingService.tianMingLastMode;
		}
		set
		{
			tianMingService.tianMingLastMode = value;
		}
	}

	/// <summary>天命主頁最後一次檢視的天命關卡編號</summary>
	public int tianMingLastPartner
	{
		get
		{
			return tianMingService.tianMingLastPartner;
		}
		set
		{
			tianMingService.tianMingLastPartner = value;
		}
	}

	/// <summary>天命主頁最後一次檢視的天命關卡編號</summary>
	public int tianMingLastChapter
	{
		get
		{
			return tianMingService.tianMingLastChapter;
		}
		set
		{
			tianMingService.tianMingLastChapter = value;
		}
	}
	/// <summary>天命主頁最後一次檢視的天命章節編號</summary>
	public int tianMingLastSection
	{
		get
		{
			return tianMingService.tianMingLastSection;
		}
		set
		{
			tianMingService.tianMingLastSection = value;
		}
	}

	public bool tianMingIsNewElite
	{
		get
		{
			return tianMingService.tianMingIsNewElite;
		}
		set
		{
			tianMingService.tianMingIsNewElite = value;
		}
	}

	/// <summary>取得關卡最後一小關</summary>
	/// <returns>關卡最後一小關</returns>
	public SectionData GetLastSectionData()
	{
		return tianMingService.GetLastSectionData();
	}
	
	public StoryRequestPacket storyRequestPacket
	{
		get
		{
			return tianMingService.storyRequestPacket;
		}
		set
		{
			tianMingService.storyRequestPacket = value;
		}
	}
	
	public PVEType CurrentPVEType
	{
		get
		{
			return tianMingService.CurrentPVEType;
		}
		set
		{
			tianMingService.CurrentPVEType = value;
		}
	}
	
	public StoryResponsePacket storyResponsePacket
	{
		get
		{
			return tianMingService.storyResponsePacket;
		}
		set
		{
			tianMingService.storyResponsePacket = value;
		}
	}

	public StoryMulitRequestResPacket storyMulitRequestResPacket
	{
		get
		{
			return tianMingService.storyMulitRequestResPacket;
		}
		set
		{
			tianMingService.storyMulitRequestResPacket = value;
		}
	}

	public StoryResultRequestPacket storyResultRequestPacket
	{
		get
		{
			return tianMingService.storyResultRequestPacket;
		}
		set
		{
			tianMingService.storyResultRequestPacket = value;
		}
	}
	
	public StoryResultRequestResPacket storyResultRequestResPacket
	{
		get
		{
			return tianMingService.storyResultRequestResPacket;
		}
		set
		{
			tianMingService.storyResultRequestResPacket = value;
		}
	}

	#endregion // 天命 
	#region HomePageFields

	/// <summary>已經解鎖的功能</summary>
	public byte[] gameFunctions
	{
		get
		{
			return homePageService.gameFunctions;
		}
		set
		{
			homePageService.gameFunctions = value;
		}
	}

	/// <summary>所有還沒檢過的新功能子功能</summary>
	public List<byte> gameFunctionsNew { get; set; }

	/// <summary>是否為首次開啟的新功能</summary>
	public bool IsFunctionNew(eSubFunction ifunction)
	{
		// False when the list is null or empty, and for any function whose UnlockFunctionData has
		// tutorial equal to 1, even when that function is listed.
		if (gameFunctionsNew == null || gameFunctionsNew.Count <= 0)
		{
			return false;
		}
		if (GetSubFunctionData(ifunction).tutorial == 1) // 教學功能不顯示NEW
		{
			return false;
		}
		foreach (var functionNew in gameFunctionsNew)
		{
			if (functionNew == (byte)ifunction)
			{
				return true;
			}
		}
		return false;
	}


	/// <summary>清除首次開啟的新功能 當通過新解鎖頁時清除之</summary>
	/// <param name="iFunction">欲清除的解鎖Page編號</param>
	public void RemoveFunctionNew(eSubFunction iFunction)
	{
		// The Contains guard lets callers clear a function that was never marked new. List.Remove
		// drops only the first copy of the value.
		if (gameFunctionsNew != null && gameFunctionsNew.Contains((byte)iFunction))
		{
			gameFunctionsNew.Remove((byte)iFunction);
		}
	}

	/// <summary>取得功能開啟精簡資料</summary>
	public UnlockFunctionData GetSubFunctionData(eSubFunction iFunctionID)
	{
		return homePageService.GetSubFunctionData(iFunctionID);
	}

	/// <summary>取得主頁功能開啟精簡資料</summary>
	public UnlockFunctionData GetHomePageData()
	{
		return homePageService.GetHomePageData();
	}

	/// <summary>檢查是否能進入指定功能</summary>
	public bool CanUseSubFunction(eSubFunction iFunctionID)
	{
		return homePageService.CanUseSubFunction(iFunctionID);
	}

	public IMarqueesInfo[] marqueesInfos
	{
		get
		{
			return homePageService.marqueesInfos;
		}
	}

	/// <summary>遊戲說明</summary>
	public string[] marqueesTexts
	{
		set
		{
			homePageService.marqueesTexts = value;
		}
	}

	public const string PRES_AUDIO_MUTE = "PRES_AUDIO_MUTE";
	public const string PRES_SE_MUTE = "PRES_SE_MUTE";
	
	/// <summary>
	/// Stored in PlayerPrefsModule under PRES_AUDIO_MUTE and reads false, sound on, until it has
	/// been set.
	/// </summary>
	public bool audioMute
	{
		get
		{
			return PlayerPrefsModule.GetBool(PRES_AUDIO_MUTE , false , false);
		}
		set
		{
			PlayerPrefsModule.SetBool(PRES_AUDIO_MUTE , value , false);
		}
	}

	public bool soundEffectMute
	{
		get
		{
			return PlayerPrefsModule.GetBool(PRES_SE_MUTE, false, false);
		}
		set
		{
			PlayerPrefsModule.SetBool(PRES_SE_MUTE, value, false);
		}
	}
	
	public void PlayerPrefsSetInt(string key , int value)
	{
		// The int helpers pass true as the last argument while the mute flags pass false; what
		// that flag changes is decided inside PlayerPrefsModule.
		PlayerPrefsModule.SetInt(key , value , true);
	}

	public int PlayerPrefsGetInt(string key , int defaultValue = 0)
	{
		return PlayerPrefsModule.GetInt(key , defaultValue , true);
	}

	public IPlayerPrefsModule PlayerPrefsModule
	{
		get
		{
			// Looked up with FindModule on every access rather than kept in a field.
			return FindModule<PlayerPrefsModule>();
		}
	}

	public RequestWWWModule RequestWWWModule
	{
		get
		{
			return FindModule<RequestWWWModule>();
		}
	}

	#endregion // HomePageFields

	#region general

	/// <summary>
	/// Every service created by SettingService, in creation order; OnDestroy and
	/// DelayConnection2Server call Destroy on each.
	/// </summary>
	private List<ServiceBase> mServices = new List<ServiceBase>();
    /// <summary>
    /// Set true only at the very end of Start, after the tables, links, services and friend lookup
    /// are done.
    /// </summary>
    public bool initFinish;
    /// <summary>
    /// Parsed data tables keyed by the type-name string used in Start; LoadSourceData and the link
    /// passes read from it.
    /// </summary>
    public ObjectCache mObjectCache = new ObjectCache();

	/// <summary>
	/// Built by OptimizationForms: EnchData by rank, then enchant level; EvolvData by part, then
	/// rank.
	/// </summary>
	private Dictionary<sbyte, Dictionary<int, EnchData>> mEnchDataTable = new Dictionary<sbyte, Dictionary<int, EnchData>>();
    private Dictionary<sbyte, Dictionary<int, EvolvData>> mEvolvDataTable = new Dictionary<sbyte, Dictionary<int, EvolvData>>();

	/// <summary>
	/// Mids of friends returned by the game-friend query; GetLineAllFriend uses it to keep those
	/// friends out of AllLineFriend.
	/// </summary>
	private List<string> lineGameFriend = new List<string>();
    /// <summary>
    /// Times each friend-lookup attempt in Start; a new one starts whenever the 10-second wait
    /// expires.
    /// </summary>
    private System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();

	/// <summary>
	/// Static flag reset by Start and set true once a friend-lookup attempt has timed out. It is
	/// passed to every LineSDK_PORPG call after that.
	/// </summary>
	public static bool isFailedBefore = false;

	/// <summary>
	/// Maps an enemy group id to a List of EnemyData, rebuilt by Start after row linking. It is
	/// static so that GetEnemyDatas needs no instance.
	/// </summary>
	private static Hashtable mEnemyDataID_ToEnemyDataArray = new Hashtable();

    /// <summary>背包中的道具</summary>
    private Dictionary<int, Item> mValueItem = new Dictionary<int, Item>();

    public IEquipService equipService { get; private set; }
    public IEnchService enchService { get; private set; }
    public ISoulCardService soulCardService { get; private set; }
    public IItemService itemService { get; private set; }
    public IPartnerService partnerService { get; private set; }
    public IBattleService battleService { get; private set; }
    public IWuYingService wuYingService { get; private set; }
    public ITianMingService tianMingService { get; private set; }
    public IHomePageService homePageService { get; private set; }
    public IFuMoService fuMoService { get; private set; }
    /// <summary>
    /// Formation and FuYing are kept as concrete types and used directly by the Formation and
    /// FuYing methods here; formationService and fuYingService expose the same objects through
    /// their interfaces.
    /// </summary>
    private FormationService formationServiceDC { get; set; }
    private FuYingService fuYingServiceDC { get; set; }
    public IBagService bagService { get; private set; }
    public IMailService mailService { get; private set; }
    public IFriendsService friendsService { get; private set; }
    public INpcService npcService { get; private set; }
    public IVIPService vipService { get; private set; }
    public IPlayerService playerService { get; private set; }
    public IStoreService storeService { get; private set; }
    public IAchievementService achievementService { get; private set; }
    public IConsumedItemService consumedItemService { get; private set; }
    public IGuideService guideService { get; private set; }
    public IFunctionStateService functionStateService { get; private set; }
    public ICatTraderService catTraderService { get; private set; }
    public ITrainingTripService trainingTripService { get; private set; }
    public IDeadlineService deadlineService { get; private set; }
    public IFormationService formationService { get { return formationServiceDC; } }
    public IFuYingService fuYingService { get { return fuYingServiceDC; } }
    public IChatRoomService chatRoomService { get; private set; }

	/// <summary>
	/// Assigned only through SetReckonTimingModule and SetBackgroundResponseModule, which reject
	/// null.
	/// </summary>
	public IReckonTimingModule ReckonTimingModule { get; private set; }
	public IBackgroundResponseModule BackgroundResponseModule { get; private set; }
	/// <summary>
	/// Unix epoch in UTC; server times are milliseconds after it.
	/// </summary>
	public DateTime mJavaStartTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	/// <summary>
	/// Loading progress in percent, static so it can be read without an instance. Start raises it
	/// in stages and finally sets it to 100; OnDestroy puts it back to 0.
	/// </summary>
	public static float progressRate {get; private set;}

    /// <summary>
    /// Unity runs this coroutine once. It downloads and parses 64 tables, downloads DataRelative
    /// and links rows, groups enemies, builds lookups, creates services and, on mobile, waits for
    /// the friend lookup. The progress shares add up to 4.9 + 82.9 + 4.9 + 1.9 + 4.9 = 99.5 before
    /// the final jump to 100.
    /// </summary>
    private IEnumerator Start()
    {
		
		isFailedBefore = false;
		isLineSDKEnd = false;
		progressRate = 0;
		// Each entry is the type's ToString(). The same string names the asset to load, the Type
		// to parse into and the cache key.
		string[] _FileNames = new string[]
        {
            typeof(base_value).ToString(),
            typeof(EquipTypeData).ToString(),
            typeof(EquipBaseData).ToString(),
            typeof(SoulCardData).ToString(),
            typeof(EnemyData).ToString(),
            typeof(PartnerTagData).ToString(),
            typeof(PartnerData).ToString(),
            typeof(ComboSkillData).ToString(),
            typeof(EnemyTypeData).ToString(),
            typeof(EnemyGroupData).ToString(),
            typeof(SkillData).ToString(),
            typeof(ItemData).ToString(),
            typeof(PropertyTypeData).ToString(),
            typeof(QualityTypeData).ToString(),
            typeof(StoryData).ToString(),
            typeof(ChapterData).ToString(),
            typeof(SectionData).ToString(),
            typeof(DeadlineData).ToString(),
            typeof(OtherSettingsData).ToString(),
            typeof(GameTextData).ToString(),
            typeof(NickNameData).ToString(),
            typeof(EnchData).ToString(),
            typeof(EvolvData).ToString(),
            typeof(ActivateSoulCardData).ToString(),
            typeof(WuYingRankingData).ToString(),
            typeof(TianMingModeData).ToString(),
            typeof(MisstionTypeData).ToString(),
            typeof(FuMoBaseValueData).ToString(),
            typeof(FuMoBossData).ToString(),
            typeof(SoulCardSpaceData).ToString(),
            typeof(EquipPackData).ToString(),
            typeof(FuMoRepRewardData).ToString(),
            typeof(VIPData).ToString(),
            typeof(DollSettingData).ToString(),
            typeof(SceneData).ToString(),
            typeof(NpcData).ToString(),
            typeof(NpcChatData).ToString(),
            typeof(PlayerLevelData).ToString(),
            typeof(SectionChanceData).ToString(),
            typeof(FriendBounsData).ToString(),
            typeof(SummonerData).ToString(),
            typeof(Chat).ToString(),
            typeof(LoginRewardData).ToString(),
            typeof(ConsumedItemData).ToString(),
            typeof(SocialPlatformData).ToString(),
            typeof(UnlockSocialPlatform).ToString(),
            typeof(UnlockFunctionData).ToString(),
            typeof(AchievementData).ToString(),
            typeof(AchievementUIWordData).ToString(),
            typeof(RewardData).ToString(),
            typeof(ItemChangeData).ToString(),
            typeof(LocalNotificationMsgData).ToString(),
            typeof(SpecialStoreChance).ToString(),
            typeof(SpecialStoreItem).ToString(),
            typeof(SpecialStoreLevelRangeReawrd).ToString(),
            typeof(TrainingTripData).ToString(),
            typeof(TrainingTripReward).ToString(),
            typeof(FormationData).ToString(),
            typeof(FormationRewardData).ToString(),
            typeof(FormationTeacherData).ToString(),
            typeof(FormationSkillData).ToString(),
            typeof(FuYingWagerData).ToString(),
            typeof(ShowingOffData).ToString(),
            typeof(LineInviteGiftData).ToString()
        };
        string[] _Relative_FileNames = new string[]
        {
            "DataRelative"
        };

        TeldatiaStopwatch.Start();

        // 4.9 percent is shared over the 64 downloads, about 0.077 per file.
        float _AddPercent = 4.9f / _FileNames.Length;

        ITeldatiaAssetModule _TeldatiaAssetModule = FindModule<TeldatiaAssetModule>();
        List<TeldatiaAssetModule.TeldatiaWWW> _LoadList = _TeldatiaAssetModule.LoadMany(_FileNames);
        int _LastFileCount = _LoadList.Count;
        // Polls once per frame. LoadMany's list shrinks as files finish, and the shrink since the
        // last frame is turned into progress.
        while (_LoadList.Count > 0)
        {
            yield return null;
            progressRate += (_LastFileCount - _LoadList.Count) * _AddPercent;
            _LastFileCount = _LoadList.Count;
        }
        TeldatiaStopwatch.Stop(string.Empty);
        TeldatiaStopwatch.Start();

        // 82.9 percent over 65 steps (64 parses plus the DataRelative download), about 1.275 each.
        _AddPercent = 82.9f / (_FileNames.Length + _Relative_FileNames.Length);
		foreach (string _FileName in _FileNames)
		{
			TextAsset _Data = _TeldatiaAssetModule[_FileName] as TextAsset;
            if (_Data == null)
			{
				TeldatiaDebug.LogWarning("File " + _FileName + "is null");
			}

			// TeldatiaTextParser turns the text into instances of the named type. The loop copies
			// them into a typed array so that LoadSourceData can cast it to T[].
			object[] _Objects = TeldatiaTextParser.Parse(Type.GetType(_FileName), _Data.text);
			Array _CacheArray = Array.CreateInstance(Type.GetType(_FileName), _Objects.Length);
			for (int i = 0; i < _Objects.Length; ++i)
			{
				_CacheArray.SetValue(_Objects[i], i);
			}

			mObjectCache.Cache(_FileName, _CacheArray);

            // One table per frame, so parsing is spread across frames.
            yield return null;
            progressRate += _AddPercent;
		}
		
		string _FileName_DataRelative = _Relative_FileNames[0];
        // DataRelative is downloaded only after every table is parsed, and its download uses the
        // same 1.275 percent step.
        _LoadList = _TeldatiaAssetModule.LoadMany(_Relative_FileNames);
        _LastFileCount = _LoadList.Count;
        while (_LoadList.Count > 0)
        {
            yield return null;
            progressRate += (_LastFileCount - _LoadList.Count) * _AddPercent;
            _LastFileCount = _LoadList.Count;
        }

		// Linking must follow the parsing of all tables, because it looks up rows in other cached
		// tables and writes object references into fields.
		yield return StartCoroutine(LinkSoureData3(_TeldatiaAssetModule[_FileName_DataRelative] as TextAsset));
		TeldatiaStopwatch.Stop(string.Empty);

		Hashtable _enemyDataID_ToEnemyDataArray = new Hashtable();
		// Runs after linking because each enemyID field is by now an EnemyData object rather than
		// a raw id. The Hashtable indexer gives null for a new group, which starts a list; later
		// rows of the group are appended in table order.
		EnemyGroupData[] _enemyGroupData = LoadSourceData<EnemyGroupData>();
		for (int i = 0; i < _enemyGroupData.Length; ++i)
		{
			if (_enemyDataID_ToEnemyDataArray[_enemyGroupData[i].enemyGroupID] != null)
			{
				(_enemyDataID_ToEnemyDataArray[_enemyGroupData[i].enemyGroupID] as List<EnemyData>).Add(_enemyGroupData[i].enemyID);
			}
			else
			{
				_enemyDataID_ToEnemyDataArray.Add(_enemyGroupData[i].enemyGroupID, new List<EnemyData> { _enemyGroupData[i].enemyID });
			}
		}
		// The finished table replaces the static one in a single assignment.
		mEnemyDataID_ToEnemyDataArray = _enemyDataID_ToEnemyDataArray;
        // 1.9 percent for grouping the enemies.
        progressRate += 1.9f;
        yield return null;
        TeldatiaStopwatch.Start();

		// OptimizationForms also relies on linked fields such as SectionData.next.
		OptimizationForms();

		ComboSkillData[] _ComboSkillDatas = LoadSourceData<ComboSkillData>();
		SoulCardDataExtensions.InitSoulCardComboSkillTable(_ComboSkillDatas);
		// Services are created only here, after every table and link is ready.
		SettingService();
		// The friend lookup runs when the SDK already has an access token, and always in the
		// Windows editor.
		if (LineSDK_PORPG.instance.AccessToken != string.Empty || Application.platform == RuntimePlatform.WindowsEditor)
		{
			stopwatch = new System.Diagnostics.Stopwatch();
			stopwatch.Reset();
			stopwatch.Start();
			SetLineFriend();
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				// Only mobile waits. Each attempt gets 10 seconds on stopwatch, and an attempt
				// that runs out sets isFailedBefore and starts over. The wait ends only when
				// LineGetMyProfile's callback sets isLineSDKEnd, so a chain that never reaches
				// that callback keeps retrying.
				while (!isLineSDKEnd)
				{
					if (stopwatch.ElapsedMilliseconds > 10000)
					{
						isFailedBefore = true;
						stopwatch = new System.Diagnostics.Stopwatch();
						stopwatch.Reset();
						stopwatch.Start();
						SetLineFriend();
					}
					yield return null;
				}
			}
		}
		stopwatch.Stop();
        // The last 4.9 percent, once the friend step is done or skipped.
        progressRate += 4.9f;
        TeldatiaStopwatch.Stop(string.Empty);
        yield return null;      
		// initFinish is set one line before progressRate reaches 100.
		initFinish = true;
        progressRate = 100f;
    }

	/// <summary>
	/// Returns a new array built from the group's list. An unknown group id logs an error and
	/// yields an empty array rather than null.
	/// </summary>
	public static EnemyData[] GetEnemyDatas(int iGroupID)
	{
		if (mEnemyDataID_ToEnemyDataArray[iGroupID] != null)
		{
			return ((List<EnemyData>)mEnemyDataID_ToEnemyDataArray[iGroupID]).ToArray();
		}

		TeldatiaDebug.LogError("mEnemyDataID_ToEnemyDataArray   HashCode Get Null ");
		return new EnemyData[0];
	}

    /// <summary>
    /// Has no yield, so it is not an iterator: the body runs when called and the returned
    /// enumerator is null. For every field carrying any custom attribute, it checks that each row's
    /// value, as text, is a key of the asset module's table and logs the ones that are not. It
    /// needs at least one row, since the field list comes from the first object.
    /// </summary>
    private IEnumerator temp_CheckAssetRow( object[] _Objectss , ITeldatiaAssetModule _TeldatiaAssetModule )
    {        
        FieldInfo[] _FieldInfos =_Objectss[0].GetType().GetFields();
        foreach (FieldInfo _FieldInfo in _FieldInfos)
        {
            if (_FieldInfo.GetCustomAttributes(false).Length== 0)
            {
                continue;
            }
            for (int i = 0; i < _Objectss.Length; ++i)
            {
                string _Value = _FieldInfo.GetValue(_Objectss[i]).ToString();
                if (_TeldatiaAssetModule.table.ContainsKey(_Value) == false)
                {
					UnityEngine.Debug.LogError(string.Format("Err {0} : table : {1} : file {2}"
					                                  , _Value
					                                  , _FieldInfo.Name
					                                  , _Objectss[i].GetType()));
                }
            }
        }
        return null;
    }

    #region optimization form

    /// <summary>
    /// Precomputes lookups after linking: nested dictionaries for EnchData and EvolvData, and
    /// back-links between SectionData rows.
    /// </summary>
    private void OptimizationForms()
    {
        #region Ench

        mEnchDataTable = new Dictionary<sbyte, Dictionary<int, EnchData>>();
        EnchData[] _EnchDatas = LoadSourceData<EnchData>();
        foreach (EnchData _EnchData in _EnchDatas)
        {
            if (mEnchDataTable.ContainsKey(_EnchData.equipRank) == false)
            {
                mEnchDataTable.Add(_EnchData.equipRank, new Dictionary<int, EnchData>());
            }

            // When two rows share rank and level, the first one in the table is kept; the Evolv
            // table below follows the same rule for part and rank.
            if (mEnchDataTable[_EnchData.equipRank].ContainsKey(_EnchData.enchLevel) == false)
            {
                mEnchDataTable[_EnchData.equipRank].Add(_EnchData.enchLevel, _EnchData);
            }
        }

        #endregion // Ench

        #region Evolv

        mEvolvDataTable = new Dictionary<sbyte, Dictionary<int, EvolvData>>();
        EvolvData[] _EvolvData = LoadSourceData<EvolvData>();
        foreach (EvolvData _EvolvDatum in _EvolvData)
        {
            if (mEvolvDataTable.ContainsKey(_EvolvDatum.evoPart) == false)
            {
                mEvolvDataTable.Add(_EvolvDatum.evoPart, new Dictionary<int, EvolvData>());
            }

            if (mEvolvDataTable[_EvolvDatum.evoPart].ContainsKey(_EvolvDatum.evoRank) == false)
            {
                mEvolvDataTable[_EvolvDatum.evoPart].Add(_EvolvDatum.evoRank, _EvolvDatum);
            }
        }

        #endregion // Evolv

      	#region Section
        
        SectionData[] _Sections = LoadSourceData<SectionData>();
        // _Add copies into a list, appends and returns a new array; a null source starts empty.
        Func<SectionData[] , SectionData , SectionData[]> _Add = ( iSource , iSection ) =>
            {
                List<SectionData> _Cache = (iSource == null
                                                ? new List<SectionData>()
                                                : new List<SectionData>(iSource));
                _Cache.Add(iSection);
                return _Cache.ToArray();
            };
        foreach (SectionData item in _Sections)
        {
            // Visiting a section resets its next section's required list and sets that section's
            // pre link. Only with autoUnlockNextSection does the current section become a
            // requirement of the next.
            if (item.next != null)
            {
                item.next.requiredClearSection = null;
                item.next.pre = item;
                if (item.autoUnlockNextSection)
                {
                    item.next.requiredClearSection = _Add(item.next.requiredClearSection , item);
                }
            }
            // unlockSectionID and unlockSectionID2 are linked SectionData objects, and the current
            // section is appended to their required-clear lists.
            if (item.unlockSectionID != null)
            {
                item.unlockSectionID.requiredClearSection = _Add(item.unlockSectionID.requiredClearSection , item);
            }
            if (item.unlockSectionID2 != null)
            {
                item.unlockSectionID2.requiredClearSection = _Add(item.unlockSectionID2.requiredClearSection , item);
            }
        }
        
        #endregion // Section
    }
    #endregion

    #region 時間相關
    

    /// <summary>Java時間格式轉換為現在時間</summary>
    public DateTime ConvertLongToDateTime(long iTime)
    {
        // Adds the milliseconds to the epoch, then shifts by eight hours; for example, 3,600,000
        // ms is one o'clock UTC and comes back as 09:00.
        DateTime _DateTime = (mJavaStartTime + TimeSpan.FromMilliseconds(iTime)).AddHours(8); // 由於台灣時間比UTC時間多8hr
        return _DateTime;
    }

    /// <summary>現在時間轉換為Java時間格式</summary>
    public static long ConvertDateTimeToLong(DateTime dt)
    {
        DateTime dateStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // Inverse of ConvertLongToDateTime. It works on raw ticks, so dt.Kind is ignored and dt is
        // taken as eight hours ahead of UTC; 09:00 on the epoch day gives 3,600,000.
        TimeSpan toNow = new TimeSpan(dt.Ticks) - new TimeSpan(dateStart.Ticks) - TimeSpan.FromHours(8); // 由於台灣時間比UTC時間多8hr;
        return (long)toNow.TotalMilliseconds;
    }

    /// <summary>JavaTime轉字串</summary>
    public string ConvertLongToTimeString(long iTime)
    {
        return ConvertLongToDateTime(iTime).ToString();
    }

    public TimeSpan GetDateDistance(long iJavaTime)
    {
        DateTime _LocalDate = ConvertLongToDateTime(iJavaTime);
        // Positive when the given time lies in the past by the server-adjusted clock, and negative
        // for a future time.
        TimeSpan _Distance = Now - _LocalDate;
        return _Distance;
    }

    /// <summary>
    /// How far the local clock is ahead of the server, set through serverTime; Now subtracts it.
    /// </summary>
    private TimeSpan serverTimeGap;
    /// <summary>伺服器時間</summary>
    public long serverTime
    {
        set
        {
            // The gap is cleared first because Now already subtracts it, and without the reset a
            // second assignment would measure against an already adjusted clock. For example, a
            // local clock five minutes ahead gives a five-minute gap, and Now then reads server
            // time.
            serverTimeGap = new TimeSpan();
            DateTime _TimeStamp = ConvertLongToDateTime(value);
            serverTimeGap = Now - _TimeStamp;
        }
    }

    /// <summary>GameServer的現在時間</summary>
    public DateTime Now
    {
        get
        {
            return DateTime.Now - serverTimeGap;
        }
    }

    #endregion

    public IDialogModule GetDialogController()
    {
        return FindModule<DialogModule>();
    }

    public void SendUpdatePlayerInfoMessage()
    {
        ModuleMessage((int)eMessageFromGameLogic.PlayerInfoChange);
    }

    /// <summary>
    /// Builds a fresh set of services on every call, so a repeat from ReSetAllConfigs replaces all
    /// of them. The final loop gives each service this module and every service reference, then
    /// runs its InitService. A service therefore initialises with its references set, but before
    /// services later in the list have run their own InitService.
    /// </summary>
    private void SettingService()
	{
		mServices = new List<ServiceBase>();

		equipService = new EquipService();
		mServices.Add(equipService as ServiceBase);

		enchService = new EnchService();
		mServices.Add(enchService as ServiceBase);

		soulCardService = new SoulCardService();
		mServices.Add(soulCardService as ServiceBase);

		itemService = new ItemService();
		mServices.Add(itemService as ServiceBase);

		partnerService = new PartnerService();
		mServices.Add(partnerService as ServiceBase);

		battleService = new BattleService();
		mServices.Add(battleService as ServiceBase);

		wuYingService = new WuYingService();
		mServices.Add(wuYingService as ServiceBase);

		tianMingService = new TianMingService();
		mServices.Add(tianMingService as ServiceBase);

		homePageService = new HomePageService();
		mServices.Add(homePageService as ServiceBase);

		fuMoService = new FuMoService();
		mServices.Add(fuMoService as ServiceBase);

		bagService = new BagService();
		mServices.Add(bagService as ServiceBase);

		mailService = new MailService();
		mServices.Add(mailService as ServiceBase);

		friendsService = new FriendsService();
		mServices.Add(friendsService as ServiceBase);

		npcService = new NpcService();
		mServices.Add(npcService as ServiceBase);

		vipService = new VIPService();
		mServices.Add(vipService as ServiceBase);

		playerService = new PlayerService();
		mServices.Add(playerService as ServiceBase);

		storeService = new StoreService();
		mServices.Add(storeService as ServiceBase);

		achievementService = new AchievementService();
		mServices.Add(achievementService as ServiceBase);

		consumedItemService = new ConsumedItemService();
		mServices.Add(consumedItemService as ServiceBase);

		guideService = new GuideService();
		mServices.Add(guideService as ServiceBase);

		functionStateService = new FunctionStateService();
		mServices.Add(functionStateService as FunctionStateService);

		catTraderService = new CatTraderService();
		mServices.Add(catTraderService as ServiceBase);

		trainingTripService = new TrainingTripService();
		mServices.Add(trainingTripService as ServiceBase);

		deadlineService = new DeadlineService();
		mServices.Add(deadlineService as ServiceBase);

		formationServiceDC = new FormationService();
		mServices.Add(formationServiceDC);

		fuYingServiceDC = new FuYingService();
		mServices.Add(fuYingServiceDC);

		chatRoomService = new ChatRoomService();
		mServices.Add(chatRoomService as ServiceBase);

		for (int i = 0; i < mServices.Count; ++i)
		{
			mServices[i].dataModule = this;
			mServices[i].equipService = equipService;
			mServices[i].enchService = enchService;
			mServices[i].soulCardService = soulCardService;
			mServices[i].itemService = itemService;
			mServices[i].partnerService = partnerService;
			mServices[i].battleService = battleService;
			mServices[i].wuYingService = wuYingService;
			mServices[i].tianMingService = tianMingService;
			mServices[i].homePageService = homePageService;
			mServices[i].fuMoService = fuMoService;
			mServices[i].bagService = bagService;
			mServices[i].mailService = mailService;
			mServices[i].friendsService = friendsService;
			mServices[i].npcService = npcService;
			mServices[i].vipService = vipService;
			mServices[i].playerService = playerService;
			mServices[i].storeService = storeService;
			mServices[i].achievementService = achievementService;
			mServices[i].consumedItemService = consumedItemService;
			mServices[i].functionStateService = functionStateService;
			mServices[i].catTraderService = catTraderService;
			mServices[i].trainingTripService = trainingTripService;
			mServices[i].deadlineService = deadlineService;
			mServices[i].formationService = formationService;
			mServices[i].fuYingService = fuYingService;
			mServices[i].chatRoomService = chatRoomService;
			mServices[i].InitService();
		}
	}

	/// <summary>
	/// On Android and iPhone it starts the asynchronous SDK chain. Elsewhere it fills LineFriends,
	/// ID2LineFriend and AllLineFriend at once from fixed arrays of four entries. That branch does
	/// not set isLineSDKEnd, which only the mobile wait in Start reads.
	/// </summary>
	private void SetLineFriend()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			GetLineGameFriend();
		}
		else
		{
			string[] _Mids = {
				"u00000000000000000000000000000001",
				"u00000000000000000000000000000002",
				"u00000000000000000000000000000003",
				"u00000000000000000000000000000004" };
			string[] _Names = { "Tester One", "Tester Two", "Tester Three", "Tester Four" };
			string[] _Urls = {
				"http://profile.example/user01",
				"http://profile.example/user02",
				"http://profile.example/user03",
				"http://profile.example/user04" };

			List<LineFriend> _Friends = new List<LineFriend>();
			Dictionary<string, LineFriend> _FriendsDict = new Dictionary<string, LineFriend>();
			for (int i = 0; i < _Mids.Length; i++)
			{
				LineFriend _F = new LineFriend();
				_F.mid = _Mids[i];
				_F.Name = _Names[i];
				_F.PicURL = _Urls[i];
				_Friends.Add(_F);
				_FriendsDict.Add(_F.mid, _F);
				AllLineFriend.Add(_F);
			}
			LineFriends = _Friends.ToArray();
			ID2LineFriend = _FriendsDict;
			Debug.Log("--------------Get Line Friend Over by Cat------------");
		}

	}

	/// <summary>
	/// First step of the chain: ask for the game-friend count, then fetch from index 1. On success
	/// it stores them as LineFriends, records their mids and moves on to all friends. On failure
	/// the chain stops, and Start's timeout starts it again.
	/// </summary>
	private void GetLineGameFriend()
	{
		LineSDK_PORPG.instance.GetGameFriendsNum((i) =>
         {
			 // (i < 400) ? i : 400 caps the request: 523 friends fetch 400, and 12 fetch 12.
			 LineSDK_PORPG.instance.GetGameFriends(1, (i < 400) ? i : 400, (b, obj) =>
				{
					if (b)
					{
						LineFriends = obj.ToArray();
						foreach (LineFriend _Friend in LineFriends)
						{
							lineGameFriend.Add(_Friend.mid);
						}
						GetLineAllFriend();
					}
				}, isFailedBefore);
		}, isFailedBefore);
	}

	/// <summary>
	/// Second step: fetch up to 400 of all friends, index each one by mid into a new ID2LineFriend,
	/// and add to AllLineFriend only those not already seen as game friends. Success continues to
	/// the profile step.
	/// </summary>
	private void GetLineAllFriend()
	{
		LineSDK_PORPG.instance.GetFriendsNum((i) =>
           {
				LineSDK_PORPG.instance.GetFriends(1, (i < 400) ? i : 400, (b, obj) =>
				{
					if (b)
					{
						Dictionary<string, LineFriend> _FriendsDict = new Dictionary<string, LineFriend>();
						foreach (LineFriend _Friend in obj)
						{
							// Dictionary.Add throws if a mid repeats within one result.
							_FriendsDict.Add(_Friend.mid, _Friend);
							if (!lineGameFriend.Contains(_Friend.mid))
							{
								AllLineFriend.Add(_Friend);
							}
						}
						ID2LineFriend = _FriendsDict;
						LineGetMyProfile();
					}
				}, isFailedBefore);
		}, isFailedBefore);
	}

	/// <summary>
	/// Last step: isLineSDKEnd is set before b is checked, so Start's wait ends whether or not the
	/// profile arrived.
	/// </summary>
	private void LineGetMyProfile()
	{
		LineSDK_PORPG.instance.GetMyProfile((b, obj) =>
		{
			isLineSDKEnd = true;
			if (b)
			{
				LineSDK_PORPG.instance.myProfile = obj;
				Debug.Log("--------------Get Line Friend Over by SDK------------");
			}
			else
			{
				Debug.Log("--------------Get Line Friend Fail by SDK------------");
			}
		});
	}

	private void ReLoadGame()
	{
		Application.LoadLevel("GameManager");
	}

	/// <summary>
	/// Resets the shared progress and calls Destroy on every service.
	/// </summary>
	void OnDestroy()
	{
		progressRate = 0;
		foreach (ServiceBase _Service in mServices)
		{
			_Service.Destroy();
		}
	}

    /// <summary>
    /// Left empty, so ReSetAllConfigs's pass over all modules leaves this one in place.
    /// </summary>
    public override void removeSelfModule()
    {
    }

    /// <summary>
    /// Codes the fighting chat screen (Evnenia_Fighting_Chat) reads from OnMessageHandle: a story
    /// line to show (PVEStageModule.Dialogue sends it as StageMainTellStoty) and the typing sound
    /// on or off (AutoTypeText sends 55, eMsgCode.FightingType). The five-minute result line has no
    /// eMsgCode and no sender here, so it has a code of its own, clear of eMsgCode.
    /// </summary>
    public enum MessageType
    {
        FromServer_StartChat = eMsgCode.StageMainTellStoty,
        FromChopper_PlayDialogSound = eMsgCode.FightingType,
        FromServer_ShowFiveMinuteResult = 20300,
    }

    /// <summary>
    /// Optional single callback. MessageHandle passes every message to it before its own handling,
    /// and ReSetAllConfigs clears it.
    /// </summary>
    private DataModuleMsgHandle mOnMessageHandle;
    public DataModuleMsgHandle OnMessageHandle
    {
        get { return mOnMessageHandle; }
        set { mOnMessageHandle = value; }
    }

    /// <summary>
    /// Every message goes first to the callback, if one is set. ReLogin then disconnects the
    /// network module and runs DelayConnection2Server on TeldatiaThread.
    /// </summary>
    public override void MessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
		if (mOnMessageHandle != null)
		{
			mOnMessageHandle.Invoke(iMsgCode, iSender, iObject);
		}

        if (iMsgCode == (int)eMessageFromGameLogic.ReLogin)
        {
            NetworkModule _NM = (NetworkModule)TeldatiaModuleManager.Instance.FindModule("NetworkModule");
            _NM.Disconnect();
            TeldatiaThread.Start(DelayConnection2Server()); //DelayConnection2Server是Primerear方法，有yield return
        }
	}

    // 將DataModule下的係數全部清空
    private void ReSetAllConfigs()
    {
        // Clears the value item cache so that amounts are fetched again from the new item service.
        mValueItem = new Dictionary<int, Item>();
        SafeManager.Instance.Clear();
        mOnMessageHandle = null;
        SettingService();
        var _Modules = TeldatiaModuleManager.Instance.GetAllModule();
        // Modules are copied out first and removed afterwards, so removeSelfModule is never called
        // while the module table is being enumerated.
        List<TeldatiaModule> _Cache = new List<TeldatiaModule>();
        foreach (DictionaryEntry item in _Modules)
        {
            _Cache.Add(item.Value as TeldatiaModule);        
        }

        for (int i = 0; i < _Cache.Count; i++)
        {
            _Cache[i].removeSelfModule();
        }
    }

    /// <summary>
    /// Destroys the services, clears settings, resets the global views, reloads GameManager and
    /// then asks the update server for the version. Most paths end in ReSetAllConfigs, a logout
    /// event and ToGameManagerScene. Only status 1, with an update list and no download needed,
    /// goes to NotNeedSoftUpdate instead.
    /// </summary>
    private IEnumerator DelayConnection2Server()
    {
        foreach (ServiceBase _Service in mServices)
        {
            _Service.Destroy();
        }
        Settings.getDestroy();//清除遊戲設定，因為換了一個區，所以需要刪掉快取設定檔
        TeldatiaGUIManager.Instance.ChangeView("TAll" , string.Empty , string.Empty , "Global" , "V_Global__TAll" , false , false);
        TeldatiaGUIManager.Instance.ChangeView("TMessage" , string.Empty , string.Empty , "Global" , "V_Global__TMessage" , false , false);
        TeldatiaGUIManager.Instance.ChangeView("TMarquees" , string.Empty , string.Empty , "Global" , "V_Global__TMarquees"  , false , false);
        Application.LoadLevel("GameManager");
        // Waits about ten frames' worth of seconds for the scene load. If this object was
        // destroyed meanwhile, Unity's == null reports it and the coroutine ends.
        yield return new WaitForSeconds(Time.deltaTime * 10);
        if ( this == null )
        {
            yield break;
        }
        WWW _www = new WWW(TordaRixUpdatesConfig.GetUrlSetting("ServerCheckUrl", "http://updates.example/data.txt"));
        yield return _www;
        TeldatiaDebug.LogWarning(_www.text);
		// A request error or missing text takes the reset path at the bottom.
		if (string.IsNullOrEmpty(_www.error) && _www.text != null)
		{
			GameManager.versionMember = GameManager.GetVersionMember(_www.text);
            TeldatiaDebug.Log(GameManager.versionMember);
			// GetVersionMember gave nothing, so there is no status to check and the session is
			// reset.
			if ( GameManager.versionMember == null)
			{
				ReSetAllConfigs();
				BISDK.instance.LogOut_SendEvent(null);//若沒有重新登入的需求，將旗標設回未登入狀態
				Application.LoadLevel("ToGameManagerScene");
                yield break;
            }
			if (GameManager.versionMember.status == 1)
			{
				TordaRixUpdatesModule _SoftUpdateModule = TeldatiaModuleManager.Instance.FindModule<TordaRixUpdatesModule>() as TordaRixUpdatesModule;
				_SoftUpdateModule.ReSetNodeNum();
				Action<bool> _UpdateListResponse = iRes =>
				{
					if (iRes)
					{
						Action<bool, uint> _IsNeedDownloadResponse = (_iRes, iDownload) =>
						{
							if (_iRes)
							{
								ReSetAllConfigs();
								BISDK.instance.LogOut_SendEvent(null);//若沒有重新登入的需求，將旗標設回未登入狀態
								Application.LoadLevel("ToGameManagerScene");
							}
							else
							{
								StartCoroutine(NotNeedSoftUpdate());
							}
						};
						// Only when the update list succeeded is the download check run; needing a
						// download resets, and not needing one restarts the modules in place.
						_SoftUpdateModule.IsNeedDownload(_IsNeedDownloadResponse);
					}
					else
					{
						ReSetAllConfigs();
						BISDK.instance.LogOut_SendEvent(null);//若沒有重新登入的需求，將旗標設回未登入狀態
						Application.LoadLevel("ToGameManagerScene");
					}
				};
				_SoftUpdateModule.UpdateList(_UpdateListResponse);
			}
			else
			{
                ReSetAllConfigs();
                BISDK.instance.LogOut_SendEvent(null);//若沒有重新登入的需求，將旗標設回未登入狀態
                Application.LoadLevel("ToGameManagerScene");
			}
		}
		else
		{
			ReSetAllConfigs();
			BISDK.instance.LogOut_SendEvent(null);//若沒有重新登入的需求，將旗標設回未登入狀態
			Application.LoadLevel("ToGameManagerScene");
			
		}
    }

	/// <summary>
	/// Resets every module, waits about ten frames, then asks BeforeGameManager to start the GUI
	/// and logic modules again.
	/// </summary>
	private IEnumerator NotNeedSoftUpdate()
	{
		ReSetAllConfigs();
		yield return new WaitForSeconds(Time.deltaTime * 10);
		BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.StartModuleForGUIAndLOGIC); 
    }

    public void BroadcastModuleMessage(int iMsgCode, params object[] iObject)
    {
        ModuleMessage(iMsgCode, iObject);
    }

    #region LoadSourceData

    /// <summary>
    /// 載入指定資料表
    /// </summary>
    public T[] LoadSourceData<T>() where T : class ,new()
	{
		// Looks the table up by typeof(T).Name, while Start caches under the type's ToString();
		// the two match for types declared outside any namespace. A missing table logs an error
		// and returns null.
		string _TableName = typeof(T).Name;
		if (mObjectCache.isExist(_TableName) == true)
		{
		    return (T[])mObjectCache.Get(_TableName);
		}

		TeldatiaDebug.LogError("SourceData not found :" + _TableName);
		return null;
	}

    #endregion

    #region GetDataForGUI

    /// <summary>
    /// 取得原始資料回傳給GUI
    /// </summary>
    public ItemData GetItemFormSoureData(int iItemID)
    {
        ItemData[] _ItemDatas = LoadSourceData<ItemData>();
        ItemData _ItemData = _ItemDatas.Where(_Item => _Item.itemID == iItemID).FirstOrDefault();
        return _ItemData;
    }
    #endregion
    /// <summary>
    /// 取得其他設定
    /// </summary>
    /// <param name="iSettings">類型</param>
    /// <returns>值</returns>
    public int GetOtherSettings(eOtherSettings iSettings)
	{
	    OtherSettingsData[] _Settings = LoadSourceData<OtherSettingsData>();
		// 0 is returned both for a missing row and for a row whose value is 0.
		OtherSettingsData _SettingsData = _Settings.Where(_Settings_ => _Settings_.otherSettingsID == (int)iSettings).FirstOrDefault();
		if (_SettingsData != null)
		{
			return _SettingsData.value;
		}

		return 0;
	}

	#region Ench

	/// <summary>
	/// 用稀有度，裝備等及取的液體資料
	/// </summary>
	/// <param name="iRank">稀有度</param>
	/// <param name="iEquipLevel">裝備等級</param>
	/// <returns>液體計算結果</returns>
	public EnchData GetEnchData(sbyte iRank, int iEquipLevel)
	{
		// Two-level lookup in the table OptimizationForms built. A missing rank or level logs an
		// error and returns null.
		if (mEnchDataTable.ContainsKey(iRank) == false)
		{
			TeldatiaDebug.LogError(string.Format("GetEnchData Field. iQuality = {0}", iRank));
			return null;
		}

		if (mEnchDataTable[iRank].ContainsKey(iEquipLevel) == false)
		{
			TeldatiaDebug.LogError(string.Format("GetEnchData Field. iEquipLevel = {0}", iEquipLevel));
			return null;
		}

		return mEnchDataTable[iRank][iEquipLevel];
	}

	#endregion // Ench

	#region Evolv

	/// <summary>用部位與稀有度獲得進化資料表</summary>
	/// <param name="iPart">部位</param>
	/// <param name="iRank">稀有度</param>
	/// <returns></returns>
	public EvolvData GetEvolvData(sbyte iPart, sbyte iRank)
	{
		// An unknown part gives null, but a known part with no row for iRank makes the dictionary
		// indexer throw KeyNotFoundException; the sbyte rank widens to the int key.
		if (mEvolvDataTable.ContainsKey(iPart) == false)
		{
			return null;
		}

		Dictionary<int, EvolvData> _Pow = mEvolvDataTable[iPart];
		if (_Pow == null)
		{
			return null;
		}

		return _Pow[iRank];
	}

	#endregion // Evolv

	/// <summary>
	/// 負責讀取檔案
	/// </summary>
	/// <param name="iPath">路徑</param>
	/// <returns>檔案內容</returns>
	public static TextAsset LoadTextAsset(string iPath)
	{
		// Loads from a Resources folder and throws with the path when nothing is found, instead of
		// returning null.
		TextAsset _Asset = Resources.Load(iPath, typeof(TextAsset)) as TextAsset;
		if (_Asset == null)
		{
			throw new Exception(string.Format("Resources.Load error path is {0}", iPath));
		}

		return _Asset;
	}

    #region 取文字

	/// <summary>取得GameText</summary>
	/// <param name="iKey">Key</param>
	/// <param name="iArgs">變數</param>
	/// <returns>GameText</returns>
	public string GetGameText(eGameText iKey, params object[] iArgs)
	{
		// Finds the first row whose key equals the enum value and fills its {0}-style slots from
		// iArgs. If formatting fails, for example on a slot index beyond the arguments given, the
		// unformatted text is returned. No table or no row gives an empty string.
		GameTextData[] _TextDatas = LoadSourceData<GameTextData>();

		if (_TextDatas == null)
			return string.Empty;

		var _Feats = _TextDatas.Where(_Text => _Text.key == (int)iKey).FirstOrDefault();
		if (_Feats != null)
		{
			try
			{
				return string.Format(_Feats.text, iArgs);
			}
			catch
			{
				return _Feats.text;
			}
		}

		return string.Empty;
	}
	#endregion //取文字

	#region 取暱稱文字
	/// <summary>
	/// 取得NickNameText
	/// </summary>
	/// <param name="iKey">需求的key</param>
	/// <param name="iArgs">變數</param>
	/// <returns>NickNameText</returns>
	public string GetNickNameText(eNickNameText iKey, params object[] iArgs)
	{
		// Same lookup and fallbacks as GetGameText, over NickNameData.
		NickNameData[] _TextDatas = LoadSourceData<NickNameData>();

		if (_TextDatas == null)
			return string.Empty;

		var _Feats = _TextDatas.Where(_Text => _Text.key == (int)iKey).FirstOrDefault();
		if (_Feats != null)
		{
			try
			{
				return string.Format(_Feats.text, iArgs);
			}
			catch
			{
				return _Feats.text;
			}
		}

		return string.Empty;
	}
	#endregion

	#region 取隨從資料
	/// <summary>
	/// 取隨從資料
	/// </summary>
	public PartnerData GetPartnerData(int iPartnerID)
    {
        PartnerData[] _Partners = LoadSourceData<PartnerData>();
        PartnerData _PartnerData = _Partners.Where(_Partner => _Partner.partnerID == iPartnerID).FirstOrDefault();
        return _PartnerData;
    }
    #endregion

    #region 魔王

	/// <summary>
	/// 取副本資料
	/// </summary>
	/// <param name="bossID">BOSS系列</param>
	public FuMoBossData GetFuMoBossData( int bossID )
	{
		return fuMoService.GetFuMoBossData( bossID );
	}

	/// <summary>取魔王系統設定資料</summary>
	/// <param name="tableID">設定位置代號</param>
	/// <param name="level">等級</param>
	public FuMoBaseValueData GetFuMoBaseValueData( int tableID , int level )
	{
		return fuMoService.GetFuMoBaseValueData( tableID , level );
	}

	/// <summary>取排行榜每日獎勵設定表</summary>
	public FuMoRepRewardData[] GetFuMoRepRewardData()
	{
		return fuMoService.GetFuMoRepRewardData();
	}

	#region 暫存需求資料

	#region 用 forListView 的方式取得資料 暫時沒人用
	/// <summary>取得魔王挑戰客戶端請求封包</summary>
	public FuMoChallengeResPacket fuMoChallengeResPacket
	{
		get { return fuMoService.fuMoChallengeResPacket; }
	}

	/// <summary>回存魔王挑戰客戶端請求封包，之後若要接drillDown功能，可以此為FuMo起始狀態</summary>
	/// <param name="bossSerialID">BOSS系列</param>
	/// <param name="iFuMoChallengeResPacket">佔存封包</param>
	public void SaveFuMoChallengeRes( int bossSerialID , FuMoChallengeResPacket iFuMoChallengeResPacket )
	{
		fuMoService.SaveFuMoChallengeRes(bossSerialID, iFuMoChallengeResPacket);
	}

	/// <summary>回存魔王挑戰用的被支援快取陣列</summary>
	/// <param name="bossSerialID">BOSS系列</param>
	/// <param name="iFuMoSupportListResPacket">佔存封包</param>
	public void SaveFuMoSupportListRes( int bossSerialID , FuMoSupportListResPacket iFuMoSupportListResPacket )
	{
		fuMoService.SaveFuMoSupportListRes( bossSerialID , iFuMoSupportListResPacket );
	}

	/// <summary>取魔王挑戰客戶端請求封包</summary>
	public FuMoBossInitPacket fuMoBossInitPacket
	{
		get { return fuMoService.fuMoBossInitPacket; }
		set { fuMoService.fuMoBossInitPacket = value; }
	}

	/// <summary>取魔王挑戰用的被支援快取陣列</summary>
	public FuMoSupportListResPacket fuMoSupportListResPacket
	{
		get { return fuMoService.fuMoSupportListResPacket; }
	}

	/// <summary>取魔王好友名單客戶端請求封包</summary>
	public FuMoFriendListResPacket fuMoFriendListResPacket
	{
		get { return fuMoService.fuMoFriendListResPacket; }
		set { fuMoService.fuMoFriendListResPacket = value; }
	}

	/// <summary>取魔王世界名單客戶端請求封包</summary>
	public FuMoGlobalListResPacket fuMoGlobalListResPacket
	{
		get { return fuMoService.fuMoGlobalListResPacket; }
		set { fuMoService.fuMoGlobalListResPacket = value; }
	}

	/// <summary>取魔王排行領獎設定客戶端請求封包</summary>
	public FuMoRepRewardStatusResPacket fuMoRepRewardStatusResPacket
	{
		get { return fuMoService.fuMoRepRewardStatusResPacket; }
		set { fuMoService.fuMoRepRewardStatusResPacket = value; }
	}

	/// <summary>取魔王排行榜客戶端請求封包</summary>
	public FuMoRepRankingListResPacket fuMoRepRankingListResPacket
	{
		get { return fuMoService.fuMoRepRankingListResPacket; }
		set { fuMoService.fuMoRepRankingListResPacket = value; }
	}

	/// <summary>取魔王排行榜領獎客戶端請求封包</summary>
	public FuMoRepRewardResPacket fuMoRepRewardResPacket
	{
		get { return fuMoService.fuMoRepRewardResPacket; }
		set { fuMoService.fuMoRepRewardResPacket = value; }
	}

	/// <summary>用來抓取 進入 魔王系統前 的 體力數量與場景名</summary>
	public void SaveFuMoBossInitRes( FuMoBossStruct fuMoBossStruct )
	{
		fuMoService.SaveFuMoBossInitRes( fuMoBossStruct );
	}
	#endregion
	#region 無沒查到人人員超過一個時會指定的那一個 魔王 挑戰入口 法衣服務
	public int fuMoChallengeEntry
	{
		get { return fuMoService.fuMoChallengeEntry; }
		set { fuMoService.fuMoChallengeEntry = value; }
	}
	#endregion
	#region 取得副本場景
	public SceneData fuMoDefaultScene
	{ 
		get { return fuMoService.fuMoDefaultScene; }
	}	
	#endregion
	#endregion

	#endregion

	#endregion // general


	#region DataForLogic

	#region 角色屬性(非ValueItem)

	/// <summary>副本已經挑戰的次數</summary>
	public int fuMoBossChallenged
	{
		get
		{
			return fuMoService.fuMoBossChallenged;
		}
	}

	/// <summary>附加值 時間結束後，重置魔王的下一次時間</summary>
	public long fuMoNextResetTime
	{
		 set { fuMoService.fuMoNextResetTime = value; }
	}

	public TimeSpan fuMoNextResetTimer
	{
		get { return fuMoService.fuMoNextResetTimer; }
	}

	#endregion

	#endregion 

	#region 方便拿資料的r

	#region 裝備s
	public Equip[] GetPackIdsWithQuality(eEquipQuality iQualityTypeID, Equip[] iDatas = null)
    {        
        return equipService.GetPackIdsWithQuality(iQualityTypeID, iDatas);
    }
	/// <summary>
	/// 取得背包容量
	/// 裝備
	/// </summary>
	public int GetEquipBagMaxSpace()
	{ 
		return bagService.GetEquipBagMaxSpace();
	}

	/// <summary>
	/// 取得背包下個格子的售價 裝備
	/// </summary>
	/// <param name="_index">指定購買的空格編號</param>
	public int EquipBag_GetPayCost( int _index )
	{
		return bagService.EquipBag_GetPayCost( _index );
	}

	/// <summary>
	/// 移除裝備資訊中 一個指定的裝備
	/// </summary>
	/// <returns>操作是否成功</returns>
	public bool RemoveEquip( int pack_id )
	{
		return equipService.RemoveEquip(pack_id);
	}

	
	#endregion 裝備 S

	#region bag

	/// <summary>
	/// 取得主角目前所有道具欄位資訊
	/// 應該會用array[物件] 回傳全部需求資訊
	/// </summary>
	/// <returns>道具欄位資訊</returns>
	public object[] GetBagItems()
	{
		return bagService.GetBagItems();
	}
	#endregion // bag

	#region mail
	/// <summary>
	/// 增加信件
	/// </summary>
	public void AddMail(eMailType iType, MailStruct[] iMails)
	{
		mailService.AddMail(iType, iMails);
	}

	/// <summary>
	/// 設定未讀信數
	/// </summary>
	/// <param name="iType">郵件類型</param>
	/// <param name="iCount">未讀數字量</param>
	/// <param name="isClean">是否有優先權嚴格刷新</param>
	public void SetUnreadMailCount(eMailType iType, int iCount, bool isClean = false)
	{
		mailService.SetUnreadMailCount(iType, iCount, isClean);
	}

	/// <summary>
	/// 取信
	/// </summary>
	public MailStruct[] GetMail(eMailType iType)
	{
		return mailService.GetMail(iType);
	}

	/// <summary>
	/// 取指定的一封信
	/// </summary>
	public MailStruct GetMail(int iMailSerialID)
	{
		return mailService.GetMail(iMailSerialID);
	}

	/// <summary>
	/// 更新郵件狀態
	/// </summary>
	/// <param name="iMailSerialID">指定郵件</param>
	/// <param name="iMailState">改變的狀態</param>
	public void SetMailState(int iMailSerialID, byte iMailState)
	{
		mailService.SetMailState(iMailSerialID, iMailState);
	}
	public void SetReckonTimingModule(ReckonTimingModule reckonTimingModule)
	{
		// Rejects null by throwing NullReferenceException instead of storing it;
		// SetBackgroundResponseModule below does the same.
		if (reckonTimingModule == null)
			throw new System.NullReferenceException("The argument of reckonTimingModule is Null!!"); 
		ReckonTimingModule = reckonTimingModule;
	}
	public void SetBackgroundResponseModule(BackgroundResponseModule backgroundResponseModule)
	{
		if (backgroundResponseModule == null)
			throw new System.NullReferenceException("The argument of reckonTimingModule is Null!!");
		BackgroundResponseModule = backgroundResponseModule;
	}

	/// <summary>
	/// 未讀信數
	/// </summary>
	public int unreadMailCount
	{
		get
		{
			return mailService.unreadMailCount;
		}
	}

	/// <summary>
	/// 刪除郵件
	/// </summary>
	public void DeleteMail(int iMailSerialID)
	{
		mailService.DeleteMail(iMailSerialID);
	}

	#endregion // mail

	#region Friend

	/// <summary>朋友列表</summary>
	public FriendStruct[] friendList
	{
		get
		{
			return friendsService.friendlist;
		}
		set
		{
			friendsService.friendlist = value;
		}
	}

	/// <summary>朋友列表</summary>
	public LineFriendStruct[] lineFriendList
	{
		get
		{
			return friendsService.lineFriendlist;
		}
		set
		{
			friendsService.lineFriendlist = value;
		}
	}

	public Dictionary<string, LineFriend> ID2LineFriend
	{
		get
		{
			return friendsService.ID2LineFriend;
		}
		set
		{
			friendsService.ID2LineFriend = value;
		}
	}

	public List<LineFriend> AllLineFriend
	{
		get
		{
			return friendsService.AllLineFriend;
		}
		set
		{
			friendsService.AllLineFriend = value;
		}
	}

	public LineFriend[] LineFriends
	{
		get
		{
			return friendsService.lineFriends;
		}
		set
		{
			friendsService.lineFriends = value;
		}
	}

	public List<string> SendGiftLineFriendList
	{
		get
		{
			return friendsService.SendGiftLineFriendList;
		}
		set
		{
			friendsService.SendGiftLineFriendList = value;
		}
	}

	public List<string> InviteLineFriendList
	{
		get
		{
			return friendsService.InviteLineFriendList;
		}
		set
		{
			friendsService.InviteLineFriendList = value;
		}
	}

	/// <summary>剩餘送禮次數</summary>
	public sbyte friendRewardLeftTimes
	{
		get
		{
			return friendsService.friendRewardLeftTimes;
		}
		set
		{
			friendsService.friendRewardLeftTimes = value;
		}
	}

	/// <summary>剩餘接受次數</summary>
	public sbyte leftTimes
	{
		get
		{
			return friendsService.leftTimes;
		}
		set
		{
			friendsService.leftTimes = value;
		}
	}

	/// <summary>
	/// 刪除朋友
	/// </summary>
	/// <param name="playerID"></param>
	public void DeleteFriend(int playerID)
	{
		friendsService.DeleteFriend(playerID);
	}

	/// <summary>送禮或接受朋友禮物回傳的message</summary>
	public string friendInviteCodeReward { get { return friendsService.friendInviteCodeReward; } set { friendsService.friendInviteCodeReward = value; } }

	/// <summary>刪除朋友之後遊戲回給我們的key字串</summary>
	public string friendDeleteKey
	{
		get
		{
			return friendsService.friendDeleteKey;
		}
	}

	/// <summary>登入時可以領取的禮物</summary>
	public sbyte friendLoginReceiveTimes
	{
		get
		{
			return friendsService.friendLoginReceiveTimes;
		}
		set
		{
			friendsService.friendLoginReceiveTimes = value;
		}
	}

	/// <summary>剩餘送禮次數</summary>
	public sbyte shareReceiveTimes
	{
		get
		{
			return friendsService.shareReceiveTimes;
		}
		set
		{
			friendsService.shareReceiveTimes = value;
		}
	}
	/// <summary>玩家自己的邀請碼</summary>
	public string selfInviteCode { get; set; }

	/// <summary>寫入好友姓名</summary>
	public string goodFriendName { get; set; }

	/// <summary>輸入的好友邀請碼</summary>
	public string goodFriendInviteCode { get; set; }
	#endregion // Friend

	#region ConsumedItem

	public ConsumedItemStatus GetConsumedItemData(int iItemID, int consumedItemAmount, int itemInPackAmount)
	{
		return consumedItemService.GetConsumedItemData(iItemID, consumedItemAmount, itemInPackAmount);
	}

	#endregion

	#region GlobalValue
	/// <summary>
	/// Time.Timescale
	/// </summary>
	/// <param name="timeScale">值</param>
	public void SetTimeScale(float timeScale)
	{
		// Changes Unity's global time scale, which also scales Time.time and so slows or stops the
		// reflection cache expiry.
		Time.timeScale = timeScale;
	}
	#endregion

	#region NewsBoard

	public long SnextOpenTime { get; set; }
	public DateTime nextOpenTime_datetime { get; set; }

	#endregion

	#region Formation
	public int AddFormation(Formation iFormation)
	{
		return formationServiceDC.AddFormation(iFormation);
	}

	public void SetEquipFormationPackID(int iPackID)
	{
		formationServiceDC.SetFormationPackID(iPackID);
	}
	#endregion

	#region FuYing
	public void SetFuYingWagerList(int[] iSerialId, int[] iPlayerId, string[] iName, int[] iIcon, int[] iLevel, sbyte[] iLeftWin, int[] iWagerSerialId, int[] iSupportRate, sbyte[] iIsWager, int[] iFyRgID)
	{
		fuYingServiceDC.SetWagerDataList(iSerialId, iPlayerId, iName, iIcon, iLevel, iLeftWin, iWagerSerialId, iSupportRate, iIsWager, iFyRgID);
	}

    public void ClearFuYingWageList()
    {
        fuYingServiceDC.ClearWagerList();
    }

	/// <summary>
	/// Stores the apply flag, the next fire time and the wager amount on the FuYing service; the
	/// three Log calls only write diagnostics.
	/// </summary>
	public void FuYingLoginSetting(sbyte iIsApplyed , long iNextFireTime , int iWagerAmount)
	{
		fuYingServiceDC.isApply = iIsApplyed;
        TeldatiaDebug.Log(iNextFireTime);
        TeldatiaDebug.Log(iNextFireTime / 10000 / 1000 / 86400);
        TeldatiaDebug.Log(TimeSpan.FromMilliseconds(iNextFireTime));
		fuYingServiceDC.SetNextFireTime(iNextFireTime);
		fuYingServiceDC.wagerAmount = iWagerAmount;
	}

	public void FuYingWagerPlayer(int iBattleSerialId, int iFyRgId)
	{
		fuYingServiceDC.WagerPlayer(iBattleSerialId, iFyRgId);
	}

	public void SetBattleDataList(int[] iSerialId, int[] iPlayerID, string[] iName, int[] iIcon, byte[] iWin, byte[] iGotReward, int[] iLevel)
	{
		fuYingServiceDC.SetBattleDataList(iSerialId, iPlayerID, iName, iIcon, iWin, iGotReward, iLevel);
	}

	public void SetWagerFighterData(int iSerialId, int iLeftFormationId, Partner[] iLeftPartners, int iRightFormationId, Partner[] iRightPartners, int iBattleNum, int[] iPlayerId)
	{
		fuYingServiceDC.SetFighterData(iSerialId, iLeftFormationId, iLeftPartners, iRightFormationId, iRightPartners, iBattleNum, iPlayerId);
	}

    public FuYingReplayResPacket fuYingReplayResPacket 
    { 
        get { return fuYingServiceDC.fuYingReplayResPacket; }
        set { fuYingServiceDC.fuYingReplayResPacket = value; }
    }
	#endregion
		
	#region Npc Face
	public static string GetNPCFaceName(int index)
    {
        // Index 3 gives face_3.
        return string.Format("face_{0}" , index);
    }
	#endregion

	#region 裝置規格及畫質設定
	/// <summary>
	/// 手機環境質量
	/// </summary>
	public eCellPhoneQuality CellPhoneQuality
	{
		get
		{
			return GetCellPhoneQuality();
		}
	}

	/// <summary>
	/// 顯卡是否支援RenderTexture 
	/// (若回傳false，不支援camera render.)
	/// </summary>
	public bool isSupportCameraEffect
	{
		get
		{
			return CheckSupportCameraEffect();
		}
	}
    private const string playerPrefs_quility = "quility";
	public void SetSettingQuality(eCellPhoneQuality targetQuality)
	{
		// Applies the quality level whose index is the enum value, shows the QualityMask layer on
		// the main camera only for High_Quality, and saves the choice. Without a main camera, only
		// the quality level and the saved value change.
		QualitySettings.SetQualityLevel((int)targetQuality);
		Camera _Cam = TeldatiaGUIManager.Instance.GetMainCamera();
		if ( _Cam != null )
		{
			string _CameraLayerMask = "QualityMask";
			// 1 << layer index turns the layer number into its culling-mask bit, which is then set
			// with | or cleared with & ~.
			int _Mask = 1 << LayerMask.NameToLayer(_CameraLayerMask);
			if( targetQuality == eCellPhoneQuality.High_Quality )
			{
				_Cam.cullingMask = _Cam.cullingMask | _Mask;
			}
			else
			{
				_Cam.cullingMask = _Cam.cullingMask & ~_Mask;
			}
		}
        PlayerPrefsSetInt(playerPrefs_quility, (int)targetQuality);
	}

	public int GetSettingQuality()
	{
	    // A saved value wins; with nothing saved, it falls back to the detected CellPhoneQuality.
	    return PlayerPrefsGetInt(playerPrefs_quility, (int)CellPhoneQuality);
	}
	/// <summary>
	/// High unless the device lacks image effect or render texture support, or reports under 1500
	/// MB of memory; 1024 MB, for example, gives Low.
	/// </summary>
	private eCellPhoneQuality GetCellPhoneQuality()
	{
		int _SytemMemory = SystemInfo.systemMemorySize;
		eCellPhoneQuality _Quality = eCellPhoneQuality.High_Quality;
		if (CheckSupportCameraEffect() == false)
		{
			_Quality = eCellPhoneQuality.Low_Quality;
		}
		else if (_SytemMemory < 1500)
		{
			_Quality = eCellPhoneQuality.Low_Quality;
		}
		return _Quality;
	}

	private bool CheckSupportCameraEffect()
	{
		if (!SystemInfo.supportsImageEffects || !SystemInfo.supportsRenderTextures)
		{
			return false;
		}
		return true;
	}    
    #endregion
    #endregion

    #region DataforGUI
    public static IDataForGUI GetDataCenterForGUI()
	{
		// Static access to the IDataForGUI held in GUIModule's dataCenter; it needs GUIModule to
		// be registered.
		GUIModule _GUIModule = TeldatiaModuleManager.Instance.FindModule<GUIModule>() as GUIModule;
		IDataForGUI _DataForGUI = _GUIModule.dataCenter;
		return _DataForGUI;
	}
	#endregion 
    
    #region SmartCache


	/// <summary>
	/// Cache entry for ReflectionValue; cacheTime comes from CacheBase.
	/// </summary>
	private class ReflectionCache : CacheBase
	{
		public object reflectionValure;
	}

	/// <summary>
	/// 取得資料庫中的資訊
	/// </summary>
	public VIPData GetVIPData(int iVIPLV)
	{
        VIPData[] _VIPDatas = LoadSourceData<VIPData>();
        return _VIPDatas.Where(_Data => _Data.vipLevel == iVIPLV).FirstOrDefault();
	}

	private Hashtable mReflectionCache = new Hashtable(); 
	/// <summary>
	/// Seconds of Time.time for which a reflected value is reused.
	/// </summary>
	private const float CACHE_TIME_OUT = 60f;

	/// <summary>快取是否已過期</summary>
	public bool CheckCacheIsExpired(CacheBase iCahceObject)
	{
		// A null entry counts as expired. Otherwise an entry expires once 60 or more seconds of
		// scaled game time have passed since cacheTime.
		if (iCahceObject == null)
		{
			return true;
		}

		return Time.time - iCahceObject.cacheTime >= CACHE_TIME_OUT;
	}

	/// <summary>以屬性名稱取值，並快取一段時間</summary>
	public T ReflectionValue<T>(string iFieldName)
	{
		// Any casing of NULL returns default(T) without reflection.
		if (iFieldName.ToUpper() == "NULL")
		{
			return default(T);
		}

		// Only public properties of this type are found; a field name or an unknown name logs an
		// error and gives default(T).
		PropertyInfo _PropertyInfo = GetType().GetProperty(iFieldName);
		if (_PropertyInfo == null)
		{
			TeldatiaDebug.LogError(string.Format("iFieldName : {0} not found", iFieldName));
			return default(T);
		}

		// A new cache entry starts already expired, so it is filled on first use.
		if (mReflectionCache.ContainsKey(iFieldName) == false)
		{
			ReflectionCache _NewCache = new ReflectionCache();
			_NewCache.cacheTime = Time.time - CACHE_TIME_OUT;
			mReflectionCache.Add(iFieldName, _NewCache);
		}

		ReflectionCache _Cache = mReflectionCache[iFieldName] as ReflectionCache;
		// Within 60 seconds of the last read, the stored value is returned even if the property
		// has changed since.
		if (Time.time - _Cache.cacheTime >= CACHE_TIME_OUT)
		{
			_Cache.reflectionValure = _PropertyInfo.GetValue(this, null);
			TeldatiaDebug.Log(_Cache.reflectionValure);
			_Cache.cacheTime = Time.time;
		}

		// Convert.ChangeType needs the stored value to be IConvertible or already a T; a null
		// value gives null for a reference T and throws for value types.
		return (T)Convert.ChangeType(_Cache.reflectionValure, typeof(T));
	}


	/// <summary>
	/// One link rule from DataRelative: which field of the owning table to fill, which table and
	/// field hold the matching value, and the key text for each row of the owning table.
	/// </summary>
	private class FieldRefInfo
	{
		public string MyFieldName = string.Empty;
		public string RefToTableClassName = string.Empty;
		public string RefToTableClassFieldName = string.Empty;
		public string[] RefKeyValue;
	}

	//計算值
	private struct KeyCheckClass
	{
		/// <summary>
		/// A struct, so that two instances with the same table and field names compare equal as
		/// Hashtable keys and every rule that targets the same field shares one lookup table.
		/// </summary>
		public string RefToTableClassName;
		public string RefToTableClassFieldName;
	}

	/// <summary>
	/// Turns DataRelative into object references. The file is read as line pairs: the first line
	/// names owning table, owning field, target table and target field, and the second lists one
	/// key per owning row in row order. A value-to-row Hashtable is built once for each distinct
	/// target table and field, then each owning row's field is set to the row whose value text
	/// equals its key; a key with no match leaves the field as parsed.
	/// </summary>
	private IEnumerator LinkSoureData3( TextAsset iDataRelative )
	{
		BeforeGameManager.instance.DestoryLoadingObject();

        // 百分比順序 先讀檔 再算相對表 再把值填入物件 

		int _HowMuchFrameWillCompleteProgress = 100;
		// Frames over which the link progress is spread: 60 on Android, 30 on iPhone and 100
		// elsewhere, which makes the step below about 1.67, 3.33 or 1 percent.
		if(Application.platform == RuntimePlatform.Android)
		{
			_HowMuchFrameWillCompleteProgress = 60;
		}	
		else if ( Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_HowMuchFrameWillCompleteProgress = 30 ;
		}
		else
		{
			_HowMuchFrameWillCompleteProgress = 100 ;
		}

        // A frame is yielded only once progressRate has risen by at least this much since the last
        // yield, so small steps are batched into one frame.
        float _HowMuchPercentWillUpdateScreen = 100f/_HowMuchFrameWillCompleteProgress;

		List<string> _ReadLineStrList = new List<string>();
		StringReader _DataRefStringReader = new StringReader(iDataRelative.text);
		while (_DataRefStringReader.Peek() != -1)
		{
			_ReadLineStrList.Add(_DataRefStringReader.ReadLine());
		}			
		_DataRefStringReader.Close();

        // 4.9 percent spread over the line count. It is added once per pair while parsing and once
        // per rule while linking, so the two passes together add 4.9; ten lines give ten additions
        // of 0.49.
        float _AddPercent = 4.9f/ _ReadLineStrList.Count;
		float _PercentOnScreen = 0f;
		// 建置 Hashtable 相對表集合 始值是被表格的類型名稱 值是第一個表在第幾筆 第二個表從第幾筆開始 

		List<string[]> _RefFieldInfo_InText = new List<string[]>();
		List<string[]> _RefKeyValue_InText = new List<string[]>(); 
		
		//依賴物件屬性的名稱 額外描述要互傳屬性的表格名稱 和 變數名稱
		for (int i = 0; i < _ReadLineStrList.Count; i += 2)
		{
			// Even lines hold the rule and odd lines its keys, so the file needs an even line
			// count.
			_RefFieldInfo_InText.Add ( _ReadLineStrList[i].Split(',') );
			_RefKeyValue_InText.Add ( _ReadLineStrList[i+1].Split(',') );
			progressRate += _AddPercent;
			if(progressRate - _PercentOnScreen >= _HowMuchPercentWillUpdateScreen)
			{
				_PercentOnScreen = progressRate;
				yield return  null;
			}
		}


		Dictionary<string, List<FieldRefInfo> > _TableClassName_FieldRefInfo = new Dictionary<string, List<FieldRefInfo>>();
		for ( int i = 0 ; i < _RefFieldInfo_InText.Count ; ++ i)
		{
			string[] _FieldStrings = _RefFieldInfo_InText[i];
			// Columns 0 to 3 of the rule line. Grouping by the owning table name lets each owning
			// table be fetched only once below.
			string _MyTableClassName = _FieldStrings[0];
			string _MyTableClassFieldName = _FieldStrings[1];

			string _OthersTableClassName = _FieldStrings[2];
			string _OthersTableClassFieldName = _FieldStrings[3];

			if (_TableClassName_FieldRefInfo.ContainsKey (_MyTableClassName) == false)
			{
				_TableClassName_FieldRefInfo.Add( _MyTableClassName , new List<FieldRefInfo>() );
			}
			FieldRefInfo _FieldRefInfo = new FieldRefInfo()
			{
				MyFieldName = _MyTableClassFieldName
				, RefToTableClassName = _OthersTableClassName
				, RefToTableClassFieldName = _OthersTableClassFieldName
				, RefKeyValue = _RefKeyValue_InText[i]
			};

			_TableClassName_FieldRefInfo[ _MyTableClassName ].Add ( _FieldRefInfo );
		}
			
		//  相對表 
		// key:TableName  = <Hashtable1 , Hashtable2> 
		// 
		// key = 依賴檔案名 key2
		//檢查
		#region KeyCheck
		Hashtable _KeyCheck = new Hashtable();
		// 把核對的表全部和被核對的屬性集合再一起
		//KeyCheckClass自定義類別之所以不用string連接是為了debug時看得出是產生什麼東西
		foreach(KeyValuePair< string , List<FieldRefInfo> > _TCNFRInfo_KeyValuePair in _TableClassName_FieldRefInfo)
		{
			for (int i = 0; i < _TCNFRInfo_KeyValuePair.Value.Count ; ++i)
			{
				KeyCheckClass _KeyCheckClass = new KeyCheckClass()
				{
					RefToTableClassName = _TCNFRInfo_KeyValuePair.Value[i].RefToTableClassName
					, RefToTableClassFieldName = _TCNFRInfo_KeyValuePair.Value[i].RefToTableClassFieldName
				};
				if (_KeyCheck[ _KeyCheckClass ] == null)
				{
					// The target table must be cached and non-empty, because its first row
					// supplies the type used to find the field.
					object[] _OtherClassDataArray = mObjectCache.GetDirectly( _KeyCheckClass.RefToTableClassName ) as object[];

					//取得需要比對的類別 所以的表和屬性
					Type _OtherClassType = _OtherClassDataArray[0].GetType();
					FieldInfo _OtherClassFieldInfo = _OtherClassType.GetField( _KeyCheckClass.RefToTableClassFieldName );

					//把這些資訊足跡快取直接建立起來
					Hashtable _HashtableValueToClass = new Hashtable();
					for( int j= 0 ; j< _OtherClassDataArray.Length ; ++j)
					{
						// Values are compared as text through ToString, so a numeric id 7 matches
						// the key "7". When several rows share a value, the first row is kept.
						string _ValueToStr = _OtherClassFieldInfo.GetValue (_OtherClassDataArray[j]).ToString() ;
						if ( _HashtableValueToClass[ _ValueToStr ] == null)
						{
							_HashtableValueToClass.Add ( _ValueToStr ,_OtherClassDataArray[j] );
						}
					}
					_KeyCheck.Add ( _KeyCheckClass, _HashtableValueToClass );
				}
			}
		}
		#endregion

		foreach(KeyValuePair< string , List<FieldRefInfo> > _TCNFRInfo_KeyValuePair in _TableClassName_FieldRefInfo)
		{
			// The owning table's rows are visited in cache order, and RefKeyValue[j] is read for
			// row j, so the key line needs one entry per row in that order.
			object[] _Table_ObjDataArray = mObjectCache.GetDirectly( _TCNFRInfo_KeyValuePair.Key ) as object[];
			Type _ElementType = _Table_ObjDataArray[0].GetType();
			for (int i = 0; i < _TCNFRInfo_KeyValuePair.Value.Count ; ++i)
			{
				FieldInfo _MyFieldInfo = _ElementType.GetField( _TCNFRInfo_KeyValuePair.Value[i].MyFieldName );
				KeyCheckClass _KeyCheckClass = new KeyCheckClass()
				{
					RefToTableClassName = _TCNFRInfo_KeyValuePair.Value[i].RefToTableClassName
					, RefToTableClassFieldName = _TCNFRInfo_KeyValuePair.Value[i].RefToTableClassFieldName
				};
				for( int j = 0 ; j < _Table_ObjDataArray.Length ; ++j)
				{
					// 取得要比較的值
					var _OtherTableClassFieldHashtable = _KeyCheck[ _KeyCheckClass ] as Hashtable;
					string _MyLookUpKeyStr = _TCNFRInfo_KeyValuePair.Value[i].RefKeyValue[j].ToString();
					// Unmatched keys are skipped and log nothing.
					if ( _OtherTableClassFieldHashtable[_MyLookUpKeyStr] != null )
					{
						_MyFieldInfo.SetValue( _Table_ObjDataArray[j],  _OtherTableClassFieldHashtable[_MyLookUpKeyStr] );
					}
				}
				// Progress rises once per rule, not once per row.
				progressRate += _AddPercent;
				if(progressRate - _PercentOnScreen >= _HowMuchPercentWillUpdateScreen)
				{
					_PercentOnScreen = progressRate;
					yield return  null;
				}
			}
		}
		yield return null;
	}
	/// <summary>
	/// Links rows the same way as LinkSoureData3 but searches the target table linearly for each
	/// distinct key, yielding one frame per rule.
	/// </summary>
	private IEnumerator LinkSoureData(TextAsset iDataRelative)
	{
		StringReader _Reader = new StringReader(iDataRelative.text);

        #region 基本設定DataRelative(這份檔案內提示) 
        string _SourceTableName = string.Empty;
		string _SourceFieldName = string.Empty;

        string _TargetTableName = string.Empty;
		string _TargetFieldName = string.Empty;

        Hashtable _ReflectionValueCache = new Hashtable();
        #endregion

        List<string[]> _RelativData = new List<string[]>();
        List<string[]> _RelativValue = new List<string[]>();

        
		#region 讀取 DataRelative文字資料，先把 DataRelative文字檔 先傳入這兩個字串陣列集合中
        while (_Reader.Peek() != -1)
        {
            // Reads the rule line and its key line together as one pair.
            _RelativData.Add(_Reader.ReadLine().Split(','));
            _RelativValue.Add(_Reader.ReadLine().Split(','));
        }
        _Reader.Close();
		#endregion
	
        // 99 percent spread over the rules, one step per rule.
        float _percent = 99f / _RelativData.Count;
		for (int index = 0; index < _RelativData.Count; ++index)
		{
            string[] _String = _RelativData[index];
			string[] _Datas  = _RelativValue[index];

            _SourceTableName = _String[0];
			_SourceFieldName = _String[1];

            _TargetTableName = _String[2];
			_TargetFieldName = _String[3];


			object[]	_SourceData = mObjectCache.GetDirectly(_SourceTableName) as object[];
			Type		_SourceType = _SourceData.GetValue(0).GetType();
			FieldInfo	_SourceProperty = _SourceType.GetField(_SourceFieldName);

			object[]	_TargetData	= mObjectCache.GetDirectly(_TargetTableName) as object[];
			Type		_TargetType = _TargetData.GetValue(0).GetType();
			FieldInfo	_TargetProperty = _TargetType.GetField(_TargetFieldName);

			if (_Datas == null)
            {
				throw new Exception("...");
            }

			if (_TargetData == null)
            {
				throw new Exception("...");
            }

			// Maps a key to its target row, so a key repeated within the line is searched only
			// once.
			Hashtable dataCache = new Hashtable();
		    for(int i = 0 ; i < _Datas.Length ; ++i )
		    {
			    string key = _Datas[i];
			    object value = dataCache[key]; 

			    if (value == null)
			    {
			        foreach (object _TargetElement in _TargetData)
			        {
			            try
			            {
                            // Keeps each target row's field value across all rules, keyed only by
                            // the row object, so each row is read by reflection at most once.
                            object _TargetValue = _ReflectionValueCache[_TargetElement];
                            if (_TargetValue == null)
                            {
                                _TargetValue = _TargetProperty.GetValue(_TargetElement);
                                _ReflectionValueCache.Add(_TargetElement, _TargetValue);
                            }

			                if (_Datas[i].Equals(_TargetValue.ToString()))
			                {
			                    dataCache.Add(key, _TargetElement);
								// Row i of the source table gets the match for key i; the search
								// stops at the first matching target row.
								_SourceProperty.SetValue(_SourceData[i],_TargetElement);
			                    break;
			                }
			            }
			            catch (Exception e)
			            {
			                // Any failure during the search is rethrown with the original
			                // exception text appended.
			                throw new Exception("LinkSoureData 發生異常\n" + e);
			            }
			        }
			    }
			    else
			    {
					_SourceProperty.SetValue(_SourceData[i],value);
			    }
		    }

			progressRate += _percent;
			
			yield return null;
		}
    }
    #endregion

	#region 魔王系統換算數值
	#region 魔王數值對照
	/// <summary>
	/// 將數字轉換為中文數字文字
	/// </summary>
	/// <param name="iNumber">要轉換的數字</param>
	/// <returns>轉換後的文字</returns>
	public string NumberConvertToText( int iNumber )
	{
		// Builds the number text from the last digit to the first. A unit name is inserted for
		// ones, tens and hundreds only. For example, 12 gives ten then two, with the one before
		// ten left out. Zero digits add no numeral and no unit, so 20 ends with the tens unit and
		// nothing for the ones. An inner zero adds a single zero numeral, so 101 keeps its zero.
		char[] _NumberValueCharAarray = iNumber.ToString().ToCharArray();
		string[] _DigitalName = new string[]{"", "十", "百"};
		string _Result = string.Empty;
		int _CalculateCount = 0;

		// Digits beyond the hundreds get no unit: 2345 gives the numeral two directly before three
		// hundred, four ten, five, and 1000 gives only the numeral one.
		for (int i = _NumberValueCharAarray.Length - 1 ; i >= 0; -- i , ++_CalculateCount)
		{
			if (_CalculateCount < _DigitalName.Length && _NumberValueCharAarray[i] != '0')
			{
				_Result = _Result.Insert(0 , _DigitalName[_CalculateCount]);
			}
			else if (_NumberValueCharAarray[i] == '0' && _Result.Length > 0 && _Result.StartsWith(GetGameText(eGameText.ZERO)) == false)
			{
				_Result = _Result.Insert(0 , GetGameText(eGameText.ZERO));
			}
			switch (_NumberValueCharAarray[i])
			{
				case '0': break;
				// The one is skipped in the tens place inside larger numbers too, so 115 gives one
				// hundred, ten, five; the tens unit was already inserted above.
				case '1': if (_CalculateCount == 1) { continue; }												_Result = _Result.Insert(0 , GetGameText(eGameText.ONE));	break;
				case '2': _Result = _Result.Insert(0 , GetGameText(eGameText.TWO));		break;
				case '3': _Result = _Result.Insert(0 , GetGameText(eGameText.THREE));		break;
				case '4': _Result = _Result.Insert(0 , GetGameText(eGameText.FOUR));		break;
				case '5': _Result = _Result.Insert(0 , GetGameText(eGameText.FIVE));		break;
				case '6': _Result = _Result.Insert(0 , GetGameText(eGameText.SIX));		break;
				case '7': _Result = _Result.Insert(0 , GetGameText(eGameText.SEVEN));		break;
				case '8': _Result = _Result.Insert(0 , GetGameText(eGameText.EIGHT));		break;
				case '9': _Result = _Result.Insert(0 , GetGameText(eGameText.NINE));		break;
			}

		}
		return _Result;
	}
	#endregion

	#endregion
}
