/*
 * Runs the login handshake for a Unity game module and collects the player's starting state from
 * the server. Start reads saved credentials and calls AutoLogin. AutoLogin, and Login messages
 * through RealLogin, call SendFunctionState, whose response handler sets the feature switches and
 * then calls LoginDefaultSetting, which registers the init handlers and sends the LoginPacket.
 * Each init handler copies its packet into dataCenter and ORs one bit into flags; when flags
 * equals TARGET_FLAGS it calls ModuleMessage with PlayerInit. MessageHandle's PlayerInit case then
 * starts the follow-up modules, commands, tracking and notifications. MessageHandle also turns
 * Login and LoginFail messages into a login attempt or an error dialog.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

/// <summary>
/// 登入模組
/// </summary>
public class LoginModule : LogicBaseModule
{
	/// <summary>
	/// Eighteen low bits, (1 &lt;&lt; 18) - 1 = 262143. Bits 0 to 13 come from one init handler
	/// each, bits 14 and 15 from the two collection lists, bit 16 from formation and bit 17
	/// (131072) from FuYing.
	/// </summary>
	const int TARGET_FLAGS = (1 << 18) - 1;
	INetworkModule networkModule;
	/// <summary>
	/// Set of init packets received so far. It is compared with TARGET_FLAGS after every OR, so
	/// PlayerInit is sent as soon as the last missing bit arrives, whatever order the packets come
	/// in.
	/// </summary>
	int flags = 0;

	/// <summary>
	/// Filled from PlayerPrefs in Start or from a Login message, and read by RealLogin.
	/// </summary>
	string account = string.Empty;
	string password = string.Empty;

	bool isGUI = true;

	/// <summary>
	/// Only set by its initializer in this class, so RealLogin always writes the credentials back
	/// to PlayerPrefs.
	/// </summary>
	bool isNotUseSDKLogin = true;

	/// <summary>
	/// Only read by the log call in Start.
	/// </summary>
	bool keypwdOn = true;


    /// <summary>
    /// Public and static so other classes can read it; it is set true only on Android or iOS, when
    /// the login event goes to BISDK.
    /// </summary>
    public static bool BISDK_isLogining = false;

	// Use this for initialization
	void Start () 
	{
		// Must be found before AutoLogin runs, because every send path in this class goes through
		// networkModule.
		networkModule = TeldatiaModuleManager.Instance.FindModule("NetworkModule") as INetworkModule;

		//若有記錄則自動執行
		account = PlayerPrefs.GetString("BooAccount", string.Empty);
		// Missing keys come back as empty strings. These values feed RealLogin only, not
		// AutoLogin.
		password = PlayerPrefs.GetString("BooPassword", string.Empty);


        TeldatiaDebug.Log("keypwdOn=================>" + keypwdOn);

        // AutoLogin does nothing unless the network module is connecting, which leaves login to a
        // later Login message.
        AutoLogin();
	}

	/// <summary>
	/// 自動登入
	/// </summary>
	void AutoLogin()
	{
		// When not connecting, nothing is sent and no handler is registered.
		if(networkModule.IsConnecting)
		{
			// An account id saved under the SDK key is used first; an empty value falls back to
			// the id from BeforeGameManager. The same id is then sent as both account and
			// password.
			string iAccountID = PlayerPrefs.GetString("AnySDK_Account", string.Empty);
			if (iAccountID == string.Empty)
			{ iAccountID = BeforeGameManager.instance.GetAccount_ID().ToString(); }
			//發送確認是否開啟公告或充值開關
			SendFunctionState(iAccountID, iAccountID);
		}
	}

    /// <summary>
    /// 真正執行登入
    /// </summary>
	void RealLogin()
	{
		// Same connection guard as AutoLogin. RealLogin is reached only after the movie started in
		// Login has finished.
		if(networkModule.IsConnecting)
		{
			isGUI = false;

			if (isNotUseSDKLogin)
			{
				// Saved before sending, so the next Start reloads them even if the server later
				// rejects the login.
				PlayerPrefs.SetString("BooAccount", account);
				PlayerPrefs.SetString("BooPassword", password);
			}
			//發送確認是否開啟公告或充值開關
			SendFunctionState(account, password);
		}
	}

	/// <summary>
	/// Two-step handshake: the function-state request goes first, and the LoginPacket is sent only
	/// from inside its response handler. This way the feature switches are set before any init
	/// packet is handled.
	/// </summary>
	public void SendFunctionState(string _accountID, string _password)
	{
		CheckFunctionStatePacket packet = new CheckFunctionStatePacket();
		// Registered before SendPacket so that an immediate reply is not missed.
		networkModule.AddPacketHandler(PacketType.CheckFunctionStateResPacket, (iPacket) =>
		{
			CheckFunctionStateResPacket resPacket = (CheckFunctionStateResPacket)iPacket;
			// Any nonzero entry means on. The list needs at least seven entries because index 6 is
			// read. Entries 3 to 5 are not read; the homepage, visit-code, share and all-web
			// switches are fixed values instead.
			this.dataCenter.functionStateService.isAdvertisement = resPacket.functionStateList[0] == 0 ? false : true;
			this.dataCenter.functionStateService.isStoreExchangeCode = resPacket.functionStateList[1] == 0 ? false : true;
			this.dataCenter.functionStateService.isSamsungCommit = resPacket.functionStateList[2] == 0 ? false : true;
			this.dataCenter.functionStateService.isHomepageAnnouncement = true;
			this.dataCenter.functionStateService.isVisitCodeOpen = false;
			this.dataCenter.functionStateService.isFBShare_Open = false;
			this.dataCenter.functionStateService.isAllWeb_Switch = true;
			this.dataCenter.functionStateService.isWebView_Switch =resPacket.functionStateList[6] == 0 ? false : true;

			// Login goes ahead with the same two strings that were passed to SendFunctionState.
			LoginDefaultSetting(_accountID, _password);
		});
		networkModule.SendPacket(packet);
	}

	void LoginDefaultSetting(string _accountID, string _password)
	{
		// Device model and OS string come from Unity's SystemInfo and travel with the credentials.
		LoginPacket packet = new LoginPacket()
		{
			account = _accountID,
			password = _password,
			deviceInfo = SystemInfo.deviceModel,
			OS = SystemInfo.operatingSystem,
		};
		// Copied into dataCenter before sending. The log below prints the account but masks the
		// password.
		dataCenter.account = packet.account;
		dataCenter.password = packet.password;

		TeldatiaDebug.LogWarning("account : " + dataCenter.account);
		TeldatiaDebug.LogWarning("password:" + "******");

		// Every handler is registered before the packet is sent, so an init reply that arrives
		// right after the send is not lost. Each handler that adds a bit to flags must be
		// registered here, or TARGET_FLAGS is never reached.
		networkModule.AddPacketHandler(PacketType.LoginFailedPacket, this.OnLoginFailCallback);
		networkModule.AddPacketHandler(PacketType.PlayerInitPacket, this.OnPlayerInitPacketCallback);
		networkModule.AddPacketHandler(PacketType.EquipInitPacket, this.OnEquipInitPacketCallback);
		networkModule.AddPacketHandler(PacketType.SoulCardInitPacket, this.OnSoulCardInitCallback);
		networkModule.AddPacketHandler(PacketType.ItemInitPacket, this.OnItemInitPacketCallback);
		networkModule.AddPacketHandler(PacketType.PartnerInitPacket, this.OnPartnerInitPacketCallback);
		networkModule.AddPacketHandler(PacketType.LineupInitPacket, this.OnLineupInitPacketCallback);
		networkModule.AddPacketHandler(PacketType.WuYingReportInitPacket, this.OnWuYingReportInitCallback);
		networkModule.AddPacketHandler(PacketType.WuYingStatePacket, this.OnWuYingStateCallback);
		networkModule.AddPacketHandler(PacketType.DrawSoulCardStatePacket, this.OnDrawSoulCardStateCallback);
		networkModule.AddPacketHandler(PacketType.GameFunctionInitPacket, this.OnGameFunctionCallback);
		networkModule.AddPacketHandler(PacketType.TianMingInitPacket, this.OnTianMingCallback);
		networkModule.AddPacketHandler(PacketType.FuMoBossInitPacket, this.OnFuMoBossCallback);
		networkModule.AddPacketHandler(PacketType.FriendSystemInitPacket, this.OnFriendSystemInit);
		networkModule.AddPacketHandler(PacketType.LoginBounsPacket, this.OnLoginBounsPacket);
		// These three use ListenerPriority.LOW. Like FightingRpSwitchResPacket, they do not touch
		// flags, so they may arrive at any time after login.
		networkModule.AddPacketHandler(PacketType.WuYingTimeStatePacket, this.OnWuYingTimeStatePacket, ListenerPriority.LOW);
		networkModule.AddPacketHandler(PacketType.FuMoTimeStatePacket, this.OnFuMoTimeStatePacket, ListenerPriority.LOW);
		networkModule.AddPacketHandler(PacketType.BroadcastPacket, this.OnBroadcastPacket, ListenerPriority.LOW);
		networkModule.AddPacketHandler(PacketType.FightingRpSwitchResPacket, this.OnFightingRpSwitchResPacket);
		networkModule.AddPacketHandler(PacketType.CollectSoulCardAmountPacket, this.OnCollectSoulCardAmountPacketCallback);
		networkModule.AddPacketHandler(PacketType.FormationInitPacket, this.OnFormationInitPacketCallback);

		// Supplies bit 17; without this registration PlayerInit is never sent.
		networkModule.AddPacketHandler(PacketType.FuYingLoginPacket, this.OnFuYingLoginPacketCallback);

		networkModule.SendPacket(packet);
	}

	#region SDK
	/// <summary>
	/// 登入以及玩家初始化,取得玩家LV後設定LocalNotification
	/// </summary>
	/// <param name="iDataModule"></param>
	void Sdk_SetLocalNotification(IDataForLogic iDataModule)
	{
        // Both dictionaries are keyed by LocalNotificationSettingsID, and Dictionary.Add throws
        // ArgumentException if two rows share an id.
        LocalNotificationMsgData[] source = iDataModule.LoadSourceData<LocalNotificationMsgData>();        
        Dictionary<int, string> Dic_StrSettingValue = new Dictionary<int, string>();
        for (int i = 0; i < source.Length; i++)
        {
            Dic_StrSettingValue.Add(source[i].LocalNotificationSettingsID, source[i].MsgStr);
        }        
        // A second pass over the same rows, so both maps always hold the same set of keys.
        Dictionary<int, int> Dic_HourSettingValue = new Dictionary<int, int>();
        for (int i = 0; i < source.Length; i++)
        {
            Dic_HourSettingValue.Add(source[i].LocalNotificationSettingsID, source[i].Hour);
        }

		//設定本地推送(文字與設定時間)        
        LocalNotification_PORPG.instance.Init_SetNotificationStrSettingValue(Dic_StrSettingValue, Dic_HourSettingValue);

		//OtherSettingsData的ID 19為體力回復時間
		OtherSettingsData source_OtherSettingsData = iDataModule.LoadSourceData<OtherSettingsData>().Where(x => x.otherSettingsID == 19).FirstOrDefault();
        // FirstOrDefault returns null when no row has id 19, and reading .value would then throw.
        // The table therefore needs rows 19 and 29.
        LocalNotification_PORPG.instance.Set_NeedSecs_PerEnergy(source_OtherSettingsData.value);

		//OtherSettingsData的ID 29為魂力回復時間
		source_OtherSettingsData = iDataModule.LoadSourceData<OtherSettingsData>().Where(x => x.otherSettingsID == 29).FirstOrDefault();
        LocalNotification_PORPG.instance.Set_NeedSecs_PerSoulPower(source_OtherSettingsData.value);

		//PlayerLevelData 取得體力與魂力最大值
		IDataForLogic aDataModule = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
		// The row is chosen by the player level from DataModule, so the player data must already
		// be loaded. A level with no row gives null, and the next line would throw.
		PlayerLevelData source_PlayerLevelData = dataCenter.LoadSourceData<PlayerLevelData>().Where(x => x.playerLevel == aDataModule.playerLevel).FirstOrDefault();
        LocalNotification_PORPG.instance.SetMaxEnergy(source_PlayerLevelData.maxEnergy);
        LocalNotification_PORPG.instance.SetMaxSoulPower(source_PlayerLevelData.maxSpiritPower);

        LocalNotification_PORPG.instance.Set_LoginSuccess((int)iDataModule.loginCount);
	}
	/// <summary>
	/// 送出Login後的SDK的玩家資料
	/// </summary>
	void SdkSendAdTracking_Login(string iAcc, int iPlayerLV, int iServerID)
	{
        // Tracking calls run only on Android and iOS devices; the editor and desktop builds return
        // early.
        if (Application.platform != RuntimePlatform.Android &&
            Application.platform != RuntimePlatform.IPhonePlayer)
            return;

        BISDK_isLogining = true;
        BISDK.instance.Login_SendEvent(iAcc, iPlayerLV, iServerID);
	}
    void SdkSendAdTracking_PlayerLV(int iPlayerLv, int iVipLV)
    {
        if (Application.platform != RuntimePlatform.Android &&
            Application.platform != RuntimePlatform.IPhonePlayer)
            return;


        // Level 10 or above sends the ten-level event every time this runs. Level 9, for example,
        // sends only the VIP level.
        if (iPlayerLv >= 10)
        {
            Party_Track_PORPG.instance.Send_I_AmTenLv();
        }

        Party_Track_PORPG.instance.Send_CheckAndSendMyVipLV(iVipLV);
    }
	#endregion


	void Login()
	{
		// RealLogin runs in the callback, after the full-screen movie, not right away.
		TeldatiaHandHeld.PlayFullScreenMovie(
			()=>
			{
				this.RealLogin();
			});
	}

	/// <summary>
	/// Passes the error code and text on as a LoginFail message, and MessageHandle picks the dialog
	/// from the code. Element 0 is later unboxed with a byte cast.
	/// </summary>
	void OnLoginFailCallback(GamePacket iPacket)
	{
		LoginFailedPacket packet = (LoginFailedPacket)iPacket;
		ModuleMessage((int)eMsgCode.LoginFail, new object[] { packet.error_code, packet.error_string });
	}

	#region Init

	void OnPlayerInitPacketCallback(GamePacket iPacket)
	{
		PlayerInitPacket packet = (PlayerInitPacket)iPacket;

		dataCenter.playerName = packet.name;
		dataCenter.playerID = packet.playerID;
		dataCenter.nextEnergyTime = packet.next_energy_time;
		dataCenter.nextEnergyGap = packet.next_energy_gap;
		dataCenter.vip = packet.vip;
		dataCenter.playerLevel = packet.playerLevel;
		dataCenter.playerExp = packet.playerExp;
		dataCenter.loginCount = packet.loginCount;
		dataCenter.playerIcon = packet.playerIcon;
		dataCenter.playerActiveScore = packet.activeScore;
		dataCenter.selfRanking = packet.wuYingRanking;
		dataCenter.vipExp = packet.vipExp;
		dataCenter.vipService.isBilling = packet.isBilling;
		dataCenter.guideService.progress = packet.guide_progress;

		dataCenter.chat_count_daily = packet.chat_count_daily;
		dataCenter.invite_count = packet.invite_count;
		dataCenter.get_gift_count_daily = packet.get_gift_count_daily;
		//把原本透過PartnerInitPacket資料更新partnerService的hightestData
		//只能在這設定原因 : 需要PartnerData 與 最高戰力 兩者的封包都接收到才能處理計算
		dataCenter.partnerService.SetHighestOfFightingCapacity(packet.highestOfFightingCapacity);
		///Packet下來設定客戶端模式
		TeldatiaDebug.SetPrivilege((int)packet.client_mode);

		// Bit 0. Every init handler below repeats this OR-and-compare step with its own bit.
		flags |= 1;
		if (flags == TARGET_FLAGS)
			ModuleMessage((int)eMsgCode.PlayerInit);
	}

	void OnEquipInitPacketCallback(GamePacket iPacket)
	{
		EquipInitPacket packet = (EquipInitPacket)iPacket;

		dataCenter.packCount = packet.CurrentSpace;
		dataCenter.equips = packet.equips_data;
        // Both fields receive the same packet value, freeRepercenAmount.
        dataCenter.enchService.freeEvolvChanceUsed = packet.freeRepercenAmount;
        dataCenter.enchService.RefreshAmountToday = packet.freeRepercenAmount;

		flags |= 2;
		if (flags == TARGET_FLAGS)
			ModuleMessage((int)eMsgCode.PlayerInit);
	}

	void OnSoulCardInitCallback(GamePacket iPacket)
	{
		SoulCardInitPacket packet = (SoulCardInitPacket)iPacket;

		dataCenter.soulCards = packet.soul_card_data;

		flags |= 4;
		if (flags == TARGET_FLAGS)
			ModuleMessage((int)eMsgCode.PlayerInit);
	}

	void OnItemInitPacketCallback(GamePacket iPacket)
	{
		ItemInitPacket packet = (ItemInitPacket)iPacket;

		// Null entries are skipped, and only the first item with id 500002 is used.
		Item iECoin = packet.items_data.FirstOrDefault((_iItem) => (_iItem == null) ? false : _iItem.id == 500002);
		if (iECoin != null)
		{
			// The item's amount moves into dataCenter through AddECoin, and the item keeps 0, so
			// the stored items list does not count it again. For example, an amount of 30 becomes
			// AddECoin(30, false) and an item amount of 0.
			int iDeltaECoin = iECoin.amount;
			iECoin.amount = 0;
			dataCenter.AddECoin(iDeltaECoin, false);
		}
		dataCenter.items = packet.items_data;

		flags |= 8;
		if (flags == TARGET_FLAGS)
			ModuleMessage((int)eMsgCode.PlayerInit);
	}

	void OnPartnerInitPacketCallback(GamePacket iPacket)
	{
		PartnerInitPacket packet = (PartnerInitPacket)iPacket;
		// Sorted ascending by partner_id, so packet order 7, 2, 5 is stored as 2, 5, 7.
		System.Func<Partner, int> iSortFunc = (Partner iPartner) => iPartner.partner_id;

		Partner[] iPartnerArray = packet.partners_data.OrderBy(iSortFunc).ToArray();
		dataCenter.partners = iPartnerArray;

		flags |= 16;
		if (flags == TARGET_FLAGS)
			ModuleMessage((int)eMsgCode.PlayerInit);
	}

	void OnLineupInitPacketCallback(GamePacket iPacket)
	{
		LineupInitPacket packet = (LineupInitPacket)iPacket;

		// Three fixed slots, kept in packet order.
		dataCenter.battleArrayIDs = new int[] { packet.packPartnerID1, packet.packPartnerID2, packet.packPartnerID3 };

		flags |= 32;
		if (flags == TARGET_FLAGS)
			ModuleMessage((int)eMsgCode.PlayerInit);
	}

	void OnWuYingReportInitCallback(GamePacket iPacket)
	{
		// An as-cast gives null for a packet of the wrong type, and the next line would then
		// throw.
		WuYingReportInitPacket packet = iPacket as WuYingReportInitPacket;
		dataCenter.allWuYingReport = packet.wuYingReport;
		dataCenter.wuYingService.is_NewReport = packet.is_NewReport;

		flags |= 64;
		if (flags == TARGET_FLAGS)
			ModuleMessage((int)eMsgCode.PlayerInit);
	}

	void OnWuYingStateCallback(GamePacket iPacket)
	{
		WuYingStatePacket packet = iPacket as WuYingStatePacket;
		dataCenter.wuYingChallengeAmount = packet.challengeAmount;
		dataCenter.wuYingAddedChallngeCost = packet.addedChallngeCost;
		dataCenter.wuYingCoolDownCost = packet.coolDownCost;
		dataCenter.wuYingFreeRevengeAmount = packet.freeRevengeAmount;
		dataCenter.wuYingNextChallngeTime = packet.nextChallngeTime;

		flags |= 128;
		if (flags == TARGET_FLAGS)
			ModuleMessage((int)eMsgCode.PlayerInit);
	}

	void OnDrawSoulCardStateCallback(GamePacket iPacket)
	{
		DrawSoulCardStatePacket packet = iPacket as DrawSoulCardStatePacket;
		dataCenter.FreeActivateAmount = packet.freeActiveAmount;
		dataCenter.FreeDrawCardAmount = packet.freeDrawCardAmount;

		flags |= 256;
		if (flags == TARGET_FLAGS)
			ModuleMessage((int)eMsgCode.PlayerInit);
	}

	void OnGameFunctionCallback(GamePacket iPacket)
	{
		GameFunctionInitPacket packet = iPacket as GameFunctionInitPacket;
		// gameFunctions holds the old IDs followed by the new ones. For example, 3 old and 2 new
		// IDs give a 5-byte array with the new IDs at indices 3 and 4. gameFunctionsNew keeps only
		// the new ones.
		dataCenter.gameFunctions = new byte[packet.functionIDs.Length + packet.newFunctionIDs.Length];
		System.Array.Copy(packet.functionIDs, dataCenter.gameFunctions, packet.functionIDs.Length);
		System.Array.Copy(packet.newFunctionIDs, 0, dataCenter.gameFunctions, packet.functionIDs.Length, packet.newFunctionIDs.Length);
		dataCenter.gameFunctionsNew = new List<byte>(packet.newFunctionIDs);
		TeldatiaDebug.LogWarning(TeldatiaDebug.ToString(dataCenter.gameFunctions));
		TeldatiaDebug.LogWarning(TeldatiaDebug.ToString(dataCenter.gameFunctionsNew));

		flags |= 512;
		if (flags == TARGET_FLAGS)
			ModuleMessage((int)eMsgCode.PlayerInit);
	}

	void OnTianMingCallback(GamePacket iPacket)
	{
		TianMingInitPacket packet = iPacket as TianMingInitPacket;
		TeldatiaDebug.Log(TeldatiaDebug.ToString(packet) + "--------------------Story---------------------");

		List<StoryDataStruct> mIEnableStoryIds = new List<StoryDataStruct>();
		// isHaveNew is indexed in step with storyIDs, so it must be at least as long.
		for (int i = 0; i < packet.storyIDs.Length; i++)
		{
			StoryDataStruct mStoryTempStruct = new StoryDataStruct();
			mStoryTempStruct.storyID = packet.storyIDs[i];
			// Each value is narrowed to sbyte before it is stored.
			mStoryTempStruct.isHaveNew = (sbyte)packet.isHaveNew[i];

			mIEnableStoryIds.Add(mStoryTempStruct);
		}
		dataCenter.enabledStoryIDs = mIEnableStoryIds.ToArray();

		flags |= 1024;
		if (flags == TARGET_FLAGS)
			ModuleMessage((int)eMsgCode.PlayerInit);
	}

	void OnFuMoBossCallback(GamePacket iPacket)
	{
		FuMoBossInitPacket packet = iPacket as FuMoBossInitPacket;
		dataCenter.fuMoBossInitPacket = packet;

		flags |= 2048;
		if (flags == TARGET_FLAGS)
			ModuleMessage((int)eMsgCode.PlayerInit);
	}

	void OnFriendSystemInit(GamePacket iPacket)
	{
		FriendSystemInitPacket packet = iPacket as FriendSystemInitPacket;
		dataCenter.selfInviteCode = packet.selfInviteCode;
		dataCenter.goodFriendInviteCode = packet.goodFriendInviteCode;
		dataCenter.goodFriendName = packet.goodFriendName;
		
		flags |= 4096;
		if (flags == TARGET_FLAGS)
			ModuleMessage((int)eMsgCode.PlayerInit);
	}

	void OnLoginBounsPacket(GamePacket iPacket)
	{
		LoginBounsPacket packet = iPacket as LoginBounsPacket;
		dataCenter.playerService.SetLoginBonus(packet.bounsItem);

		flags |= 8192;
		if (flags == TARGET_FLAGS)
			ModuleMessage((int)eMsgCode.PlayerInit);
	}

	void OnWuYingTimeStatePacket(GamePacket iPacket)
	{
		WuYingTimeStatePacket packet = iPacket as WuYingTimeStatePacket;
		dataCenter.wuYingNextBonusTime = packet.time;
		// Only state 1 counts as active; any other value means inactive.
		dataCenter.wuYingService.wuYingActive = (packet.state == 1)? true:false;
	}

	void OnFuMoTimeStatePacket(GamePacket iPacket)
	{
		FuMoTimeStatePacket packet = iPacket as FuMoTimeStatePacket;
		// As with WuYing, only state 1 is treated as fighting.
		dataCenter.fuMoService.fuMoFighting = (packet.state == 1) ? true : false;
	}

	void OnCollectSoulCardAmountPacketCallback(GamePacket iPacket)
	{
		CollectSoulCardAmountPacket packet = iPacket as CollectSoulCardAmountPacket;

		// Local collection data is loaded first so that IsCollectionOK can compare it with the
		// server's counts.
		dataCenter.soulCardService.LoadCollectionData();
		if (!dataCenter.soulCardService.IsCollectionOK(packet.collectSoulCardAmount, packet.collectComboSkillAmount))
		{
			// When the counts do not match, both lists are requested, and bits 14 and 15 are left
			// to OnCollectSoulCardList and OnCollectComboSkillList. Those two handlers are
			// registered only on this path.
			networkModule.AddPacketHandler(PacketType.CollectSoulCardListResPacket, this.OnCollectSoulCardList);
			networkModule.AddPacketHandler(PacketType.CollectComboSkillListResPacket, this.OnCollectComboSkillList);
			CollectSoulCardListPacket listPacket = new CollectSoulCardListPacket();
			networkModule.SendPacket(listPacket);
			CollectComboSkillListPacket comboPacket = new CollectComboSkillListPacket();
			networkModule.SendPacket(comboPacket);
			TeldatiaDebug.LogWarning("Send Collection Packet " + listPacket.ToString() + ", " + comboPacket.ToString());
		}
		else
		{
			// The counts match, so both collection bits are set here at once and no list request
			// is sent.
			flags |= (1 << 14) | (1 << 15);
			if (flags == TARGET_FLAGS)
				ModuleMessage((int)eMsgCode.PlayerInit);
		}
	}

	void OnCollectSoulCardList(GamePacket iPacket)
	{
		CollectSoulCardListResPacket packet = iPacket as CollectSoulCardListResPacket;
		// The bool tells SetCollectionData which list this is: true here for soul cards, false in
		// the next handler for combo skills.
		dataCenter.soulCardService.SetCollectionData(packet.collectSoulCardList, true);

		flags |= 1 << 14;
		if (flags == TARGET_FLAGS)
			ModuleMessage((int)eMsgCode.PlayerInit);
	}

	void OnCollectComboSkillList(GamePacket iPacket)
	{
		CollectComboSkillListResPacket packet = iPacket as CollectComboSkillListResPacket;
		dataCenter.soulCardService.SetCollectionData(packet.collectComboSkillList, false);

		flags |= 1 << 15;
		if (flags == TARGET_FLAGS)
			ModuleMessage((int)eMsgCode.PlayerInit);
	}

	void OnFormationInitPacketCallback(GamePacket iPacket)
	{
		FormationInitPacket packet = iPacket as FormationInitPacket;
		// error_code 1 means the packet carries formation data. Any other value installs defaults:
		// teacher 1 with 0 exp, no formations, 0 studies and equip pack -1.
		if (packet.error_code == 1)
		{
			dataCenter.formationService.SetupFormationTeacher(packet.teacherID, packet.teacherExp);
			dataCenter.formationService.SetupSelfFormationList(packet.formationIDList);
			dataCenter.formationService.SetupStudyCount(packet.studyCount);

			dataCenter.SetEquipFormationPackID(packet.equip_pack_id);
		}
		else
		{
			dataCenter.formationService.SetupFormationTeacher(1, 0);
			dataCenter.formationService.SetupSelfFormationList(new Formation[0]);
			dataCenter.formationService.SetupStudyCount(0);
			dataCenter.SetEquipFormationPackID(-1);
		}

		flags |= 1 << 16;
		if (flags == TARGET_FLAGS)
			ModuleMessage((int)eMsgCode.PlayerInit);
	}
	#endregion

	#region FuYing
	void OnFuYingLoginPacketCallback(GamePacket iPacket)
	{
		TeldatiaDebug.LogWarning("OnFuYingLoginPacketCallback");

		FuYingLoginPacket packet = iPacket as FuYingLoginPacket;
		// FuYingLoginSetting runs first so that IsOpenFuYing reflects this packet before the
		// notification check.
		dataCenter.FuYingLoginSetting(packet.isApply, packet.nextFireTime, packet.wagerAmount);

		if (dataCenter.fuYingService.IsOpenFuYing)
		{LocalNotification_PORPG.instance.SetCurrentFuYing(); }

		// 131072 is 1 << 17, the highest bit of TARGET_FLAGS.
		flags |= 131072;
		if (flags == TARGET_FLAGS)
			ModuleMessage((int)eMsgCode.PlayerInit);
	}

	#endregion

	/// <summary>
	/// Invoked by name from MessageHandle. Both the request packet and its response are forwarded
	/// to StoreResponseModule. The try covers only building and sending; the handler body runs
	/// later, outside it.
	/// </summary>
	void SendGet_StoreProductListVersion()
	{
		try
		{
			StoreProductListVersionPacket _Packet = new StoreProductListVersionPacket();
			networkModule.AddPacketHandler(PacketType.StoreProductListVersionResPacket, (iPacket) =>
			{
                TeldatiaModuleManager.Instance.SendMessage(typeof(StoreResponseModule).ToString(), this.GetType().Name.ToString(), (int)eMsgCode.GetProductListVersionReceive, new object[] { _Packet, iPacket });
			});
			networkModule.SendPacket(_Packet);
		}
		catch (System.Exception e)
		{
			TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", this.GetType(), e));
		}
	}

	void SendTrainingInfoRequest()
	{
		// Runs TrainingTripRequestCommand with an empty argument array.
		TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(TrainingTripRequestCommand).ToString(), new object[]{});
	}

	void SendLineFriendInfoRequest()
	{
		// Skips the request when there is no Line access token, except in the Windows editor.
		if (LineSDK_PORPG.instance.AccessToken == string.Empty && Application.platform != RuntimePlatform.WindowsEditor)
		{ return; }

		TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(LineFriendsListCommand).ToString(), new object[] { });

		////DC紀錄有領導過Line的朋友與朋友發送過遊戲友誼的列表
		string iNowTime = System.DateTime.Now.ToString("MM-dd-yyyy");
		PlayerPrefsModule iPlayerPrefsModule = this.FindModule<PlayerPrefsModule>();
		string[] iSplitString_GetLine = new string[] { };
		string[] iSplitString_InviteLine = new string[] { };
		//由於LineGift有每日限制因此換日時就刪除
		if (iPlayerPrefsModule.GetString("LastClearLineGiftTime") != null)
		{
			// On a new date, or when no date is stored yet, both lists are cleared and today's
			// date is recorded. As a result the gift and invite lists never hold more than one
			// day's entries.
			string iTime_LineGift = iPlayerPrefsModule.GetString("LastClearLineGiftTime");
			if (iTime_LineGift != iNowTime)//換日後兩個紀錄清空
			{
				iPlayerPrefsModule.SetString("LastClearLineGiftTime", iNowTime);
				iPlayerPrefsModule.SetString("LineFriendGiftList", string.Empty);
				iPlayerPrefsModule.SetString("InviteLineFriendList", string.Empty);
			}
		}
		else
		{
			iPlayerPrefsModule.SetString("LastClearLineGiftTime", iNowTime);
			iPlayerPrefsModule.SetString("LineFriendGiftList", string.Empty);
			iPlayerPrefsModule.SetString("InviteLineFriendList", string.Empty);
		}
		//Line的資料
		List<string> iListString_GiftLineFriend = new List<string>();
		string iStringArray_LineFriendGiftList = iPlayerPrefsModule.GetString("LineFriendGiftList");
		// Stored as comma-joined ids: "a,b" splits into two entries, and an empty string leaves
		// the list empty.
		if (iStringArray_LineFriendGiftList != string.Empty)
		{
			iSplitString_GetLine = iStringArray_LineFriendGiftList.Split(',');
			iListString_GiftLineFriend.AddRange(iSplitString_GetLine);
		}
		//推薦的資料
		List<string> iListString_InviteLineFriend = new List<string>();
		string iStringArray_InviteLineFriendList = iPlayerPrefsModule.GetString("InviteLineFriendList");
		if (iStringArray_InviteLineFriendList != string.Empty)
		{
			iSplitString_InviteLine = iStringArray_InviteLineFriendList.Split(',');
			iListString_InviteLineFriend.AddRange(iSplitString_InviteLine);
		}
		// Replaces both dataCenter lists every time this runs.
		dataCenter.SendGiftLineFriendList = iListString_GiftLineFriend;
		dataCenter.InviteLineFriendList = iListString_InviteLineFriend;
	}

	/// <summary>
	/// 跑馬燈廣告
	/// </summary>
	/// <param name="iPacket"></param>
	void OnBroadcastPacket(GamePacket iPacket)
	{
		BroadcastPacket packet = iPacket as BroadcastPacket;
		// Passes type, id and time on unchanged as RefreshBroadcast.
		this.ModuleMessage((int)eMsgCode.RefreshBroadcast, new object[] { packet.type, packet.id, packet.time });
	}

	void OnFightingRpSwitchResPacket(GamePacket iPacket)
	{
		FightingRpSwitchResPacket packet = iPacket as FightingRpSwitchResPacket;
		this.dataCenter.fuYingService.isOpenReplay = packet.isCanSee;
	}

	/// <summary>
	/// 用來接收網路封包後的事件
	/// </summary>
	/// <param name="iMsgCode"></param>
	/// <param name="iSender"></param>
	/// <param name="iObject"></param>
	public override void MessageHandle(int iMsgCode, string iSender, params object[] iObject)
	{
		// CollectNewCard and CollectNewComboSkill are accepted and ignored.
		switch ((eMsgCode)iMsgCode)
		{
			case eMsgCode.PlayerInit:
				isGUI = false;
				TeldatiaDebug.Log("玩家初始化完成");
				// Reached only after an init handler has found flags equal to TARGET_FLAGS.
				this.AddModule<AutoRecoverModule>();
				ModuleMessage((int)eMsgCode.StartLoadCfg);	// the tables and the player's data are in: TianMingService's chapters are ready

				TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoFriendListCommand).ToString(), new object[] { });
				TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(CheckProductsLeadCommand).ToString(), new object[] { });

				
				IDataForLogic iDataModule = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
				// The server id comes from the server currently chosen in BeforeGameManager.
				int iSeverID = BeforeGameManager.instance.GetNowChoiceServer().server_id;
				SdkSendAdTracking_Login(iDataModule.account, iDataModule.playerLevel, iSeverID);
                SdkSendAdTracking_PlayerLV(iDataModule.playerLevel, iDataModule.vip);

				//領到遊戲全部資料, 才把Sdk設定值傳給DC裡
				Sdk_SetLocalNotification(iDataModule);

				// MonoBehaviour.Invoke looks methods up by name string, so renaming any of these
				// three methods makes the call fail at run time with no compile error. The
				// training request runs first and the other two 0.1 s later.
				base.Invoke("SendGet_StoreProductListVersion", 0.1f);
				base.Invoke("SendTrainingInfoRequest", 0f);
				base.Invoke("SendLineFriendInfoRequest", 0.1f);
				break;

			case eMsgCode.CollectNewCard: break;
			case eMsgCode.CollectNewComboSkill: break;

			case eMsgCode.Login:
				// iObject[0] is the account and iObject[1] the password. ToString is applied, so
				// any object type is accepted.
				string iAccount = iObject[0].ToString();
				string iPassword = iObject[1].ToString();

				account = iAccount;
				password = iPassword;

				// Login starts the movie. The loading dialog then opens with a random NPC tip, or
				// with empty text when none is found.
				Login();

				NpcChatData iNpcChatData = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText);
				string Contet = iNpcChatData == null ? string.Empty : iNpcChatData.context;
				dataCenter.GetDialogController().ShowLoading(Contet);
				break;

			case eMsgCode.LoginFail:
				// Unboxing needs a boxed byte; a value of any other boxed type throws
				// InvalidCastException.
				byte iErrorCode = (byte)iObject[0];
                TeldatiaDebug.Log("ErrorCode : " + iErrorCode);

                // Loading is closed for every code. Codes not handled below, such as 4, only close
                // it.
                dataCenter.GetDialogController().CloseLoading();
				switch(iErrorCode)
				{
					case 1:dataCenter.GetDialogController().ShowDialog(
						dataCenter.GetGameText(eGameText.MSG_T_CONNECT_FAIL),
						dataCenter.GetGameText(eGameText.MSG_C_CONNECT_FAIL),
						dataCenter.GetGameText(eGameText.CONFIRM), 
						string.Empty, string.Empty,
						string.Empty, string.Empty,
						0, false,
						string.Empty, string.Empty, string.Empty,
						" ", string.Empty);
					break;

					case 2:dataCenter.GetDialogController().ShowDialog(
						dataCenter.GetGameText(eGameText.MSG_T_CONNECT_FAIL),
						dataCenter.GetGameText(eGameText.MSG_C_LOGIN_FAIL_ACCOUNT),
						dataCenter.GetGameText(eGameText.CONFIRM), 
						string.Empty, string.Empty,
						string.Empty, string.Empty,
						0, false,
						string.Empty, string.Empty, string.Empty,
						" ", string.Empty);
					break;
					
					case 3:dataCenter.GetDialogController().ShowDialog(
						dataCenter.GetGameText(eGameText.MSG_T_CONNECT_FAIL),
						dataCenter.GetGameText(eGameText.MSG_C_LOGIN_FAIL_PASSWORD),
						dataCenter.GetGameText(eGameText.CONFIRM), 
						string.Empty, string.Empty,
						string.Empty, string.Empty,
						0, false,
						string.Empty, string.Empty, string.Empty,
						" ", string.Empty);
					break;

					case 5:dataCenter.GetDialogController().ShowDialog(
						dataCenter.GetGameText(eGameText.MSG_T_ERROR),
						dataCenter.GetGameText(eGameText.MSG_C_NEWACCOUNTERROR),
						dataCenter.GetGameText(eGameText.CONFIRM), 
						string.Empty, string.Empty,
						string.Empty, string.Empty,
						0, false,
						string.Empty, string.Empty, string.Empty,
						" ", string.Empty);
					break;

					case 6:
						string[] iTitle_Message = new string[] { dataCenter.GetGameText(eGameText.MSG_T_ERROR), dataCenter.GetGameText(eGameText.MSG_C_ACCOUNTFULL) };
						// A non-empty server string replaces the default title and message and
						// must contain ':'. For example, "Full:Try later" gives title "Full" and
						// message "Try later", while a string with no ':' splits into one element,
						// and reading index 1 throws.
						if ((string)iObject[1] != string.Empty) { iTitle_Message = ((string)iObject[1]).Split(':');} 
						
						dataCenter.GetDialogController().ShowDialog(
							iTitle_Message[0],
							iTitle_Message[1],
							dataCenter.GetGameText(eGameText.CONFIRM),
							string.Empty, string.Empty,
							string.Empty, string.Empty,
							0, false,
							string.Empty, string.Empty, string.Empty,
							" ", string.Empty);
					break;
				}
			break;
		}
	}

	void Update()
	{

	}

	
}
