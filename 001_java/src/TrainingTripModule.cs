using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Teldatia.ProjExpand.VirtualServer;

/// <summary>
/// Keeps the client side of a training trip: reads cost, duration and reward rows from the source
/// tables, sends the trip command, and applies the server reply to items, ecoin, cooldown and the
/// local reminder.
/// </summary>
public class TrainingTripModule :LogicBaseModule {

	#region -----Attribute-----
	private int mCurrentSelectedBtn_index = 0;		
	/// <summary>
	/// Starts at 2 rather than 0; GetCurrentPartner_index falls back to 0 when the player owns
	/// fewer partners than that.
	/// </summary>
	private int mCurrentPartner_index = 2;
	private Dictionary<int, string> mPartnerTableID_To_LastIdleAnimString = new Dictionary<int, string>();
	private System.Action<int> mEvnenia3DLoadPartnerFunction = null;
	private bool isLoadingParter = false;
	private System.Action mEvnenia3DChangeIdleFunction;	// 讓 module 通知 3Dashow 換 Idle animation.
	public AssetWork ChestAsset;	

	private TrainingTripPacket mLastTrainingTripPacketSend;
	private TrainingTripResPacket mLastTrainingTripPacketRes;
	#endregion


	#region -----Method-----

	/// <summary>
	/// Resolved when the field initializes; LoadAsset looks it up again if it is still null at that
	/// point.
	/// </summary>
	ITeldatiaAssetModule mAssetModule = (ITeldatiaAssetModule)TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>();
	#region -----InternalMsg-----
	public enum eInternalMsg{
		Module_To3DShow_1 = 0,		// Input: this.aAniName, Output: NA.	依照 Module 中的 動畫名字播放 animation
		Module_To2DUI_1 = 1,		// Input: this.aAniName, Output: NA.	依照 Module 中的 動畫名字播放 animation
		ThreeDShow_To2DUI_2 = 2,	// Input: True/ false, Output: NA.	告知 物件 上下陣中 的兩個3d物件 的 動畫 字串. 継續 用 show room 的 錄製 來 切貨.	
		OnTripRewardBoxCloseCommand_3 = 3,	// Input: na, Output: na.	當 tripreward 開箱 closecommand 時 被執行.
		TwoDUIShow_To2D_3 = OnTripRewardBoxCloseCommand_3,	// the name TrainingTrip_TripRewardUICommand sends it by.
		TwoDUIShow_To3D_4 = 4,		// Input: string,string aIdleAni, string aChangeTo_IdleAni, Output: NA.
		ThreeDShow_To2DUI_5 = 5,	// Input: True/ false, Output: NA.	開啟(true) 關閉(false) 秘皆訓練 佈署頁面時
		TwoDUIShow_To3D_6 = 6,		// 3d物件 產生之後.
		ThreeDShow_To2DUI_7 = 7,	// Input: True/ false, Output: NA.	切集換完成 時 通知.
		TwoDShow_ToModule__Last = 8,	// show Room 結束.( touch 解放 )
		// The names the training trip screens send and read them by.
		TwoDUIShow_To3D_0 = Module_To3DShow_1,	// the module's show start, payload (reward indexes, partner pack id, exp added, reward items).
		TwoDUIShow_To2D_1_1 = ThreeDShow_To2DUI_2,	// the 3d show part 1 ended, payload (partner pack id, exp added, reward items).
		TwoDUIShow_To2D_5 = ThreeDShow_To2DUI_5,	// the chests are cleared: the 2d ui opens the reward box.
		TwoDUIShow_To2D_8 = ThreeDShow_To2DUI_7,	// the door closed: the 2d ui ends the show.
		Module_To3D_8 = TwoDShow_ToModule__Last,	// the 2d ui ended the show.
	}
	#endregion
	




	#region -----Extend Method-----
	/// <summary>
	/// 取得 目前 玩家 設置 的 夥伴 index
	/// </summary>
	/// <returns></returns>
	public int GetCurrentPartner_index(){
		// Clamps a stale index to 0 once the partner list has shrunk; an empty list gives 0 too,
		// which the partner accessors would still index out of range.
		if(mCurrentPartner_index > dataCenter.partners.Length-1)
			mCurrentPartner_index = 0;
		return mCurrentPartner_index;		
	}


