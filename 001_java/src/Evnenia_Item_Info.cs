/*
 * Shows one backpack entry. The slot number on the target's TeldatiaExtenGameItemBase, combined
 * with the page in "BE_ItemPage", picks one Item out of the shared "BE_Items" array at five items
 * per page. SetObject fills the name and count, and for Box items it shows the use/open button and
 * sets up the review and use button logic. The icon is loaded separately in DoGetMethod and
 * retried on each call until ChangeIcon succeeds. A BagChangeItemDone message re-runs SetObject;
 * DoStart subscribes to it and DoDestroy unsubscribes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Evnenia_Item_Info : Evnenia_Base_Display, IDataCenterAdhesives
{
    public enum eObjName
    {
        None = -1,

        iconField,
        name,
        number,
        yesBtn, //購買確認按鈕
        btnText,
        btnTextShadow,
        Global_IconBase,
        listBtn, //回商品一覽按鈕

        MAX
    }
    /// <summary>
    /// Indexed by eObjName and filled in DoStart by FindGameObject through GetEnumFromString.
    /// </summary>
    public GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];

    private Item nowItem;
    /// <summary>
    /// -1 means no slot number has been read yet, or the entry carries none.
    /// </summary>
    private int nowNum = -1;
    /// <summary>
    /// While true, each DoGetMethod call tries to load the icon of nowItem.
    /// </summary>
    private bool _changeIconNow = false;
    private static Dictionary<string, int> _stringToEnumObjName = null;

    /// <summary>
    /// 取得GameObject Enum值
    /// </summary>
    /// <param name="iObjectName">遊戲物件名稱</param>
    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "iconField":
                return (int)eObjName.iconField;
            case "name":
                return (int)eObjName.name;
            case "number":
                return (int)eObjName.number;
            case "yesBtn":
                return (int)eObjName.yesBtn;
            case "btnText":
                return (int)eObjName.btnText;
            case "btnTextShadow":
                return (int)eObjName.btnTextShadow;
            case "Global_IconBase":
                return (int)eObjName.Global_IconBase;
            case "listBtn":
                return (int)eObjName.listBtn;
        }

        return (int)eObjName.None;
    }
    public bool changeIconNow
    {
        get
        {
            return _changeIconNow;
        }
        set
        {
            _changeIconNow = value;
        }
    }
    #region override
    /// IDataCenterAdhesive 實作
    public void DoStart(GameObject targetObject, System.Object datacenter, string attentionData)
    {
        base.SetUpData(datacenter, attentionData, targetObject);
        // Subscribed so the entry refreshes after an item count change; DoDestroy
        // unsubscribes.
        DC.OnMessageHandle += DataModuleMsgHandle;
        base.FindGameObject(ref this.ObjectList, TargetObject);

        // Set before SetObject so the next DoGetMethod call loads the icon of the item that
        // SetObject selects.
        this.changeIconNow = true;
        SetObject();
    }
    /// <summary>
    /// Evnenia_Item_List calls this on every entry once the list has created them, so that each
    /// entry re-reads its item and reloads its icon for the current page.
    /// </summary>
    public void ChangeIconAndData()
    {
        this.changeIconNow = true;
        SetObject();
    }
    // 取得所需的外部值
    public void DoGetMethod(GameObject targetObject, System.Object datacenter, string attentionData)
    {
        // With no item selected, the flag is cleared so that no load is retried.
        if (nowItem != null)
        {
            if (changeIconNow)
            {
                // If ChangeIcon returns false, the flag stays set and the load is tried again on
                // the next call.
                bool _tempcheck = ChangeIcon(nowItem.detail.assetLittleIcon, ref ObjectList[(int)eObjName.iconField]);
                if (_tempcheck)
                {
                    changeIconNow = false;
                }
            }
        }
        else
        {
            changeIconNow = false;
        }
    }

    public void DoDestroy()
    {
        DC.OnMessageHandle -= DataModuleMsgHandle;
    }
    #endregion Override
    
    public void SetObject()
    {
        if (TargetObject != null)
        {
            // The target must carry TeldatiaExtenGameItemBase; its num is the slot on the page,
            // from 0 to 4.
            this.nowNum = TargetObject.GetComponent<TeldatiaExtenGameItemBase>().num;
            if (nowNum != -1)
            {
                // The item index is page times 5 plus slot. For example, page 2 slot 3 gives 13,
                // which must be below the length of "BE_Items".
                int _nowPage = (int)SafeManager.Instance.Get("BE_ItemPage");
                if ((_nowPage * 5 + nowNum) < (int)((SafeManager.Instance.Get("BE_Items") as Item[]).Length))
                {
                    // If the index is negative, nowItem keeps the item from an earlier call.
                    if (((_nowPage * 5) + nowNum) >= 0)
                    {
                        this.nowItem = (SafeManager.Instance.Get("BE_Items") as Item[])[(_nowPage * 5) + nowNum] as Item;
                    }
                    if (nowItem != null)
                    {
                        this.ChangeText(this.nowItem.detail.name, ref this.ObjectList[(int)eObjName.name], false);
                        this.ChangeText(this.nowItem.amount.ToString(), ref this.ObjectList[(int)eObjName.number], false);
                        bool isOpen = false;
                        // Only Box items show the button. When openEffectType is 1 the label reads
                        // OPEN_BOX; any other value reads USE.
                        if (this.nowItem.detail.type == (int)ItemSource.ItemType.Box)
                        {
                            isOpen = true;
                            string tempString = string.Empty;
                            if (this.nowItem.detail.openEffectType == 1)
                            {
                                tempString = DC.GetGameText(eGameText.OPEN_BOX);
                            }
                            else
                            {
                                tempString = DC.GetGameText(eGameText.USE);
                            }
                            // The same text goes to both the label and its shadow so the two stay
                            // matched.
                            this.ChangeText(tempString, ref this.ObjectList[(int)eObjName.btnText], false);
                            this.ChangeText(tempString, ref this.ObjectList[(int)eObjName.btnTextShadow], false);//0526 新增外框
                        }
                        else
                        {
                            isOpen = false;
                        }
                        this.ObjectList[(int)eObjName.yesBtn].SetActive(isOpen);
                        this.ObjectList[(int)eObjName.btnText].SetActive(isOpen);
                        this.ObjectList[(int)eObjName.btnTextShadow].SetActive(isOpen);//0526 新增外框
                        // For boxes, the review logic also gets the USE text and the open flag;
                        // other items get only the item and the backpack function.
                        OpenReviewBtnLogic _reviewLogic = TargetObject.GetComponent<OpenReviewBtnLogic>();
                        _reviewLogic.Target = OpenReviewBtnLogic.eTarget.GoToItemReview;
                        if (isOpen)
                        {
                            _reviewLogic.SetObjects(new object[] { nowItem, eSubFunction.Backpack, eGameText.USE, isOpen });
                        }
                        else
                        {
                            _reviewLogic.SetObjects(new object[] { nowItem, eSubFunction.Backpack });
                        }

                        //處理ObjectList[(int)eObjName.yesBtn]的使用按鈕(使用道具案按鈕)
                        ItemReviewBtnLogic _ReviewBtnLogic = null;
                        // An existing ItemReviewBtnLogic is reused, so repeated SetObject calls do
                        // not stack several components on the button.
                        if (!ObjectList[(int)eObjName.yesBtn].GetComponent<ItemReviewBtnLogic>())
                        {
                            _ReviewBtnLogic = ObjectList[(int)eObjName.yesBtn].AddComponent<ItemReviewBtnLogic>();
                        }
                        else
                        {
                            _ReviewBtnLogic = ObjectList[(int)eObjName.yesBtn].GetComponent<ItemReviewBtnLogic>();
                        }
                        _ReviewBtnLogic.Target = ItemReviewBtnLogic.eTarget.Bag;
                        _ReviewBtnLogic.Item = nowItem;
                    }
                }
            }
        }
    }

    public void DataModuleMsgHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        //訊息碼150 改變道具類別數量完成
        if (iMsgCode == (int)eMsgMun.BagChangeItemDone)
        {
            // Rebuilds the entry from "BE_Items" and "BE_ItemPage" as they stand when the message
            // arrives.
            SetObject();
        }
    }

    public void ObjectSwitch(bool s)
    {
        // Every slot of ObjectList must be filled; a null entry would throw here.
        foreach (GameObject g in ObjectList)
        {
            g.SetActive(s);
        }
    }
}
