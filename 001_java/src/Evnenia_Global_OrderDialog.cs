/*
 * Opens the sort dialog for equipment or soul lists, choosing between them by the SafeManager
 * entry "Global_Order_Type". DoStart attaches an OrderListSetting component to the root and fills
 * it with eight option labels, ascending and descending labels and an initial selection. It also
 * registers SetupOrderFinished as the component's callback. When a choice is made, the option
 * index and direction are packed into one int and saved to player prefs under the page type name
 * plus "_Order". The soul path reads that value back to restore the last choice; the equipment
 * path always passes 1 and 0.
 */
using UnityEngine;
using System;

/// <summary>
/// 排序視窗
/// </summary>
public class Evnenia_Global_OrderDialog : Evnenia_Base_Display, IDataCenterAdhesives
{
    #region Vars
    public enum eObjName
    {
        None = -1,
        close,
        name,
        btn_Group,
        btn_0,
        btn_1,
        btn_2,
        btn_3,
        btn_4,
        btn_5,
        btn_6,
        btn_7,
        btn_8,
        btn_Up,
        btn_Down,
        UpDown_Group,
        MAX
    }
    /// <summary>
    /// Added to the root in DoStart. It receives the labels and reports the chosen index and
    /// direction through SetOrderFinished.
    /// </summary>
    private OrderListSetting order_setting;
    private enumOrderType orderType;
    protected GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];
    #endregion

    #region - 啟動 -
    public void DoStart(GameObject iTargetObject, System.Object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter, iAttentionData, iTargetObject);
        FindGameObject(ref m_objectList, iTargetObject);
        
        order_setting = TargetObject.AddComponent<OrderListSetting>() as OrderListSetting;
        order_setting.SetOrderFinished = SetupOrderFinished;
        
        // Types other than Equip and Soul set up no labels and no title, and SetupOrderFinished
        // then saves nothing for None.
        orderType = (enumOrderType)SafeManager.Instance.Get("Global_Order_Type");
        
        switch (orderType)
        {
            case enumOrderType.Equip:
                SetupEquipOrderText();
                ChangeText(DC.GetGameText(eGameText.SELECT_SORT_TYPE), ref m_objectList[(int)eObjName.name]);
                break;
            case enumOrderType.Soul:
                SetupSoulOrderText();
                ChangeText(DC.GetGameText(eGameText.SELECT_SORT_TYPE), ref m_objectList[(int)eObjName.name]);
                break;
            default:
                break;
        }
        
        // DontRequireReceiver lets the ButtonOver message pass silently when no component on the
        // root handles it.
        TargetObject.SendMessage(EffectStatus.ButtonOver.ToString(), SendMessageOptions.DontRequireReceiver);
    }

    public void DoGetMethod(GameObject iTargetObject, System.Object iDataCenter, string iAttentionData) { }
    #endregion
    #region - 結束 -
    public void DoDestroy() { }
    #endregion
    #region - Event -
    private void OnDCMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {

    }
    #endregion

    #region - 設定裝備排序文字 -
    private void SetupEquipOrderText()
    {
        //取得裝備裡面的子類
        eRolePageType pageType = (eRolePageType)SafeManager.Instance.Get("Role_Page_Type");
        eRoleEquipSelectedType type = eRoleEquipSelectedType.None;
        // The selected equipment category is read from a different SafeManager key for each page
        // type. A page without its key leaves the category at None, and the method returns without
        // labels.
        if (pageType == eRolePageType.StrengthenEquip && SafeManager.Instance.ContainsKey("BE_Strengthens_Type"))
        {
            type = (eRoleEquipSelectedType)SafeManager.Instance.Get("BE_Strengthens_Type");
        }
        else if (pageType == eRolePageType.BattleArray && SafeManager.Instance.ContainsKey("BE_EvoMake_Type"))
        {
            type = (eRoleEquipSelectedType)SafeManager.Instance.Get("BE_EvoMake_Type");
        }
        else if (pageType == eRolePageType.SellEquip && SafeManager.Instance.ContainsKey("BE_SellEquip_Type"))
        {
            type = (eRoleEquipSelectedType)SafeManager.Instance.Get("BE_SellEquip_Type");
        }
        else if (pageType == eRolePageType.Equip && SafeManager.Instance.ContainsKey("ChangeEquipPage"))
        {
            type = (eRoleEquipSelectedType)SafeManager.Instance.Get("ChangeEquipPage");
        }
        
        if (type == eRoleEquipSelectedType.None) { return; }
        
        //設定於不同的類型中
        string partKey = string.Empty;
        // Only the first label depends on the category: attack, defence or HP value, or sort by
        // type for All. An unlisted category leaves it empty, and the other seven labels are
        // fixed.
        switch (type)
        {
            case eRoleEquipSelectedType.Weapon:
                partKey = DC.GetGameText(eGameText.ATK_VALUE);
                break;
            case eRoleEquipSelectedType.Armor:
                partKey = DC.GetGameText(eGameText.DEF_VALUE);
                break;
            case eRoleEquipSelectedType.BloodJade:
                partKey = DC.GetGameText(eGameText.HP_VALUE);
                break;
            case eRoleEquipSelectedType.All:
                partKey = DC.GetGameText(eGameText.SORT_WITH_TYPE);
                break;
            default:
                break;
        }
        string[] strs = new string[] {
            partKey,
            DC.GetGameText(eGameText.GOT_TIME),
            DC.GetGameText(eGameText.QUALITY),
            DC.GetGameText(eGameText.HIT),
            DC.GetGameText(eGameText.HURT),
            DC.GetGameText(eGameText.DODGE),
            DC.GetGameText(eGameText.BLOCK),
            DC.GetGameText(eGameText.ENCH_LEVEL)
        };
        // The same label array is also stored in SafeManager as "Role_Order_List_Name".
        order_setting.SetupString(strs, DC.GetGameText(eGameText.ASCENDING), DC.GetGameText(eGameText.DESCENDING), 1,0);
        SafeManager.Instance.Set("Role_Order_List_Name", strs);
    }
    #endregion

    #region - 設定命魂排序文字 -
    private void SetupSoulOrderText()
    {
        eSoulPageType pageType = (eSoulPageType)SafeManager.Instance.Get("Soul_Page_Type");
        // 0xFF is the default when nothing has been saved. In that case the initial values stay 1
        // and 0.
        byte orderTypeValue = (byte)DC.PlayerPrefsGetInt(pageType.ToString() + "_Order", 0xFF);

        byte __endOrder1 = 1;
        byte __endOrder2 = 0;
        
        TeldatiaDebug.Log(pageType.ToString() + "_Order");

        if (orderTypeValue != 0xFF)
        {
            // Unpacks what SetupOrderFinished stored: 0x31 (49) gives option 3 from the high
            // nibble and direction 1 from the low nibble.
            __endOrder1 = (byte)((orderTypeValue & 0xF0) >> 4);
            __endOrder2 = (byte)(orderTypeValue & 0x0F);
        }
        order_setting.SetupString(new string[] { 
            DC.GetGameText(Evnenia_Data_Setting.Soul_List_Name[0]), 
            DC.GetGameText(Evnenia_Data_Setting.Soul_List_Name[1]),
            DC.GetGameText(Evnenia_Data_Setting.Soul_List_Name[2]),
            DC.GetGameText(Evnenia_Data_Setting.Soul_List_Name[3]),
            DC.GetGameText(Evnenia_Data_Setting.Soul_List_Name[4]),
            DC.GetGameText(Evnenia_Data_Setting.Soul_List_Name[5]),
            DC.GetGameText(Evnenia_Data_Setting.Soul_List_Name[6]),
            DC.GetGameText(Evnenia_Data_Setting.Soul_List_Name[7])            
        }, DC.GetGameText(eGameText.ASCENDING), DC.GetGameText(eGameText.DESCENDING), __endOrder1, __endOrder2);
    }

    #endregion

    public void SetupOrderFinished(int iIndex, int iUpDown)
    {
        if (orderType == enumOrderType.None) { return; }
        if (orderType == enumOrderType.Equip)
        {
            string str = string.Empty;
            eRolePageType pageType = (eRolePageType)SafeManager.Instance.Get("Role_Page_Type");
            str = pageType.ToString() + "_Order";

            if (str != string.Empty)
            {
                // Packs the choice as index × 16 + direction, so index 5 with direction 1 gives
                // 81. The soul reader casts to a byte and splits nibbles, so only indices and
                // directions from 0 to 15 round-trip.
                int value = ((iIndex << 4) + iUpDown);
                DC.PlayerPrefsSetInt(str, value);
            }
        }
        else if (orderType == enumOrderType.Soul)
        {
            int value = ((iIndex << 4) + iUpDown);
            eSoulPageType pageType = (eSoulPageType)SafeManager.Instance.Get("Soul_Page_Type");
            DC.PlayerPrefsSetInt(pageType.ToString() + "_Order", value);
            // "Order_Changed" is set only for souls, after the new order is saved.
            SafeManager.Instance.Set("Order_Changed", true);
        }
    }

    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "close": return (int)eObjName.close;
            case "name": return (int)eObjName.name;
            // "L_View_SDownBtn0" fills btn_Up and "L_View_SDownBtn1" fills btn_Down. Unknown names
            // give None.
            case "V_View_BtnGroup1": return (int)eObjName.btn_Group;
            case "L_View_SUpBtn0": return (int)eObjName.btn_0;
            case "L_View_SUpBtn1": return (int)eObjName.btn_1;
            case "L_View_SUpBtn2": return (int)eObjName.btn_2;
            case "L_View_SUpBtn3": return (int)eObjName.btn_3;
            case "L_View_SUpBtn4": return (int)eObjName.btn_4;
            case "L_View_SUpBtn5": return (int)eObjName.btn_5;
            case "L_View_SUpBtn6": return (int)eObjName.btn_6;
            case "L_View_SUpBtn7": return (int)eObjName.btn_7;
            case "L_View_SUpBtn8": return (int)eObjName.btn_8;
            case "V_View_BtnGroup2": return (int)eObjName.UpDown_Group;
            case "L_View_SDownBtn0": return (int)eObjName.btn_Up;
            case "L_View_SDownBtn1": return (int)eObjName.btn_Down;
        }
        return (int)eObjName.None;
    }
}