	/// <summary>
	/// 設置 目前 玩家 上陣的 夥伴 為 某 index
	/// </summary>
	/// <param name="iPartner_index"></param>
	public void SetCurrentPartner_index(int iPartner_index){
		// Not range checked here; only GetCurrentPartner_index pulls an out-of-range value back to
		// 0.
		mCurrentPartner_index = iPartner_index;
	}
	
	
	/// <summary>
	/// 依照 目前的 玩家 擁有的 夥伴 數量
	/// </summary>
	/// <returns></returns>
	public int GetMaxPartner_index(){
		// Returns -1 when the player has no partners.
		return dataCenter.partners.Length - 1;
	}

	
	/// <summary>
	/// 取得 玩家 最後 選定的 按鈕 index
	/// </summary>
	/// <returns></returns>
	public int GetCurrentSelectedBtn_index(){
		return mCurrentSelectedBtn_index;
	}
	
	
	/// <summary>
	/// 設置 玩家 最後 選定的 按鈕 index
	/// </summary>
	public void SetCurrentSelectedBtn_index(int iSelectedBtn_index){
		mCurrentSelectedBtn_index = iSelectedBtn_index;
	}
	

	/// <summary>
	/// 記錄 各 Partner Table ID 對應到的 最後一次 閒置動作字串
	/// </summary>
	/// <returns></returns>
	public Dictionary<int, string> Get_PartnerTableIDToLastIdleAnimString(){
		return mPartnerTableID_To_LastIdleAnimString;
	}
	public void Set_PartnerTableIDToLastIdleAnimString(Dictionary<int, string> iDic){
		mPartnerTableID_To_LastIdleAnimString = iDic;
	}
	#endregion


	#region -----計算 Partner 經驗槽 相關-----
	/// <summary>
	/// 取得 某 index 夥伴 的 現在等級 
	/// </summary>
	/// <returns>The partner lv.</returns>
	public short GetsPartnerLv(int iPartner_index){
		return dataCenter.partners[iPartner_index].lv;
	}
	
	
	/// <summary>
	/// 取得 某 index 夥伴 的 table id
	/// </summary>
	/// <param name="iPartner_index">index in data center.</param>
	/// <returns></returns>
	private int GetPartner_Table_id(int iPartner_index){
		return dataCenter.partners[iPartner_index].mDetail.basedataTable;
	}


	/// <summary>
	/// 取得 某 index 夥伴 的 現在等級 的 現在經驗
	/// </summary>
	/// <returns>exp in this lv.</returns>
	public int GetPartnerCurrentExp_InThisLv(int iPartner_index){
		return dataCenter.partners[iPartner_index].exp;
	}
	
	
	/// <summary>
	/// 取得 某 index 的 夥伴 升級 到 下一等 的 說需要 經驗取得
	/// </summary>
	/// <returns>The partner lv up_ lv need exp_ in this lv.</returns>
	public int GetPartnerLvUp_LvNeedExp_InThisLv(int iPartner_index){
		return dataCenter.partners[iPartner_index].baseValue.nextExp;
	}
	
	
	/// <summary>
	/// 取得 mine 夥伴 現在 等級 升級到下一等級 要到理想狀況下 還需要 取得 多少經驗
	/// </summary>
	/// <returns>The partner lv up_ remain exp_ in this lv.</returns>
	public int GetPartnerLvUp_RemainExp_InThisLv(int iPartner_index){
		// Can be zero or negative when the stored exp already meets nextExp.
		return GetPartnerLvUp_LvNeedExp_InThisLv(iPartner_index) - dataCenter.partners[iPartner_index].exp;
	}
	#endregion


	#region -----宿主 相關-----
	/// <summary>
	/// 取得 宿主 石頭 現在 有多少 數量
	/// </summary>
	/// <returns>The stone number.</returns>
	public int GetStoneNum(){
		return dataCenter.ecoin;
	}	
	#endregion


