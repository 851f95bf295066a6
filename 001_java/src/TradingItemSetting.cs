/*
 * Fills one trade slot in the cat trader screen: the item to buy, its discounted cost in the
 * paying item, an affinity bonus and a buy button. Start finds the named child objects and then
 * marks the slot ready. SetTradeItem is a coroutine that waits for that flag before it touches
 * them. It sends the bought item to a setter for its type, computes the discounted cost in
 * SetUseItem, and turns the buy button on or off from the request state. SetSoulItem can flag a
 * soul card the player already owns, and SetTradeItem then shows an owned label and drops the
 * click handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TradingItemSetting : MonoBehaviour
{
    protected GameObject mIconTop;
    protected GameObject mItemIcon;
		protected GameObject mQualityFrame;
		protected GameObject mLvText;
		protected GameObject mLvTextShadow;
		protected GameObject mNumberText;
		protected GameObject mTradeIcon;
		protected GameObject mTradeCostText;
		protected GameObject mCat_Gold;
		protected GameObject mAffinityText;
		protected GameObject mBuyButton;
		protected GameObject mBuyText;
		protected GameObject mBuyTextShadow;
		protected GameObject mYesBackground;
		protected GameObject mNoBackground;
		protected GameObject mItemName;
		
		/// <summary>
		/// Set only at the end of Start; SetTradeItem polls it, so a caller may start that
		/// coroutine before Start has run.
		/// </summary>
		private bool IsReady = false;
		/// <summary>
		/// Kept between calls: a null module argument to SetTradeItem leaves the one stored earlier
		/// in place.
		/// </summary>
		private ITeldatiaAssetModule mAssetModule;
		private IDataForGUI mDataModule;
		
		/// <summary>
		/// The discount level and its percentage, both read from catTraderService in SetUseItem.
		/// </summary>
		private int CatLevelID;
		private int CatCount;
		private int tempItemAmount; //儲存計算獲得折扣後需付出之碎片或代幣數值
		/// <summary>
		/// Set by SetSoulItem and read, then cleared, later in the same SetTradeItem call.
		/// </summary>
		private bool CatSoulCardDuplicate;
		
		// Use this for initialization
		void Start ()
		{
				FindGameObject();
				
				IsReady = true;
		}
		
		// Update is called once per frame
		void Update ()
		{
		}
		
		/// <summary>
		/// Must be run through StartCoroutine. iDataModule must be given on the first call, because
		/// mDataModule is used below without a null check and is assigned nowhere else. iTradeIndex
		/// becomes the buy button's EnterValue.
		/// </summary>
		public IEnumerator SetTradeItem(BagGoods iBuyItem, BagGoods iUseItem, CatTraderService.RequestState iState, ITeldatiaAssetModule iAssetModule = null, IDataForGUI iDataModule = null, int iTradeIndex = -1, EventHandlerBtnLogic.delOnClick iClickEvent = null)
		{
				while( IsReady == false ) {
						// Wait for Object Finish Preparing.
						yield return null;
				}
				
				if( iAssetModule != null ) {
						mAssetModule = iAssetModule;
				}
				if( iDataModule != null ) {
						mDataModule = iDataModule;
				}
				int buyAmount = 1;
				// Types not listed here run no setter, so the slot keeps the icon and name from
				// the previous call.
				switch( iBuyItem.GetGoodsType() )
				{
				case eItemType.Weapon:
				case eItemType.Armor:
				case eItemType.BloodJade:
						SetEquipItem((Equip)iBuyItem);
						break;
				case eItemType.SoulCard:
						SetSoulItem((SoulCard)iBuyItem);
						break;
				case eItemType.Item:
						SetItemItem((Item)iBuyItem);
						buyAmount = ((Item)iBuyItem).amount;
						break;
				case eItemType.Formation:
						SetFormationItem((Formation)iBuyItem);
						break;
				}
			
			// The paying item is always cast to Item; its cost is drawn in red unless the state is
			// CanTrade.
			SetUseItem((Item)iUseItem, (iState == CatTraderService.RequestState.CanTrade));
			
			bool _BuyBtnState = false;
			// Exchange and Store enable buying as CanTrade does; any state not listed keeps the
			// button off.
			switch( iState )
			{
			case CatTraderService.RequestState.CanTrade:
			case CatTraderService.RequestState.Exchange:
			case CatTraderService.RequestState.Store:
					_BuyBtnState = true;
					break;
			case CatTraderService.RequestState.NotTrade:
					_BuyBtnState = false;
					break;
			}
			
			//如果複製捕捉,則將此選項強制設為false :直接跳到else内 ,則_BuyBtnState = false;
			if(CatSoulCardDuplicate) _BuyBtnState = false;
			
			mYesBackground.SetActive(_BuyBtnState);
			mNoBackground.SetActive(!_BuyBtnState);
			
			//　顯示折扣情況
			int _temp = mDataModule.catTraderService.GetProductID(iTradeIndex);
			
			mCat_Gold.SetActive( true );
						
			// Shows the product's catAffinity through the PLUS text format; the product is looked
			// up by the ID returned for iTradeIndex.
			Evnenia_Base_Display.ChangeTextForGameObject(mAffinityText, mDataModule.GetGameText(eGameText.PLUS, new object[]{mDataModule.catTraderService.GetProductItemFormID( _temp ).catAffinity.ToString()} ));
			
			// For an owned soul card, the button is labelled as already owned and its click
			// handler is removed. The flag is then reset so it does not carry into the next call.
			if(CatSoulCardDuplicate){
				iTradeIndex = 0; //不再使用此事件
				Evnenia_Base_Display.ChangeTextForGameObject(mBuyText, mDataModule.GetGameText(eGameText.HAVED));
				Evnenia_Base_Display.ChangeTextForGameObject(mBuyTextShadow, mDataModule.GetGameText(eGameText.HAVED));
				
				EventHandlerBtnLogic btnLogic = mBuyButton.GetComponent<EventHandlerBtnLogic>();
				if(btnLogic != null) btnLogic.OnClickHandler = null;
				CatSoulCardDuplicate = false;
			}
			else{
				Evnenia_Base_Display.ChangeTextForGameObject(mBuyText, mDataModule.GetGameText(eGameText.BUY));
				Evnenia_Base_Display.ChangeTextForGameObject(mBuyTextShadow, mDataModule.GetGameText(eGameText.BUY));
				
				EventHandlerBtnLogic btnLogic = mBuyButton.GetComponent<EventHandlerBtnLogic>();
				// The handler component is added on demand, and it is enabled only when the state
				// allows buying.
				if(btnLogic == null) btnLogic = mBuyButton.AddComponent<EventHandlerBtnLogic>();
				btnLogic.EnterValue = iTradeIndex;
				btnLogic.OnClickHandler = iClickEvent;
				btnLogic.enabled = _BuyBtnState;
			}
			
			// Clicking the icon runs OnItemPreviewClick, which hides the trader.
			EventHandlerBtnLogic _btnLogic = mIconTop.GetComponent<EventHandlerBtnLogic>();
			if(_btnLogic == null) _btnLogic = mIconTop.AddComponent<EventHandlerBtnLogic>();
			_btnLogic.OnClickHandler = OnItemPreviewClick;
			
			// This GetComponent result has no null check, so the icon object must already carry
			// OpenReviewBtnLogic.
			OpenReviewBtnLogic reviewLogic = mIconTop.GetComponent<OpenReviewBtnLogic>();
			reviewLogic.Target = OpenReviewBtnLogic.eTarget.GoToGoodsReview;
			reviewLogic.SetObjects(iBuyItem.id, false, false, false);
		}
		
		protected void SetEquipItem(Equip iEquip)
		{
				GameObject[] _temp = new GameObject[]{mItemIcon, mQualityFrame};
				// The icon swap runs as a separate coroutine, and the fields are replaced only
				// when its callback fires. The SetActive calls below act on whatever objects the
				// fields hold at that moment.
				StartCoroutine(Evnenia_Base_Display.ChangeIconListForGameObject(new string[] {iEquip.detail.assetLittleIcon, iEquip.detail.quality.assetQualityBack}, _temp, true,
				                                                            () => { mItemIcon = _temp[0]; mQualityFrame = _temp[1]; }
				                                                            ));
				mItemIcon.SetActive(true);
				mQualityFrame.SetActive(true);
				
				string _qualityColor = string.Empty;
				// Ranks 1 to 9 map to a numeral text through GetRankText; 0 or less clears both
				// labels, and a rank above 9 shows the ZERO text.
				if( iEquip.detail.rank > 0 )
				{
					Evnenia_Base_Display.ChangeTextForGameObject(mLvText, mDataModule.GetGameText(GetRankText(iEquip.detail.rank)));
					Evnenia_Base_Display.ChangeTextForGameObject(mLvTextShadow, mDataModule.GetGameText(GetRankText(iEquip.detail.rank)));
				}
				else
				{
					Evnenia_Base_Display.ChangeTextForGameObject(mLvText, string.Empty);
					Evnenia_Base_Display.ChangeTextForGameObject(mLvTextShadow, string.Empty);
				}
				
				Evnenia_Base_Display.ChangeTextForGameObject(mItemName, iEquip.detail.name);
				
				mLvText.SetActive(true);
				mLvTextShadow.SetActive(true);
				mNumberText.SetActive(false);
		}
		
		protected void SetItemItem(Item iItem)
		{
				GameObject[] _temp = new GameObject[]{mItemIcon};
				StartCoroutine(Evnenia_Base_Display.ChangeIconListForGameObject(new string[] {iItem.detail.assetLittleIcon}, _temp, true,
				                                                            () => { mItemIcon = _temp[0]; }
				                                                            ));
				mItemIcon.SetActive(true);
				mQualityFrame.SetActive(false);
				
				// The count is shown through the CROSS text format; an amount of 5 fills the
				// format with 5.
				Evnenia_Base_Display.ChangeTextForGameObject(mNumberText, mDataModule.GetGameText(eGameText.CROSS, new object[]{iItem.amount}));
				Evnenia_Base_Display.ChangeTextForGameObject(mItemName, iItem.detail.name);
				
				mLvText.SetActive(false);
				mLvTextShadow.SetActive(false);
				mNumberText.SetActive(true);
		}
		
		protected void SetSoulItem(SoulCard iSoulCard)
		{
				GameObject[] _temp = new GameObject[]{mItemIcon, mQualityFrame};
				StartCoroutine(Evnenia_Base_Display.ChangeIconListForGameObject(new string[] { iSoulCard.detail.assetLittleIcon, iSoulCard.detail.quality.assetQualitySoulBack }, _temp, true,
				() => { mItemIcon = _temp[0]; mQualityFrame = _temp[1]; }
				));
				Evnenia_Base_Display.ChangeTextForGameObject(mItemName, iSoulCard.detail.name );
				
			//------------檢查捕捉 --------------------------
				List<SoulCard> CatHaveSC = new List<SoulCard>(mDataModule.soulCards);
				
				// A card counts as owned if the player has the same card ID. For quality type 4,
				// it also counts if the player has the card that wakeupCardID points to.
				if(CatHaveSC.Exists(x => x.detail.soulCardID == iSoulCard.detail.soulCardID)) {
				CatSoulCardDuplicate = true;
				}else if(iSoulCard.detail.quality.qualityTypeID == 4 //--若是白卡
					&& CatHaveSC.Exists(x => x.detail.soulCardID == iSoulCard.detail.wakeupCardID.soulCardID))
				{
						CatSoulCardDuplicate = true;
				}
				//-------------------------------------------
				mItemIcon.SetActive(true);
				mQualityFrame.SetActive(true);
				mLvText.SetActive(false);
				mLvTextShadow.SetActive(false);
				mNumberText.SetActive(false);
		}
		
		protected void SetFormationItem(Formation iFormation)
		{
				GameObject[] _temp = new GameObject[]{mItemIcon, mQualityFrame};
				StartCoroutine(Evnenia_Base_Display.ChangeIconListForGameObject(new string[] { iFormation.detail.assetLittleIcon, iFormation.detail.quality.assetQualityFormation }, _temp, true,
				() => { mItemIcon = _temp[0]; mQualityFrame = _temp[1]; }
				));
				// The name is wrapped in the text format for its quality color, with qualityTypeID
				// cast to eEquipQuality.
				Evnenia_Base_Display.ChangeTextForGameObject(mItemName, mDataModule.GetGameText(Evnenia_Base_Display.GetEquipQualityColor((eEquipQuality)iFormation.detail.quality.qualityTypeID), new object[]{iFormation.detail.name}) );
				mItemIcon.SetActive(true);
				mQualityFrame.SetActive(true);
				mLvText.SetActive(false);
				mLvTextShadow.SetActive(false);
				mNumberText.SetActive(false);
		}
		
		protected void SetUseItem(Item iItem, bool iCanBuy)
		{
				GameObject[] _temp = new GameObject[]{mTradeIcon};
				StartCoroutine(Evnenia_Base_Display.ChangeIconListForGameObject(new string[] {iItem.detail.assetLittleIcon}, _temp, true,
				                                                            () => { mTradeIcon = _temp[0]; }
				                                                            ));
				
				CatLevelID = mDataModule.catTraderService.GetStoreSpecialStoreLevelID; //取得目前折扣之等級
				CatCount = mDataModule.catTraderService.GetRewardRange(CatLevelID).discount; 
				// Cost = ceil(amount × discount / 100): an amount of 25 at discount 80 gives 20,
				// and an amount of 7 at discount 50 gives 3.5, shown as 4.
				tempItemAmount = (int)Mathf.Ceil(((float)iItem.amount * (float)CatCount / 100f)); 
				
				mTradeIcon.SetActive(true);
				
				// Plain number when the state is CanTrade; otherwise the same number in the red
				// text format.
				if(iCanBuy) {
						Evnenia_Base_Display.ChangeTextForGameObject(mTradeCostText,  tempItemAmount.ToString());
				}
				else {
						Evnenia_Base_Display.ChangeTextForGameObject(mTradeCostText, mDataModule.GetGameText(eGameText.COLOR_RED, new object[]{tempItemAmount.ToString()}));
				}
		}
		
		protected void SetAffinity(int _porductID)
		{
		}
		
		public void OnItemPreviewClick(int iValue)
		{
				// Looks up the controller stored under this key and, when it exists, hides the
				// trader with both flags false.
				Evnenia_CatTrader_3DController _tempController = (Evnenia_CatTrader_3DController)SafeManager.Instance.Get("CatTrade_Evnenia");
				if(_tempController != null) _tempController.ShowTrader(false, false);
		}
		
		protected eGameText GetRankText(int iRank)
		{
				switch( iRank ) {
				case 1: return eGameText.ONE_BIG;
				case 2: return eGameText.TWO_BIG;
				case 3: return eGameText.THREE_BIG;
				case 4: return eGameText.FOUR_BIG;
				case 5: return eGameText.FIVE_BIG;
				case 6: return eGameText.SIX_BIG;
				case 7: return eGameText.SEVEN_BIG;
				case 8: return eGameText.EIGHT_BIG;
				case 9: return eGameText.NINE_BIG;
				default: return eGameText.ZERO;
				}
		}
		
		private void FindGameObject()
		{
				// Passing true includes inactive children. Names not listed are ignored, and a
				// repeated name keeps the last match. A field whose child is missing stays null,
				// and the setters use these fields without null checks.
				TeldatiaBasePlane[] objects = GetComponentsInChildren<TeldatiaBasePlane>(true);
				foreach( TeldatiaBasePlane obj in objects )
				{
						switch( obj.gameObject.name )
						{
								case "itemIcon" : mItemIcon = obj.gameObject; break;
								case "qualityFrame" : mQualityFrame = obj.gameObject; break;
								case "lvText" : mLvText = obj.gameObject; break;
								case "lvTextShadow" : mLvTextShadow = obj.gameObject; break;
								case "numberText" : mNumberText = obj.gameObject; break;
								case "buyIcon" : mTradeIcon = obj.gameObject; break;
								case "eNumberText" : mTradeCostText = obj.gameObject; break;
								case "buyBtn" : mBuyButton = obj.gameObject; break;
								case "btnText" : mBuyText = obj.gameObject; break;
								case "btnTextShadow" : mBuyTextShadow = obj.gameObject; break;
								case "yesBg" : mYesBackground = obj.gameObject; break;
								case "noBg" : mNoBackground = obj.gameObject; break;
								case "icon" : mIconTop = obj.gameObject; break;
								case "enameText": mItemName = obj.gameObject; break;
								case "cat_gold" : mCat_Gold = obj.gameObject; break;
								case "addFriendsText" : mAffinityText = obj.gameObject; break;
								
						}
				}
		}
}
