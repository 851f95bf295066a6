/*
 * Shows the three lineup partners as 3D models, with a ring effect marking the selected slot.
 * DoStart finds the models and rings, clears the cached lineup, reads the ring clip names and
 * turns all rings off. It then loads models for the current lineup and subscribes to lineup
 * updates. UpdatePartnerObject compares the lineup held in SafeManager with the cached copy. It
 * reloads only the slots that changed, hiding empty ones. Model loading runs through
 * TeldatiaThread. Screen touch is switched off before a load starts and back on in its completion
 * callback.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class Evnenia_Lineup_3D : Evnenia_Base_Display, IDataCenterAdhesives
{
	//[[動作狀態列表]]
	private enum ClickStatus{
		Off = 0, 
		On = 1
	}
	
	private enum eObjName {
		None = -1,
		part1, part2, part3,
		clickEffect1, clickEffect2, clickEffect3,
		questBtn,
		MAX
	};
	
	/// <summary>
	/// Index 0 is the Off clip, the default clip of the first ring's Animation. Index 1 is the On
	/// clip, any other clip on that ring. Both are read from ring 0 only, so all three rings must
	/// use the same clip names. If the ring has more than two clips, the last non-default one
	/// becomes On.
	/// </summary>
	private string[] m_animClipName = new string[2];	//各動作不同狀態名稱列表
	private GameObject[] m_partners = new GameObject[3];	//夥伴
	private UnityEngine.Animation[] m_clickAnim = new UnityEngine.Animation[3];
	private Partner[] m_battleArray = new Partner[3];	//陣形中的夥伴

	protected override int GetEnumFromString(string iObjectName)
	{
		switch(iObjectName)
		{
			case "hero1" :
				return (int)eObjName.part1;
			case "hero2" :
				return (int)eObjName.part2;
			case "hero3" :
				return (int)eObjName.part3;
			case "magic_ring1":	//特效1
				return (int)eObjName.clickEffect1;
			case "magic_ring2":
				return (int)eObjName.clickEffect2;
			case "magic_ring3":
				return (int)eObjName.clickEffect3;
			case "Global_QBtn" :
				return (int)eObjName.questBtn;
			default:
				return (int)eObjName.None;
		}
	}

	public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{
		this.SetUpData(iDataCenter, string.Empty);
		// FindObject must run before SetClickAnimationName and PlayClickOff, because both read
		// m_clickAnim.
		this.FindObject(iTargetObject);
		
		for(int i = 0; i < m_battleArray.Length; i++)
		{
			// Clearing the cache makes every occupied slot differ on the first
			// UpdatePartnerObject. For example, null != partner means slot 0 loads its model.
			m_battleArray[i] = null;
		}
		
		this.SetClickAnimationName();
		this.PlayClickOff();

		this.UpdatePartnerObject();

		this.DC.OnMessageHandle += OnMessageHandle;
		// UI改善用に変更
		this.ExceCommand(typeof(UI_Global_OpenOrClosePlayerInfo).ToString(),false);
		this.ExceCommand(typeof(UI_Global_OpenOrCloseGlobalButton).ToString(),false);
	}

	public void DoGetMethod(UnityEngine.GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{

	}

	public void DoDestroy()
	{
		this.DC.OnMessageHandle -= OnMessageHandle;
	}

	private void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
	{
		switch (iMsgCode)
		{
			case (int)eDataCenterMsgCode.DCMSG_Lineup_UpdateBattleArray :
				this.UpdatePartnerObject();
				break;
		}
	}

	//选择哪个夥伴进入攻略 ----------------
	public void OnSelectLineupPartTab(int iPart)
	{
		// iPart is passed straight to UpdateClickStatus, which plays the On clip on that ring
		// after turning all rings off.
		this.UpdateClickStatus(iPart);
	}

	//描画
	private void FindObject(GameObject iTargetObject)
	{
		var lObjAry = new GameObject[(int)eObjName.MAX];
		this.FindGameObject<Transform>(ref lObjAry, iTargetObject);

		//夥伴
		for(int i = 0; i < 3; i++)
		{
			// Relies on part1..part3 and clickEffect1..clickEffect3 being consecutive in eObjName,
			// so i = 0..2 maps slot i to hero(i+1) and magic_ring(i+1).
			m_partners[i] = lObjAry[(int)eObjName.part1 + i];
		}

		//陣形夥伴選択時狀態動畫
		for(int i = 0; i < 3; i++){
			m_clickAnim[i] = lObjAry[(int)eObjName.clickEffect1 + i].GetComponent<UnityEngine.Animation>();
		}
	}

	//iIndex is the index from line up order
	private void UpdatePartnerObjectNew(int iIndex, Partner[] iLineUpList)
	{
		// Indices of 3 or more are ignored, since only three model slots exist.
		if(iIndex < m_battleArray.Length)	//Only interested with index less than battle array
		{
			Partner[] partnerAry = iLineUpList;
			if(partnerAry[iIndex] != null)
			{
				
				// Touch stays off until the CreatePartner callback below turns it back on.
				this.ExceCommand(typeof(ScreenTouchSwitch).ToString(), false);
				
				// pack_equip_id[0] is looked up as equipment. Its model and VFX ids are passed on,
				// or "-1" when it is not found.
				var lWorldPartner = this.DC.GetEquip(partnerAry[iIndex].pack_equip_id[0]);
				var lWorldArms = partnerAry[iIndex].equips[1];
				// "-1" means no texture when there is no equips[1]; otherwise the id has the form
				// texture_partnerID. With no weapon, "-1" loads no weapon model either.
				string lMaterialId = lWorldArms != null ? lWorldArms.detail.assetRoleTexture + "_" + partnerAry[iIndex].detail.partnerID : "-1";
				
				TeldatiaThread.Start(
					CreatePartner(m_partners[iIndex],
					              partnerAry[iIndex].detail.assetModel,
					              partnerAry[iIndex].detail.dollSetting,
					              (lWorldPartner != null) ? lWorldPartner.detail.assetModel : "-1",
					              (lWorldPartner != null) ? lWorldPartner.detail.assetVFX : "-1",
					              lMaterialId,
					              (iPartnerTarget) => { //復活した陣形夥伴オブジェクト格納
						// The created object replaces the slot's GameObject. The soul effect is
						// attached, the alive animation is queued before idle, and the revive
						// sound plays.
						m_partners[iIndex] = iPartnerTarget;

						SoulAroundRootScript.Attach(m_partners[iIndex], partnerAry[iIndex], false);
						
						//Play Animation
						m_partners[iIndex].animation.PlayQueued(partnerAry[iIndex].detail.dollSetting.animAlive);
						m_partners[iIndex].animation.PlayQueued(partnerAry[iIndex].detail.dollSetting.animIdle);
						
						//Play SE
						this.PlaySE(partnerAry[iIndex].detail.dollSetting.sndRevive);
						
						this.ExceCommand(typeof(ScreenTouchSwitch).ToString(), true);
					} )
				);


			}
		}
	}

	/// <summary>
	/// 陣形更新時する処理３Dオブジェクトの表示さ
	/// 新陣形に変わる       　　表示
	/// 新陣形に変わらない場合　非表示
	/// </summary>
	private void UpdatePartnerObject()
	{
		// The stored array must have at least three entries, because slots 0..2 are read without a
		// length check.
		var lBattleArray = (Partner[])SafeManager.Instance.Get("Lineup_BattleArray");

		for (int i = 0; i <= 2; i++)
		{
			// Only slots whose entry differs under != are touched. A changed slot that is null or
			// has partner_id <= 0 has its model hidden instead of reloaded.
			if (lBattleArray[i] != m_battleArray[i])
			{
				if (lBattleArray[i] != null && lBattleArray[i].partner_id > 0)
				{
					UpdatePartnerObjectNew(i, lBattleArray);
				}
				else
				{
					m_partners[i].SetActive(false);
				}
			}
		}
		
		// The cache is updated right after loading starts, not after the async loads finish.
		for (int j = 0; j <= 2; j++)	//After complete, update our copy
		{
			m_battleArray[j] = lBattleArray[j];
		}
	}

	/// <summary>
	/// Loads all assets in assetNameList with LoadMany. _End then rebuilds the partner model
	/// through ChangeIconList, and _Finish dresses and shows it.
	/// </summary>
	private void UpdatePartnerObject(int iPart, Partner iPartner)
	{
		this.ExceCommand(typeof(ScreenTouchSwitch).ToString(), false);

		var DollSettingData = iPartner.detail.dollSetting;
		var Weapon          = iPartner.equips[0];
		var Arms            = iPartner.equips[1];
		var partnerObj      = new GameObject[]{ m_partners[iPart] };
		var pos             = m_partners[iPart].transform.position;
		// Moves the model to x = int.MaxValue while assets load, keeping it out of view.
		// _ResetPartnerPosAndPlaySE restores the saved position.
		m_partners[iPart].transform.position = new Vector3(int.MaxValue, pos.y, pos.z);

		// Collects the weapon model, or the dummyL/dummyR defaults when no weapon is equipped,
		// then the VFX and texture ids. All of these must be loaded before _End runs.
		var assetNameList = new List<string>();
		//武器
		if (Weapon != null)
		{
			assetNameList.Add(Weapon.detail.assetModel);
		}
		else
		{
			if (IsValidAssetID(DollSettingData.dummyL))
			{
				assetNameList.Add(DollSettingData.dummyL);
			}
			if (IsValidAssetID(DollSettingData.dummyR))
			{
				assetNameList.Add(DollSettingData.dummyR);
			}
		}
		
		//武器パーツ（飾心）
		var weaponAssetVFX = Weapon != null && IsValidAssetID(Weapon.detail.assetVFX)
			? Weapon.detail.assetVFX
			: string.Empty;
		
		//武器にテクスチャ？
		string partnerTexture = Arms != null && IsValidAssetID(Arms.detail.assetRoleTexture)
			? Arms.detail.assetRoleTexture + "_" + iPartner.detail.partnerID
			: string.Empty;

		if (weaponAssetVFX != string.Empty)
		{
			assetNameList.Add(weaponAssetVFX);
		}
		if (partnerTexture != string.Empty)
		{
			assetNameList.Add(partnerTexture);
		}
		
		Action<GameObject, Partner> _SetUpSoul = (iHeroObject, iPartnerData) => {
			SoulAroundRootScript.Attach(iHeroObject, iPartnerData, false);
		};
		Action<string, string> _SetWeapon = (iHandName, iDefaultWeaponAesstId) => {
			if (!IsValidAssetID(iDefaultWeaponAesstId))
			{
				return;
			}

			var emptyNode = m_partners[iPart].transform.FindTransform(iHandName);
			var weaponId = Weapon == null ? iDefaultWeaponAesstId : Weapon.detail.assetModel;
			// Naming each weapon "weapon" is what lets _SetWeaponVFX find them, so _SetWeapon must
			// run before _SetWeaponVFX.
			this.InstantiateWithParent(weaponId, emptyNode, true, _iObj => {
				_iObj.name = "weapon";
			});
		};

		Action _SetWeaponVFX = () => {
			//武器パーツ（飾心）
			if (weaponAssetVFX != string.Empty)
			{
				var weapons = m_partners[iPart].transform.FindTransforms("weapon");
				foreach (var weapon in weapons)
				{
					this.InstantiateWithParent(Weapon.detail.assetVFX, weapon, false);
				}
			}
		};

		Action _SetTexture = () => {
			//人形テクスチャ
			if (partnerTexture != string.Empty)
			{
				var body = m_partners[iPart].transform.FindTransform("body");
				var tex = this.GetAsset(partnerTexture) as Texture;
				body.renderer.material.mainTexture = tex;
			}
		};

		Action _ResetPartnerPosAndPlaySE = () => {
			//位置を戻す
			m_partners[iPart].transform.position = pos;
			var anim = m_partners[iPart].GetComponent<UnityEngine.Animation>();
			if (anim != null)
			{
				//Play Animation
				anim.PlayQueued(DollSettingData.animAlive);
				anim.PlayQueued(DollSettingData.animIdle);
				
				//Play SE
				this.PlaySE(DollSettingData.sndRevive);
			}

			this.ExceCommand(typeof(ScreenTouchSwitch).ToString(), true);
		};

		Action _Finish = () => {
			//格納
			m_partners[iPart] = partnerObj[0];
			
			_SetWeapon("dummy_L", DollSettingData.dummyL);
			_SetWeapon("dummy_R", DollSettingData.dummyR);

			_SetWeaponVFX();
			_SetTexture();
			_ResetPartnerPosAndPlaySE();
			_SetUpSoul(m_partners[iPart], iPartner);
		};
		
		
		Action _End = () => {
			TeldatiaThread.Start(
				this.ChangeIconList(new[]{ iPartner.detail.assetModel }, partnerObj, true, _Finish, false)
			);
		};

		LoadMany(_End, assetNameList);
	}

	//描画面の処理
	//3夥伴選択時の効果
	private void SetClickAnimationName()
	{
		//清動作權全部的動作名稱
		m_animClipName[0] = m_clickAnim[0].clip.name;

		//只有一個動作需要清動作的名稱
		foreach(AnimationState anim in m_clickAnim[0])
			if(anim.clip.name != m_animClipName[0])
				m_animClipName[1] = anim.clip.name;
	}

	//更新點擊狀態
	private void UpdateClickStatus(int iPart)
	{
		this.PlayClickOff();

		switch((ePart)iPart)
		{
			case ePart.Part1:
			case ePart.Part2:
			case ePart.Part3:
				// iPart indexes m_clickAnim directly, so Part1..Part3 must be usable as indices
				// 0..2.
				m_clickAnim[iPart].Play(m_animClipName[(int)ClickStatus.On]);
				break;
			default:
				// Any other value leaves all rings in the Off state.
				this.PlayClickOff();
				break;
		}
	}

	//關閉動畫
	private void PlayClickOff()
	{
		// Plays the Off clip, index 0 of m_animClipName, on every ring.
		foreach(UnityEngine.Animation anim in m_clickAnim)
			anim.Play(m_animClipName[(int)ClickStatus.Off]);
	}
}
