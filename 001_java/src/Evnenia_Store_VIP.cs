/*
 * Shows VIP levels one page at a time in two alternating boxes, with previous and next buttons
 * that wrap around and a slide animation between pages. DoStart finds the scene objects, reads the
 * slide distance from the attention data, and builds mVipData from the VIP source data before
 * showing the first page, because the CurrentIndex setter wraps against mVipData.Length. Each page
 * change goes through UpdateVipContent. It fills the box picked by the parity of CurrentIndex,
 * places the other box beside it and starts the animation while touch is disabled. A data-center
 * message with code 189 refreshes the current box, and DoDestroy removes that handler.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

public class Evnenia_Store_VIP : Evnenia_Base_Display, IDataCenterAdhesives
{
	/*=========================================
    ============變數宣告區(Variable)============
    ===========================================*/

	#region [類別用]
	private enum eObjName
	{
		None = -1,
		/// <summary>
		/// Slots in mObjectList, filled through GetEnumFromString's name mapping; MAX sizes the
		/// array.
		/// </summary>
		pageLayer = 0,		
		prePageBtn,
		nextPageBtn,
		progressPage,
		vipBox,
		vipBoxZero,
		vipBoxOne,		
		MAX,
	};
	/// <summary>
	/// Slots within each box's mObjList, filled by the name lambda in FindVipContentObject.
	/// </summary>
	private enum eObjNameVip
	{
		None = -1,
		vipExpText = 0,
		vipExp,
		iconField,
		vipGiftLayer,
		vipGiftText1,
		vipTag,
		priceSpecialText,
		viplv_1,
		viplv_2,
		viplv_3,
		viplv_4,
		MAX,
	};
	/// <summary>
	/// Offset added to CurrentIndex before taking its parity: Zero picks the box for the current
	/// page, One picks the other box.
	/// </summary>
	private enum Cycle
	{
		Zero = 0,
		One = 1,
		Total
	}
	#endregion
	#region [屬性用]
	/// <summary>
	/// Page index into mVipData that wraps at both ends; with five entries, setting 5 stores 0 and
	/// setting -1 stores 4.
	/// </summary>
	private int CurrentIndex
	{
		get
		{
			return mCurrentIndex;
		}
		set
		{
			if (value > mVipData.Length - 1)
			{
				value = 0;
			}
			else if (value < 0)
			{
				value = mVipData.Length - 1;
			}
			mCurrentIndex = value;
		}
	}
	private VipContent VipContentNew
	{
		get
		{
			return GetVipContent(Cycle.Zero);
		}
	}
	private VipContent VipContentOld
	{
		get
		{
			return GetVipContent(Cycle.One);
		}
	}
	#endregion

	/// <summary>
	/// Message code that makes OnMessageHandle refresh the shown page.
	/// </summary>
	private const int VipDataUpdateCode = 189;
	/// <summary>
	/// Item whose name and little icon label the exp amount on each box.
	/// </summary>
	private const int VipExpItemId = 500002;

	/// <summary>
	/// Seconds to wait for the box animation, taken from the vipBox clip length in DoStart.
	/// </summary>
	private float mMoveTime;
	/// <summary>
	/// Horizontal offset for the outgoing box, parsed from the dist= entry; stays 0 if there is
	/// none.
	/// </summary>
	private float mDist;
	/// <summary>
	/// Exp shown on the first page, taken from a source entry with level 0 or below.
	/// </summary>
	private int mMinVipExp;

	/// <summary>
	/// Starts at -1, so the first UpdateVipContent sees a change of index.
	/// </summary>
	private int mCurrentIndex = -1;
	private VIPData[] mVipData;	
	private GameObject[] mObjectList = new GameObject[( int ) eObjName.MAX];
	



	
	/// <summary>
	/// Objects and buttons of one of the two page boxes, plus the mVipData index it currently
	/// shows.
	/// </summary>
	class VipContent
	{
		public int				   mVipDataIndex;
		public GameObject		   mRoot;
		public GameObject[]		   mObjList;
		public BoxCollider		   mBuyOnBtn;
		public BoxCollider		   mBuyOffBtn;
		public ItemReviewBtnLogic  mBuyBtnLogic;
		public OpenReviewBtnLogic  mReviewBtnLogic;
		public TeldatiaLayerSlideAndExtern mSlid;		
	}
	private VipContent mVipContentZero = new VipContent();
	private VipContent mVipContentOne = new VipContent();

	/// <summary>
	/// Computes (CurrentIndex + parity) % 2: at index 3, Zero gives 1 and returns mVipContentOne,
	/// while One gives 0 and returns mVipContentZero. C# keeps the sign of a negative remainder, so
	/// a negative CurrentIndex such as the initial -1 reaches default and yields null.
	/// </summary>
	private VipContent GetVipContent( Cycle iParity )
	{
		switch ( ( Cycle )( ( CurrentIndex + ( int )iParity ) % 2 ) )
		{
			case Cycle.Zero:
				return mVipContentZero;
			case Cycle.One:
				return mVipContentOne;
			default:
				return null;	
		}		
	}
	/// <summary>
	/// 設定vip動態包
	/// </summary>
	/// <param name="iAttentionData">距離</param>
	public void DoStart( GameObject iTargetObject, object iDataCenter, string iAttentionData )
	{		
		SetUpData( iDataCenter, string.Empty );		
		FindGameObject( ref mObjectList, iTargetObject );
		FindVipContentObject( mVipContentZero, eObjName.vipBoxZero );
		FindVipContentObject( mVipContentOne, eObjName.vipBoxOne );
		// Touch is re-enabled only after this many seconds, matching the box animation length.
		mMoveTime = mObjectList[(int)eObjName.vipBox].GetComponent<EffectPlayAnimation>().animationClip.length;
		SetDist( iAttentionData );		
		FormatVIPData();
		//第一頁
		UpdateVipContent( 0 , false );				
		SetBtnLogic();

		// Subscribed last, so a 189 message is not handled before the first page is filled.
		DC.OnMessageHandle += OnMessageHandle;
	}
	public void DoGetMethod( GameObject iTargetObject, object iDataCenter, string iAttentionData )
	{
		
	}
	public void DoDestroy()
	{
		DC.OnMessageHandle -= OnMessageHandle;
	}
	/// <summary>
	/// Re-reads the gift for the shown page and rebuilds its buy button and contents; other codes
	/// are ignored.
	/// </summary>
	public void OnMessageHandle( int iMsgCode, string iSender, params object[] iObject )
	{
		if ( iMsgCode == VipDataUpdateCode )
		{
			UpdateBuyBtn( VipContentNew );
			SetVipContent( VipContentNew , CurrentIndex );
		}
	}
	/// <summary>
	/// Previous and next request CurrentIndex minus or plus one, and the setter turns an
	/// out-of-range step into a wrap.
	/// </summary>
	private void SetBtnLogic()
	{		
		var lPrePageBtn = AddComponent<OnButtonUpDelegateBtnLogic>( mObjectList[( int )eObjName.prePageBtn] );
		lPrePageBtn.OnButtonUpHandle = () =>			
		{
			UpdateVipContent( CurrentIndex - 1 );
		};	
		var lNextPageBtn = AddComponent<OnButtonUpDelegateBtnLogic>( mObjectList[( int )eObjName.nextPageBtn] );
		lNextPageBtn.OnButtonUpHandle = () =>
		{
			UpdateVipContent( CurrentIndex + 1 );
		};
	}
	/// <summary>
	/// Splits on commas and reads the value after a case-insensitive dist= prefix; dist=640,x=1
	/// gives 640. A later dist= entry overrides an earlier one, and float.Parse throws on a
	/// non-numeric value.
	/// </summary>
	private void SetDist( string iAttentionData )
	{
		string[] lParam = iAttentionData.Split(',');
		foreach ( var iStr in lParam )
		{
			if ( iStr.ToLower().StartsWith( "dist=" ) == true )
			{
				mDist = float.Parse( iStr.Substring( "dist=".Length ) );
			}
		}
	}
	/// <summary>
	/// Linear search for the position of a VIP level in mVipData; returns -1 if none matches.
	/// </summary>
	private int GetDataIndex( int iVip )
	{
		for ( int i = 0 ; i < mVipData.Length ; ++i )
		{
			if ( mVipData[i].vipLevel == iVip )
			{
				return i;
			}
		}
		return -1;
	}
	/// <summary>
	/// Entries with level 0 or below are left off the pages, and the exp of the last such entry
	/// becomes mMinVipExp; the rest keep their source order.
	/// </summary>
	private void FormatVIPData()
	{
        var vipSorceData = DC.vipService.GetVIPSourceData();
		var tVipData = new List<VIPData>();
        for (int i = 0; i < vipSorceData.Length; i++)
		{
            if (vipSorceData[i].vipLevel <= 0)
			{				
                mMinVipExp = vipSorceData[i].exp;
				continue;
			}
            tVipData.Add(vipSorceData[i]);
		}
		mVipData = tVipData.ToArray();				
	}
	/// <summary>
	/// Runs once per box in DoStart. It maps child names to eObjNameVip slots, caches the slide and
	/// review-button components, and sets the parts that stay the same on every page.
	/// </summary>
	private void FindVipContentObject( VipContent iVipContent , eObjName iObjEnum )
	{
		iVipContent.mRoot = mObjectList[( int )iObjEnum];
		iVipContent.mObjList = new GameObject[( int )eObjNameVip.MAX];
		FindGameObject( ref iVipContent.mObjList , iVipContent.mRoot,
						//	lamda
						objName =>
						{
							switch ( objName )
							{
								case "nameText2":
									return ( int )eObjNameVip.vipExpText;
								case "numText1":
									return ( int )eObjNameVip.vipExp;
								case "iconField":
									return ( int )eObjNameVip.iconField;
								case "vipGiftBox":
									return ( int )eObjNameVip.vipGiftLayer;
								case "msgText1":
									return ( int )eObjNameVip.vipGiftText1;
								case "vipTag":
									return ( int )eObjNameVip.vipTag;
								case "nameText4":
									return ( int )eObjNameVip.priceSpecialText;
								case "viplv_1":
									return ( int )eObjNameVip.viplv_1;
								case "viplv_2":
									return ( int )eObjNameVip.viplv_2;
								case "viplv_3":
									return ( int )eObjNameVip.viplv_3;
								case "viplv_4":
									return ( int )eObjNameVip.viplv_4;
								default:
									return -1;
							}
						});
		iVipContent.mSlid = iVipContent.mRoot.GetComponentInChildren<TeldatiaLayerSlideAndExtern>();
		iVipContent.mReviewBtnLogic = iVipContent.mRoot.GetComponentInChildren<OpenReviewBtnLogic>();
		iVipContent.mReviewBtnLogic.Target = OpenReviewBtnLogic.eTarget.GoToVipItemReview;

		var SetIvipContentObjText = new Action<eObjNameVip, string>(( _iEnum, _iStr ) =>
		{
			ChangeText( _iStr , ref iVipContent.mObjList[( int )_iEnum] );
		});
		//exp獎勵
		SetIvipContentObjText( eObjNameVip.priceSpecialText, DC.GetGameText( eGameText.FREE ) + DC.GetGameText( eGameText.RECEIVE ) );
		// Replaces the child named icon with the exp item's little icon asset.
		TransformExtension.Replace( iVipContent.mRoot.transform , "icon" , GetAsset( DC.GetItemFormSoureData( VipExpItemId ).assetLittleIcon ) , false );
	}
	/// <summary>
	/// Fills a box for one mVipData index and records that index, so UpdateBuyBtn can look the gift
	/// up again later.
	/// </summary>
	private void SetVipContent( VipContent iVipContent , int iVipDataIndex )
	{							
		iVipContent.mVipDataIndex = iVipDataIndex;						
		var SetIvipContentObjText = new Action<eObjNameVip , bool , string>(( _iEnum , _iIsWithShadow , _iStr ) =>
		{			
			ChangeText( _iStr , ref iVipContent.mObjList[( int )_iEnum] , _iIsWithShadow );
		});
		// A null product means this level has no gift, and the whole gift layer is hidden.
		ProductStruct lProductStruct = DC.storeService.GetVIPGift( mVipData[iVipDataIndex].vipLevel );
		if ( lProductStruct != null )
		{
			iVipContent.mObjList[( int )eObjNameVip.vipGiftLayer].SetActive( true );					
			GameObject[] _icon = new GameObject[1]{ iVipContent.mObjList[( int )eObjNameVip.iconField] };				
			// A positive effect_value selects the level's limited-gift icon and shows the vip tag;
			// otherwise a fixed item icon is used.
			bool isIconEffectGift = (lProductStruct.effect_value > 0) ? true : false;
			// The icon swap runs as a coroutine, and its callback stores the replacement object
			// back in mObjList so later calls reach the new icon.
			TeldatiaThread.Start( ChangeIconList(new string[]{ (isIconEffectGift) ? mVipData[iVipDataIndex].limitedGift.assetLittleIcon : "item_159_icon"}, _icon , false, 
				()=>
				{
					iVipContent.mObjList[( int )eObjNameVip.iconField] = _icon[0];
				}, false ) );

			iVipContent.mObjList[( int )eObjNameVip.vipTag].SetActive( isIconEffectGift );
			
			int dot = mVipData[iVipDataIndex].limitedGiftPrice;
			float Price = lProductStruct.Price;
			SetIvipContentObjText( eObjNameVip.vipGiftText1 , false , DC.GetGameText( eGameText.VIP_LIMITED_GIFT , mVipData[iVipDataIndex].vipLevel ) );
			// The level is applied to both pairs of level objects.
			DC.storeService.UpdateVip( mVipData[iVipDataIndex].vipLevel, ref iVipContent.mObjList[( int )eObjNameVip.viplv_1], ref iVipContent.mObjList[( int )eObjNameVip.viplv_2] );
			DC.storeService.UpdateVip( mVipData[iVipDataIndex].vipLevel, ref iVipContent.mObjList[( int )eObjNameVip.viplv_3], ref iVipContent.mObjList[( int )eObjNameVip.viplv_4] );
			// Passes the product already fetched, so UpdateBuyBtn skips a second lookup.
			UpdateBuyBtn( iVipContent , lProductStruct );
		}
		else
		{
			iVipContent.mObjList[( int )eObjNameVip.vipGiftLayer].SetActive( false );			
		}
		{					
			SetIvipContentObjText( eObjNameVip.vipExpText , false , DC.GetGameText( eGameText.CUMULATIVE_NEEDED , DC.GetItemFormSoureData( VipExpItemId ).name ) );
			SetIvipContentObjText( eObjNameVip.vipExp , false , GetVipExp( iVipDataIndex ).ToString() );
			// The description holds one line per '@'. The slide is resized to that count before
			// its objects are written, and the loop relies on SetExternObjectPosition giving one
			// extern object per line.
			string[] lMsgList = mVipData[iVipDataIndex].description.Split( '@' );
			iVipContent.mSlid.exampleExternObjectCount = lMsgList.Length; 
			iVipContent.mSlid.SetExternObjectPosition();
			var lMsgObjectList = iVipContent.mSlid.externObjects;
			for ( int i = 0 ; i < lMsgObjectList.Length ; ++i )
			{
				var lMsgObject = TransformExtension.FindTransform( lMsgObjectList[i].transform , "listMsgText" ).gameObject;
				ChangeText( lMsgList[i] , ref lMsgObject );
			}
		}
	} 
	/// <summary>
	/// A page shows the exp of the entry before it: with exp 100, 300 and 600 at indexes 0 to 2,
	/// index 2 shows 300, and index 0 falls back to mMinVipExp.
	/// </summary>
	private int GetVipExp( int iVipDataIndex )
	{
		iVipDataIndex--;
		if ( iVipDataIndex >= 0 && iVipDataIndex <= ( mVipData.Length - 1 ) )
		{
			return mVipData[iVipDataIndex].exp;
		}
		else
		{
			return mMinVipExp;
		}
	}
	/// <summary>
	/// Without a product argument, the gift is looked up from the box's stored index, and a level
	/// with no gift leaves the button unchanged. The label is EXCHANGE when buying is possible or
	/// effect_value is positive; otherwise it is the no-need-to-buy hint.
	/// </summary>
	private void UpdateBuyBtn( VipContent iVipContent , ProductStruct iProductStruct = null )
	{
		ProductStruct lProductStruct = ( iProductStruct == null ) ? DC.storeService.GetVIPGift( mVipData[iVipContent.mVipDataIndex].vipLevel ) : iProductStruct;
		if ( lProductStruct == null )
		{
			return;
		}
		var lIsCanBuy = lProductStruct.IsCanBuy;				
		var lIconHintEnum = ( lProductStruct.effect_value > 0 ) ? eGameText.EXCHANGE : eGameText.Exception_Hint_No_Need_Buy;
		iVipContent.mReviewBtnLogic.SetObjects( lProductStruct , eSubFunction.Billing , lIsCanBuy ? eGameText.EXCHANGE : lIconHintEnum , lIsCanBuy );
	}
	/// <summary>
	/// An unchanged index, such as pressing next with a single entry, turns off the animation.
	/// </summary>
	private void UpdateVipContent( int iDesiredIndex , bool iIsMove = true )
	{
		var lLastIndex = CurrentIndex;		
		CurrentIndex = iDesiredIndex;
		if ( CurrentIndex == lLastIndex )
		{
			iIsMove = false;
		}
		SetVipContent( VipContentNew , CurrentIndex );
	
		if ( iIsMove == true )
		{			
			// Forward means the index rose, except for the wrap from 0 to the last entry, or it
			// wrapped from last to 0. With five entries, 2 to 3 and 4 to 0 are forward, while 0 to
			// 4 is backward.
			bool lMoveForward = ( ( CurrentIndex > lLastIndex ) && !( CurrentIndex == ( mVipData.Length - 1 ) && lLastIndex == 0 ) ) || ( CurrentIndex == 0 && lLastIndex == ( mVipData.Length - 1 ) );
			VipContentNew.mRoot.transform.localPosition = new Vector3( 0.0f , VipContentNew.mRoot.transform.localPosition.y , VipContentNew.mRoot.transform.localPosition.z );
			// The outgoing box starts at -mDist when moving forward and +mDist when moving
			// backward, beside the new box at x 0.
			VipContentOld.mRoot.transform.localPosition = new Vector3( ( lMoveForward == true ) ? -mDist : mDist , VipContentOld.mRoot.transform.localPosition.y , VipContentOld.mRoot.transform.localPosition.z );			
			TeldatiaThread.Start( MoveContent( lMoveForward , OnCompleteMove ) );			
		}
		else
		{
			VipContentNew.mRoot.transform.localPosition = new Vector3( 0.0f , VipContentNew.mRoot.transform.localPosition.y , VipContentNew.mRoot.transform.localPosition.z );
			// Without a move, the other box is pushed to int.MaxValue on x, far out of view.
			VipContentOld.mRoot.transform.localPosition = new Vector3( int.MaxValue , VipContentOld.mRoot.transform.localPosition.y , VipContentOld.mRoot.transform.localPosition.z );
		}

		UpdatePage();
	}
	/// <summary>
	/// Shows the 1-based page number over the total, for example 3 and 5 for index 2 of five
	/// entries.
	/// </summary>
	void UpdatePage()
	{
		var len = mVipData.Length;
		ChangeText( DC.GetGameText( eGameText.DIVIDE , mCurrentIndex + 1 , len ), ref mObjectList[(int)eObjName.progressPage] );
	}
	/// <summary>
	/// Touch stays off for the whole move. The box gets ButtonDown for forward or ButtonUp for
	/// backward, and touch comes back only through the callback after mMoveTime seconds.
	/// </summary>
	private IEnumerator MoveContent( bool iIsNext , System.Action iOnCompleteMove )
	{
		TeldatiaGUIManager.Instance.SetTouchStatus( false );
		string _effectStatus = iIsNext == true ? EffectStatus.ButtonDown.ToString() : EffectStatus.ButtonUp.ToString();
		this.mObjectList[( int )eObjName.vipBox].SendMessage( _effectStatus, SendMessageOptions.DontRequireReceiver );
		yield return new WaitForSeconds( mMoveTime );
		if ( iOnCompleteMove != null )
		{
			iOnCompleteMove();
		}
	}
	private void OnCompleteMove()
	{
		TeldatiaGUIManager.Instance.SetTouchStatus( true );
	}


	/// <summary>
	/// Maps scene object names to eObjName slots; other names get -1.
	/// </summary>
	protected override int GetEnumFromString( string iObjectName )
	{
		switch ( iObjectName )
		{
			case "pageLayer":
				return ( int )eObjName.pageLayer;
			case "prePageBtn":
				return ( int )eObjName.prePageBtn;
			case "nextPageBtn":
				return ( int )eObjName.nextPageBtn;
			case "progressPage":
				return ( int )eObjName.progressPage;
			case "V_Store_Box":
				return ( int )eObjName.vipBox;
			case "V_Store_Box1":
				return ( int )eObjName.vipBoxZero;
			case "V_Store_Box2":
				return ( int )eObjName.vipBoxOne;
			default:
				return -1;
		}
	}
}
