/*
 * Checks how DataModule's services store and derive state from server replies, without opening any
 * screen. The constructor gives each test a fresh engine and data center. A test then sets any dc
 * fields it needs directly, adds the logic or GUI modules it needs with dc wired in, and hands a
 * request and reply to a response module through TeldatiaModuleManager.SendMessage. After a couple
 * of frames it asserts on dc's fields and services. A few tests drive dc instead through
 * ApplyBattleResultToDC, a broadcast message or the virtual server's packet queue, and Dispose
 * fails any test that logged an exception.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The rule each service applies to the data a reply brings, on DataModule as GameManager.StartModule starts it.</summary>
	public class DataTests : System.IDisposable
	{
		/// <summary>
		/// The data center under test; xUnit builds a new class instance for each test, so no test
		/// sees another's dc.
		/// </summary>
		DataModule dc;

		/// <summary>Starts DataModule after TeldatiaAssetModule, as GameManager.StartModule does, on the tables under Resources/Asset/AssetBundles.</summary>
		public DataTests()
		{
			Engine.Fresh();
			dc = Engine.StartDataModule();
		}

		public void Dispose()
		{
			// Runs after every test, so a test also fails when a module logged an exception, even
			// if all its asserts passed.
			Assert.Empty(UnityEngine.StandIn.Player.LoggedExceptions);
		}

		/// <summary>Hands a request and its reply to the response module, as the commands do (LogicModule adds the module with the data center).</summary>
		void Reply(string module, GamePacket send, GamePacket res)
		{
			// The response module must exist before the message is sent; Logic returns early for a
			// name already added, so repeated Reply calls reuse one module and its state.
			Logic(module);
			// A null request is passed where the reply alone carries the data, as the ranking,
			// report and list tests do.
			TeldatiaModuleManager.Instance.SendMessage(module, "DataTests", TeldatiaModuleManager.Equel, send, res);
			// Two frames give the module time to handle the message before the asserts read dc.
			Engine.Frames(2);
		}

		/// <summary>Adds a logic module (by name: some are internal) with the data center, as LogicBaseModule.AddModule does.</summary>
		void Logic(string module)
		{
			// Keeps one module per name, so a later Reply to the same module keeps its earlier
			// state.
			if (TeldatiaModuleManager.Instance.FindModule(module) != null) return;
			// Closes AddModule<T> over the type found by name in DataModule's assembly; GetType
			// needs the full type name and returns null for an unknown one, which makes
			// MakeGenericMethod throw.
			var add = typeof(TeldatiaModuleManager).GetMethod("AddModule").MakeGenericMethod(typeof(DataModule).Assembly.GetType(module));
			var logic = (LogicBaseModule)add.Invoke(TeldatiaModuleManager.Instance, null);
			// Wires in the same dc the tests assert on, and a safe module, before any message
			// reaches the new module.
			logic.dataCenter = dc;
			logic.safeModule = SafeManager.CreateInstnace();
		}

		/// <summary>
		/// Turns dc.Now plus the given hours into the long time form the packets carry; Java(-1) is
		/// an hour ago and Java(2) two hours ahead.
		/// </summary>
		long Java(double hours) { return DataModule.ConvertDateTimeToLong(dc.Now.AddHours(hours)); }

		static Equip E(int pack, int id) { return new Equip { pack_id = pack, id = id }; }
		static Item I(int pack, int id, int amount) { return new Item { pack_id = pack, id = id, amount = amount }; }

		/// <summary>
		/// Null arrays become empty ones, so the reply never carries a null list; packItem names
		/// the bag item used (the default is -1), with use_count fixed at 1.
		/// </summary>
		void UseItem(Equip[] equips, Item[] items, SoulCard[] cards, int packItem = -1)
		{
			Reply("BagResponseModule", new UseItemPacket { pack_item_id = packItem, use_count = 1 },
				new UseItemResPacket { equips_data = equips ?? new Equip[0], items_data = items ?? new Item[0], soulcard_data = cards ?? new SoulCard[0] });
		}

		[Fact]
		public void EquipServiceFiltersByPartAndPartnerAndSorts()
		{
			dc.partners = new[] { new Partner { pack_id = 1, partner_id = 1, pack_equip_id = new[] { 11, -1, -1 }, pack_card_id = new int[3] } };
			UseItem(new[] { E(11, 200001), E(12, 200002), E(13, 300001), E(14, 300002), E(15, 400001), new Equip { id = 0 } }, null, null);

			// Six equips are sent and five are kept: the one with id 0 is dropped.
			Assert.Equal(5, dc.equips.Length);
			// Partner 1's first slot holds pack 11, so of the two 200xxx equips only 12 counts as
			// in the bag and only 11 as on a partner.
			Assert.Equal(new[] { 12 }, dc.GetEquips(eDataTypeFlags.Bag | eDataTypeFlags.Weapon).Select(e => e.pack_id));
			Assert.Equal(new[] { 11 }, dc.GetEquips(eDataTypeFlags.Partner | eDataTypeFlags.Weapon).Select(e => e.pack_id));
			// Bag alone, without a part flag, matches none of these equips.
			Assert.Empty(dc.GetEquips(eDataTypeFlags.Bag));
			// For the partner: its sword and robe types and every jewel.
			var forHero = dc.GetEquips(eDataTypeFlags.Equip, dc.GetPartner(1));
			Assert.Equal(new[] { 11, 13, 15 }, forHero.Select(e => e.pack_id).OrderBy(p => p));
			// Quality ascending puts 15 first; PropertyAdd descending then gives 15, 13, 11.
			Assert.Equal(new[] { 15, 11, 13 }, dc.equipService.SortEquip(forHero, eEquipSort.Quality, true).Select(e => e.pack_id));
			Assert.Equal(new[] { 15, 13, 11 }, dc.equipService.SortEquip(forHero, eEquipSort.PropertyAdd, false).Select(e => e.pack_id));
		}

		[Fact]
		public void ItemServiceStacksUpToHeapAndTurnsECoinIntoCoins()
		{
			UseItem(null, new[] { I(21, 500101, 4), I(22, 500103, 1), I(23, 500002, 30) }, null);
			// The second reply also spends one of bag item 22, the single 500103 the first reply
			// brought.
			UseItem(null, new[] { I(24, 500101, 9), I(25, 500103, 1), I(26, 500002, 12) }, null, packItem: 22);

			// 4 then 9 of 500101 would make 13; the test expects 10.
			Assert.Equal(10, dc.GetItem(500101).amount);
			// Pack 22 was used and pack 25 brought a new 500103, so exactly one 500103 entry
			// remains.
			Assert.Single(dc.items, i => i.id == 500103);
			// ecoin adds the two 500002 amounts, 30 + 12 = 42, while one 500002 entry still stays
			// in the items.
			Assert.Equal(42, dc.ecoin);
			Assert.Single(dc.items, i => i.id == 500002);
			// A first remove succeeds and empties the lookup; a second remove of the same id
			// returns false.
			Assert.True(dc.RemoveItem(500101));
			Assert.Null(dc.GetItem(500101));
			Assert.False(dc.RemoveItem(500101));
		}

		[Fact]
		public void BagServiceListsAutoOpenItemsFirstAndCountsThemOnTheBackpackBadge()
		{
			// Backpack must be among gameFunctions for its badge to be counted.
			dc.gameFunctions = new[] { (byte)eSubFunction.Backpack };
			UseItem(null, new[] { I(31, 500101, 2), I(32, 500103, 1), I(33, 500102, 3), I(34, 500001, 100) }, null);

			// 500001 is left out of the bag list, and the other three come back in the order
			// 500102, 500103, 500101.
			Assert.Equal(new[] { 500102, 500103, 500101 }, dc.bagService.GetBagItems().Cast<Item>().Select(i => i.id));
			Assert.Equal(3, dc.homePageService.GetFunctionExclamation(eSubFunction.Backpack));
			UseItem(new[] { E(35, 200001), E(36, 300001) }, null, null);
			// After both replies the pack count reads 2, the two equips of the second reply.
			Assert.Equal(2, dc.currentPackCount);
		}

		[Fact]
		public void SoulCardServiceFiltersByQualityAndUseAndKeepsOneCardAnId()
		{
			// The partner wears card 41, which decides the Useing and Unused results below.
			dc.partners = new[] { new Partner { pack_id = 1, partner_id = 1, pack_equip_id = new[] { -1, -1, -1 }, pack_card_id = new[] { 41, -1, -1 } } };
			// Loaded before the cards arrive, as the trailing comment notes for login.
			dc.soulCardService.LoadCollectionData();	// as the login's CollectSoulCardAmountPacket does
			UseItem(null, null, new[] {
				new SoulCard { pack_id = 41, id = 800001, ATK = 5 }, new SoulCard { pack_id = 42, id = 800002, ATK = 50 },
				new SoulCard { pack_id = 43, id = 800002, ATK = 40 }, new SoulCard { pack_id = 44, id = 800003, ATK = 150 } });

			// B with CreateTime ascending gives the two 800002 cards, 42 then 43.
			Assert.Equal(new[] { 42, 43 }, dc.GetSoulCards(eSoulCardDataTypeFlags.B | eSoulCardDataTypeFlags.CreateTime | eSoulCardDataTypeFlags.Ascending).Select(c => c.pack_id));
			Assert.Equal(new[] { 41 }, dc.GetSoulCards(eSoulCardDataTypeFlags.Useing).Select(c => c.pack_id));
			// With NotRepeat only one of the two 800002 cards comes back; it is 42 (ATK 50) here
			// but 43 under Quality below, and 41 is left out as it is worn.
			Assert.Equal(new[] { 42, 44 }, dc.GetSoulCards(eSoulCardDataTypeFlags.Unused | eSoulCardDataTypeFlags.NotRepeat | eSoulCardDataTypeFlags.ATK).Select(c => c.pack_id).OrderBy(p => p));
			Assert.Equal(new[] { 41, 43, 44 }, dc.GetSoulCards(eSoulCardDataTypeFlags.Quality | eSoulCardDataTypeFlags.NotRepeat).Select(c => c.pack_id));
		}

		[Fact]
		public void WuYingServiceStoresTheRankingReversedAndKeepsTheNewestThirtyReports()
		{
			dc.playerName = "Me";
			dc.playerID = 7;
			Reply("PacketResponseModule", null, new WuYingRankingListResPacket { selfRanking = 12, rankingStruct = new[] {
				new RankingStruct { playerRanking = 10, playerID = 101, playerIconID = 5 }, new RankingStruct { playerRanking = 11, playerID = 102, playerIconID = 6 } } });
			// Ranks 10 and 11 are sent in that order and stored as 11, 10, and each row's icon is
			// cached by player id.
			Assert.Equal(new[] { 11, 10 }, dc.allWuYingRankingStruct.Select(r => r.playerRanking));
			Assert.Equal(6, dc.playerService.GetPlayerIcon(102));
			Assert.Equal("Me", dc.selfRankingStruct.name);
			// The player's own rank, 12, maps to ranking data id 2.
			Assert.Equal(2, dc.selfRankingStruct.WuYingRankingData.wuYingRankingDataID);

			Reply("PacketResponseModule", null, new WuYingReportResPacket { wuYingReport = Enumerable.Range(1, 20).Select(t => new WuYingReport { time = t }).ToArray() });
			// 20 plus 15 reports make 35; only 30 are kept, times 35 down to 6, newest first.
			Reply("PacketResponseModule", null, new WuYingReportResPacket { wuYingReport = Enumerable.Range(21, 15).Select(t => new WuYingReport { time = t }).ToArray() });
			Assert.Equal(Enumerable.Range(6, 30).Reverse().Select(t => (long)t), dc.allWuYingReport.Select(r => r.time));
		}

		[Fact]
		public void FuYingServiceBuildsTheWagerListFromTheParallelArrays()
		{
			// The arrays are parallel: each match owns one entry of the per-match arrays and two
			// consecutive entries of the per-player ones.
			Reply("FuYingResponseModule", null, new FuYingWagerListResPacket {
				fuYingBattleSerialID = new[] { 5, 6 }, isWager = new sbyte[] { (sbyte)WagerState.Left, 1 }, isLeftTeamWin = new sbyte[] { 1, 0 },
				battlePlayerID = new[] { 1, 2, 3, 4 }, battlePlayerName = new[] { "a", "b", "c", "d" }, supportingRate = new[] { 1, 2, 3, 4 },
				battlePlayerIcon = new int[4], battlePlayerLevel = new int[4], wagerSerialID = new[] { 50, 60 }, battleFyRgID = new[] { 11, 12, 13, 14 } });

			var list = dc.fuYingService.GetWagerList();
			Assert.Equal(new[] { 5, 6 }, list.Select(b => b.mSerialID));
			// Match index 1 takes player entries 2 and 3: ids 3 and 4, right name "d" and right
			// FyRgID 14.
			Assert.Equal(new[] { 3, 4 }, new[] { list[1].mLeftPlayerID, list[1].mRightPlayerID });
			Assert.Equal("d", list[1].mRightName);
			Assert.Equal(14, list[1].mRightFyRgID);
			// The isWager values Left and 1 read back as Left and None.
			Assert.Equal(new[] { WagerState.Left, WagerState.None }, list.Select(b => b.WagerState));
			Assert.Equal(3999, list[1].WagerData.wagerTime.deadlineID);

			Reply("FuYingResponseModule", null, new FuYingWagerListResPacket { errorCode = (sbyte)FuYingWagerListResPacket.eErrorCode.NO_BATTLE });
			// A NO_BATTLE error reply sets the wager list to null rather than leaving the old one.
			Assert.Null(dc.fuYingService.GetWagerList());
		}

		[Fact]
		public void ChatRoomServiceKeepsTheLatestThirtyWorldMessages()
		{
			var server = TeldatiaModuleManager.Instance.AddModule<VirtualServerModule>();
			Logic("ChatRoomModule");
			Engine.Frames(1);
			// 31 world messages go through the virtual server; fromUserID is sent as "id;name;0"
			// text and the body as "hi#n".
			for (int i = 1; i <= 31; i++)
				server.m_VirtualServer.virtualPacketQueue.Enqueue(new ChatRoomPacketRes { fromUserID = i + ";P" + i + ";0", subject = "", body = "hi#" + i, type = (int)eChatType.eCT_World });
			// Waits until the queue is drained, then two frames more for the chat module to store
			// the last message.
			Engine.Until(() => server.m_VirtualServer.virtualPacketQueue.Count == 0);
			Engine.Frames(2);

			var list = dc.chatRoomService.GetChatList(eChatType.eCT_World);
			// Only the latest 30 are kept: message 1 is gone, so the first is from user 2 and the
			// last body reads "hi31" without the "#".
			Assert.Equal(30, list.Length);
			Assert.Equal(2, list[0].fromUserID);
			Assert.Equal("hi31", list[29].body);
		}

		[Fact]
		public void MailServiceReplacesATypesListAndMarksAnOpenedParcelRead()
		{
			System.Action<eMailType, MailStruct[]> list = (type, mails) => Reply("MailResponseModule", new MailGetListPacket { mailType = (byte)type }, new MailGetListResPacket { mailStruct = mails });
			list(eMailType.System, new[] { new MailStruct { mailSerialID = 1, sendTime = 10 }, new MailStruct { mailSerialID = 2, sendTime = 30 } });
			list(eMailType.System, new[] { new MailStruct { mailSerialID = 3, sendTime = 20 } });
			list(eMailType.Bonus, new[] { new MailStruct { mailSerialID = 4, sendTime = 40 }, new MailStruct { mailSerialID = 5, sendTime = 5 } });
			// The second System list replaced the first, so mails 1 and 2 are gone; the System
			// view returns 4, 3, 5, ordered by sendTime 40, 20, 5, newest first.
			Assert.Equal(new[] { 4, 3, 5 }, dc.mailService.GetMail(eMailType.System).Select(m => m.mailSerialID));

			Reply("MailResponseModule", new MailOpenParcelPacket { mailSerialID = 3 }, new MailOpenParcelResPacket { equip = new Equip(), soulCard = new SoulCard(), item = I(0, 500101, 2), formation = new Formation() });
			// Opening mail 3's parcel marks that mail read and adds the parcel's 2 of 500101.
			Assert.Equal((byte)eMailState.Read, dc.mailService.GetMail(3).mailState);
			Assert.Equal(2, dc.GetItem(500101).amount);
		}

		[Fact]
		public void FormationServiceRaisesAnOwnedFormationAndKeepsItAtMaxLevel()
		{
			dc.formationService.SetupSelfFormationList(new[] { new Formation { id = 600002, pack_id = 51 } });	// as the login's FormationInitPacket
			System.Action<int, int> parcel = (id, pack) => Reply("MailResponseModule", new MailOpenParcelPacket(), new MailOpenParcelResPacket {
				equip = new Equip(), soulCard = new SoulCard(), item = new Item(), formation = new Formation { id = id, pack_id = pack } });

			parcel(600001, 52);
			// Receiving 600001 while 600002 is owned leaves pack 51 holding 600003, and 600002 is
			// no longer listed.
			Assert.Equal(51, dc.formationService.GetFormationInfo(600003).pack_id);
			Assert.Null(dc.formationService.GetFormationInfo(600002));
			parcel(600002, 53);
			// Receiving 600002 again while 600003 is held adds no formation under pack 53.
			Assert.Null(dc.formationService.GetFormationInfoFromPackId(53));
			parcel(600011, 54);
			Assert.Equal(54, dc.formationService.GetFormationInfo(600011).pack_id);
			// AddFormation returns the negated id, -600001, for this formation.
			Assert.Equal(-600001, dc.AddFormation(new Formation { id = 600001 }));
		}

		/// <summary>Every level, rank and tier the game reaches has its row: the player's levels to 20 (with the equipment cap
		/// each level-up names), the partners' to the guide's 150, each equipment's levels from an evolve's 0 to its maxLV and
		/// its evolve, the boss levels to 20, each colosseum rank to 10000 with its tier's home-page line, the cat trader's 7.</summary>
		[Fact]
		public void EveryLevelRankAndTierInRangeHasItsRow()
		{
			Settings.getDestroy();
			for (int lv = 1; lv <= 20; lv++)
			{
				Assert.NotNull(dc.playerService.GetPlayerLevelData(lv));
				// Each level-up from 2 to 20 needs an EnchData row capped at the next level; for
				// level 5 a row with roleLevelLimit 6.
				Assert.True(lv == 1 || dc.LoadSourceData<EnchData>().Any(e => e.roleLevelLimit == lv + 1), "level-up to " + lv);
			}
			foreach (PartnerData partner in dc.LoadSourceData<PartnerData>())
				for (int lv = 1; lv <= 150; lv++)
					Assert.NotNull(Settings.getInstance().getBaseValue(partner.basedataTable, lv));
			// The top levels are caps, as AddExp reads them (-1): past them no level has a row.
			Assert.Equal(-1, dc.playerService.GetLevelMaxExp(20));
			// Partner level 150 reads -1 too, the cap the level loop above stops at.
			Assert.Equal(-1, Settings.getInstance().getBaseValue(1, 150).nextExp);
			foreach (EquipBaseData equip in dc.LoadSourceData<EquipBaseData>())
			{
				// Runs from 0 through maxLV inclusive, so an equipment with maxLV 10 needs 11
				// rows.
				for (int lv = 0; lv <= equip.maxLV; lv++)
					Assert.NotNull(dc.GetEnchData(equip.rank, lv));
				Assert.NotNull(dc.GetEvolvData((sbyte)equip.parts, equip.rank));
			}
			foreach (FuMoBossData boss in dc.LoadSourceData<FuMoBossData>())
				for (int lv = 1; lv <= 20; lv++)
					Assert.NotNull(dc.GetFuMoBaseValueData(boss.basedataTable, lv));
			for (int rank = 1; rank <= 10000; rank++)
				Assert.NotNull(dc.npcService.RandomNpcChatWithCondirion(eNPC.WuYingHomePage, dc.wuYingService.GetWuYingRankingData(rank).wuYingRankingDataID));
			// Tier id 99 also has a home-page line, besides the tiers that ranks 1 to 10000 map
			// to.
			Assert.NotNull(dc.npcService.RandomNpcChatWithCondirion(eNPC.WuYingHomePage, 99));
			for (int lv = 1; lv <= 7; lv++)
				Assert.NotNull(dc.catTraderService.GetRewardRange(lv));
		}

		[Fact]
		public void PlayerServiceCarriesLeftoverExperienceToTheNextLevels()
		{
			dc.playerLevel = 1;
			dc.playerExp = 90;
			dc.battleService.SetBattleResultData(180, null, null, null, null);
			new ApplyBattleResultToDC(dc).Execute();

			// 90 + 180 = 270 experience carries over two level-ups with 20 left, so levels 1 and 2
			// together cost 250 in these tables.
			Assert.Equal(3, dc.playerLevel);
			Assert.Equal(20, dc.playerExp);
			// The same level-ups leave energy at 10.
			Assert.Equal(10, dc.energy);
		}

		[Fact]
		public void VIPServiceSetsTheLevelFromVipExperience()
		{
			Logic("DialogModule");
			System.Action<int> parcel = exp => Reply("MailResponseModule", new MailOpenParcelPacket(), new MailOpenParcelResPacket {
				equip = new Equip(), soulCard = new SoulCard(), item = I(0, 500002, 10), formation = new Formation(), add_vipexp = exp });

			parcel(150);
			// 150 VIP experience gives VIP 1 and one free activation; 900 more, 1050 in all, gives
			// VIP 2.
			Assert.Equal(1, dc.vip);
			Assert.Equal(1, dc.soulCardService.FreeActivateAmount);
			parcel(900);
			Assert.Equal(2, dc.vip);
			// The two parcels each carry 10 of 500002, which feed ecoin: 10 + 10 = 20.
			Assert.Equal(20, dc.ecoin);
		}

		[Fact]
		public void CatTraderServiceDiscountsTheCostAndRoundsItUp()
		{
			Reply("PacketResponseModule", new RequestSpecialStorePacket(), new RequestSpecialStoreResPacket {
				productIdList = new[] { 11, 12 }, storeType = 1, SpecialStoreLevelID = 1, storeCloseTime = Java(1) });
			dc.AddECoin(49);
			dc.AddItems(new[] { I(61, 500101, 4) });

			// With 49 ecoin and 4 of 500101, neither product can yet be traded; indexes 0 and 1
			// give different states.
			Assert.Equal(CatTraderService.RequestState.Store, dc.catTraderService.CanTrade(0));
			Assert.Equal(CatTraderService.RequestState.Exchange, dc.catTraderService.CanTrade(1));
			dc.AddECoin(1);
			dc.AddItems(new[] { I(62, 500101, 1) });
			// One more ecoin (50) and one more 500101 (5) turn both indexes into CanTrade, and -1
			// asks about the refresh.
			Assert.Equal(CatTraderService.RequestState.CanTrade, dc.catTraderService.CanTrade(0));
			Assert.Equal(CatTraderService.RequestState.CanTrade, dc.catTraderService.CanTrade(1));
			Assert.Equal(CatTraderService.RequestState.CanRefresh, dc.catTraderService.CanTrade(-1));
		}

		[Fact]
		public void DeadlineServiceKeepsTheOpenChapterWindowsAndTheFuYingIds()
		{
			Reply("PacketResponseModule", null, new ChapterLimitListRequestResPacket {
				chapterIDs = new[] { 7, 8 }, startTime = new[] { Java(-1), Java(2) }, endTime = new[] { Java(1), Java(3) } });

			// Chapter 7 opened an hour ago and ends in one, so it is kept; chapter 8 starts in two
			// hours, so it is not.
			Assert.Equal(new[] { 7 }, dc.deadlineService.GetDeadlineLimitStructArray().Select(d => d.chapterID));
			// The next check is set to chapter 8's start, read here as DateTime ticks about two
			// hours ahead.
			Assert.InRange((new System.DateTime(dc.deadlineService.chapterLimitCheckStart) - dc.Now).TotalHours, 1.99, 2);
			var fuYing = dc.deadlineService.GetDailyFuYingDeadline();
			Assert.Equal(new[] { 3000, 3001, 3999 }, fuYing.Keys.Cast<int>().OrderBy(k => k));
			// Deadline 3001 starts at 20:00 each day.
			Assert.Equal(new System.TimeSpan(20, 0, 0), ((FuYingWagerDeadline)fuYing[3001]).startTime.TimeOfDay);
		}

		[Fact]
		public void StoreServiceMarksAProductBoughtOnTheFirstPurchaseBroadcast()
		{
			// The store writes products to PlayerPrefs, so its module is added before the
			// broadcast.
			Logic("PlayerPrefsModule");
			Reply("StoreResponseModule", null, new StoreProductListResPacket { products = new[] { new ProductStruct { serialID = 71 }, new ProductStruct { serialID = 72 } } });
			// The broadcast names product 72 as the first purchase; the last argument is unused
			// here.
			TeldatiaModuleManager.Instance.SendMessage("LoginModule", (int)eMsgCode.RefreshBroadcast, (byte)eBroadcastType.StoreFristIap, 72, 0L);
			Engine.Frames(2);

			Assert.Equal(1, dc.storeService.GetProduct(72).isbilling);
			Assert.Equal(0, dc.storeService.GetProduct(71).isbilling);
			// The change is also saved under the product's own key, STORE_PRODUCT_LIST_72.
			Assert.Equal(1, dc.PlayerPrefsModule.GetObject<ProductStruct>("STORE_PRODUCT_LIST_72", null, true).isbilling);
		}

		[Fact]
		public void HomePageServiceSumsTheMenuBadgeFromItsFunctions()
		{
			dc.gameFunctions = new[] { (byte)eSubFunction.Menu, (byte)eSubFunction.Mail, (byte)eSubFunction.Backpack };
			Reply("MailResponseModule", null, new MailNumberOfUnreadResPacket { numberOfUnread = new[] { 0, 2, 1, 0, 3 } });

			// The unread counts sum to 0 + 2 + 1 + 0 + 3 = 6, and Menu shows the same 6.
			Assert.Equal(6, dc.homePageService.GetFunctionExclamation(eSubFunction.Mail));
			Assert.Equal(6, dc.homePageService.GetFunctionExclamation(eSubFunction.Menu));
			dc.AddItems(new[] { I(81, 500102, 2) });
			Engine.Frames(2);
			// Two of 500102 raise the backpack badge by 2, and Menu follows with 8.
			Assert.Equal(8, dc.homePageService.GetFunctionExclamation(eSubFunction.Menu));
			dc.homePageService.SetFunctionExclamation(eSubFunction.Achievement, 4);
			// Achievement is not among gameFunctions, so a badge set on it still reads 0.
			Assert.Equal(0, dc.homePageService.GetFunctionExclamation(eSubFunction.Achievement));
		}

		/// <summary>Another function's row, looked up for its title as the role hub does, leaves the home page (the back command's fallback) as it was.</summary>
		[Fact]
		public void HomePageServiceKeepsTheHomePageAcrossOtherLookups()
		{
			Assert.Equal("Partner", dc.GetSubFunctionData(eSubFunction.Partner).name);
			Assert.Equal(typeof(UI_Global_Home).ToString(), dc.GetHomePageData().buttonCommand);
		}

		[Fact]
		public void TianMingServiceKeepsOnlyOrdinaryStoriesAndFlagsTheSpecialOnes()
		{
			Reply("PacketResponseModule", null, new TianMingInitPacket { storyIDs = new[] { 1, 3, 4, 5, 2 }, isHaveNew = new byte[] { 1, 1, 0, 0, 0 } });

			// Of the five ids only 1 stays in the ordinary list; the elite and everyday flags are
			// set from the isHaveNew values paired with the other ids.
			Assert.Equal(new[] { 1 }, dc.enabledStoryIDs.Select(s => s.storyID));
			Assert.Equal(1, dc.eliteStoryData.storyState);
			Assert.Equal(0, dc.everydayStoryData.storyState);
		}

		#region Achievement, Battle, Chapter, ConsumedItem, Ench, Friends, FuMo, Partner

		/// <summary>Adds a GUI module with the data center, as GUIBaseModule.AddModule does.</summary>
		T Gui<T>() where T : GUIBaseModule
		{
			// Wires in dc and a fresh CommandSystem, so the module starts with no queued commands.
			var gui = TeldatiaModuleManager.Instance.AddModule<T>();
			gui.dataCenter = dc;
			gui.commandSystem = new CommandSystem();
			return gui;
		}

		[Fact]
		public void AchievementServiceListsDoneFirstHidesLaterChainLinksAndCountsDone()
		{
			dc.gameFunctions = new[] { (byte)eSubFunction.Achievement };
			Gui<GUIModule>();
			Logic("DialogModule");
			Reply("AchievementResponseModule", null, new AchievementFollowedListResPacket {
				AchievementID = new[] { 4, 3, 2, 1 }, condition = new[] { 40, 30, 20, 10 }, isDone = new byte[] { 1, 0, 1, 0 } });

			// isDone marks 4 and 2 done; the Achievement list holds 4 and 1, the Reward list 3,
			// and 2 shows in neither.
			Assert.Equal(new[] { 4, 1 }, dc.achievementService.GetAchievementList(eAchievementType.Achievement).Select(a => a.ID));
			Assert.Equal(new[] { 3 }, dc.achievementService.GetAchievementList(eAchievementType.Reward).Select(a => a.ID));
			// The badge counts the two done ids, 4 and 2.
			Assert.Equal(2, dc.homePageService.GetFunctionExclamation(eSubFunction.Achievement));
			Reply("AchievementResponseModule", new AchievementRewardPacket { AchievementID = 4 }, new AchievementRewardResPacket { error_code = 1 });
			// After a reward reply for 4 with error_code 1, its progress reads -1 and the badge
			// drops to 1.
			Assert.Equal(-1, dc.achievementService.GetAchievementProcess(4));
			Assert.Equal(1, dc.homePageService.GetFunctionExclamation(eSubFunction.Achievement));
		}

		[Fact]
		public void BattleServiceMovesTheAcceptedLineupToTheFront()
		{
			dc.partners = Enumerable.Range(1, 4).Select(p => new Partner { pack_id = p, partner_id = p }).ToArray();
			Reply("RoleResponseModule", new ChangeLineupPacket { position = new[] { 3, 0, 1 } }, new ChangeLineupResPacket());
			Reply("RoleResponseModule", new ChangeLineupPacket { position = new[] { 4, 0, 0 } }, new ChangeLineupResPacket { error_code = 1 });

			// The accepted lineup {3, 0, 1} moves partners 3 and 1 to the front; the rejected {4,
			// 0, 0} changes nothing.
			Assert.Equal(new[] { 3, 1, 2, 4 }, dc.partners.Select(p => p.pack_id));
			// A 0 in the lineup leaves that slot empty.
			Assert.Equal(new int?[] { 3, null, 1 }, dc.battleArray().Select(p => p?.pack_id));
			Assert.True(dc.GetPartner(3).inBattleArray);
			Assert.False(dc.GetPartner(4).inBattleArray);
		}

		[Fact]
		public void ChapterProgressKeepsTheStorysListedChaptersAndMapsSectionStatesInOrder()
		{
			Reply("PacketResponseModule", new GetChapterProgressByStoryIDPacket { storyID = 1 },
				new GetChapterProgressByStoryIDResPacket { storyID = 1, chapterIDs = new[] { 103, 201, 101 }, isHaveNew = new byte[] { 1, 1, 0 } });
			Reply("PacketResponseModule", new GetSectionProgressByChapterIDPacket { chapterID = 101 },
				new GetSectionProgressByChapterIDResPacket { chapterID = 101, sectionState = new byte[] { 2, 1 }, sectionClearCount = new byte[] { 3, 0 } });

			var chapters = dc.GetChapterProgressByStoryID(1).enabledChapterData;
			// Chapter 201 is dropped and the rest are ordered by id; each keeps its own isHaveNew
			// as its state, 0 for 101 and 1 for 103.
			Assert.Equal(new[] { 101, 103 }, chapters.Select(c => c.chapterID));
			Assert.Equal(new sbyte[] { 0, 1 }, chapters.Select(c => c.chapterState));
			var sections = dc.GetSectionProgressByChapterID(101).sectionData;
			Assert.Equal(new[] { 1001, 1002, 1003 }, sections.Select(s => s.sectionID));
			// Two section states are sent but three sections come back; the third gets state 0 and
			// count -1.
			Assert.Equal(new short[] { 3, 0, -1 }, sections.Select(s => s.currentChallngeCount));
			Assert.Equal(new sbyte[] { 2, 1, 0 }, sections.Select(s => s.sectionState));
			Assert.Equal(new[] { false, true, false }, sections.Select(s => s.isLaseSection));
		}

		[Fact]
		public void ConsumedItemServiceRefillsFromTheFirstBackupHeldInEnough()
		{
			Logic("DialogModule");
			Gui<GUIConsumedItemModule>();
			// Asks for 3 of 500004 with 10 as the other amount; the chosen backup is recorded in
			// SafeManager.
			System.Action ask = () => { TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)eMsgCode.SHOW_CONSUMED_MSG, 500004, 10, 3, "Battle"); Engine.Frames(2); };
			UseItem(null, new[] { I(91, 500102, 1), I(92, 500101, 2) }, null);
			ask();
			// With 1 of 500102 and 2 of 500101, neither backup holds the 3 needed, so nothing is
			// recorded.
			Assert.False(SafeManager.Instance.ContainsKey("ConsumedUseItemID"));

			UseItem(null, new[] { I(93, 500101, 1) }, null);
			ask();
			// With one more 500101 the test holds 3, enough, so 500101 and a count of 3 are
			// recorded.
			Assert.Equal(500101, SafeManager.Instance.Get("ConsumedUseItemID", null));
			Assert.Equal(3, SafeManager.Instance.Get("ConsumedUseCount", null));
		}

		[Fact]
		public void EnchServiceRerollsFreeFirstThenDoublesTheECoinCost()
		{
			UseItem(new[] { new Equip { pack_id = 95, id = 200001, equip_lv = 10, evo_chance = 10 } }, null, null);
			dc.AddECoin(10);
			for (sbyte percent = 20; percent <= 40; percent += 10)
				Reply("PacketResponseModule", new EvoRepercentPacket { equip_pack_id = 95 }, new EvoRepercentResPacket { percent = percent });

			// Three rerolls from 10 ecoin leave 4: the first is free, then 2 and 4 are paid (10 -
			// 0 - 2 - 4).
			Assert.Equal(4, dc.ecoin);
			Assert.Equal(40, dc.GetEquip(95).evo_chance);
			Assert.Equal(3, dc.enchService.RefreshAmountToday);
			// After three rerolls, the next is expected to cost 8.
			Assert.Equal(8, dc.enchService.RefreshPersentEcoin(0, 1, 1));
		}

		[Fact]
		public void FriendsServiceCachesIconsAndDeletesOnlyWhatTheServerAccepts()
		{
			Reply("FriendsResponseModule", null, new FriendListResPacket { friendStruct = new[] { new FriendStruct { playerID = 21, partnerID = 7 }, new FriendStruct { playerID = 22, partnerID = 8 } } });
			Reply("FriendsResponseModule", new FriendDeletePacket { playerID = 21 }, new FriendDeleteResPacket { error_code = 1 });
			// A delete reply with error_code 1 keeps both friends.
			Assert.Equal(2, dc.friendList.Length);
			Reply("FriendsResponseModule", new FriendDeletePacket { playerID = 21 }, new FriendDeleteResPacket());

			Assert.Equal(new[] { 22 }, dc.friendList.Select(f => f.playerID));
			// The icon is cached from the friend's partnerID.
			Assert.Equal(8, dc.playerService.GetPlayerIcon(22));
		}

		[Fact]
		public void FuMoServiceSortsHelpersByHarmFlagsBossesAndSpendsTheChallengedBossesEnergy()
		{
			dc.gameFunctions = new[] { (byte)eSubFunction.FuMo };
			dc.playerLevel = 1;
			dc.AddSpiritPower(20);
			Reply("FuMoResponseModule", new FuMoSupportListPacket { bossSerialID = 5 }, new FuMoSupportListResPacket { fuMoSupportStruct = new[] {
				new FuMoSupportStruct { playerID = 31, harm = 100, playerIcon = 3 }, new FuMoSupportStruct { playerID = 32, harm = 500, playerIcon = 4 } } });
			// Helpers are ordered by harm, 500 before 100.
			Assert.Equal(new[] { 32, 31 }, dc.fuMoService.fuMoSupportListResPacket.fuMoSupportStruct.Select(s => s.playerID));
			Assert.Equal(4, dc.playerService.GetPlayerIcon(32));

			Reply("FuMoResponseModule", null, new FuMoFriendListResPacket { fuMoBossStruct = new[] { new FuMoBossStruct { bossSerialID = 5, energyCost = 6 }, new FuMoBossStruct { bossSerialID = 6, energyCost = 9 } } });
			Assert.Equal(1, dc.homePageService.GetFunctionExclamation(eSubFunction.FuMo));
			Reply("FuMoResponseModule", new FuMoChallengePacket { bossSerialID = 6 }, new FuMoChallengeResPacket { winLose = 1 });
			Reply("FuMoResponseModule", new FuMoChallengePacket { bossSerialID = 5 }, new FuMoChallengeResPacket { winLose = 2 });
			// 20 - 9 = 11: only boss 6's energyCost of 9 is spent, not boss 5's 6.
			Assert.Equal(11, dc.spiritPower);
		}

		[Fact]
		public void PartnerServiceKeepsANewPartnerUnseenUntilItIsViewed()
		{
			Logic("PlayerPrefsModule");
			dc.gameFunctions = new[] { (byte)eSubFunction.PartnerDisplay };
			dc.battleArrayIDs = new int[3];
			var partner = new Partner { pack_id = 2, partner_id = 5 };
			dc.battleService.SetBattleResultData(0, null, null, null, new[] { new NewFunctionEvent {
				type = (byte)eNewFunctionEventType.ObtainNewResource, newEquips = new Equip[0], newSoulCards = new SoulCard[0], newPartners = new[] { partner } } });
			new ApplyBattleResultToDC(dc).Execute();

			// The stored partner is the same instance the battle result carried.
			Assert.Same(partner, dc.GetPartner(2));
			Assert.True(dc.partnerService.HasNewPartner());
			// The new partner's partner_id, 5, is kept in PlayerPrefs as NEW_PARTNER, and the
			// badge shows 1.
			Assert.Equal(new[] { 5 }, dc.PlayerPrefsModule.GetIntArray("NEW_PARTNER", 0, 0, true));
			Assert.Equal(1, dc.homePageService.GetFunctionExclamation(eSubFunction.PartnerDisplay));
			dc.partnerService.RemoveNewPartner(partner);
			Assert.False(dc.partnerService.HasNewPartner());
			// RemoveNewPartner clears both the in-memory flag and the saved list.
			Assert.Empty(dc.PlayerPrefsModule.GetIntArray("NEW_PARTNER", 0, 0, true));
		}

		#endregion
	}
}