	#region -----queair 等級 相關-----
	/// <summary>
	/// 取得 hero 可升級到的 最大 夥伴 等級
	/// </summary>
	/// <returns></returns>
	public int GetMaxPartnerLv(){
		return dataCenter.playerService.GetPlayerLevelData(dataCenter.playerLevel).partnerLevelMax;		
	}
	#endregion

	
	#region -----演算法 - 預計 可升級 等級 -----
	/// <summary>
	/// 預計 給予 某 index 夥伴 iEXP_youWillAdd 的經驗 
	/// 完全 比照 server 的 AddExp演算法.
	/// </summary>
	/// <returns>count exp you will get _ from server.</returns>
	/// <param name="iPartner_index">index in data center.</param>
	/// <param name="iEXP_youWillAdd">EXP you will add.</param>
	public int CountExpYouWillGet_FromServer(int iPartner_index, int iEXP_youWillAdd){
		// Mirrors the server's AddExp: the first level counts only the exp still missing, each
		// later level counts its full nextExp, up to the hero's partner level cap.
		int _FirstPartnerLv = GetsPartnerLv( iPartner_index );
		int _MaxAbleToUpgradeLv = GetMaxPartnerLv();
		int _PartnerTable_id = GetPartner_Table_id( iPartner_index );
		
		System.Func<int, int> _Func_PartnerLvUpNeedExp =
			delegate(int iTestLv)
			{		
				int _GetPartnerLvUpNeedExp = GetPartnerLvUpNeedExp( _PartnerTable_id, iTestLv );
				
				
				// Level invalid.
				if( _GetPartnerLvUpNeedExp == -1 ){
					// A table lookup returning -1 adds nothing to the sum instead of lowering it.
					return 0;
				}	
				
				
				// Arrive First Lv.
				if( iTestLv == _FirstPartnerLv ){
					// For the starting level the remaining exp is used instead of the full table
					// value, because the partner is already part way through it.
					return GetPartnerLvUp_RemainExp_InThisLv( iPartner_index );			// 因為 服務器註解的 算法 實在有夠抽象 依照 client 的 - GetPartner.cs 描述 這裡 才需要 用這 方式.
					
				}			
				
				
				return _GetPartnerLvUpNeedExp;	
			};
			
		
		int _Level = _FirstPartnerLv;
		int _ExpSum = 0;
		
		
		// Each Level to check.
		for(; _Level <= _MaxAbleToUpgradeLv; _Level++ ){
			_ExpSum += _Func_PartnerLvUpNeedExp( _Level );
			
			
			// Exact.
			if( _ExpSum >= iEXP_youWillAdd ){
				return iEXP_youWillAdd;
			}
			
			
		}	
		
		
		// Loop ended at the cap without absorbing the request, so the client expects the gain to
		// be clipped to the total headroom.
		return _ExpSum;
	}	

	
	/// <summary>
	/// 利用 PartnerTable_id 查詢 某等 等級 要升級到下一個等級 的 需要 經驗。 
	/// </summary>
	/// <returns>partner lv up need exp.</returns>
	/// <param name="iPartnerTable_id">I partner table_id.</param>		
	/// <param name="iLevel">series: Partner lv</param>		
	private int GetPartnerLvUpNeedExp(int iPartnerTable_id, int iLevel){
		base_value[] _DataArray = dataCenter.LoadSourceData<base_value>();
		
		
		// With no row for this table id and level, FirstOrDefault gives the type's default, and
		// reading nextExp below depends on base_value being a value type.
		base_value _result = _DataArray.Where( _Value => (_Value.table_id == iPartnerTable_id) && ( _Value.level == iLevel) ).FirstOrDefault<base_value>();
		
		
		return _result.nextExp;
	}
	#endregion


	#region -----取得 setting source 相關-----
	private int SelectedBtnIndex_To_Settings_id(int iSelectedBtn_index){		
		// Button indices start at 0 and trainingTripID starts at 1, so button 0 maps to trip row
		// 1.
		return iSelectedBtn_index+1;				
	}

