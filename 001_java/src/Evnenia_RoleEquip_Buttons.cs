/*
 * Drives the button bar of the role equipment page and adapts it to the page type stored under
 * "Role_Page_Type". DoStart binds child objects into index arrays, reads the page type, labels and
 * wires the buttons, hides the action buttons, and subscribes to data-center messages; DoDestroy
 * removes that subscription. DoGetMethod refreshes what is visible: the sell page reads the
 * selection list from SafeManager, and other pages check whether an equipment is selected. Click
 * handlers write SafeManager keys, then run commands, switch views or open confirmation dialogs
 * whose confirm command does the actual work. Server replies reach OnDCMessageHandler, which
 * clears the wait flag, closes the loading screen and refreshes the bag count.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Rest;
using P31;
using N2.DataStruct.Loader;

//-------------------------------------------------------------------------------
/// <summary>
/// 角色裝備頁面的按鈕 Evnenia
/// </summary>
public class Evnenia_RoleEquip_Buttons : Evnenia_Base_Display, IDataCenterAdhesives
{
	/// <summary>
	/// Used only on the sell page, in DoGetMethod, as the divisor shown beside the selection count
	/// and as the point at which that count turns red.
	/// </summary>
	private const int MAX_SELECTED_COUNT = 15; // ==> 體鍛出售的最大數量

	/// <summary>
	/// 每個適配器都要重新定義自己的 eObjName 列舉 (起始值為 -1)
	/// 完整定義 GameObject List 的所有欄位名稱，和 List 的大小
	/// </summary>
	public enum eObjName
	{
		/// <summary>
		/// None is returned by GetEnumFromString for child names that have no slot.
		/// </summary>
		None = -1,
		equipBtn,
		equipBtnText,
		equipBtnTextShadow,

		strengBtn,
		strengBtnText,
		strengBtnTextShadow,

		makeBtn,
		makeBtnText,
		makeBtnTextShadow,	// 鍛造 => 進化

		sellBtn,
		sellBtnText,
		sellBtnTextShadow,

		addBagBtn,
		addBagBtnText,
		addBagBtnTextShadow,

		equipNum,
		equipNum2,

		chooseNum,			// 售出列表計數
		numText,
		num,

		sellbackBtn,
		sellbackBtnText,
		sellbackBtnTextShadow,

		/// <summary>
		/// MAX is the length of m_objectList, so every member before it must have a matching string
		/// case in GetEnumFromString or its slot stays unset.
		/// </summary>
		MAX
	};

	/// <summary>
	/// 另一組 enum, 只給自己用的， 不然類別太大很難管理，會很怪
	/// </summary>
	private enum eEquipCount
	{
		/// <summary>
		/// Returned by GetEquipNumFromString for names outside the two count labels.
		/// </summary>
		None = -1,
		equipNumName,	
		equipNumText,
		
		/// <summary>
		/// Sizes both m_EquipCount1 and m_EquipCount2.
		/// </summary>
		MAX,
		
	};
	
	#region > ..........::::::::::[[ Function ]]::::::::::.......... <
	// --------------------------------------------------------------------------- 
	/// <summary>
	/// 初始對應 Evnenia
	/// </summary>
	protected GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];

	/// <summary>
	/// Bound from the equipNum2 object, which is shown on the sell page, so the sell page writes
	/// its counts here.
	/// </summary>
	protected GameObject[] m_EquipCount1 = new GameObject[(int)eEquipCount.MAX];
	/// <summary>
	/// Bound from the equipNum object, which is shown on the strengthen page, so that page writes
	/// its counts here.
	/// </summary>
	protected GameObject[] m_EquipCount2 = new GameObject[(int)eEquipCount.MAX];
	/// <summary>
	/// Set by OnChangeEquipClick and cleared only in OnDCMessageHandler on message 151, 152 or 136,
	/// so repeated equip clicks are ignored until one of those replies arrives.
	/// </summary>
	private bool isWaitServer = false;
	/// <summary>
	/// Read once in DoStart; every later branch in this class uses this cached value, not the
	/// SafeManager key, even after a click handler writes a new page type.
	/// </summary>
	private eRolePageType ePageType = eRolePageType.None;

	/// <summary>
	/// The data pool is set up before any lookups so that the DC accessors used below work.
	/// </summary>
	public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{
		// 設定自己的資料池
		SetUpData(iDataCenter, iAttentionData, iTargetObject);

		// 尋找 Target 裡面有哪些 object
		FindGameObject(ref m_objectList, iTargetObject);
		// The two count groups are found under different parents, and GetEquipNumFromString maps
		// their children to eEquipCount slots instead of eObjName slots.
		FindGameObject(ref m_EquipCount1, m_objectList[(int)eObjName.equipNum2], GetEquipNumFromString);
		FindGameObject(ref m_EquipCount2, m_objectList[(int)eObjName.equipNum], GetEquipNumFromString);

        // The page type must be read before SetupButtonTextAndEvent and UpdateSellEquipCount,
        // because both branch on it.
        ePageType = (eRolePageType)SafeManager.Instance.Get("Role_Page_Type");

		// Labels and handlers are attached first; HideAllButtons then turns the action buttons
		// off, so nothing shows until DoGetMethod or ShowButton turns a button on.
		SetupButtonTextAndEvent();
		HideAllButtons();
		//--Global按鈕--------------------------------------------------------------------
		AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[0]);

		// 設定ADH事件監聽
		DC.OnMessageHandle += OnDCMessageHandler;

        // Only the sell and strengthen pages have a visible count group, so only they need the
        // initial bag-count text.
        if (ePageType == eRolePageType.SellEquip || ePageType == eRolePageType.StrengthenEquip)
        {
            UpdateSellEquipCount();
        }
	}

	/// <summary>
	/// On the sell page the sell button is shown only when at least one item is selected, and the
	/// count turns red at 15 or more; for example, 15 selections give the DIVIDE text of 15 and 15
	/// in red. On other pages, a value under "Role_Selected_Equip" decides whether the page's
	/// buttons are shown or hidden.
	/// </summary>
	public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
	{
        if(ePageType == eRolePageType.SellEquip)
        {
			ArrayList _list = (ArrayList)SafeManager.Instance.Get("Role_SellItem_Count");
			// Expects "Role_SellItem_Count" to hold an ArrayList, which OnChangeSellClick and
			// OnChangeStrengthenEquipClick store there.
			bool _hasItem_ = _list.Count > 0 ? true : false;
			m_objectList[(int)eObjName.sellBtn].SetActive(_hasItem_);
			int _count_ = ((ArrayList)SafeManager.Instance.Get("Role_SellItem_Count")).Count;
			string _countText_ = DC.GetGameText(eGameText.DIVIDE, _count_.ToString(), MAX_SELECTED_COUNT);
			string _comment_ = _count_ >= MAX_SELECTED_COUNT ? DC.GetGameText(eGameText.COLOR_RED, _countText_) : _countText_;
			ChangeText(_comment_, ref m_objectList[(int)eObjName.num], false);
         }
		else if(SafeManager.Instance.ContainsKey("Role_Selected_Equip"))
        {
            ShowButton(ePageType);
        }
        else
        {
            HideButton(ePageType);
        }
    }

	public void DoDestroy()
	{
		DC.OnMessageHandle -= OnDCMessageHandler;
	}


    //---------------------------------------------------------------------------
    /// <summary>
    /// 設定按鈕文字
    /// </summary>
    private void SetupButtonTextAndEvent() 
    {
		// Each label is written twice, once to the text and once to its shadow copy, so the two
		// stay identical.
		ChangeText(DC.GetGameText(eGameText.GO_TO_ENCH), ref m_objectList[(int)eObjName.strengBtnText], false);				//強化
		ChangeText(DC.GetGameText(eGameText.GO_TO_ENCH), ref m_objectList[(int)eObjName.strengBtnTextShadow], false);

		ChangeText(DC.GetGameText(eGameText.GO_TO_EVO), ref m_objectList[(int)eObjName.makeBtnText], false);				//鍛造-->進化
		ChangeText(DC.GetGameText(eGameText.GO_TO_EVO), ref m_objectList[(int)eObjName.makeBtnTextShadow], false);

		ChangeText(DC.GetGameText(eGameText.EQUIP), ref m_objectList[(int)eObjName.equipBtnText], false);				//裝備
		ChangeText(DC.GetGameText(eGameText.EQUIP), ref m_objectList[(int)eObjName.equipBtnTextShadow], false);

		ChangeText(DC.GetGameText(eGameText.SELL), ref m_objectList[(int)eObjName.sellBtnText], false);					//售出
		ChangeText(DC.GetGameText(eGameText.SELL), ref m_objectList[(int)eObjName.sellBtnTextShadow], false);

		ChangeText(DC.GetGameText(eGameText.EXPANSION_PACK), ref m_objectList[(int)eObjName.addBagBtnText], false);			//擴充
		ChangeText(DC.GetGameText(eGameText.EXPANSION_PACK), ref m_objectList[(int)eObjName.addBagBtnTextShadow], false);

		// 特殊Btn
        //--裝備分類總數量-----------------------------------------------------------------------
        if (ePageType == eRolePageType.SellEquip)
        {
            // The sell page shows equipNum2, whose labels were bound into m_EquipCount1, and hides
            // the strengthen page's equipNum.
            m_objectList[(int)eObjName.equipNum].SetActive(false);
            m_objectList[(int)eObjName.equipNum2].SetActive(true);
            ChangeText(DC.GetGameText(eGameText.ITEM_AMOUNT, DC.GetGameText(eGameText.EQUIP), string.Empty),
				ref m_EquipCount1[(int)eEquipCount.equipNumName], false);	// "裝備 數量"

			// 初始化Btn
			EventHandlerBtnLogic _ehbl_ = m_objectList[(int)eObjName.sellBtn].AddComponent<EventHandlerBtnLogic>();
			// Clicking sell only builds a confirmation dialog; the sale itself runs through
			// BagSellEquipCommand when that dialog is confirmed.
			_ehbl_.OnClickHandler = OnSellClick;			//售出Btn

            //--售出數量包-----------------------------------------------------------------------
            ChangeText(DC.GetGameText(eGameText.SELECT_COUNT), ref m_objectList[(int)eObjName.numText], false);			//"已選取數量"
			// The selection-count group starts hidden on the sell page and is not shown again
			// anywhere in this class.
			m_objectList[(int)eObjName.chooseNum].SetActive(false);

            //--返回強化-----------------------------------------------------------------------
            ChangeText(DC.GetGameText(eGameText.BACK_TO_ENCH), ref m_objectList[(int)eObjName.sellbackBtnText], false);
			ChangeText(DC.GetGameText(eGameText.BACK_TO_ENCH), ref m_objectList[(int)eObjName.sellbackBtnTextShadow], false);
            // On the sell page the shared sellback button leads back to strengthening: it gets the
            // UI_Global_Role_Strengthens command, and OnChangeStrengthenEquipClick resets the
            // selection state first.
            m_objectList[(int)eObjName.sellbackBtn].GetComponent<ButtonExternBase>().SetCommand(typeof(UI_Global_Role_Strengthens).ToString());
            // 初始化Btn
            _ehbl_ = m_objectList[(int)eObjName.sellbackBtn].AddComponent<EventHandlerBtnLogic>();
			_ehbl_.OnClickHandler = OnChangeStrengthenEquipClick;
        }
		else if (ePageType == eRolePageType.StrengthenEquip)
		{
			// The strengthen page does the reverse: equipNum, bound into m_EquipCount2, is shown,
			// and the sellback button becomes a batch-sell button.
			m_objectList[(int)eObjName.equipNum].SetActive(true);
			m_objectList[(int)eObjName.equipNum2].SetActive(false);
			ChangeText(DC.GetGameText(eGameText.ITEM_AMOUNT, DC.GetGameText(eGameText.EQUIP), string.Empty),
				ref m_EquipCount2[(int)eEquipCount.equipNumName], false);	// "裝備 數量"
			
			//--售出數量包-----------------------------------------------------------------------
			m_objectList[(int)eObjName.chooseNum].SetActive(false);
			
			//--批次售出-----------------------------------------------------------------------
			ChangeText(DC.GetGameText(eGameText.BATCH_SELL), ref m_objectList[(int)eObjName.sellbackBtnText], false);
			ChangeText(DC.GetGameText(eGameText.BATCH_SELL), ref m_objectList[(int)eObjName.sellbackBtnTextShadow], false);
			// Command and handler mirror the sell page: UI_Global_Role_Sell opens the sell view,
			// and OnChangeSellClick prepares an empty selection list first.
			m_objectList[(int)eObjName.sellbackBtn].GetComponent<ButtonExternBase>().SetCommand(typeof(UI_Global_Role_Sell).ToString());
			// 初始化Btn
			EventHandlerBtnLogic _ehbl_ = m_objectList[(int)eObjName.sellbackBtn].AddComponent<EventHandlerBtnLogic>();
            _ehbl_.OnClickHandler = OnChangeSellClick;
        }
        else
        {
			// Pages other than sell and strengthen hide every count group, and the sellback button
			// keeps its default text with no handler from this class.
			m_objectList[(int)eObjName.equipNum].SetActive(false);
			m_objectList[(int)eObjName.equipNum2].SetActive(false);
			m_objectList[(int)eObjName.chooseNum].SetActive(false);
		}

		//--裝備按鈕-----------------------------------------------------------------------
		EventHandlerBtnLogic mEventHandlerBtnLogic2 = m_objectList[(int)eObjName.equipBtn].AddComponent<EventHandlerBtnLogic>();
		// Equip and expand handlers are attached on every page type; whether those buttons can be
		// seen is decided elsewhere.
		mEventHandlerBtnLogic2.OnClickHandler = OnChangeEquipClick;

		//--添加背包--------------------------------------------------------------------
		EventHandlerBtnLogic mEventHandlerBtnLogic3 = m_objectList[(int)eObjName.addBagBtn].AddComponent<EventHandlerBtnLogic>();
		mEventHandlerBtnLogic3.OnClickHandler = OnExtendBagClick;
	}

    public void ShowButton(eRolePageType ePageType)
    {
        // On the strengthen page, an equipment that can be enchanted shows only the strengthen
        // button, otherwise one that can evolve shows only the evolve button; canEnch is tested
        // first, so it wins when both are true. Page types without a case leave everything
        // unchanged.
        switch(ePageType)
        {
            case eRolePageType.StrengthenEquip:
                // -1 is the default when no pack id is stored, which OnChangeSellClick and
                // OnChangeStrengthenEquipClick cause by removing the key; then both buttons are
                // hidden.
                int id = (int)SafeManager.Instance.Get("Role_Equip_ItemSelected_PackID", -1);
                if (id == -1)
                {
                    m_objectList[(int)eObjName.strengBtn].SetActive(false);
                    m_objectList[(int)eObjName.makeBtn].SetActive(false);
                  }
                else
                {
                    if (DC.GetEquip(id).canEnch)
                    {
                        m_objectList[(int)eObjName.strengBtn].SetActive(true);
                        m_objectList[(int)eObjName.makeBtn].SetActive(false);
                    }
                    else if (DC.GetEquip(id).canEvo)
                    {
                        m_objectList[(int)eObjName.makeBtn].SetActive(true);
                        m_objectList[(int)eObjName.strengBtn].SetActive(false);
                    }
                    else
                    {
                        m_objectList[(int)eObjName.strengBtn].SetActive(false);
                        m_objectList[(int)eObjName.makeBtn].SetActive(false);
                    }
                }
                break;
            case eRolePageType.Equip:
                m_objectList[(int)eObjName.equipBtn].SetActive(true);
                break;
        }
    }

    private void UpdateSellEquipCount()
    {
        // The counts and the expand limit are read from DC here, while OnExtendBagClick reads them
        // through DC.bagService.
        int currentCount = DC.currentPackCount;
        int maxCount = DC.packCount;
        // The expand button appears only on the strengthen page and only while the bag is below
        // its maximum size, so on the sell page it is always hidden here.
        bool _canExtend_ = ePageType == eRolePageType.StrengthenEquip && maxCount < DC.GetEquipBagMaxSpace() ? true : false;
        m_objectList[(int)eObjName.addBagBtn].SetActive(_canExtend_);

        string _comment_ = DC.GetGameText(eGameText.DIVIDE, currentCount, maxCount);
        // A full bag turns red; for example, 50 of 50 is shown in red, while 49 of 50 uses the
        // plain text.
        _comment_ = currentCount >= maxCount ? DC.GetGameText(eGameText.COLOR_RED, _comment_) : _comment_;
        if (ePageType == eRolePageType.SellEquip)
        {
            // Each page writes into the count group it made visible in SetupButtonTextAndEvent.
            ChangeText(_comment_, ref m_EquipCount1[(int)eEquipCount.equipNumText], false);
        }
        else
        {
            ChangeText(_comment_, ref m_EquipCount2[(int)eEquipCount.equipNumText], false);
        }
    }
    /// <summary>
    /// 根據頁面隱藏對應按鈕
    /// </summary>
    /// <param name="ePageType"></param>
    public void HideButton(eRolePageType ePageType)
    {
        // Each page hides only its own buttons; page types without a case are left as they are.
        switch (ePageType)
        {
            case eRolePageType.StrengthenEquip:
                m_objectList[(int)eObjName.strengBtn].SetActive(false);
                m_objectList[(int)eObjName.makeBtn].SetActive(false);
                break;
            case eRolePageType.BattleArray:
                m_objectList[(int)eObjName.makeBtn].SetActive(false);
                break;
            case eRolePageType.Equip:
                m_objectList[(int)eObjName.equipBtn].SetActive(false);
				m_objectList[(int)eObjName.sellbackBtn].SetActive(false);
                break;
            case eRolePageType.SellEquip:
				m_objectList[(int)eObjName.addBagBtn].SetActive(false);
				m_objectList[(int)eObjName.sellBtn].SetActive(false);
                break;
        }
    }

	/// <summary>
	/// 把所有按鈕隱藏 預設先全關掉  多的按鈕在打開
	/// </summary>
	private void HideAllButtons()
	{
		// Only the five action buttons are hidden; text, count and sellback objects keep their
		// state.
		m_objectList[(int)eObjName.equipBtn].SetActive(false);
        m_objectList[(int)eObjName.strengBtn].SetActive(false);
        m_objectList[(int)eObjName.makeBtn].SetActive(false);
        m_objectList[(int)eObjName.sellBtn].SetActive(false);
        m_objectList[(int)eObjName.addBagBtn].SetActive(false);
	}


    /// <summary>
    /// Switches from the strengthen page to the sell page: it stores the new page type, hides the
    /// player info and global buttons, starts an empty selection list, clears the selected pack id,
    /// and then switches to the choose view.
    /// </summary>
    public void OnChangeSellClick(int iValue)
    {
        SafeManager.Instance.Set("Role_Change_shell_Strengthens_back", false);
        DC.GetDialogController().ShowLoading(string.Empty);
        SafeManager.Instance.Set("Role_Page_Type", eRolePageType.SellEquip);
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_OpenOrClosePlayerInfo).ToString(), false);
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_OpenOrCloseGlobalButton).ToString(), false);
        // The key is first set to 0 and then replaced by an empty ArrayList, so readers such as
        // DoGetMethod and OnSellClick find a list.
        SafeManager.Instance.Set("Role_SellItem_Count", 0);
        ArrayList _alItem_ = new ArrayList();
        SafeManager.Instance.Set("Role_SellItem_Count", _alItem_);
        SafeManager.Instance.Remove("Role_Equip_ItemSelected_PackID");

		TeldatiaGUIManager.Instance.ChangeView("TChooseView", string.Empty, string.Empty, "Role", "V_Role__TChooseView", false, false);
		// The coroutine runs after the view change and uses the page type cached at DoStart, so
		// from the strengthen page it executes UI_Global_Role_Sell.
		TeldatiaThread.Start(CallBackToStrengthensorSell());

    }

    /// <summary>
    /// 強化Btn
    /// </summary>
    /// <param name="iValue"></param>
    public void OnChangeStrengthenEquipClick(int iValue)
    {
        // The same steps as OnChangeSellClick, but they store StrengthenEquip, so the sell page
        // returns to strengthening with an empty selection.
        SafeManager.Instance.Set("Role_Change_shell_Strengthens_back", false);
        DC.GetDialogController().ShowLoading(string.Empty);
        SafeManager.Instance.Set("Role_Page_Type", eRolePageType.StrengthenEquip);
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_OpenOrClosePlayerInfo).ToString(), false);
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_OpenOrCloseGlobalButton).ToString(), false);

        SafeManager.Instance.Set("Role_SellItem_Count", 0);
        ArrayList _alItem_ = new ArrayList();
        SafeManager.Instance.Set("Role_SellItem_Count", _alItem_);
        SafeManager.Instance.Remove("Role_Equip_ItemSelected_PackID");

		TeldatiaGUIManager.Instance.ChangeView("TChooseView", string.Empty, string.Empty, "Role", "V_Role__TChooseView", false, false);
		TeldatiaThread.Start(CallBackToStrengthensorSell());
    }

	IEnumerator CallBackToStrengthensorSell()
	{
		// The waits only delay the command; the coroutine goes on whether or not the key exists,
		// then removes it.
		if(!SafeManager.Instance.ContainsKey("Role_Change_shell_Strengthens")) yield return 0;
		SafeManager.Instance.Remove("Role_Change_shell_Strengthens");

		// The 0.1 second pause puts the view command one short delay after the view change made by
		// the caller.
		yield return new WaitForSeconds(0.1f);

        // The command opens the other page: a strengthen-page instance opens the sell view, and a
        // sell-page instance opens the strengthen view.
        switch (ePageType)
        {
            case eRolePageType.StrengthenEquip:
                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_Role_Sell).ToString());
                break;
            case eRolePageType.SellEquip:
                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_Role_Strengthens).ToString());
                break;
        }
	}
    /// <summary>
    /// 售出Btn
    /// </summary>
    /// <param name="iValue"></param>
    public void OnSellClick(int iValue)
    {
        ArrayList _alPackID_ = new ArrayList();
        ArrayList _alEquipType_ = new ArrayList();
        ArrayList _alEquipCount_ = new ArrayList();
        // Each entry of the selection list is a pack id passed to DC.GetEquip.
        ArrayList _alEquip_ = (ArrayList)SafeManager.Instance.Get("Role_SellItem_Count");
        int _Cost_ = 0;
        int _enchantPrice_ = 0;
        // Evolution material totals are kept per equipment part, so the part value used as an
        // index must be 0, 1 or 2.
        int[] _EvoTable_ = new int[3];
        bool _bHasIstinctive_ = false;
        string[] _EvoTableName_ = new string[3] { string.Empty, string.Empty, string.Empty };

        string _Power_ = DC.GetItemFormSoureData(500001).name;
        foreach (int _n_ in _alEquip_)
        {
            Equip _Equip_ = DC.GetEquip(_n_);

            _alPackID_.Add(_Equip_.pack_id);
            _alEquipType_.Add((byte)_Equip_.equip_parts);
            // Each equipment is sold as a single unit, so every count entry is 1.
            _alEquipCount_.Add((short)1);
            // Any selected equipment with quality type 2 or higher adds the extra warning text to
            // the confirmation dialog.
            if (_Equip_.detail.quality.qualityTypeID >= 2) _bHasIstinctive_ = true;
            //一個是靈力
            decimal vipEnchantPercent = (decimal)DC.vipService.GetEnchSumPercent();
            // The enchant refund is the equipment's enchant spending times the VIP percentage,
            // rounded up for each item before summing; for example, 1001 at 35 percent gives
            // 350.35, which becomes 351.
            decimal enchantPrice = (decimal)_Equip_.GetEnchMoneySum() * (vipEnchantPercent / 100);
            int addTotalpow = decimal.ToInt32(System.Math.Ceiling(enchantPrice));
            _enchantPrice_ += addTotalpow;
            _Cost_ += _Equip_.detail.sell;

            //必須進是進化消耗品
            _EvoTable_[(byte)_Equip_.equip_parts] += _Equip_.GetEvoItemSum();
            _EvoTableName_[(byte)_Equip_.equip_parts] = _Equip_.evoData.evoItemID.name;
        }

        string sEvoTableMessage = string.Empty;
        ItemData _itemInfo = DC.GetItemFormSoureData(500025);

        // The message is a run of "name amount#" pieces: the enchant refund when above zero, then
        // each part that has both a material name and a positive amount.
        if(_enchantPrice_ > 0)
        {
            sEvoTableMessage += _Power_ + " " + _enchantPrice_.ToString() + "#";
        }

        for (int i = 0; i < _EvoTableName_.Length; i++)
        {
            if(_EvoTableName_[i] != string.Empty && _EvoTable_[i] > 0)
            {
                string _color_ = string.Empty;
                // Part 0 is colored red, part 1 green and part 2 blue.
                switch (i)
                {
                    case 0:
                        _color_ = DC.GetGameText(eGameText.COLOR_RED);
                        break;
                    case 1:
                        _color_ = DC.GetGameText(eGameText.COLOR_GREEN2);
                        break;
                    case 2:
                        _color_ = DC.GetGameText(eGameText.COLOR_BULE);
                        break;
                }
                sEvoTableMessage += string.Format(_color_, _EvoTableName_[i]) + " " + _EvoTable_[i].ToString() + "#";
            }
        }

        // The three parallel arrays are stored for BagSellEquipCommand, which the dialog runs on
        // confirm; same index, same item.
        SafeManager.Instance.Set("Bag_Sell_Equip_ID_List", _alPackID_.ToArray(typeof(int)));
        SafeManager.Instance.Set("Bag_Sell_Equip_Type_List", _alEquipType_.ToArray(typeof(byte)));
        SafeManager.Instance.Set("Bag_Sell_Equip_Count_List", _alEquipCount_.ToArray(typeof(short)));

        // Both dialogs show the same reward text; they differ only in the last argument, which
        // carries the warning text when a high-quality item is selected.
        if(!_bHasIstinctive_)
        {
            DC.GetDialogController().ShowDialog(
                DC.GetGameText(eGameText.ITEM_RECYCLE_OK), // "道具回收",
                DC.GetGameText(eGameText.MSG_C_SELL_EQUIP_WILL_RECEIVE, DC.GetGameText(eGameText.COLOR_YELLOW, _itemInfo.name), _Cost_.ToString(), sEvoTableMessage, string.Empty),//"出售將會獲得{0} {1}{2}",
                DC.GetGameText(eGameText.CLOSE), // "關閉",
                string.Empty, //返回
                DC.GetGameText(eGameText.CONFIRM), // "確定",
                typeof(BagSellEquipCommand).ToString(),
                string.Empty);
        }
        else
        { 
        DC.GetDialogController().ShowDialog(
            DC.GetGameText(eGameText.ITEM_RECYCLE_OK), // "道具回收",
            DC.GetGameText(eGameText.MSG_C_SELL_EQUIP_WILL_RECEIVE, DC.GetGameText(eGameText.COLOR_YELLOW, _itemInfo.name), _Cost_.ToString(), sEvoTableMessage, string.Empty),//"出售將會獲得{0} {1}{2}",
            DC.GetGameText(eGameText.CLOSE), // "關閉",
            string.Empty, //返回
            DC.GetGameText(eGameText.CONFIRM), // "確定",
            typeof(BagSellEquipCommand).ToString(),
            DC.GetGameText(eGameText.MSG_C_SELL_EQUIP_TIPS));//effectText
        }
    }

	/// <summary>
	/// 裝備Btn
	/// </summary>
	/// <param name="iValue"></param>
	public void OnChangeEquipClick(int iValue)
	{
		// Blocks repeated requests until OnDCMessageHandler clears the flag.
		if(isWaitServer) return;
		isWaitServer = true;

		// 劇情提示文字
		NpcChatData mNpcData =  DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText);
		string sTipsString = (mNpcData == null) ? string.Empty : mNpcData.context;
		// 顯示讀取畫面與提示文字
		DC.GetDialogController().ShowLoading(sTipsString);

		int iPackIDPlayer = (int)SafeManager.Instance.Get( "Role_List_PackID");
		byte _B_equipOwner_ = 0;
		// The equipment cell type is read from "ChangeEquipPage" and cast to byte; it indexes the
		// partner's equipped pack ids to find what is being replaced.
		int _selectCellType_ = (int)SafeManager.Instance.Get("ChangeEquipPage");
		byte _B_cellType_ = (byte)_selectCellType_;

		Partner _temp_ = DC.GetPartner(iPackIDPlayer);
		int _I_equipBefore_ = _temp_.pack_equip_id[_B_cellType_];
		// Requires "Role_Selected_Equip" to hold an Equip; DoGetMethod shows the page's buttons
		// only when that key exists.
		int _I_equipAfter_ = ((Equip)SafeManager.Instance.Get("Role_Selected_Equip")).pack_id;

		// The command arguments are the partner pack id, an owner byte of 0, the cell type, the
		// old equipment pack id and the new one.
		ExceCommand(typeof(ChangeEquip).ToString(),
					new object[] { iPackIDPlayer, _B_equipOwner_, _B_cellType_, _I_equipBefore_, _I_equipAfter_ });
	}

	/// <summary>
	/// 擴充Btn
	/// </summary>
	/// <param name="iValue"></param>
	public void OnExtendBagClick(int iValue)
	{
		// Clicking at full size only logs a warning and opens no dialog.
		if(DC.bagService.packCount >= DC.bagService.GetEquipBagMaxSpace() )
		{
			TeldatiaDebug.LogWarning("Equip Bag is already MAX.");
			return;
		}

		// Expansion adds at most five slots and never goes past the maximum; with 40 slots and a
		// maximum of 42, the end index is 42 and the cost sums the prices of slots 40 and 41.
		int iEndPackIndex = Mathf.Min( DC.bagService.packCount + 5, DC.bagService.GetEquipBagMaxSpace() );
		int iEcoinCost = 0;
		for(int i = DC.bagService.packCount; i < iEndPackIndex; i++)
		{
			int iPackPrice = DC.bagService.EquipBag_GetPayCost(i);
			iEcoinCost += iPackPrice;
		}
		ItemData _itemInfo_ = DC.GetItemFormSoureData(500002);
		// The dialog only asks for confirmation; ExtendPackSpaceCommand does the expansion when it
		// is confirmed.
		DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.WHETHER_EXPANSION_EQUIP_SPACE)		// 擴充裝備空間？
                                            , DC.GetGameText(eGameText.EXPANSION_PACK_MESSAGE, iEndPackIndex - DC.packCount, iEcoinCost, _itemInfo_.name, DC.ecoin.ToString())	//物品將會提升背包\n增加{?}格空間{?}cions&您有{?}cions
											, DC.GetGameText(eGameText.BACK), string.Empty, DC.GetGameText(eGameText.CONFIRM)					// "返回" / "確認"
											, typeof(ExtendPackSpaceCommand).ToString());
	}

	/// <summary>
	/// 封包資料回來統一處理
	/// </summary>
	/// <param name="iMsgCode"></param>
	/// <param name="iSender"></param>
	/// <param name="iObject"></param>
	private void OnDCMessageHandler(int iMsgCode, string iSender, params object[] iObject)
	{
		// Messages 151 and 152 both release the equip guard, close the loading screen and redraw
		// the bag count; 136 only releases the guard and closes the loading screen; any other code
		// is ignored.
		if(iMsgCode == 151)
		{
			isWaitServer = false;
			
			DC.GetDialogController().CloseLoading();
			UpdateSellEquipCount();
        } else if (iMsgCode == 152)
        {
            isWaitServer = false;

            DC.GetDialogController().CloseLoading();
            UpdateSellEquipCount();
        }
        else if(iMsgCode == 136)
		{
			isWaitServer = false;
			DC.GetDialogController().CloseLoading();
		}
	}

	/// <summary>
	/// 轉換裝備列表數量文字
	/// </summary>
	/// <param name="inStr"></param>
	/// <returns></returns>
	private int GetEquipNumFromString(string inStr) {
		// Maps the names of the count group's children to eEquipCount slots for the FindGameObject
		// calls in DoStart.
		switch (inStr) {
		case "equipNumName":
			return (int)eEquipCount.equipNumName;
		case "equipNumText":
			return (int)eEquipCount.equipNumText;
		default:
			return (int)eEquipCount.None;
		}
	}
	#endregion

	#region > ..........::::::::::[[ Protected ]]::::::::::.......... <
	/// <summary>
	/// 把字串轉成 enum eObjName, 如果沒有定義就回傳 -1
	/// </summary>
	protected override int GetEnumFromString(string inStr) {
        // Every case string must match an eObjName member name exactly; any other child name
        // returns -1 (None).
        switch (inStr) {
                case "equipBtn":
                    return (int)eObjName.equipBtn;
                case "equipBtnText":
                    return (int)eObjName.equipBtnText;
                case "equipBtnTextShadow":
                    return (int)eObjName.equipBtnTextShadow;

                case "strengBtn":
                    return (int)eObjName.strengBtn;
                case "strengBtnText":
                    return (int)eObjName.strengBtnText;
                case "strengBtnTextShadow":
                    return (int)eObjName.strengBtnTextShadow;

                case "makeBtn":
                    return (int)eObjName.makeBtn;
                case "makeBtnText":
                    return (int)eObjName.makeBtnText;
                case "makeBtnTextShadow":
                    return (int)eObjName.makeBtnTextShadow;

                case "sellBtn":
                    return (int)eObjName.sellBtn;
                case "sellBtnText":
                    return (int)eObjName.sellBtnText;
                case "sellBtnTextShadow":
                    return (int)eObjName.sellBtnTextShadow;

                case "addBagBtn":
                    return (int)eObjName.addBagBtn;
                case "addBagBtnText":
                    return (int)eObjName.addBagBtnText;
                case "addBagBtnTextShadow":
                    return (int)eObjName.addBagBtnTextShadow;

                case "equipNum":
                    return (int)eObjName.equipNum;
                case "equipNum2":
                    return (int)eObjName.equipNum2;
                case "chooseNum":
                    return (int)eObjName.chooseNum;
                case "numText":
                    return (int)eObjName.numText;
                case "num":
                    return (int)eObjName.num;

                case "sellbackBtn":
                    return (int)eObjName.sellbackBtn;
                case "sellbackBtnText":
                    return (int)eObjName.sellbackBtnText;
                case "sellbackBtnTextShadow":
                    return (int)eObjName.sellbackBtnTextShadow;

				default:
					return (int)eObjName.None;
            }
	}
	#endregion
}
