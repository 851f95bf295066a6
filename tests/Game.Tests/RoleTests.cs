using System;
using System.IO;
using System.Linq;
using LitJson;
using Teldatia.ProjExpand.VirtualServer;
using UnityEngine;
using StandIn = UnityEngine.StandIn;
using Xunit;
using static Game.Tests.StartFlowTests;

namespace Game.Tests
{
	/// <summary>Roles, lineup, skills, gifts and equipment, from the home page by presses, against ServerData.json's partners
	/// (pack ids 101 and 102), equipment (a sword on each and the archer's robe, 203 and 204 in the bag) and gift items.</summary>
	public class RoleTests : IDisposable
	{
		readonly StartFlowTests start = new StartFlowTests();

		public void Dispose()
		{
			start.Dispose();
		}

		static IDataForGUI DC { get { return DataModule.GetDataCenterForGUI(); } }

		static string Text(Transform t) { return t.GetComponent<TextMesh>().text; }

		/// <summary>The home page, the global frame's role button, then one of the role hub's buttons.</summary>
		void RoleHub(string button)
		{
			start.HomeOffline();
			Press("V_Global_TAll", "V_Global_MainBtn/L_Global_Role");
			Press("V_Role_TMain", button);
		}

		/// <summary>The partners' list after the hub's button, once both rows show; the row of that partner.</summary>
		static Transform Row(int packId)
		{
			Until(() => View("V_Role_List_TListView") != null && View("V_Role_List_TListView").Find("V_Role_ListBox/movingTarget") != null
				&& View("V_Role_List_TListView").Find("V_Role_ListBox/movingTarget").childCount == 2);
			Transform list = View("V_Role_List_TListView").Find("V_Role_ListBox/movingTarget");
			Until(() => Text(list.GetChild(0).Find("name")) != "" && Text(list.GetChild(1).Find("name")) != "");
			return Enumerable.Range(0, 2).Select(i => list.GetChild(i)).Single(r => r.GetComponent<TeldatiaAdhesives>().attentionData == packId.ToString());
		}