	/// <summary>
	/// 取得 玩家 選擇的 類型 要 需要 傳送 幾小時 以下 的 小時數值.
	/// </summary>
	/// <returns></returns>
	public int GetTripNeedTimeInHour(int iSelectedBtn_index){
		// Integer division drops the remainder: a 90-minute cooldown reports 1 hour.
		return GetTripNeedTimeInMinute(iSelectedBtn_index) / 60;
	}
	
	
	/// <summary>
	/// 取得 玩家 選擇的 類型 要 需要 傳送 幾分鐘 以下 的 分鐘數值
	/// </summary>
	/// <returns></returns>
	public int GetTripNeedTimeInMinute(int iSelectedBtn_index){
		int _id = SelectedBtnIndex_To_Settings_id( iSelectedBtn_index );
		TrainingTripData _DataArray = GetTrainingTripData_FromSettings( _id );
		// The table's cooldown column is taken to be in minutes.
		return _DataArray.cooldown;
	}
	
	/// <summary>
	/// 取得 剛秘界修行 後, 可以 得到 的 獎勵數量.
	/// </summary>
	/// <returns></returns>
	public int GetTrip_RewardItemCount(int iSelectedBtn_index){
		int _id = SelectedBtnIndex_To_Settings_id( iSelectedBtn_index );
		TrainingTripData _DataArray = GetTrainingTripData_FromSettings( _id );
		return _DataArray.tripRewardCount;
	}

	public int GetTrip_RewardEXPCount(int iSelectedBtn_index){
		int _id = SelectedBtnIndex_To_Settings_id( iSelectedBtn_index );
		PlayerLevelData _PlayerLevelData = GetPlayerLevelData_FromSettings();
		TrainingTripData _DataArray = GetTrainingTripData_FromSettings( _id );
		// tripExpMultp is in units of 1/10000: 15000 with a trainingTripExp of 200 gives (int)(1.5
		// * 200) = 300. The float multiply is truncated toward zero.
		return (int)( (_DataArray.tripExpMultp/10000.0f) * _PlayerLevelData.trainingTripExp );
	}
	
	/// <summary>
	/// 取得 玩家 當前等級 目前 需要 花費多少 才能 經歷修行.
	/// </summary>
	/// <returns></returns>
	public short GetSelectedTripBtnCost(  int iSelectedBtn_index ){
		int _id = SelectedBtnIndex_To_Settings_id( iSelectedBtn_index );
		TrainingTripData _DataArray = GetTrainingTripData_FromSettings( _id );
		return _DataArray.tripCost;
	}
	
	
	/// <summary>
	/// 依照 玩家 現在等級, 取得 玩家 目前 的 等級資料.
	/// </summary>
	/// <returns>map player level data.</returns>
	private PlayerLevelData GetPlayerLevelData_FromSettings(){
		PlayerLevelData _DataArray = dataCenter.LoadSourceData<PlayerLevelData>().Where( x => (x.playerLevel == dataCenter.playerLevel) ).FirstOrDefault<PlayerLevelData>();
		return _DataArray;		
	}

	/// <summary>
	/// 取得 玩家 選 某 index 按鈕點下時 要 需要 用到 的 settings 資料.
	/// </summary>
	/// <returns>The training trip data_ from settings.</returns>
	/// <param name="iPlayerSelectSettings_id">I player select settings_id.</param>
	private TrainingTripData GetTrainingTripData_FromSettings( int iPlayerSelectSettings_id ){
		TrainingTripData _DataArray = dataCenter.LoadSourceData<TrainingTripData>().Where( x => (x.trainingTripID == iPlayerSelectSettings_id) ).FirstOrDefault<TrainingTripData>();		
		return _DataArray;
	}
	#endregion


	#region -----操作 獎勵及寶箱 相關-----
	
