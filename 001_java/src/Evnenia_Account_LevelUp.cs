/*
 * Shows each battle partner's experience gain after a battle. Awake takes the per-partner
 * ExpBarEffect objects left in dc.battleService.expBarEffect, which already hold the pre-battle
 * state. It gives them the partners' current level and experience as the end state and attaches a
 * lookup of the experience each level needs. Start fills three fixed panels, hides any whose
 * partner slot is empty, and hands their transforms to the matching Data entry; Update then
 * animates every populated entry each frame. OnConfirm returns to the base UI, possibly through a
 * boss encounter effect, and clears the current PVE type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

// 结算 - 获得经验 
public class Evnenia_Account_LevelUp : Evnenia_0
{
    /// <summary>
    /// Per-panel state: the bar animation for one partner, plus the transforms that Update writes
    /// to, which SetLevelUpPart fills in.
    /// </summary>
    private class Data
    {
		public Transform lv;
        public Transform expBar;
		public Transform nextNeedExp;

		public ExpBarEffect expBarEffect = new ExpBarEffect();
    }

	/// <summary>
	/// Sized three to match the three panels built in Start; a slot stays null when its partner
	/// position is empty.
	/// </summary>
	private Data[] datas = new Data[3];
	private Partner[] partners; // 夺到的获得经验的partners

	private Transform confirmBtn;

	private LoopingSound loopingSound; // 升级音乐
	
	public override void Awake()
    {
		partners = dc.battleArray();

		for (int i = 0; i < partners.Length; ++i)
		{
			var partner = partners[i];
			if (partner == null) continue;

			datas[i] = new Data();
			// Replaces the default effect with the one built before the battle results were
			// applied, so the bar runs from the old values to these.
			datas[i].expBarEffect = dc.battleService.expBarEffect[i];
			datas[i].expBarEffect.SetAfter(partner.lv, partner.exp);
			// partner is declared inside the loop, so each lambda captures its own partner rather
			// than the last one.
			datas[i].expBarEffect.GetExpFunc = (int lv) => GetExp(partner, lv);

			datas[i].expBarEffect.Initialize();
		}

		loopingSound = gameObject.AddComponent<LoopingSound>();
		loopingSound.assetID = "se_ui_expup";
	}
	
    protected override IEnumerator LoadRes()
	{
		var assetList = new List<string>();

		for (int i = 0; i < partners.Length; ++i)
		{
				var partner = partners[i];
				if (partner == null) continue;

				// Only occupied slots queue their icon; the LoadMany result is then polled until
				// it empties.
				assetList.Add(partner.detail.assetMiddleIcon);
		}

		var waits = assets.LoadMany(assetList);
		while (waits.Count > 0) yield return null;

		EndLoadRes();
    }

	protected override void Start()
    {
        var trans = transform;

		// bg
		{
			var bg = trans.Find("L_Account_BgUp");

			var title = bg.Find("title");
            var titleShadow = bg.Find("titleShadow");

            ChangeText(title, eGameText.PARTNER_EXP);
            ChangeText(titleShadow, eGameText.PARTNER_EXP);
		}

		{
			var main = trans.Find("L_Account_LevelUp");

			confirmBtn = main.Find("confirmBtn");
			var btnTitle = confirmBtn.Find("btnTitle");
			var btnTitleShadow = confirmBtn.Find("btnTitleShadow");
            
			ChangeText(btnTitle, eGameText.CONFIRM);
			ChangeText(btnTitleShadow, eGameText.CONFIRM);

            EventHandlerBtnLogic confirmBtnHandler = confirmBtn.gameObject.AddComponent<EventHandlerBtnLogic>();
			confirmBtnHandler.OnClickHandler = OnConfirm;
		}
		
		// part 1
		{
            var trans1 = trans.Find("V_Account_LevelUpPart1");
            var trans2 = trans1.Find("L_Account_LevelUpPart");

			// Panel N shows partners[N-1]; SetLevelUpPart indexes partners directly, so the battle
			// array needs at least three entries.
			SetLevelUpPart(trans2, 0);
		}
       
		// part 2
		{
            var trans1 = trans.Find("V_Account_LevelUpPart2");
            var trans2 = trans1.Find("L_Account_LevelUpPart");

			SetLevelUpPart(trans2, 1);
		}
        
		// part 3
		{
            var trans1 = trans.Find("V_Account_LevelUpPart3");
            var trans2 = trans1.Find("L_Account_LevelUpPart");

			SetLevelUpPart(trans2, 2);
		}
    }

    protected override void Update()
    {
		var deltaTime = Time.deltaTime;

		// Null entries are the empty partner slots that Awake skipped.
		for (int i = 0; i < datas.Length; ++i)
		{
				var data = datas[i];
				if (data == null) continue;

				data.expBarEffect.Update(deltaTime);

				ChangeText(data.lv, data.expBarEffect.lv);
				ChangeBar(data.expBar, data.expBarEffect.value / (float)((float)data.expBarEffect.total));
				// A total of -1 shows zero still needed; otherwise it shows total minus value.
				ChangeText(data.nextNeedExp, eGameText.NEXT_LEVEL_NEED_EXP, data.expBarEffect.total == -1 ? 0 : data.expBarEffect.total - data.expBarEffect.value);
		}
	}

	private void SetLevelUpPart(Transform L_Account_LevelUpPart, int index)
	{
		var partner = partners[index];

		// An empty slot hides its whole panel and leaves datas[index] null, which Update skips.
		if (partner == null) L_Account_LevelUpPart.gameObject.SetActive(false);
		else
		{
			var icon = L_Account_LevelUpPart.Find("icon");
			var levelUp = L_Account_LevelUpPart.Find("levelUp");
			var lv = L_Account_LevelUpPart.Find("lv");
			var nextNeedExp = L_Account_LevelUpPart.Find("nextNeedExp");
			var expBar = L_Account_LevelUpPart.Find("expBar");
			var name = L_Account_LevelUpPart.Find("name");

			var data = datas[index];

			var detail = partner.detail;

			ChangeIcon(ref icon, detail.assetMiddleIcon, false);

			ChangeText(name, detail.name);
			// Shows the post-battle level until Update's first frame replaces it with the animated
			// level.
			ChangeText(lv, (int)partner.lv);

			// Each level crossed makes the overlay visible and plays its intro animation.
			data.expBarEffect.onLevelUpEvent = () =>
			{
				if (!levelUp.gameObject.activeSelf) levelUp.gameObject.SetActive(true);

				levelUp.Find("leveup").animation.Play("leveup_into_anime");
			};
			data.expBarEffect.onCompletedLevelUpEvent = () =>
			{
				if (levelUp.gameObject.activeSelf) levelUp.Find("leveup").animation.PlayQueued("leveup_out_anime");
				loopingSound.Stop();
			};

			// Update reads these fields; Unity calls Start before the first Update, so they are
			// set in time.
			data.lv = lv;
			data.expBar = expBar;
			data.nextNeedExp = nextNeedExp;

			// Called once per present partner, and only when experience was awarded.
			if (dc.battleService.rewardEXP > 0) loopingSound.Play();
		}
	}

    private int GetExp(Partner partner, int lv)
    {
        // Experience needed at level lv for this partner, read from its base data table.
        return GetBaseValue(partner, lv).nextExp;
    }

    private base_value GetBaseValue(Partner partner, int lv)
    {
        return GetBaseValue(partner.detail.basedataTable, lv);
    }

    private base_value GetBaseValue(int tableID, int lv)
    {
        // Scans the source table linearly for the first row with this table ID and level;
        // FirstOrDefault returns null when no row matches.
        return dc.LoadSourceData<base_value>().Where(x => x.table_id == tableID && x.level == lv).FirstOrDefault();
    }

	private void OnConfirm(int iValue)
	{
		confirmBtn.gameObject.SetActive(false);


        string fuMo_BackLogic = SafeManager.Instance.Get("UI_Global_Back_Command", null).ToString();

        bool isStroy = fuMo_BackLogic.Equals(UI_CommandEnum.UI_Global_Story.ToString());

		if (isStroy)
        {
            DataModule dataModule = TeldatiaModuleManager.Instance.FindModule<DataModule>() as DataModule;

            NewFunctionEvent bossFunctionEvent = null;

            // is fuMo

            NewFunctionEvent[] newFunctionEvents = dataModule.tianMingService.tianMingNewFunctionEvents ?? new NewFunctionEvent[0];
            foreach (var n in newFunctionEvents)
            {
                // If several events have type 6, the last one wins.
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

        // Runs after either navigation branch, so the PVE type is reset even while a boss
        // encounter effect is still pending.
        IDataForLogic iData = TeldatiaModuleManager.Instance.FindModule<GUIModule>().dataCenter as IDataForLogic;

        iData.CurrentPVEType = PVEType.None;

	}
}