		[Fact]
		public void TheRoleListShowsThePartnersAndARowOpensItsReview()
		{
			RoleHub("btn_View");
			Transform hero = Row(101);
			Transform list = View("V_Role_List_TListView").Find("V_Role_ListBox/movingTarget");
			string names = Text(list.GetChild(0).Find("name")) + Text(list.GetChild(1).Find("name"));
			Assert.Contains(">Hero<", names);
			Assert.Contains(">Archer<", names);
			hero.gameObject.SendMessage("ButtonUp");
			// The row's review: the partner is handed to the review pop-up (View.xml).
			Until(() => SafeManager.Instance.Get("Global_RoleReview", null) is object[] review && review[0] is Partner p
				&& Text(hero.Find("name")).Contains(">" + p.detail.name + "<"));
			// The review has loaded the partner's portrait in place of its picture plane.
			Until(() => View("V_View_Role_TInfo3") != null && View("V_View_Role_TInfo3").Find("picture").GetComponent<TeldatiaPlane>() == null);
			Assert.Contains(">Sword/Robe<", Text(View("V_View_Role_TInfo3").Find("typeText")));	// its weapon's and armour's EquipTypeData types
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>A partner without a weapon (its first slot empty): the home page stands it with its lineup, and its review
		/// opens with only its armour's type.</summary>
		[Fact]
		public void ARoleWithoutAWeaponStandsOnTheHomePageAndItsReviewOpens()
		{
			JsonData partners = JsonMapper.ToObject(File.ReadAllText(VirtualServer.DataPath))["replies"]["PartnerInitPacket"]["partners_data"];
			partners[0]["pack_equip_id"][0] = -1;
			start.ServerData("{ \"PartnerInitPacket\": { \"partners_data\": " + partners.ToJson() + " } }");
			RoleHub("btn_View");
			Row(101).gameObject.SendMessage("ButtonUp");
			Until(() => View("V_View_Role_TInfo3") != null && View("V_View_Role_TInfo3").Find("picture").GetComponent<TeldatiaPlane>() == null);
			Assert.Contains(">/Robe<", Text(View("V_View_Role_TInfo3").Find("typeText")));
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>A gift to a partner's skill: the request goes out, the reply's 45 points lift the skill (10 of 50) to its
		/// next level, and the gift is used up.</summary>
		[Fact]
		public void SkillTrainingSendsTheGiftAndTheSkillLevelFollowsTheReply()
		{
			RoleHub("btn_Gift");
			Row(101).gameObject.SendMessage("ButtonUp");
			Press("V_Role_Train_TInfo1", "btn_Skill");
			Until(() => View("V_Role_Train_TInfo1").Find("V_Role_TrainList/movingTarget") != null
				&& View("V_Role_Train_TInfo1").Find("V_Role_TrainList/movingTarget").childCount == 3);
			Assert.Equal(100001, DC.GetPartner(101).partnerSkill[0].skill_id);
			int gifts = DC.GetItem(500101).amount;
			Press("V_Role_Train_TInfo1", "V_Role_TrainList/movingTarget/L_Role_TrainContent(Clone)/yesBtn");
			Until(() => DC.GetPartner(101).partnerSkill[0].skill_id == 100002);
			Assert.Equal(5, DC.GetPartner(101).partnerSkill[0].skill_exp);
			Assert.Equal(gifts - 1, DC.GetItem(500101).amount);
			// The skill bar runs up to the new level's 5 of 100.
			Until(() => Math.Abs(View("V_Role_Train_TInfo1").Find("skill/skillExpBar").GetComponent<TeldatiaLayerDefaultBar>().barThumb - 0.05f) < 0.001f);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The lineup shows the partners; the second part takes the other partner and confirm sends the new lineup,
		/// which the player keeps: back on the role hub, the lineup shows it again.</summary>
		[Fact]
		public void TheLineupShowsThePartnersAndAChangeIsSentAndKept()
		{
			RoleHub("btn_Make");
			Until(() => View("V_Lineup_TMain") != null && View("V_Lineup_TMain").Find("L_Lineup_3D/hero1").childCount > 0);
			Press("V_Lineup_TMain", "V_Lineup_Part2");
			Until(() => View("V_Lineup_TMain").Find("V_Lineup_RoleList/movingTarget").childCount == 2);
			Transform list = View("V_Lineup_TMain").Find("V_Lineup_RoleList/movingTarget");
			Until(() => Enumerable.Range(0, 2).All(i => list.GetChild(i).GetComponent<TeldatiaAdhesives>().attentionData.StartsWith("1,")));
			Transform archer = Enumerable.Range(0, 2).Select(i => list.GetChild(i)).Single(r => r.GetComponent<TeldatiaAdhesives>().attentionData == "1,102");
			Until(() => Text(archer.Find("name")).Contains(">Archer<"));
			archer.Find("clickBtn").gameObject.SendMessage("ButtonUp");
			Press("V_Lineup_TMain", "confirmBtn");
			Until(() => DC.battleArrayIDs.SequenceEqual(new[] { 101, 102, -1 }));
			// Back on the role hub; the lineup opened again stands the archer in the second part.
			Press("V_Role_TMain", "btn_Make");
			Until(() => View("V_Lineup_TMain") != null && View("V_Lineup_TMain").Find("L_Lineup_3D/hero2").childCount > 0);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The lineup's formation button opens the player's formations with their equip buttons and each slot's formation
		/// skill (the line at level 1 opens its front slot's guard, text3, unblocked; its middle slot, text2, tells the level that
		/// opens it); an equip sends its request, and with the reply the lineup's formation slot shows the formation.</summary>
		[Fact]
		public void AFormationIsEquippedFromTheLineup()
		{
			RoleHub("btn_Make");
			Press("V_Lineup_TMain", "equipBtn");
			Until(() => View("V_Lineup_Formation_TInfo2") != null && View("V_Lineup_Formation_TInfo2").Find("V_Lineup_CheckListBox/movingTarget") != null
				&& View("V_Lineup_Formation_TInfo2").Find("V_Lineup_CheckListBox/movingTarget").childCount == 2);
			// The rows in quality order: the wedge, then the line (pack id 401).
			Transform line = View("V_Lineup_Formation_TInfo2").Find("V_Lineup_CheckListBox/movingTarget").GetChild(1);
			Until(() => Text(line.Find("name")).Contains(">Line") && Text(line.Find("text3")).Contains(">Guards up: block +10%<"));
			Assert.False(line.Find("block3").gameObject.activeSelf);
			Assert.Contains(">Unlocks at Lv.2<", Text(line.Find("text2")));
			Assert.True(line.Find("equipBtn").gameObject.activeInHierarchy);	// on the lineup's list only
			line.Find("equipBtn").gameObject.SendMessage("ButtonUp");
			Until(() => DC.formationService.FormationDataNow != null && DC.formationService.FormationDataNow.formationID == 600001);
			// The slot shows its name and has loaded its icon in place of the icon plane.
			Until(() => Text(View("V_Lineup_TMain").Find("tipText")).Contains(">Line") && View("V_Lineup_TMain").Find("iconField").GetComponent<TeldatiaPlane>() == null);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The equipment list's item of that equipment, once the list has built it.</summary>
		static Transform Item(int packId)
		{
			Func<SoulCardItemBtnLogic> item = () => View("V_Role_List_TChooseView") == null ? null : View("V_Role_List_TChooseView")
				.Find("V_Role_ChooseListContentTop").GetComponentsInChildren<SoulCardItemBtnLogic>().FirstOrDefault(i => i.EnterValue == packId);
			Until(() => item() != null && item().GetComponent<EquipIconSetting>() != null && item().GetComponent<EquipIconSetting>().IsCreateOK);
			return item().transform;
		}

		/// <summary>A role's weapon is changed for the sword in the bag: the request goes out and the partner wears it.</summary>
		[Fact]
		public void ARolesEquipmentIsChanged()
		{
			RoleHub("btn_Equip");
			Row(101).gameObject.SendMessage("ButtonUp");
			Item(203).gameObject.SendMessage("ButtonUp");
			Press("V_Role_List_TChooseView", "L_Role_EquipButtons/equipBtn");
			Until(() => DC.GetPartner(101).pack_equip_id[0] == 203);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The strengthen page: an item of the list, its strengthen panel, strengthen; the reply's level is the
		/// item's, and the panel shows the result and the new level.</summary>
		[Fact]
		public void AnItemIsStrengthenedAndTheResultShows()
		{
			RoleHub("btn_Strengthens");
			Item(203).gameObject.SendMessage("ButtonUp");
			Press("V_Role_List_TChooseView", "L_Role_EquipButtons/strengBtn");
			Until(() => View("V_Role_Strengthen_TListView") != null);
			Transform panel = View("V_Role_Strengthen_TListView").Find("L_Role_StrengData");
			Assert.False(panel.Find("result").gameObject.activeSelf);
			Press("V_Role_Strengthen_TListView", "L_Role_StrengData/strengYesBtn");
			Until(() => DC.GetEquip(203).equip_lv == 3);
			Until(() => panel.Find("result").gameObject.activeSelf && Text(panel.Find("levelText")).Contains(">3/10<"));	// 2/10 before
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>God-make (evolve) of a sword at its top level: the request goes out, the reply's success makes it the next
		/// rank's bow, the evolve item is spent and the panel shows the success.</summary>
		[Fact]
		public void AnItemIsGodMadeIntoTheNextRank()
		{
			RoleHub("btn_Strengthens");
			Item(204).gameObject.SendMessage("ButtonUp");
			Press("V_Role_List_TChooseView", "L_Role_EquipButtons/makeBtn");
			int scrolls = DC.GetItem(500103).amount;
			Press("V_Role_Strengthen_TListView", "L_Role_MakeData/yesBtn");
			Until(() => DC.GetEquip(204).id == 200002);
			Assert.Equal(scrolls - 1, DC.GetItem(500103).amount);
			Until(() => View("V_Role_Strengthen_TListView").Find("role_goodmade1").gameObject.activeSelf);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>A god-make the server refuses (an error code): the code's message shows, and the page's blocking collider is
		/// off again.</summary>
		[Fact]
		public void AGodMakeTheServerRefusesGetsItsMessageAndThePageAnswersAgain()
		{
			start.ServerData("{ \"EvoEquipResPacket\": { \"result\": -1 } }");
			RoleHub("btn_Strengthens");
			Item(204).gameObject.SendMessage("ButtonUp");
			Press("V_Role_List_TChooseView", "L_Role_EquipButtons/makeBtn");
			Press("V_Role_Strengthen_TListView", "L_Role_MakeData/yesBtn");
			Until(() => View("V_Global_TMessage") != null);
			Engine.Frames(3);
			Assert.Contains(DC.GetGameText(eGameText.MSG_C_ERROR_CODE, (sbyte)-1), Text(View("V_Global_TMessage").Find("V_Global_MessageAll/L_Global_MsgInfo/content")));
			Assert.False(View("V_Role_Strengthen_TListView").Find("emptyCollider").gameObject.activeSelf);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>Batch sell from the strengthen page: with nothing chosen there is no sell button; the sword chosen, sell,
		/// the dialog's confirm; the request goes out and the reply takes the sword and pays its price.</summary>
		[Fact]
		public void EquipmentIsSold()
		{
			RoleHub("btn_Strengthens");
			Item(203);	// the strengthen page's list is up
			Press("V_Role_List_TChooseView", "L_Role_EquipButtons/sellbackBtn");
			// The sell page: the list view again, now counting the equipment against the bag's space.
			Until(() => View("V_Role_List_TChooseView") != null && View("V_Role_List_TChooseView").Find("L_Role_EquipButtons/equipNum2").gameObject.activeSelf);
			// Nothing chosen yet: the code offers no sell button.
			Engine.Frames(3);
			Assert.False(View("V_Role_List_TChooseView").Find("L_Role_EquipButtons/sellBtn").gameObject.activeSelf);
			Item(203).gameObject.SendMessage("ButtonUp");
			int money = DC.money;
			Press("V_Role_List_TChooseView", "L_Role_EquipButtons/sellBtn");
			// The dialog's lines break at '#' and its coloured names keep their whole colour tags.
			Until(() => View("V_Global_TMessage") != null && Text(View("V_Global_TMessage").Find("V_Global_MessageAll/L_Global_MsgInfo/content")).Contains("\n"));
			string content = Text(View("V_Global_TMessage").Find("V_Global_MessageAll/L_Global_MsgInfo/content"));
			Assert.Contains("<color=#ffff00>E</color>", content);
			Assert.DoesNotContain("<color=\n", content);
			Press("V_Global_TMessage", "V_Global_MessageAll/L_Global_MsgBtn/yesBtn");
			Until(() => DC.GetEquip(203) == null);
			Assert.Equal(money + 100, DC.money);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>A harmless mistake: strengthening a first-level sword that asks for a higher player level gets the code's
		/// own message, and no request goes out.</summary>
		[Fact]
		public void StrengtheningAboveThePlayersLevelGetsTheCodesMessage()
		{
			RoleHub("btn_Strengthens");
			Item(201).gameObject.SendMessage("ButtonUp");
			Press("V_Role_List_TChooseView", "L_Role_EquipButtons/strengBtn");
			Press("V_Role_Strengthen_TListView", "L_Role_StrengData/strengYesBtn");
			Until(() => View("V_Global_TMessage") != null);
			Engine.Frames(3);
			Assert.Contains(DC.GetGameText(eGameText.MSG_C_EQUIPSTRENGTH), Text(View("V_Global_TMessage").Find("V_Global_MessageAll/L_Global_MsgInfo/content")));
			Assert.Equal(1, DC.GetEquip(201).equip_lv);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}

		/// <summary>The strengthen page shows a chosen sword's hit and crit, and offers to expand the bag (ServerData.json's 20
		/// slots, EquipPackData's top 50): the dialog names the next 5 slots and their 50 e-coins, confirm sends the request,
		/// and the reply takes the e-coins and makes the bag 25.</summary>
		[Fact]
		public void TheBagIsExpandedFromTheStrengthenPage()
		{
			RoleHub("btn_Strengthens");
			Item(203).gameObject.SendMessage("ButtonUp");
			Transform info = View("V_Role_List_TChooseView").Find("V_Role_ChooseListInfo");
			Until(() => Text(info.Find("hit")).Contains(">3<") && Text(info.Find("crit")).Contains(">2<"));	// EquipBaseData's hit and crit
			int ecoin = DC.ecoin;
			Press("V_Role_List_TChooseView", "L_Role_EquipButtons/addBagBtn");
			Until(() => View("V_Global_TMessage") != null);
			Engine.Frames(3);
			Assert.Contains("Add 5 bag slots for 50 ECoin?", Text(View("V_Global_TMessage").Find("V_Global_MessageAll/L_Global_MsgInfo/content")));
			Press("V_Global_TMessage", "V_Global_MessageAll/L_Global_MsgBtn/yesBtn");
			Until(() => DC.packCount == 25);
			Assert.Equal(ecoin - 50, DC.ecoin);
			Assert.Empty(StandIn.Player.LoggedExceptions);
		}
	}
}