	/// <summary>
	/// Gets the all reward list.
	/// </summary>
	/// <returns>The all reward list.</returns>
	/// <param name="iTripTableID">I trip table I.</param>
	public Item[] GetAllRewardList(int iTripTableID){
		TrainingTripReward[] _Resource = GetAllTrainingTripRewardByTripTableID(iTripTableID);
		List<Item> _ItemTempList = new List<Item>();
		for(int _Index = 0; _Index < _Resource.Length; _Index++ ){					
			Item _item = new Item();
			_item.amount = _Resource[_Index].itemCount;		// 品項 數量			
			_item.id = _Resource[_Index].rewardItemID.itemID;				// 品項 item id
			_ItemTempList.Add(_item);
		}
		
		return _ItemTempList.ToArray();
	}
	
	
	/// <summary>
	/// Gets the chest asset name list.	不可有 重複的 assetname.  但需要 把 所有 的chestmodel 內容都提出來.
	/// </summary>
	/// <returns>The chest asset name list.</returns>
	public string[] GetChestAssetNameList(int iTripTableID){
		TrainingTripReward[] _Resource = GetAllTrainingTripRewardByTripTableID(iTripTableID);
		List<string> _StringList = new List<string>();
		for(int _Index = 0; _Index < _Resource.Length; _Index++ ){					
			string _ChestModelAssetName = _Resource[_Index].chestModel;
			// Skips duplicate chest model names so each asset is only listed and loaded once,
			// while every distinct model is still kept.
			if(_StringList.Contains( _ChestModelAssetName ) == false )
				_StringList.Add(_ChestModelAssetName);
		}
		
		return _StringList.ToArray();
	}
	
		
	/// <summary>
	/// Gets the index to asset name table.	key 是 rewardindex, value 是 chestmodel assetname
	/// </summary>
	/// <returns>The index to asset name table.</returns>
	/// <param name="iTripTableID">I trip table I.</param>
	public Dictionary<int, string> GetRewardIndex_ToAssetNameTable(int iTripTableID){
		TrainingTripReward[] _Resource = GetAllTrainingTripRewardByTripTableID(iTripTableID);
		Dictionary<int, string> _Dictionary = new Dictionary<int, string>();
		for(int _Index = 0; _Index < _Resource.Length; _Index++ ){					
			// Dictionary.Add throws when two reward rows for the same trip share a rewardID.
			_Dictionary.Add((int)_Resource[_Index].rewardID, _Resource[_Index].chestModel);
		}
		
		return _Dictionary;
	}
	
	
	/// <summary>
	/// 將 proj setting 裡面 TrainingTripReward 的 所有 TripTableID 為 指定 iTripTableID 的 內容 全部 列出. 
	/// </summary>
	/// <returns>The all training trip reward by trip table I d.</returns>
	/// <param name="iTripTableID">I trip table I.</param>
	private TrainingTripReward[] GetAllTrainingTripRewardByTripTableID(int iTripTableID){
		TrainingTripReward[] _Resource = dataCenter.LoadSourceData<TrainingTripReward>()
			.Where( q_TrainingTripReward => q_TrainingTripReward.tripTableID == iTripTableID ).ToArray();
		return _Resource;
	}
	#endregion
	


