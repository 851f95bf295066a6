/*
 * Controls one item icon prefab: its image, quality frame, overlays and captions. Start binds the
 * TeldatiaBasePlane children by name, hides them all and only then sets IsCreateOK. Each public
 * setter checks IsCreateOK. If the flag is not yet set, the setter starts a coroutine that polls
 * every 0.1 seconds and calls the same setter again once the flag is true, so callers can
 * configure the icon right after AddComponent. Parts are toggled through SetActiveObj and texts
 * written through SetText, and both skip null parts, so a prefab without a part simply ignores
 * that setting.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;


public class EquipIconSetting : MonoBehaviour
{
	
	/// <summary>
	/// ロード完成かどうか
	/// </summary>
	public bool IsCreateOK
	{
		get;
		set;
	}
	
	/// <summary>
	/// Icon画像
	/// </summary>
	protected GameObject Goods;
	
	/// <summary>
	/// Icon画質
	/// </summary>
	protected GameObject QualityFrame;
	
	/// <summary>
	/// Icon亮暗
	/// </summary>
	protected GameObject GoodsDark;
	
	// 特効
	protected GameObject IsDrive;
	// 特効状態
	protected GameObject DriveText;
	protected GameObject DriveTextShadow;
	
	//下
	protected GameObject SubTittle;
	protected GameObject SubTittleText;
	protected GameObject SubTittleTextShadow;
	//强化等级
	protected GameObject makeLv;
	protected GameObject makeText;
	protected GameObject makeTextShadow;
	
	//選択
	protected GameObject Selected;
	
	//所持
	protected GameObject Choose;
	
	//装备名
	protected GameObject IconName;
	//装备特效
	protected GameObject ActiveLVName;

	//权重上升箭头
	protected GameObject UpArrow;

	// Use this for initialization
	void Awake ()
	{
		// The flag is cleared in Awake, so it reads false from AddComponent until Start has
		// finished.
		IsCreateOK = false;
	}
	
	void Start ()
	{
		// Order matters: binding, then hiding, then raising the flag. Delayed setters resume only
		// after the flag is true, so the blanket hide cannot undo what they set.
		FindGameObject();
		HideAll();
		IsCreateOK = true;
	}

	/// <summary>
	/// Hideの所有内容
	/// </summary>
	public void HideAll()
	{
		SetActiveObj(GoodsDark, false);
		SetActiveObj(IsDrive, false);
		SetActiveObj(Choose, false);
		SetActiveObj(Selected, false);
		SetActiveObj(SubTittle, false);
		SetActiveObj(IconName, false);
		SetActiveObj(Goods, false);
		SetActiveObj(QualityFrame, false);
		SetActiveObj (makeLv, false);
		SetActiveObj(UpArrow, false);
	}
	
	// 亮暗を設定
	public void SetDarkState( bool bShow )
	{
		if (IsCreateOK) {
			SetActiveObj(GoodsDark, bShow);
		}else{
			// The method passes itself as the callback. When it runs again, IsCreateOK is true and
			// it takes the direct branch.
			StartCoroutine(SetActiveDelay(bShow, SetDarkState));
		}
	}
	
	// 待つ
	private IEnumerator SetActiveDelay( bool bShow, Action<bool> iFunc )
	{
		// Each pending setter waits in its own coroutine and checks the flag every 0.1 seconds.
		while (!IsCreateOK) {
			yield return new WaitForSeconds(0.1f);
		}
		
		if (iFunc != null) {
			iFunc(bShow);
		}
	}

	// 是否装备中
	public void SetIsDrive(bool bShow)
	{
		if (IsCreateOK) {
			SetActiveObj(IsDrive, bShow);
		}else{
			StartCoroutine(SetActiveDelay(bShow, SetIsDrive));
		}
	}

	//设置权重箭头
	public void SetUpArrow(bool bShow)
	{
		if (IsCreateOK) {
			SetActiveObj(UpArrow,bShow);
		}else{
			StartCoroutine(SetActiveDelay(bShow, SetUpArrow));
		}
	}

	/// <summary>
	/// 数量の設定
	/// </summary>
	public void SetAmount( string iAmount, string iAmountShadow = "" )
	{
		if (IsCreateOK) {
			// SetActiveObj returns false when the subtitle is missing, and then neither caption
			// text is written.
			if (SetActiveObj(SubTittle, true)) {
				SetText(SubTittleText, iAmount);
				// An empty shadow falls back to the main text. For example, SetAmount("x5") writes
				// "x5" to both the text and its shadow.
				SetText(SubTittleTextShadow, (iAmountShadow == string.Empty) ? iAmount : iAmountShadow);
			}
		}else{
			StartCoroutine(SetAmountDelay(iAmount, iAmountShadow));
		}
	}
	
	private IEnumerator SetAmountDelay( string iAmount, string iAmountShadow )
	{
		while (!IsCreateOK) {
			yield return new WaitForSeconds(0.1f);
		}
		
		SetAmount( iAmount, iAmountShadow );
	}
	
	/// <summary>
	/// 等级の設定
	/// </summary>
	public void SetLV( string iAmount, string iAmountShadow = "" )
	{
		if (IsCreateOK) {
			// An empty level hides the level badge. Unlike SetAmount, the shadow text receives
			// iAmountShadow as given, which is empty by default.
			if(iAmount != string.Empty){
				if (SetActiveObj(makeLv, true)) {
					SetText(makeText, iAmount);
					SetText(makeTextShadow, iAmountShadow);
				}
			}else{
				SetActiveObj(makeLv, false);
			}
		}else{
			StartCoroutine(SetLVDelay(iAmount, iAmountShadow));
		}
	}
	
	private IEnumerator SetLVDelay( string iAmount, string iAmountShadow )
	{
		while (!IsCreateOK) {
			yield return new WaitForSeconds(0.1f);
		}
		
		SetLV( iAmount, iAmountShadow );
	}

	/// <summary>
	/// 数量の設定
	/// </summary>
	public void SetAmount( int iAmount )
	{
		if (IsCreateOK) {
			if (SetActiveObj(SubTittle, true)) {
				// The integer overload always writes the same string to the text and its shadow,
				// for example 12 becomes "12" in both.
				SetText(SubTittleText, iAmount.ToString());
				SetText(SubTittleTextShadow, iAmount.ToString());
			}
		}else{
			StartCoroutine(SetAmountDelay(iAmount));
		}
	}
	
	private IEnumerator SetAmountDelay( int iAmount )
	{
		while (!IsCreateOK) {
			yield return new WaitForSeconds(0.1f);
		}
		
		SetAmount( iAmount );
	}
		
	// 所持
	public void SetChoose( bool bShow )
	{
		if (IsCreateOK) {
			SetActiveObj(Choose, bShow);
		}else{
			StartCoroutine(SetActiveDelay(bShow, SetChoose));
		}
	}
	
	public bool IsSelected{
		get {
			// activeInHierarchy is also false when an ancestor is inactive, not only when
			// SetSelected(false) was called.
			return Selected.activeInHierarchy;	
		}
	}
	
	// 選択
	public void SetSelected( bool bShow )
	{
		if (IsCreateOK) {
			SetActiveObj(Selected, bShow);
		}else{
			StartCoroutine(SetActiveDelay(bShow, SetSelected));
		}
	}
	
	/// <summary>
	/// 装备名の設定
	/// </summary>
	public void SetName( string iName )
	{
		if (IsCreateOK) {
			if (SetActiveObj (IconName, true)) {
				// The name goes to the iconName object itself and not to a child caption.
				Evnenia_Base_Display.ChangeTextForGameObject (IconName, iName);
			}

		}else{
			StartCoroutine(SetNameDelay(iName));
		}
	}
	
	private IEnumerator SetNameDelay( string iName )
	{
		while (!IsCreateOK) {
			yield return new WaitForSeconds(0.1f);
		}
		
		SetName( iName );
	}

	/// <summary>
	/// 装备のデータを設定
	/// </summary>
	public void SetEquipData( string iconID, string qualityID, string iDriveText = "" , string iActiveLvName = "")
	{
		if (IsCreateOK) {
			
			// 图
			if (Goods != null && iconID != string.Empty) {
				GameObject[] _objList = new GameObject[] { Goods };

				// The loader may replace the array slot, so the callback stores the new object
				// back in Goods. Later calls then act on the loaded image.
				StartCoroutine(Evnenia_Base_Display.ChangeIconListForGameObject(new string[] { iconID }, _objList, true, () => {
					Goods = _objList[0];
					return;
				}));
			}else{
				SetActiveObj(Goods, false);
			}

			// 画质
			if (QualityFrame != null && qualityID != string.Empty) {
				GameObject[] _objList = new GameObject[] { QualityFrame };
				
				// The quality frame is swapped the same way, with its own one-element array.
				StartCoroutine(Evnenia_Base_Display.ChangeIconListForGameObject(new string[] { qualityID }, _objList, true, () => {
					QualityFrame = _objList[0];
					return;
				}));
			}else{
				SetActiveObj(QualityFrame, false);
			}

			//设置发动效果状态
			SetText(DriveText, iDriveText);
			SetText(DriveTextShadow, iDriveText);

			//设置装备特效名
			if(iActiveLvName != string.Empty)
			{
				if (SetActiveObj(ActiveLVName, true)) {
					Evnenia_Base_Display.ChangeTextForGameObject(ActiveLVName, iActiveLvName);
				}
			}
			else
			{
				SetActiveObj(ActiveLVName,false);
			}

		}else{
			// The delayed path passes all four arguments, so the optional texts are not lost while
			// waiting.
			StartCoroutine(SetEquipDataDelay( iconID, qualityID,iDriveText,iActiveLvName));
		}
	}
	
	private IEnumerator SetEquipDataDelay( string iconID, string qualityID ,string iDriveText = "" ,string iActiveLvName = "")
	{
		while (!IsCreateOK) {
			yield return new WaitForSeconds(0.1f);
		}
		
		SetEquipData( iconID, qualityID,iDriveText,iActiveLvName);
	}
	
	// Objectの指定を非表示
	private bool SetActiveObj(GameObject obj, bool bActive){
		// The return value tells callers whether the part exists. The setters use it to skip
		// writing text into absent captions.
		if (obj != null) {
			obj.SetActive(bActive);
			return true;
		}
		return false;
	}
	
	// String、數値を変更する
	private bool SetText(GameObject obj, string iText)
	{
		if (obj != null) {
			Evnenia_Base_Display.ChangeTextForGameObject(obj, iText);
			return true;
		}
		return false;
	}
	
	// オブジェクトを取る
	private void FindGameObject(){
		// Inactive children are included because HideAll has to reach parts that the prefab may
		// ship disabled.
		TeldatiaBasePlane[] _findComponent = this.GetComponentsInChildren<TeldatiaBasePlane>(true);
		foreach (TeldatiaBasePlane _plane in _findComponent) {
			
			String _name = _plane.gameObject.name;
			switch (_name)
			{
			case "goods":
				Goods = _plane.gameObject;
				break;

			case "qualityFrame":
				QualityFrame = _plane.gameObject;
				break;

			case "goodsDark":
				GoodsDark = _plane.gameObject;
				break;

			case "isDrive":
				IsDrive = _plane.gameObject;
					break;

			case "useText":
				DriveText = _plane.gameObject;
				break;

			case "useTextShadow":
				DriveTextShadow = _plane.gameObject;
				break;
				
			case "subtitle":
				SubTittle = _plane.gameObject;
				break;
				
			case "subtitleText":
				SubTittleText = _plane.gameObject;
				break;
				
			case "subtitleTextShadow":
				SubTittleTextShadow = _plane.gameObject;
				break;
				//等级
			case "makeLv":
				makeLv = _plane.gameObject;
				break;

			case "makeText":
				makeText = _plane.gameObject;
				break;

			case "makeTextShadow":
				makeTextShadow = _plane.gameObject;
				break;

			case "selected":
				Selected = _plane.gameObject;
				break;
				
			case "choose":
				Choose = _plane.gameObject;
				break;
				
			case "iconName":
				IconName = _plane.gameObject;
				break;

			case "isLv":
				ActiveLVName = _plane.gameObject;
				break;

			case "upArrow":
				UpArrow = _plane.gameObject;
				break;
			}
		}
	}
	
}
