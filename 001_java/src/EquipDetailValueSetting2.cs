/*
 * Fills an equipment detail panel with label and value texts and an item icon. Awake binds each
 * TeldatiaUIText child to a field by its exact GameObject name, binds the "icon" plane, and
 * creates an empty "IconGoods" child under it. SetStaticData writes the label texts and
 * SetEquipData writes the values. When an asset ID is given, SetEquipData also swaps IconGoods for
 * a loaded prefab, attaches EquipIconSetting and OpenReviewBtnLogic, and then waits until the icon
 * reports IsCreateOK before passing it the asset and quality IDs. SetPropertyValue and
 * SetSpecialValue change single values afterwards, and every text write goes through ChangeText.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;


/// <summary>
/// for EquipDetailView2属性显示
/// </summary>
public class EquipDetailValueSetting2 : MonoBehaviour
{
	// 命中
	private const int HitType = 1;
	// 闪避
	private const int DodgeType = 2;
	// 格挡
	private const int BlockType = 3;
	// 暴击
	private const int CriticalType = 4;
	
	// Detail2_装备名称
	protected GameObject EquipName;
	// Detail2_装备主值类型
	protected GameObject MainType;
	// Detail2_装备主值类型数值
	protected GameObject MainTypeValue;
	// Detail2_强化等级
	protected GameObject MakeLevel;
	// Detail2_强化等级数值
	protected GameObject MakeLevelValue;
	// Detail2_命中
	protected GameObject Hit;
	// Detail2_命中数值
	protected GameObject HitValue;
	// Detail2_格挡
	protected GameObject Block;
	// Detail2_格挡数值
	protected GameObject BlockValue;
	// Detail2_精炼等级
	protected GameObject StrengthLevle;
	// Detail2_精炼等级数值
	protected GameObject StrengthLevleValue;
	// Detail2_闪避
	protected GameObject Dodge;
	// Detail2_闪避数值
	protected GameObject DodgeValue;
	// Detail2_暴击
	protected GameObject Critical;
	// Detail2_暴击数值
	protected GameObject CriticalValue;
	// Detail2_等级
	protected GameObject EquipType;
	// Detail2_等级数值
	protected GameObject EquipTypeValue;
	// 特殊属性
	protected GameObject Special;
	// 特殊属性数值
	protected GameObject SpecialValue;
	
	// Detail2_装备图
	protected GameObject EquipIcon;
	// Detail2_装备图
	protected GameObject EquipIconGoods;
	

	/// <summary>
	/// Scans every TeldatiaUIText under this object, including inactive ones, and binds labels by
	/// exact GameObject name. A renamed child leaves its field null, and ChangeText then receives
	/// null for that slot.
	/// </summary>
	void Awake()
	{
		// 读取Layout中基本信
		TeldatiaUIText[] _textComponent = this.GetComponentsInChildren<TeldatiaUIText>(true);
		// Binding goes by name alone, so if two children share a name, the one enumerated last
		// keeps the field.
		foreach (TeldatiaUIText _iconPlane in _textComponent){
			String _name = _iconPlane.gameObject.name;

			// Names ending in "Text" go to the label fields, and the bare names go to the matching
			// value fields, for example "hitText" to Hit and "hit" to HitValue.
			switch (_name){
				case "equipName":
					EquipName = _iconPlane.gameObject;
					break;

				case "equipText":
					EquipType = _iconPlane.gameObject;
					break;

				case "equip":
					EquipTypeValue = _iconPlane.gameObject;
					break;

				// 主值
				case "actText":
					MainType = _iconPlane.gameObject;
					break;

				case "act":
					MainTypeValue = _iconPlane.gameObject;
					break;

				// 强化
				case "makeText":
					MakeLevel = _iconPlane.gameObject;
					break;

				case "make":
					MakeLevelValue = _iconPlane.gameObject;
					break;

				// 命中
				case "hitText":
					Hit = _iconPlane.gameObject;
					break;

				case "hit":
					HitValue = _iconPlane.gameObject;
					break;

				// 格挡
				case "blockText":
					Block = _iconPlane.gameObject;
					break;

				case "block":
					BlockValue = _iconPlane.gameObject;
					break;

				// 精炼
				case "strengText":
					StrengthLevle = _iconPlane.gameObject;
					break;

				case "streng":
					StrengthLevleValue = _iconPlane.gameObject;
					break;

				// 闪避
				case "dodgeText":
					Dodge = _iconPlane.gameObject;
					break;

				case "dodge":
					DodgeValue = _iconPlane.gameObject;
					break;

				// 暴击
				case "critText":
					Critical = _iconPlane.gameObject;
					break;

				case "crit":
					CriticalValue = _iconPlane.gameObject;
					break;
				// 特殊属性
				case "spcText":
					Special = _iconPlane.gameObject;
					break;

				case "spc":
					SpecialValue = _iconPlane.gameObject;
					break;
			}
		}

		// 读取Layout中装备图标
		TeldatiaPlane[] _findIconPlaneComponent = this.GetComponentsInChildren<TeldatiaPlane>(true);
		// The icon comes from the TeldatiaPlane components, not the text components. Only the
		// child named "icon" is used, and the last match wins.
		foreach (TeldatiaPlane _iconPlane in _findIconPlaneComponent) {
			
			String _name = _iconPlane.gameObject.name;
			
			if ( _name == "icon"){
				EquipIcon = (GameObject)_iconPlane.gameObject;
			}
		}


		// The placeholder child is created only when an icon plane exists. SetEquipData later
		// hands it to the icon loader to be replaced.
		if (EquipIcon != null) {

			// 生成装备图的对象
			EquipIconGoods = new GameObject();
			// Zero local position and unit scale make the placeholder sit exactly on the icon
			// plane.
			EquipIconGoods.transform.parent = EquipIcon.transform;
			EquipIconGoods.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
			EquipIconGoods.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );

			EquipIconGoods.name = "IconGoods";
		}
		

	}
	

	void Start ()
	{
	}
	

	void Update ()
	{

	}


	/// <summary>
	/// 设置固定的数据
	/// </summary>
	public void SetStaticData(string iMake, string iHit, string iBlock, string iStrengthen, string iDodge, string iCritical, string iType = "", string iSpecial = "")
	{
		// Only label objects are written here. The value objects are filled by SetEquipData,
		// SetPropertyValue and SetSpecialValue.
		ChangeText(MakeLevel, iMake);
		ChangeText(Hit, iHit);
		ChangeText(Block, iBlock);
		ChangeText(StrengthLevle, iStrengthen);
		ChangeText(Dodge, iDodge);
		ChangeText(Critical, iCritical);
		ChangeText (EquipType, iType);
		ChangeText (Special, iSpecial);
	}

	/// <summary>
	/// 设置装备属性
	/// </summary>
	public void SetEquipData( string iName, string iMainValueType, string iMainValue, string iMakeValue, string iStrengthenValue, string iHitValue = "0", string iBlockValue= "0", string iDodgeValue= "0", string iCriticalValue= "0", string iType = "", string iAssID="-1", string iQuality="-1", Equip iEquip = null)
	{

		// The value texts are written right away, before any asynchronous icon work starts. The
		// hit, block, dodge and critical values default to "0", and the type defaults to empty.
		ChangeText(EquipName, iName);
		ChangeText(MainType, iMainValueType);
		ChangeText(MainTypeValue, iMainValue);
		ChangeText(MakeLevelValue, iMakeValue);
		ChangeText(StrengthLevleValue, iStrengthenValue);
		ChangeText(HitValue, iHitValue);
		ChangeText(BlockValue, iBlockValue);
		ChangeText(DodgeValue, iDodgeValue);
		ChangeText(CriticalValue, iCriticalValue);
		ChangeText(EquipTypeValue, iType);

		// Iconを変更する
		if (iAssID != "-1") {
			// An asset ID of "-1", which is the default, means no icon, and the else branch hides
			// the plane.
			EquipIcon.SetActive(true);
			
			// The loader takes an array and may put a new object in its slot, so the callback
			// reads _objList[0] back into EquipIconGoods.
			GameObject[] _objList = new GameObject[] { EquipIconGoods };
			
			StartCoroutine(Evnenia_Base_Display.ChangeIconListForGameObject(new string[] { "global_goods_prefab" }, _objList, true, () => {
				
				EquipIconGoods = _objList[0];
				
				// The new EquipIconSetting leaves IsCreateOK false until its own Start has run.
				// For that reason the IDs are passed through the waiting coroutine below and not
				// set directly.
				EquipIconSetting _iconSetting = EquipIconGoods.AddComponent<EquipIconSetting>();

				OpenReviewBtnLogic _iconLogic = EquipIcon.GetComponent<OpenReviewBtnLogic>();
				// An OpenReviewBtnLogic left by an earlier call is reused, so repeated
				// SetEquipData calls do not stack click handlers on the icon.
				if (_iconLogic == null) {
					_iconLogic = EquipIcon.AddComponent<OpenReviewBtnLogic>();
				}
				_iconLogic.Target = OpenReviewBtnLogic.eTarget.GoToEquipReview;
				// The equipment object is handed to the review button as is. By default it is
				// null.
				_iconLogic.SetObjects(new System.Object[]{iEquip});

				StartCoroutine(SetEquipData(iAssID, iQuality));

				return;
				
			}));

		}else{
			EquipIcon.SetActive(false);
		}

		// The special value is cleared on every call and can be set again afterwards through
		// SetSpecialValue.
		SetSpecialValue(string.Empty);

	}

	/// <summary>
	/// 等待Icon被建立完成之后，设置Icon与画质
	/// </summary>
	private IEnumerator SetEquipData(string iAssID, string iQuality)
	{
		// Wait for Create Prefab ok.
		yield return null;
		
		// Waits one frame so the freshly added component can run Start. It then polls once per
		// frame until creation is reported, and only then applies the IDs.
		EquipIconSetting _setting = EquipIconGoods.GetComponent<EquipIconSetting>();
		while (!_setting.IsCreateOK) {
			yield return null;
		}
		
		_setting.SetEquipData( iAssID, iQuality );
	}

	/// <summary>
	/// 根据ｉTypeデータタイプの設定する
	/// </summary>
	public void SetPropertyValue(int iType , string iValue)
	{
		// The constants are not in case order: 1 is hit, 2 dodge, 3 block and 4 critical. Any
		// other iType changes nothing.
		switch (iType) {
				case HitType:
					ChangeText(HitValue, iValue);
					break;

				case BlockType:
					ChangeText(BlockValue, iValue);
					break;

				case DodgeType:
					ChangeText(DodgeValue, iValue);
					break;

				case CriticalType:
					ChangeText(CriticalValue, iValue);
					break;
		}
	}


	/// <summary>
	/// 特殊属性
	/// </summary>
	public void SetSpecialValue(string iValue)
	{
		ChangeText(SpecialValue, iValue);
	}

	// String、數値を変更する
	public void ChangeText(GameObject obj, string newText)
	{
		// Every text write goes through this one helper, so null fields left over from Awake are
		// handed on as they are.
		Evnenia_Base_Display.ChangeTextForGameObject(obj, newText);
	}

}