	/// <summary>
	/// 因為 server 的 規則引發的 邏輯, 此 module 將 流程 拆成 二段(如下).
	/// 開始 秘界修行.
	/// </summary>
	public void DoTrainingTrip(int iSelectedBtn_index, int iPartner_index){
		// The server identifies a partner by pack_id, not by its position in the client list.
		int _Partners_pack_id = dataCenter.partners[iPartner_index].pack_id;
		
		
		// 送 封包 給 Server
		SendTrainingTrip( (byte)iSelectedBtn_index, _Partners_pack_id );
	}
	public int GetPartnersPack_id(int iPartner_index){
		return dataCenter.partners[iPartner_index].pack_id;
	}
		
		
	#region -----Server API-----
	/// <summary>
	/// 送 封包 給 server 開始 秘界修行.
	/// </summary>
	private void SendTrainingTrip(byte iTrainingType, int iPackPartnerID){
		// Clears any stored parameters for the command key before executing it again.
		SafeManager.Instance.Remove("DoTrainingTrip_CommandParamseKey");		
		TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(TrainingTrip_TrainingCommand).ToString(), new object[]{ iTrainingType, iPackPartnerID } );
	}
	#endregion	
	
	
	#region -----可呼叫 delegate 給 其他 module 通知 TrainingTripModule-----
	public void SetEvnenia3DLoadPartnerFunction(Action<int> iMethod){
		mEvnenia3DLoadPartnerFunction = iMethod;
	}	
	public void Fire_Evnenia3DLoadPartneFunction(int iPartner_Index){
		if(mEvnenia3DLoadPartnerFunction == null)
			return;
		
		// Set before invoking, so a callback that finishes synchronously and calls
		// LoadPartnerOKHandler leaves the flag false.
		isLoadingParter = true;
		mEvnenia3DLoadPartnerFunction.Invoke(iPartner_Index);
	}
	
	/// <summary>
	/// 取得 當 _Player3DModel ( 3DShowRoom ) 載體載好的時候, 會讀取的呼叫 function
	/// </summary>
	/// <returns>The _ load partner inish function.</returns>
	public System.Action Get_LoadPartnerOKFunction(){
		return (System.Action)this.LoadPartnerOKHandler;
	}
	
	private void LoadPartnerOKHandler(){
		isLoadingParter = false;
	}	
	public bool Get_IsLoadingParter(){
		return isLoadingParter;	
	}
	public void Set_isLoadingParter_False(){
		isLoadingParter = false;
	}
	
		
	public void SetOnPlayerClick3DModelFunction(Action iMethod){
		mEvnenia3DChangeIdleFunction = iMethod;
	}
	
	
	// 通知 Evnenia3DShowRoom 更換 idle 動畫
	public void Fire_Evnenia3DChangeIdleFunction(){
		if(mEvnenia3DChangeIdleFunction == null)
			return;
		
		mEvnenia3DChangeIdleFunction();
	}
	#endregion
	#endregion	
	
	#region -----MsgHandler-----
	// 訊息 處理
	public override void MessageHandle(int iMsgCode, string iToModule, params object[] iObject){
		eMsgCode _MsgCode = (eMsgCode)iMsgCode;		
		if( iToModule == typeof(TrainingTripModule).ToString() ){


			switch( _MsgCode ){
			case eMsgCode.OnServerRequestTrainingTripStateRes:
				RequestTrainingTripStatePacket _Send = (RequestTrainingTripStatePacket)iObject[0];			
				RequestTrainingTripStateResPacket _Res = (RequestTrainingTripStateResPacket)iObject[1];
				
				
				// The state reply only refreshes the cooldown; it does not touch items or ecoin.
				AddTrainingTripCD( _Res.nextOpenTime );			
				
				// 開啟 計時Module
				if(FindModule<TrainingCDRecoverModule>() == null){
					this.AddModule<TrainingCDRecoverModule>();
				}				
				break;



			case eMsgCode.OnServerTrainingTripRes:
				TrainingTripPacket _Send_P = (TrainingTripPacket)iObject[0];			
				TrainingTripResPacket _Res_P = (TrainingTripResPacket)iObject[1];	

				// 將 獎勵 Reward 轉成 item [] 型態
				Item[] items = new Item[ _Res_P.rewardItem.Length ];			
				for(int i = 0; i < _Res_P.rewardItem.Length; i++){
					items[i] = new Item();
					items[i].id = _Res_P.rewardItem[i].id;
					items[i].amount = _Res_P.rewardItem[i].amount;
				}

				// 更改 客戶端 物品 及 ecoin
				if( _Res_P.error_code == ErrCode.Ok )
					ServerDataChangeToClient( _Send_P, items );
				// 組織 封包 資料 通知 view 繼續 後面 的動作
				OnTrainingRes( _Send_P, _Res_P );
				break;



			case eMsgCode.OnTrainingTripCDisOver:
				// 倒數 計時 結束. 替換 data module model 內容 => 通知 觀察者 (view) 更改
				TeldatiaModuleManager.Instance.SendMessage( typeof( DataModule ).ToString(), (int)eMsgCode.OnTrainingTripCDisOver);
				break;



			case eMsgCode.OnTrainingTrip_InternalMsg:
				// The payload arrives boxed as an int and has to be unboxed to int before it is
				// cast to the enum.
				eInternalMsg _Msg = (eInternalMsg)(int)iObject[0];
				switch(_Msg){
				case TrainingTripModule.eInternalMsg.TwoDShow_ToModule__Last:
					// Reopens touch input that OnTrainingRes locked when the reward sequence
					// began.
					TeldatiaGUIManager.Instance.SetTouchStatus( true );
					break;
				}
				break;
			}
			
		}
		
		
		if( _MsgCode == eMsgCode.Broadcast ){
			
			
		}
	}
	
	
	private void OnTrainingRes(TrainingTripPacket iSend, TrainingTripResPacket iRes){
		// Closes the loading dialog on every error code before branching.
		dataCenter.GetDialogController().CloseLoading();
		// 依照 server 回覆的  錯誤代碼 來個別判斷
		switch(iRes.error_code){
		case ErrCode.Ok:			// [enum]錯误代码 0=OK 	1=NotOntimeYet	2=ECOINNOTENOUGH 3= OtherFatalException	的 part 0
		// OtherFatalException shares this label but leaves at once: the cooldown, reminder and
		// reward animation only go ahead for Ok.
		case ErrCode.OtherFatalException:		// [enum]錯误代码 0=OK 	1=NotOntimeYet	2=ECOINNOTENOUGH 3= OtherFatalException	的 part 3
			if( iRes.error_code != ErrCode.Ok )
				break;
			SaveServerResTrainingTripPacketData(iSend, iRes);
			
			// 更新 秘界修行 的 CD 時間 
			AddTrainingTripCD( iRes.nextOpenTime );
			
			
			
			// 設定 SDK alarm 商業 相關
			SetSDKAlarm( dataCenter.nextOpenTime_datetime );
			
			
			// 首頁 的 驚嘆號 數量 重新計算 ( 因為 已經刷新 秘界修行 的 CD 了 所以 設為 0 就會自行 重新計算 )
			dataCenter.homePageService.SetFunctionExclamation(eSubFunction.PartnerPractice, 0);
			
			
			// 開箱 程序 完成. 在 退出 開箱程序 前 把 touch 鎖上.. 不管是 是否 真的 有 開箱.
			TeldatiaGUIManager.Instance.SetTouchStatus( false );
			// 通知 show room 播出 動畫
			TeldatiaModuleManager.Instance.SendMessage( typeof( DataModule ).ToString(), (int)eMsgCode.OnTrainingTrip, 
				0,			// 事件代碼
				iRes.rewardIndex,		// reward 的 index
				iSend.packPartnerID,	// partner pack_id
				iRes.addExp,					// 加多少 Exp
				iRes.rewardItem 				// server 告訴 client 產出 多少 這些項目( item id , item amount )
				);
			
			
			// 通知 秘皆修行 來 更新 camera button text ( 加完之後 會有 上限)
			TeldatiaModuleManager.Instance.SendMessage( typeof( DataModule ).ToString(), (int)eMsgCode.OnTrainingTrip, 1 ); // 秘皆修行 主人 暫時 不會傳入 夥伴 的 pack id
			
			break;
		case ErrCode.NotOntimeYet :
			// 已經進入 CD時間.  出提醒 訊息.
			// 您好, 您還在修行時間內, 不能進行修行.\n待修行結束後, 您將收到通知.
			
			dataCenter.GetDialogController().ShowDialog( dataCenter.GetGameText( eGameText.ANOTHER_WORLD_PRACTICE ), dataCenter.GetGameText( eGameText.NOT_ON_THE_TIME ), 
			                                            dataCenter.GetGameText( eGameText.CONFIRM ),
			                                            string.Empty, string.Empty, string.Empty, string.Empty, 
			                                            0, false, 
			                                            string.Empty, string.Empty, string.Empty, 
			                                            " ",
			                                            string.Empty );
			break;
		case ErrCode.ECOINNOTENOUGH :
			// 餘額不足.  出提醒 訊息.
			dataCenter.GetDialogController().ShowDialog( dataCenter.GetGameText( eGameText.ANOTHER_WORLD_PRACTICE ), dataCenter.GetGameText( eGameText.ECOIN_SHORT ), 
			                                            dataCenter.GetGameText( eGameText.CONFIRM ),
			                                            string.Empty, string.Empty, string.Empty, string.Empty, 
			                                            0, false, 
			                                            string.Empty, string.Empty, string.Empty, 
			                                            " ",
			                                            string.Empty );
			break;
		}	
		
		
	}
	
	
	/// <summary>
	/// 記錄 從 server 那兒 來的 秘界修行 數字.
	/// </summary>
	/// <returns></returns>
	private void SaveServerResTrainingTripPacketData(TrainingTripPacket iSend, TrainingTripResPacket iRes){
		mLastTrainingTripPacketSend = iSend;
		mLastTrainingTripPacketRes = iRes;
	}
	
	
	private void SetSDKAlarm(DateTime iServerAlarmDataTime){
		LocalNotificationMsgData[] _LocalNotificationMsgData_Array = dataCenter.LoadSourceData<LocalNotificationMsgData>();
		string _Text = string.Empty;
		// Uses a fixed row of the notification table, so the table needs at least 19 entries.
		_Text = _LocalNotificationMsgData_Array[18].MsgStr;
		
		// 取的 server client 差異. 使 client 時間和 服務器 相同. 才可以 設定 商業alert後兩個 相同.
		TimeSpan _ClientAndServer_TimeSub = dataCenter.Now - System.DateTime.Now;
		DateTime _GetRecovery_date = iServerAlarmDataTime - _ClientAndServer_TimeSub;
		
		LocalNotification_PORPG.instance.SetAlarm_trainingTrip( _Text, _GetRecovery_date );
	}
	
	// 把 server 問答的 內容 和 現有 data 結合.
	private void ServerDataChangeToClient(TrainingTripPacket iSend, Item[] items){		
		dataCenter.AddItems( items ); // 更改 客戶端 物品
		
		// ecoin 扣除數量.
		dataCenter.AddECoin(	-1 * GetSelectedTripBtnCost( iSend.trainingType ), false	);	
		
		BISDK.instance.OnECoinBuyGameItem_SendEvent ("秘界修行", 1, GetSelectedTripBtnCost( iSend.trainingType));
	}

	
	
	private void AddTrainingTripCD(long iNextOpenTime){
		// 將 傳 回 client 的 nextOpenTime 由 timestamp 秒速 => 客戶端 DateTime 格式 . 現在 到 nextOpenTime 之間 的 cd 秒數. 決定 倒數 控制模式/event last time.
		dataCenter.SnextOpenTime = iNextOpenTime;			
		// Keeps both the raw timestamp and the converted DateTime so they always match.
		dataCenter.nextOpenTime_datetime = dataCenter.ConvertLongToDateTime( iNextOpenTime );
	}

	#endregion	
	
	
	
	#region -----Load Asset-----
	/// <summary>
	/// Loads the asset.	載入 寶箱 以及 觸發 fx
	/// </summary>
	/// <returns>The asset.</returns>
	public IEnumerator LoadAsset(string iAssetName)
	{
		if( mAssetModule == null ){
			mAssetModule = (ITeldatiaAssetModule)TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>();
		}
		if(ChestAsset == null)
			ChestAsset = mAssetModule.NewWork();
		
		// The asset work is created on first use and reused after that, so repeated loads add to
		// the same work.
		yield return StartCoroutine( LoadAssetRoutine( iAssetName ) );
	}
	
	private IEnumerator LoadAssetRoutine(string iAssetName)
	{
		ChestAsset.Add(iAssetName);
		yield return StartCoroutine(ChestAsset.Wait());
	}
	#endregion
}
