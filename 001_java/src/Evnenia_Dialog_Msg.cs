/*
 * Builds and sizes a message dialog from a MsgMember stored in SafeManager under "DialogMember".
 * DoStart binds named child objects into ObjectList through GetEnumFromString. ObjectSetting then
 * writes the texts, chooses between a single confirm button and a yes/no pair, attaches button
 * commands and starts icon-loading coroutines. GetViewSetting resizes the layers from the text
 * line counts and sorts them. It runs either directly or from an icon-load callback, and the
 * viewSettingDone flag keeps it from running more than once. DoDestroy clears the dialog flag and
 * asks DialogModule to close.
 */
using UnityEngine;
using System.Collections.Generic;

public class Evnenia_Dialog_Msg : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Each value is an index into ObjectList and MAX sets the array size. A new child therefore
    /// needs a value below MAX and a matching case in GetEnumFromString.
    /// </summary>
    public enum eObjName
    {
        None = -1,

        title = 0,
        content = 1,
		tipcontent = 2,
        yesBtn = 3,
        yesBtnText = 4,
        yesBtnTextShadow = 5,

        noBtn = 6,
        noBtnText = 7,
        noBtnTextShadow = 8,

        confirmBtn = 9,
        confirmBtnText = 10,
        confirmBtnTextShadow = 11,

        msgbg = 12,

        V_Global_MessageAll = 13,
		L_Global_MsgBtn = 14,
		L_Global_MsgInfo = 15,
		L_Global_MsgTipInfo =16,
		L_Global_TitleInfo = 17,
		
		itemIcon = 18,
		qualityFrame = 19,
		iconNameText = 20,
		iconBase = 21,
		close = 22,
		itemIconFile = 23,
		
		content2 = 24,
		
		itemBuyIcon = 25,
		iText = 26,
		econIconFile = 27,
		econBuyIcon = 28,
		eText = 29,
		
		Newhand_title = 30,
		Newhand_icon = 31,

        MAX = 32
    }
	
    /// <summary>
    /// When AttentionData equals this marker, DoStart skips binding and filling entirely. DoDestroy
    /// then also sends the close message without its extra false argument.
    /// </summary>
    private const string checkStr = "EMPTY";

    /// <summary>
    /// Slots are filled by FindGameObject in DoStart. Icon-load callbacks may later replace a slot
    /// with the object that ChangeIconList returns.
    /// </summary>
    public GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];
	/// <summary>
	/// These layout components are fetched afresh in GetViewSetting and only used there.
	/// </summary>
	private TeldatiaViewBase def_All_V;
    private TeldatiaLayerBase def_MsgBtn_L;
    private TeldatiaLayerBase def_MsgInfo_L;
    private TeldatiaLayerBase def_MsgTipInfo_L;
    private TeldatiaLayerBase def_MsgTitleInfo_L;

    private static Dictionary<string, int> GetEnumFromStringCache;

    /// <summary>
    /// Set on the first line of GetViewSetting. Icon callbacks check it, so a later callback does
    /// not repeat the layout.
    /// </summary>
    private bool viewSettingDone = false;
	
    /// <summary>
    /// Maps a child object's name to its ObjectList slot and returns -1 (None) for any other name.
    /// The child name "Global_IconBase" maps to iconBase, so names and enum members do not always
    /// match.
    /// </summary>
    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "title": return (int)eObjName.title;
            case "content": return (int)eObjName.content;
            case "yesBtn": return (int)eObjName.yesBtn;
            case "yesBtnText": return (int)eObjName.yesBtnText;
            case "yesBtnTextShadow": return (int)eObjName.yesBtnTextShadow;

            case "noBtn": return (int)eObjName.noBtn;
            case "noBtnText": return (int)eObjName.noBtnText;
            case "noBtnTextShadow": return (int)eObjName.noBtnTextShadow;

            case "confirmBtn": return (int)eObjName.confirmBtn;
            case "confirmBtnText": return (int)eObjName.confirmBtnText;
            case "confirmBtnTextShadow": return (int)eObjName.confirmBtnTextShadow;

            case "msgbg": return (int)eObjName.msgbg;
			case "tipcontent": return (int)eObjName.tipcontent;

            case "V_Global_MessageAll": return (int)eObjName.V_Global_MessageAll;		
			case "L_Global_MsgBtn": return (int)eObjName.L_Global_MsgBtn;
			case "L_Global_MsgInfo": return (int)eObjName.L_Global_MsgInfo;
			case "L_Global_MsgTipInfo": return (int)eObjName.L_Global_MsgTipInfo;
			case "L_Global_TitleInfo": return (int)eObjName.L_Global_TitleInfo;
				
			case "itemIcon": return (int)eObjName.itemIcon;
			case "qualityFrame": return (int)eObjName.qualityFrame;
			case "iconNameText": return (int)eObjName.iconNameText;
			case "Global_IconBase": return (int)eObjName.iconBase;
			case "close": return (int)eObjName.close;
			case "itemIconFile": return (int)eObjName.itemIconFile;
				
			case "content2": return (int)eObjName.content2;
			case "itemBuyIcon": return (int)eObjName.itemBuyIcon;
			case "iText": return (int)eObjName.iText;
			case "econIconFile": return (int)eObjName.econIconFile;
			case "econBuyIcon": return (int)eObjName.econBuyIcon;
			case "eText": return (int)eObjName.eText;
				
			case "Newhand_title": return (int)eObjName.Newhand_title;
			case "Newhand_icon": return (int)eObjName.Newhand_icon;

            default: return (int)eObjName.None;
        }
    }
	
    /// <summary>
    /// SetUpData must run first because AttentionData and myGameObject, used below, come from it.
    /// SetDialogOn(true) runs even for the "EMPTY" case and is paired with SetDialogOn(false) in
    /// DoDestroy.
    /// </summary>
    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        SetUpData(datacenter, attentionData, targetObject);

        //if the data is not empty , then use it .
        if (AttentionData != checkStr)
        {
            // Must precede ObjectSetting, since every ObjectList slot read there is filled here.
            FindGameObject(ref ObjectList, myGameObject, null);
            ObjectSetting();
        }
        TeldatiaGUIManager.Instance.SetDialogOn(true);
    }

    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
    }

    /// <summary>
    /// Requires content and tipcontent to already hold their text, because the sizing comes from
    /// their line counts. Example with view height H, per-line height 20, 4 content lines and 3 tip
    /// lines: the total of 7 is not below 6, so the background's y scale becomes (H+20)/H and the
    /// view height becomes (H+20) times the screen y rate.
    /// </summary>
    public void GetViewSetting()
    {
        viewSettingDone = true;
        float PerH = 20;
        int maxCount = 6;
        int info1Cout = ObjectList[(int)eObjName.content].GetComponent<TeldatiaUIText>().GetLineCount();
        int info2Cout = ObjectList[(int)eObjName.tipcontent].GetComponent<TeldatiaUIText>().GetLineCount();

        this.def_All_V = null;
        this.def_MsgBtn_L = null;
        this.def_MsgInfo_L = null;
        this.def_MsgTipInfo_L = null;
        this.def_MsgTitleInfo_L = null;
		
        this.def_All_V = ObjectList[(int)eObjName.V_Global_MessageAll].GetComponent<TeldatiaViewBase>();
        this.def_MsgBtn_L = ObjectList[(int)eObjName.L_Global_MsgBtn].GetComponent<TeldatiaLayerBase>();
        this.def_MsgInfo_L = ObjectList[(int)eObjName.L_Global_MsgInfo].GetComponent<TeldatiaLayerBase>();
        this.def_MsgTipInfo_L = ObjectList[(int)eObjName.L_Global_MsgTipInfo].GetComponent<TeldatiaLayerBase>();
        this.def_MsgTitleInfo_L = ObjectList[(int)eObjName.L_Global_TitleInfo].GetComponent<TeldatiaLayerBase>();
        // The 20 above is overwritten by the info layer's own height. It must be read here, before
        // the info layer's height is multiplied further down.
        PerH = def_MsgInfo_L.height;
		
        //set up  text height.
        if (info1Cout + info2Cout < maxCount)
        {
            // Six lines or fewer fit the base layout, so the view height is only scaled by the
            // screen rate.
            def_All_V.height = def_All_V.height * TeldatiaGUIManager.Instance.GetScreenRate().y;
        }
        else
        {
            // Each line beyond six adds PerH to the height. The background is stretched by the
            // same ratio so it matches the grown view.
            ObjectList[(int)eObjName.msgbg].transform.localScale = new Vector3(1, (def_All_V.height + PerH * (info1Cout + info2Cout - maxCount)) / def_All_V.height, 1);
            def_All_V.height = (def_All_V.height + PerH * (info1Cout + info2Cout - maxCount)) * TeldatiaGUIManager.Instance.GetScreenRate().y;
        }

        def_MsgBtn_L.height = def_MsgBtn_L.height * TeldatiaGUIManager.Instance.GetScreenRate().y;
        // The info and tip layers grow with their line counts, so text with zero lines gives a
        // zero-height layer.
        def_MsgInfo_L.height = def_MsgInfo_L.height * info1Cout * TeldatiaGUIManager.Instance.GetScreenRate().y;
        def_MsgTipInfo_L.height = def_MsgTipInfo_L.height * info2Cout * TeldatiaGUIManager.Instance.GetScreenRate().y;
        def_MsgTitleInfo_L.height = def_MsgTitleInfo_L.height * TeldatiaGUIManager.Instance.GetScreenRate().y;

        // The layers are handed to LayerSorting in a fixed order: buttons, title, info, then tip.
        def_All_V.layers = new GameObject[4];
        def_All_V.layers[0] = ObjectList[(int)eObjName.L_Global_MsgBtn];
        def_All_V.layers[1] = ObjectList[(int)eObjName.L_Global_TitleInfo];
        def_All_V.layers[2] = ObjectList[(int)eObjName.L_Global_MsgInfo];
        def_All_V.layers[3] = ObjectList[(int)eObjName.L_Global_MsgTipInfo];

        def_All_V.LayerSorting();
        
		myGameObject.SendMessage(EffectStatus.ButtonOver.ToString());
    }
	
    /// <summary>
    /// Needs a MsgMember under "DialogMember" before DoStart. The "as" cast gives null for any
    /// other stored type.
    /// </summary>
    public void ObjectSetting()
    {
        MsgMember _member = SafeManager.Instance.Get("DialogMember", null) as MsgMember;
        if (_member.isUseCancel)
        {
            ObjectList[(int)eObjName.close].SetActive(true);
            // The handler disables the button's collider on release, so the button can only be
            // used once per dialog.
            ObjectList[(int)eObjName.close].AddComponent<OnButtonUpDelegateBtnLogic>().OnButtonUpHandle +=()=>
            {
    			if (ObjectList[(int)eObjName.close].GetComponent<Collider>())
				{
					ObjectList[(int)eObjName.close].GetComponent<Collider>().enabled = false;
				}
            };
        }
        else
        {
            ObjectList[(int)eObjName.close].SetActive(false);
        }
        TeldatiaDebug.LogWarning(_member.ToString());

        // With no title the whole title layer is hidden, although it stays in the layer list that
        // GetViewSetting sorts.
        if (_member.title != string.Empty && _member.title != string.Empty)
        {
            ChangeText(_member.title, ref ObjectList[(int)eObjName.title]);
        }
        else
        {
            ObjectList[(int)eObjName.L_Global_TitleInfo].SetActive(false);
        }
        // Only logs the error; filling continues with both content slots left untouched.
        if(string.IsNullOrEmpty(_member.content) && string.IsNullOrEmpty(_member.content2)){
            TeldatiaDebug.LogError("targetMsg.content  & content2  = Null~~~~~~~");
        }
        if (!string.IsNullOrEmpty(_member.content))
        {
            ChangeText(_member.content, ref ObjectList[(int)eObjName.content]);
        }
        if (!string.IsNullOrEmpty(_member.content2))
        {
            ChangeText(_member.content2, ref ObjectList[(int)eObjName.content2]);
        }
        //buy source 
        if (_member.sourceNotEnoughNum != 0)
        {
            // Joins the "not enough" text with the missing amount in red, then loads the source
            // item's small icon into itemBuyIcon.
            string _buySourceInfo = DC.GetGameText(eGameText.NOT_ENOUGH_SOMETHING) + DC.GetGameText(eGameText.COLOR_RED, _member.sourceNotEnoughNum);
			ChangeText(_buySourceInfo, ref ObjectList[(int)eObjName.iText]);
			ItemData _iteData = DC.GetItemFormSoureData(_member.sourceNotEnough_id);
            // ChangeIconList writes loaded objects back into this array. The callback then copies
            // them into ObjectList.
            GameObject[] ItemBuyIconObjList = { ObjectList[(int)eObjName.itemBuyIcon] };
            TeldatiaThread.Start(ChangeIconList(new string[]{ _iteData.assetLittleIcon }, ItemBuyIconObjList, true, () =>
            {
                ObjectList[(int)eObjName.itemBuyIcon] = ItemBuyIconObjList[0];
            }));
        }
        //magic buy source 
        if (_member.supplyEcoinNum != 0)
        {
            // The amount is shown in red only when DC.ecoin is below it. For example, with 50
            // owned and 80 needed, "80" is red; with 100 owned it is plain.
            string _buySourceInfo = DC.GetGameText(eGameText.AGIO, (DC.ecoin >= _member.supplyEcoinNum? _member.supplyEcoinNum.ToString():DC.GetGameText(eGameText.COLOR_RED,_member.supplyEcoinNum)));
			ChangeText(_buySourceInfo, ref ObjectList[(int)eObjName.eText]);
            GameObject[] ItemBuyIconObjList = { ObjectList[(int)eObjName.econBuyIcon] };
            // This callback is empty, so the econBuyIcon slot keeps its original object.
            TeldatiaThread.Start(ChangeIconList(new string[]{ DC.GetItemFormSoureData(500002).assetLittleIcon }, ItemBuyIconObjList, true, () =>
            {
            }));
        }
        
		ChangeText(_member.tip_content, ref ObjectList[(int)eObjName.tipcontent]);
        // No confirm text means a single confirm button showing cancelText and running cancelCMD.
        // Otherwise a yes/no pair is shown, with yes taking buttonText and buttonCmd and no taking
        // cancelText and cancelCMD.
        if (_member.buttonText.Length <= 0)
        {
            ObjectList[(int)eObjName.yesBtn].SetActive(false);
            ObjectList[(int)eObjName.noBtn].SetActive(false);
            ObjectList[(int)eObjName.confirmBtn].SetActive(true);

            ChangeText(_member.cancelText, ref ObjectList[(int)eObjName.confirmBtnText]);
            ChangeText(_member.cancelText, ref ObjectList[(int)eObjName.confirmBtnTextShadow]);
                // With an empty cancelCMD the confirm button gets no command component.
                if (_member.cancelCMD != string.Empty)
                {
                    ObjectList[(int)eObjName.confirmBtn].AddComponent<ButtonExternBase>().command = _member.cancelCMD;
                    ObjectList[(int)eObjName.confirmBtn].AddComponent<OnButtonUpDelegateBtnLogic>().OnButtonUpHandle +=()=>
                    {
		    			if (ObjectList[(int)eObjName.confirmBtn].GetComponent<Collider>())
						{
							ObjectList[(int)eObjName.confirmBtn].GetComponent<Collider>().enabled = false;
						}
                    };
                }
        }
        else
        {
            ObjectList[(int)eObjName.yesBtn].SetActive(true);
            ObjectList[(int)eObjName.noBtn].SetActive(true);
            ObjectList[(int)eObjName.confirmBtn].SetActive(false);


            ChangeText(_member.cancelText, ref ObjectList[(int)eObjName.noBtnText]);
            ChangeText(_member.cancelText, ref ObjectList[(int)eObjName.noBtnTextShadow]);

            ChangeText(_member.buttonText, ref ObjectList[(int)eObjName.yesBtnText]);
            ChangeText(_member.buttonText, ref ObjectList[(int)eObjName.yesBtnTextShadow]);


            if (_member.buttonCmd != string.Empty)
            {
                // ButtonExternBase carries the command. The release handler then disables the
                // collider, so the command fires at most once.
                ObjectList[(int)eObjName.yesBtn].AddComponent<ButtonExternBase>().command = _member.buttonCmd;
                ObjectList[(int)eObjName.yesBtn].AddComponent<OnButtonUpDelegateBtnLogic>().OnButtonUpHandle +=()=>
                {
		    		if (ObjectList[(int)eObjName.yesBtn].GetComponent<Collider>())
					{
						ObjectList[(int)eObjName.yesBtn].GetComponent<Collider>().enabled = false;
					}
                };
            }
            if (_member.cancelCMD != string.Empty)
            {
                ObjectList[(int)eObjName.noBtn].AddComponent<ButtonExternBase>().command = _member.cancelCMD;
                ObjectList[(int)eObjName.noBtn].AddComponent<OnButtonUpDelegateBtnLogic>().OnButtonUpHandle +=()=>
                {
		    		if (ObjectList[(int)eObjName.noBtn].GetComponent<Collider>())
					{
						ObjectList[(int)eObjName.noBtn].GetComponent<Collider>().enabled = false;
					}
                };
            }
        }

        if (_member.iconNameText != string.Empty)
        {
            ChangeText(_member.iconNameText, ref ObjectList[(int)eObjName.iconNameText]);
        }
        else
        {
            ObjectList[(int)eObjName.iconNameText].SetActive(false);
        }
        // The icon and its quality frame load in one call. The layout waits for the callback so it
        // is measured after the icons are placed.
        if (_member.itemIcon != string.Empty)
        {
            GameObject[] ItemIconObjList = { ObjectList[(int)eObjName.itemIcon], ObjectList[(int)eObjName.qualityFrame] };
            TeldatiaThread.Start(ChangeIconList(new string[]{ _member.itemIcon, _member.qualityFrame }, ItemIconObjList, false, () =>
            {
                ObjectList[(int)eObjName.itemIcon] = ItemIconObjList[0];
                ObjectList[(int)eObjName.qualityFrame] = ItemIconObjList[1];
                if (!viewSettingDone)
                {
                    GetViewSetting();
                }
            }));
			ObjectList[(int)eObjName.iconBase].SetActive(true);
        }
        else
        {
            ObjectList[(int)eObjName.itemIcon].SetActive(false);
            ObjectList[(int)eObjName.qualityFrame].SetActive(false);
			ObjectList[(int)eObjName.iconBase].SetActive(false);
            // With no item icon the layout runs at once, and a later Newhand_icon callback then
            // skips it.
            GetViewSetting();
        }
        
        //get function .
        if(_member.newFunctionName != string.Empty){
            ChangeText(_member.newFunctionName, ref ObjectList[(int)eObjName.Newhand_title]);
        }else{
             ObjectList[(int)eObjName.Newhand_title].SetActive(false);
        }
        
        if(_member.FunctionIconAsset != string.Empty){
            GameObject[] ItemIconObjList1 = { ObjectList[(int)eObjName.Newhand_icon]  };
            TeldatiaThread.Start(ChangeIconList(new string[]{ _member.FunctionIconAsset}, ItemIconObjList1, false, () =>
            {
                ObjectList[(int)eObjName.Newhand_icon] = ItemIconObjList1[0];
                // Loading a function icon runs the layout pass only if it has not run yet.
                if (!viewSettingDone)
                {
                    GetViewSetting();
                }
            }));
        }
    }
	
    public void GetViewSize()  //no used.
    {
    }
	
    /// <summary>
    /// Clears the dialog flag set in DoStart before sending the close message.
    /// </summary>
    public void DoDestroy()
    {
        TeldatiaGUIManager.Instance.SetDialogOn(false);
        if (AttentionData == checkStr)  {
            TeldatiaModuleManager.Instance.SendMessage(typeof(DialogModule).ToString(), (int)DialogModule.MethodType.CloseDailog);
        }else{
            TeldatiaModuleManager.Instance.SendMessage(typeof(DialogModule).ToString(), (int)DialogModule.MethodType.CloseDailog, false);
        }

        // The flag is read with a false default and removed once used, so each setting of it
        // triggers the show-off animation only once.
        if(SafeManager.Instance != null && (bool)SafeManager.Instance.Get("OpenDialogByShowOff",false)){
            SafeManager.Instance.Remove("OpenDialogByShowOff");
            TeldatiaModuleManager.Instance.SendMessage(typeof(DataModule).ToString(), (int)DataModule.MethodType.PlayShowOffViewAnimation);
        }
    }
}
