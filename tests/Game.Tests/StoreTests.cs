using System;
using System.Linq;
using UnityEngine;
using StandIn = UnityEngine.StandIn;
using Xunit;
using static Game.Tests.StartFlowTests;

namespace Game.Tests
{
	/// <summary>The store and VIP, the cat trader, the chicken bonus, the training trip and the formation, from the home page by presses.</summary>
	public class StoreTests : IDisposable
	{
		readonly StartFlowTests start = new StartFlowTests();

		public void Dispose()
		{
			start.Dispose();
		}

		static IDataForGUI DC { get { return DataModule.GetDataCenterForGUI(); } }

		/// <summary>From the home page's shop button to the store, which opens on its goods once it has the server's list,
		/// then to the page of that tab.</summary>
		static void OpenStorePage(int tab, string page)
		{
			Press("V_Global_TAll", "L_Global_Shop/shop");
			Until(() => View("V_Store_Goods_TPage") != null);
			Press("V_Store_TInfo2", "V_Store_BtnGroup/L_Store_Btn" + tab);
			Until(() => View(page) != null);
			Engine.Frames(30);
		}

		[Fact]
		public void TheStoreShowsTheGoodsAndBuysOneWithCoins()
		{
			start.HomeOffline();
			OpenStorePage(0, "V_Store_Goods_TPage");
			// The rows show the server's goods (each row binds its good by serial number).
			Transform list = View("V_Store_Goods_TPage").Find("L_Store_List/movingTarget");
			Until(() => list.childCount == 2 && list.GetChild(1).GetComponent<TeldatiaAdhesives>().attentionData == "102");
			Assert.Equal("101", list.GetChild(0).GetComponent<TeldatiaAdhesives>().attentionData);
			int coins = DC.ecoin;
			list.GetChild(0).Find("L_Store_Normal/yesBtn").gameObject.SendMessage("ButtonUp");
			Until(() => DC.ecoin == coins - 10);
			Engine.Frames(30);
			// Each good's icon is a plane whose renderer the row restores once the icon has loaded.
			for (int i = 0; i < list.childCount; i++)
				Assert.True(list.GetChild(i).Find("L_Store_Normal/iconField").GetComponent<MeshRenderer>()?.enabled);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>This build's channel sells coins outside the game: the coin page hides the in-game packs and its button
		/// goes to the web store (the server's product address); nothing is bought or granted in the game.</summary>
		[Fact]
		public void BuyingCoinsWithMoneyGoesToTheWebStoreAndGrantsNothing()
		{
			start.HomeOffline();
			OpenStorePage(1, "V_Store_ECoin_TPage");
			Assert.False(View("V_Store_ECoin_TPage").Find("L_Store_Btns/btn_mall_buy1").gameObject.activeSelf);
			int coins = DC.ecoin;
			Press("V_Store_ECoin_TPage", "L_Store_MyCard");
			Engine.Frames(30);
			Assert.StartsWith("https://pay.invalid/", (string)SafeManager.Instance.Get("Store_Other_Buy"));
			Assert.Equal(coins, DC.ecoin);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>With the store's exchange code on (this test's own server data), the VIP tab and the VIP level show.</summary>
		[Fact]
		public void TheMonthCardAndVipPagesShowThePlayersVipData()
		{
			start.ServerData("{ \"CheckFunctionStateResPacket\": { \"functionStateList\": [ 0, 1, 0, 0, 0, 0, 0 ] } }");
			start.HomeOffline();
			OpenStorePage(1, "V_Store_ECoin_TPage");
			Until(() => Text("V_Store_ECoin_TPage", "btn_mallcard1/dayText").Contains("12"));
			Press("V_Store_TInfo2", "V_Store_BtnGroup/L_Store_Btn2");
			Until(() => View("V_Store_VIP_TPage") != null);
			Engine.Frames(30);
			// The frame: VIP level 1 (its digit's place on the number strip), 150 of the 300 points to the next level.
			Transform frame = View("V_Store_TInfo2");
			Assert.Equal(0.1f, frame.Find("vip/viplv_1/lvNum1").GetComponent<MeshRenderer>().material.GetTextureOffset("_MainTex").x, 3);
			Assert.Equal(0.5f, frame.Find("vip/vipBar").GetComponent<TeldatiaLayerDefaultBar>().barThumb, 3);
			// The VIP page opens on level 1 with its gift from the server's rows.
			Transform box = View("V_Store_VIP_TPage").Find("V_Store_Box/V_Store_Box1");
			Assert.True(box.Find("vipGiftBox").gameObject.activeSelf);
			Assert.Equal(0.1f, box.Find("vipGiftBox/viplv_1/lvNum1").GetComponent<MeshRenderer>().material.GetTextureOffset("_MainTex").x, 3);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>VIP 2's gift shows its review: the gift box's description and what it holds, a slot for each of its rows.</summary>
		[Fact]
		public void TheVipGiftsReviewListsWhatTheGiftHolds()
		{
			start.ServerData("{ \"CheckFunctionStateResPacket\": { \"functionStateList\": [ 0, 1, 0, 0, 0, 0, 0 ] } }");
			start.HomeOffline();
			OpenStorePage(2, "V_Store_VIP_TPage");
			Press("V_Store_VIP_TPage", "pageLayer/nextPageBtn");
			Press("V_Store_VIP_TPage", "V_Store_Box/V_Store_Box2/vipGiftBox");
			Func<string, string[]> slots = name => BagMailTests.Texts("V_View_ItemVIP_TInfo3", "", name);
			Until(() => View("V_View_ItemVIP_TInfo3") != null && slots("iconName")[1] == "Elixir");
			Assert.Equal(new[] { "Potion", "Elixir", "" }, slots("iconName").Take(3));
			Assert.Equal(new[] { "x2", "x1", "" }, slots("numberText").Take(3));
			Assert.Contains("A box that holds two potions and an elixir.", Text("V_View_ItemVIP_TInfo3", "vipText"));
			Engine.Frames(30);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		static Transform Chicken()
		{
			Press("V_Home_TMain", "ChickenBtn");
			Until(() => View("V_Chicken_Main_TMain") != null && View("V_Chicken_Main_TMain").Find("L_Chicken_3D").gameObject.activeSelf);
			Engine.Frames(30);
			return View("V_Chicken_Main_TMain");
		}

		/// <summary>Inside lunch's time block (the table's lunch lasts the day) the bonus is claimed: the energy the settings name.</summary>
		[Fact]
		public void InsideLunchTheChickenBonusIsClaimed()
		{
			start.HomeOffline();
			Transform chicken = Chicken();
			Assert.True(chicken.Find("LunchBtn/on").gameObject.activeSelf);
			int energy = DC.energy;
			Press("V_Chicken_Main_TMain", "LunchBtn");
			Until(() => DC.energy == energy + 30);
			Assert.True(chicken.Find("L_Chicken_2DAnimL").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Chicken_anime"));
			Assert.False(chicken.Find("LunchBtn/on").gameObject.activeSelf);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>Outside its time block (dinner's never opens in the table) the chef says it can't eat now (the code's own
		/// line), and nothing is granted.</summary>
		[Fact]
		public void OutsideItsTimeTheChickenBonusGivesTheChefsLine()
		{
			start.HomeOffline();
			Transform chicken = Chicken();
			Assert.True(chicken.Find("DinnerBtn/off").gameObject.activeSelf);
			int energy = DC.energy;
			Press("V_Chicken_Main_TMain", "DinnerBtn");
			Engine.Frames(30);
			Assert.True(chicken.Find("L_Chicken_2DAnimR").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Chicken_anime3"));
			Assert.Equal(energy, DC.energy);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>A study (its request and reply): the teacher's exp passes its maximum, so the next teacher takes over, and the
		/// reply's formation goes up a level. The teacher's level-up plays and ends in its message; after Confirm the room goes
		/// on with the new teacher's bar, whose fill follows its exp, and the next study can be pressed.</summary>
		[Fact]
		public void StudyingLevelsUpTheTeacherAndAFormation()
		{
			start.HomeOffline();
			Press("V_Home_TMain", "formationBtn");
			Until(() => View("V_Formation_Room_TMain") != null);
			Engine.Frames(30);
			Assert.Equal(1, DC.formationService.FormationTeacherNow.formationTeacherID);
			Press("V_Formation_Room_TMain", "studyBtn");
			Until(() => DC.formationService.FormationTeacherNow.formationTeacherID == 2);
			Assert.NotNull(DC.formationService.GetFormationInfo(600002));
			const string content = "V_Global_MessageAll/L_Global_MsgInfo/content";
			Until(() => View("V_Global_TMessage") != null && Text("V_Global_TMessage", content).Contains("Your teacher"));
			Assert.Contains("Teacher Two reached Lv.2", Text("V_Global_TMessage", content));
			const string confirm = "V_Global_MessageAll/L_Global_MsgBtn/confirmBtn";
			Press("V_Global_TMessage", confirm);
			// Teacher Two's gift, then its bar.
			Until(() => View("V_Global_TMessage") != null && Text("V_Global_TMessage", content).Contains("Level-up gift"));
			Press("V_Global_TMessage", confirm);
			Transform room = View("V_Formation_Room_TMain");
			Until(() => room.Find("L_Formation_Info").gameObject.activeSelf && Text(room, "bar/knowledgeText").Contains(">0/200<"));
			Press("V_Formation_Room_TMain", "studyBtn");
			Until(() => Text(room, "bar/knowledgeText").Contains(">20/200<"));
			Assert.Equal(0.1f, room.Find("bar/smartBar/above").localScale.x, 3);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>A study that learns a new formation (this test's reply): the room plays its effect on to that formation's message.</summary>
		[Fact]
		public void AStudyThatLearnsAFormationEndsInItsMessage()
		{
			start.ServerData("{ \"FormationStudyResPacket\": { \"formationIDStudy\": { \"pack_id\": 403, \"id\": 600002 } } }");
			start.HomeOffline();
			Press("V_Home_TMain", "formationBtn");
			Press("V_Formation_Room_TMain", "studyBtn");
			const string info = "V_Global_MessageAll/L_Global_MsgInfo/";
			Until(() => View("V_Global_TMessage") != null && Text("V_Global_TMessage", info + "content").Contains("You learned the formation"));
			Assert.Contains("Line", Text("V_Global_TMessage", info + "iconNameText"));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>From the home page's merchant button to the cat trader: the cat walks in and talks (its name and line typed),
		/// and its button shows the stock, one row a good of the server's list.</summary>
		static Transform CatTraderStock()
		{
			Press("V_Home_TMain", "catmallBtn");
			Until(() => View("V_CatTrader_TInfo2") != null && View("V_CatTrader_TInfo2").Find("L_CatTrader_Dialogue/gotoshopBtn").GetComponent<EventHandlerBtnLogic>() != null);
			Until(() => Text("V_CatTrader_TInfo2", "L_CatTrader_Dialogue/content").Contains("Meow, have a look at my wares.")
				&& Text("V_CatTrader_TInfo2", "L_CatTrader_Dialogue/characterName").Contains("Tama"));
			Press("V_CatTrader_TInfo2", "L_CatTrader_Dialogue/gotoshopBtn");
			Transform rows = View("V_CatTrader_TInfo2").Find("L_CatTrader_Shop/V_CatTrader_ProductList/movingTarget");
			Until(() => rows.GetChild(1).Find("buyBtn").GetComponent<EventHandlerBtnLogic>() != null);
			return rows;
		}

		[Fact]
		public void TheCatTradersStockShowsAndABuySendsItsRequest()
		{
			start.HomeOffline();
			Transform rows = CatTraderStock();
			Assert.Equal(new[] { 11, 12 }, new[] { DC.catTraderService.GetProductID(0), DC.catTraderService.GetProductID(1) });
			int coins = DC.ecoin, left = DC.catTraderService.RemainingNumber;
			rows.GetChild(0).Find("buyBtn").gameObject.SendMessage("ButtonUp");
			// The reply: the good is traded for its cost, 150 coins at the trader's 33 percent.
			Until(() => DC.catTraderService.RemainingNumber == left - 1);
			Assert.Equal(coins - 50, DC.ecoin);
			Engine.Frames(60);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		[Fact]
		public void RefreshingTheCatTradersStockSendsItsRequestAndTheStockFollowsTheReply()
		{
			start.HomeOffline();
			Transform rows = CatTraderStock();
			int coins = DC.ecoin;
			Press("V_CatTrader_TInfo2", "L_CatTrader_Shop/reflashBtn");
			// The reply's stock is set again and the refresh is paid in coins (the trader's cost).
			Until(() => DC.ecoin == coins - 50);
			Assert.Equal(new[] { 11, 12 }, new[] { DC.catTraderService.GetProductID(0), DC.catTraderService.GetProductID(1) });
			Engine.Frames(60);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The exit button leaves the trader for the home page.</summary>
		[Fact]
		public void TheCatTradersExitLeavesTheTrader()
		{
			start.HomeOffline();
			CatTraderStock();
			Press("V_CatTrader_TInfo2", "Global_ExitBtn");
			Until(() => View("V_CatTrader_TInfo2") == null && View("V_Home_TMain") != null);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The formation room's list shows the player's formations; it offers no exchange (the equip button shows on the
		/// lineup's list only).</summary>
		[Fact]
		public void TheFormationListShowsThePlayersFormations()
		{
			start.HomeOffline();
			Press("V_Home_TMain", "formationBtn");
			Press("V_Formation_Room_TMain", "checkBtn");
			Until(() => View("V_Formation_ReviewList_TInfo2") != null);
			Transform rows = View("V_Formation_ReviewList_TInfo2").Find("V_Formation_CheckListBox/movingTarget");
			Until(() => rows.childCount == 2 && rows.GetChild(1).GetComponent<FormationItemSetting>() != null);
			Engine.Frames(30);
			Assert.False(rows.GetChild(0).Find("equipBtn").gameObject.activeSelf);
			// A row is a button: pressed, it opens its formation's review.
			Assert.NotNull(rows.GetChild(0).GetComponent<ButtonExternBase>());
			rows.GetChild(0).gameObject.SendMessage("ButtonUp");
			Until(() => View("V_View_Skill_TInfo4") != null && Text("V_View_Skill_TInfo4", "msgText").Contains("A wedge"));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>A free trip with the shown partner: the request goes, the reply's exp runs into the partner on the frames
		/// while the show plays, its reward box shows the reply's goods, and closing it ends the trip behind a closed door.</summary>
		[Fact]
		public void ATrainingTripWithAPartnerEndsWithItsReward()
		{
			start.HomeOffline();
			Press("V_Home_TMain", "pracitceBtn");
			Press("V_TrainingTrip_Main_TMain", "V_TrainingTrip_BtnGroup/L_TrainingTrip_Btn0");
			Partner partner = DC.partners[TeldatiaModuleManager.Instance.FindModule<TrainingTripModule>().GetCurrentPartner_index()];
			int exp = partner.exp;
			Press("V_TrainingTrip_Main_TMain", "practiceBtn");
			Until(() => View("V_Global_ItemBox_TInfo4") != null && View("V_Global_ItemBox_TInfo4").Find("itemFile1/iconName").GetComponent<TextMesh>().text.Contains("Potion"));
			Assert.Equal(exp + 10, partner.exp);
			Press("V_Global_ItemBox_TInfo4", "yesBtn");
			Transform door = View("V_TrainingTrip_Main_TMain").Find("L_TrainingTrip_3D/door_root/door");
			Until(() => door.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("close"));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}
	}
}
