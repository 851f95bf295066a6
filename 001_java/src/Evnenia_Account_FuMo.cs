/*
 * Shows the result of a FuMo boss challenge. Awake reads the challenge response from
 * dc.fuMoService, takes player and partner experience snapshots on either side of
 * ApplyBattleResultData, and sets up the boss HP drain. LoadRes loads two item icons and the
 * helper NPC portrait, whose asset ID Awake must already have set. Start binds labels, the confirm
 * button and the level-up animation callbacks, and shows an NPC chat when the fight was lost.
 * Update advances the player experience bar and drains the displayed boss HP each frame. OnConfirm
 * routes back to the base UI, possibly through a boss encounter effect.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

// 帐单（斩杀阿梅腊） 
public class Evnenia_Account_FuMo : Evnenia_0
{
	/// <summary>
	/// Animates the player's experience from the pre-battle snapshot to the post-battle values; its
	/// level-up callbacks are wired in Start.
	/// </summary>
	private ExpBarEffect playerExpBar = new ExpBarEffect();

	private FuMoChallengeResPacket packet;
	private FuMoBossData bossData;
	private FuMoBaseValueData bossValueData;
	private FuMoBossStruct bossStruct;

	private Item item500001; // 米拉
	private Item item500003;

	private Transform nextNeedExp;
	private Transform expBar;
	private Transform hpBar;
	private Transform hp;

	/// <summary>
	/// Only element 0 is used: the damage still to be drained from the displayed boss HP, counted
	/// down in Update.
	/// </summary>
	private int[] hpValue = new int[2];
	/// <summary>
	/// Drain rate in HP per second, since Update multiplies it by Time.deltaTime; Awake replaces
	/// this default with half the damage.
	/// </summary>
	private float hpVelocity = 1000f;

	private Transform confirmBtn;

	private LoopingSound loopingSound; // 升级音乐

	private string npcAssetID;

	public override void Awake()
    {
		packet = GetFuMoChallengeResPacket();

		// winLose 0 reports the daily FuMo win achievement; Start treats 1 as a defeat.
		if (packet.winLose == 0)
		{
			TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(AchievementAboutBattleCommand).ToString(), new object[]{
							eAchievementAction.WinFuMoEveryday});
		}

		bossStruct = dc.fuMoService.theBattleTempBossStruct;

		// SetBefore and SetAfter read the same level and experience fields on either side of
		// ApplyBattleResultData, so this order is what gives the bar distinct start and end
		// values.
		playerExpBar.SetBefore(dc.playerLevel, dc.playerExp);

		var battleArray = dc.battleArray();
		var battleCount = battleArray.Length;
		// Partner bars get only their before-state here; Evnenia_Account_LevelUp.Awake later takes
		// them by index and calls SetAfter. Null slots in the battle array leave a null entry.
		dc.battleService.expBarEffect = new ExpBarEffect[battleCount];
		for (int i = 0; i < battleCount; ++i)
		{
			if (battleArray[i] == null) continue;

			dc.battleService.expBarEffect[i] = new ExpBarEffect();
			dc.battleService.expBarEffect[i].SetBefore(battleArray[i].lv, battleArray[i].exp);
			// Velocity is half the gained experience; for example, 300 exp gives 150.
			dc.battleService.expBarEffect[i].SetVelocity(packet.exp / (float)2);
		}

		dc.battleService.SetBattleResultData(packet.exp, new Equip[0], packet.items, new SoulCard[0], new NewFunctionEvent[0]);
		dc.battleService.ApplyBattleResultData();

		playerExpBar.SetAfter(dc.playerLevel, dc.playerExp);
		playerExpBar.SetVelocity(packet.exp / (float)2);
		// Lets the bar look up the experience needed for each level it passes through.
		playerExpBar.GetExpFunc = (int lv) => dc.playerService.GetLevelMaxExp(lv);

		playerExpBar.Initialize();

		bossData = dc.GetFuMoBossData(packet.bossID);
		// The boss's base values at this level supply blood, the max HP that every percentage on
		// this screen divides by.
		bossValueData = dc.GetFuMoBaseValueData(bossData.basedataTable, packet.bossLv);

		// 获得道具记录
		item500001 = packet.items.Where(x => x.id == 500001).FirstOrDefault(); // 米拉
        item500003 = packet.items.Where(x => x.id == 500003).FirstOrDefault(); // 生命恢复药剂
		// Missing rewards become zero-amount items, so Start can print item500001.amount without a
		// null check.
		item500001 = item500001 == null ? new Item() { id = 500001, amount = 0 } : item500001;
		item500003 = item500003 == null ? new Item() { id = 500003, amount = 0 } : item500003;

		// HP

		hpValue[0] = packet.damage;
		// Draining at half the damage per second empties hpValue[0] in about two seconds; for
		// example, 1000 damage drains at 500 per second.
		hpVelocity = hpValue[0] / (float)2;

		loopingSound = gameObject.AddComponent<LoopingSound>();
		loopingSound.assetID = "se_ui_expup";

		// Set here because LoadRes needs it to queue the NPC portrait.
		npcAssetID = dc.npcService.GetNpcData(eNPC.TianMingHomePage).assetID;
	}
	
    protected override IEnumerator LoadRes()
    {
		var assetList = new List<string>();

		// icons
		if (TeldatiaAssetModule.IsValid("item_065_icon")) assetList.Add("item_065_icon");
		if (TeldatiaAssetModule.IsValid("item_066_icon")) assetList.Add("item_066_icon");

		// 女神
		if (TeldatiaAssetModule.IsValid(npcAssetID)) assetList.Add(npcAssetID);

		// Polls once per frame until the returned collection is empty, then calls EndLoadRes.
		var waits = assets.LoadMany(assetList);
		while (waits.Count > 0) yield return null;

		EndLoadRes();
    }

    protected override void Start()
    {
		var trans = transform;

		// bg

		var bg = trans.Find("L_Account_BgUp");

		var title = bg.Find("title");
		var titleShadow = bg.Find("titleShadow");
		
		ChangeText(title, eGameText.FUMO_LING);
		ChangeText(titleShadow, eGameText.FUMO_LING);
		
		// main

		var main = trans.Find("L_Account_FuMo");

		{
			confirmBtn = main.Find("confirmBtn");
			var btnTitle = confirmBtn.Find("btnTitle");
			var btnTitleShadow = confirmBtn.Find("btnTitleShadow");

			ChangeText(btnTitle, eGameText.CONFIRM);
			ChangeText(btnTitleShadow, eGameText.CONFIRM);

            EventHandlerBtnLogic confirmBtnHandler = confirmBtn.gameObject.AddComponent<EventHandlerBtnLogic>();
			confirmBtnHandler.OnClickHandler = OnConfirm;

			var exp = main.Find("exp");
            var hp = main.Find("hp"); // 怪物剩余HP百分比
            var hpBar = main.Find("hpBar");

			var sbutitle = main.Find("sbutitle");
			var time = main.Find("time");
			var expBar = main.Find("expBar");
			var remainTime = main.Find("remainTime");

            var getExp = main.Find("getExp");
			var getMoney = main.Find("getMoney");
            var getSoulStone = main.Find("getSoulStone");

			var money = main.Find("money");

			var moneyicon = main.Find("moneyicon"); // 货币图片

            var soulicon = main.Find("soulicon"); // 货币图片

			var nextNeedExp = main.Find("nextNeedExp");

			var bossName = main.Find("bossName");

			var soulStone = main.Find("soulStone");

            var harmValue = main.Find("harmValue");
            var harm = main.Find("harm");

			var levelUp = main.Find("levelUp");

			this.nextNeedExp = nextNeedExp;
			this.expBar = expBar;
			this.hp = hp;
			this.hpBar = hpBar;

			// Fraction of the boss's max HP dealt in this fight; for example, 2500 damage against
			// a blood of 10000 gives 0.25, printed as 25 next to the damage value.
			var harmPercentage = packet.damage / (float)(bossValueData.blood * 1f);

            ChangeText(getMoney, eGameText.GOT_MONEY);
            ChangeText(money, item500001.amount);
            ChangeText(getSoulStone, eGameText.GOT_EXP);
            ChangeText(soulStone, packet.exp);
			ChangeBar(expBar, 0f);
			ChangeIcon(ref moneyicon, "item_065_icon");

			ChangeText(sbutitle, eGameText.BATTLE_INFOMATION);
			ChangeText(bossName, bossData.name);
			ChangeText(remainTime, eGameText.FUMO_LEFT_TIME);
			// Minutes left before the boss flees, with days and hours folded into minutes: 1 day,
			// 2 hours and 5 minutes gives 1440 + 120 + 5 = 1565.
			var remainTimeSpan = new TimeSpan(dc.ConvertLongToDateTime(bossStruct.fleeTime).Ticks - dc.Now.Ticks);
			ChangeText(time, eGameText.TIME_MIN, remainTimeSpan.Days * 24 * 60 + remainTimeSpan.Hours * 60 + remainTimeSpan.Minutes);
			ChangeText(harm, eGameText.FUMO_THE_HARM);
			ChangeText(harmValue, eGameText.VALUE_AND_PERCENT, packet.damage, harmPercentage * 100f);

			// Starts empty; Update sets the real ratio on its first frame.
			ChangeBar(hpBar, 0f);
			
			// Each level crossed shows the overlay and rewinds the intro animation, so several
			// level-ups replay it from the start.
			playerExpBar.onLevelUpEvent = () =>
			{
				if (!levelUp.gameObject.activeSelf) levelUp.gameObject.SetActive(true);

				var anim = levelUp.Find("leveup").animation;
				anim.Rewind("leveup_into");
				anim.Play("leveup_into");
			};
			// When the bar finishes, the outro is queued behind any intro still playing, and the
			// looping level-up sound stops.
			playerExpBar.onCompletedLevelUpEvent = () =>
			{
				if (levelUp.gameObject.activeSelf) levelUp.Find("leveup").animation.PlayQueued("leveup_out");
				loopingSound.Stop();
			};
		}

		// The level-up sound only starts when the battle granted experience.
		if (dc.battleService.rewardEXP > 0) loopingSound.Play();

		// npc帮助

		if (packet.winLose == 1) // 战斗失败
		{
			var helper = main.Find("helper");
            var helperMsg = helper.Find("helperMsg");
            var helperIcon = helper.Find("helperIcon");
            var cover = helperIcon.Find("covergirl_chat");

			helper.gameObject.SetActive(true);

			// Shows the portrait loaded in LoadRes; the face child for the chat's expression is
			// then switched on below.
			ChangeIcon(ref helperIcon, npcAssetID, false);

            // Picks a random FuMo result line; its face value selects which expression child gets
            // activated.
            var chatData = dc.npcService.RandomNpcChatWithCondirion(eNPC.FuMoResult, -1);

            ChangeText(helperMsg, chatData.context);

            helperIcon.Find(DataModule.GetNPCFaceName(chatData.face)).gameObject.SetActive(true);
		}
    }

    protected override void Update()
    {
		var deltaTime = Time.deltaTime;
		playerExpBar.Update(deltaTime);		

		// A total of -1 shows 0 needed; otherwise it shows the remainder to the next level. For
		// example, a total of 500 and a value of 320 show 180.
		ChangeText(nextNeedExp, eGameText.NEXT_LEVEL_NEED_EXP, playerExpBar.total == -1 ? 0 : playerExpBar.total - playerExpBar.value);
		ChangeBar(expBar, playerExpBar.value / (float)((float)playerExpBar.total));

		// Takes this frame's share of the drain, rounded: at 500 HP per second and a 0.02 second
		// frame, 10 HP are removed. The value is clamped so it never drops below zero.
		hpValue[0] = Mathf.Max(0, hpValue[0] - Mathf.RoundToInt(Time.deltaTime * hpVelocity));

		// Shown HP is the boss's current HP plus the damage not yet drained, so the bar falls from
		// its pre-fight level to its current one. For example, with hp 4000, blood 10000 and 1000
		// damage left, it shows 50% and ends at 40%.
		var harmPercentage = (bossStruct.hp + hpValue[0]) / (float)(bossValueData.blood * 1f);

		ChangeText(hp, eGameText.FUMO_LEFT_HP, harmPercentage * 100f);
		ChangeBar(hpBar, harmPercentage);
	}

	private FuMoChallengeResPacket GetFuMoChallengeResPacket()
	{
		return dc.fuMoService.fuMoChallengeResPacket;
	}

	private void OnConfirm(int iValue)
	{
		// Hiding the button keeps a second press from running the navigation again.
		confirmBtn.gameObject.SetActive(false);

        // The stored back command decides the route; only the story command checks for a pending
        // boss event.
        string fuMo_BackLogic = SafeManager.Instance.Get("UI_Global_Back_Command", null).ToString();

        bool isStroy = fuMo_BackLogic.Equals(UI_CommandEnum.UI_Global_Story.ToString());

        if (isStroy)
        {
            DataModule dataModule = TeldatiaModuleManager.Instance.FindModule<DataModule>() as DataModule;

            NewFunctionEvent bossFunctionEvent = null;

            // is fuMo
            NewFunctionEvent[] newFunctionEvents = dataModule.tianMingService.tianMingNewFunctionEvents ?? new NewFunctionEvent[0];
            // If several events have type 6, the last one wins.
            foreach (var n in newFunctionEvents)
            {
                if (n.type == 6)
                {
                    bossFunctionEvent = n;
                }
            }

            if (bossFunctionEvent == null)
            {
                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_Base).ToString());
            }
            else
            {
                var camera = TeldatiaModuleManager.Instance.FindModule<CameraEffectModule>() as ICameraEffectModule;
                var audio = TeldatiaGUIManager.Instance.GetAudioModule();
                audio.StopBGM();
                audio.PlaySE("se_ui_YMarise");
                TeldatiaDebug.Log("---------FuMo_BossSerialID---1----" + bossFunctionEvent.values[0]);
                // The boss selection and serial keys are written only after the encounter effect
                // completes, just before switching to the base UI.
                camera.EncounterFuMo(
                    () =>
                    {
                        SafeManager.Instance.Set("FuMo_SelectBoss", -1);
                        SafeManager.Instance.Set("FuMo_BossSerialID", bossFunctionEvent.values[0]);
                        TeldatiaDebug.Log("---------FuMo_BossSerialID---2----" + bossFunctionEvent.values[0]);
                        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_Base).ToString());
                    }
                );
            }
        }
        else
        {
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_Base).ToString());
        }
	}
}
