/// <summary>
/// 功能:道具(物品、卡牌)資訊
/// </summary>
using System;
using System.Collections.Generic;

using UnityEngine;

public class Evnenia_Global_ItemReview : Evnenia_Base_Display, IDataCenterAdhesives
{
    #region 自訂Enum
    /// <summary>
    /// 物件列舉
    /// </summary>
    private enum eObjName
    {
        None = -1,
        close,
        icon,
        iconName,
        msgText,
        yesBtn,
        noBtn,
        btnText,
        btnTextShadow,
        iconTipText,
        tipText,
        qualityFrame,
        MAX
    }
    #endregion

    /// <summary>
    /// 道具資訊
    /// </summary>
    private Item m_item;

    /// <summary>
    /// 商品資訊
    /// </summary>
    private ProductStruct m_product;

    /// <summary>
    /// 成就道具獎勵
    /// </summary>
    private AchievementStruct m_achievement;

    /// <summary>
    /// 物件群
    /// </summary>
    private GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];

    #region Start、Destroy、GetMethod
    public void DoStart(GameObject iTargetObject, System.Object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter, iAttentionData, iTargetObject);

        // 設置回傳的資料
        object[] objs = (object[])SafeManager.Instance.Get("Global_ItemReview");

        // objs[0] holds the subject of the popup. It is tried as an Item, then as a ProductStruct,
        // then as an AchievementStruct. objs[1], objs[2] and objs[3] hold the button source, the
        // button text enum as an int and the clickable flag. They are read only when the array has
        // more than two entries.
        m_item = objs[0] as Item;

        if (m_item == null)
        {
            // For a product or an achievement, an Item is built with only its id set, so
            // DisplayDetail and the button logic can read m_item in every case. m_product or
            // m_achievement keeps the extra data.
            m_product = objs[0] as ProductStruct;
            if (null == m_product)
            {
                m_achievement = objs[0] as AchievementStruct;
                m_item = new Item { id = m_achievement.Detail.rewardItem.itemID };
            }
            else
            {
                m_item = new Item { id = m_product.itemID };
            }
        }
        
        if (m_item == null) { return; }

        // 尋找物件
        FindGameObject(ref m_objectList, iTargetObject);

        // 顯示按鈕
        if (objs.Length <= 2) { m_objectList[(int)eObjName.yesBtn].SetActive(false); }
        else { SetBtn((int)objs[1], (eGameText)(int)objs[2], (bool)objs[3]); }

        // 顯示內容
        DisplayDetail();
    }

    public void DoGetMethod(GameObject iTargetObject, System.Object iDataCenter, string iAttentionData)
    {
        // Only limited-time products are rechecked on each call. Items and achievements have
        // nothing to refresh here.
        if (m_product != null && m_product.IsLimitTime)
        {
            string timeStr = m_product.ActivityTimeWithCheck(true);

            // An empty time string makes the close object receive ButtonUp, as if it were pressed.
            // Any other string replaces the tip text.
            if (timeStr == string.Empty) { m_objectList[(int)eObjName.close].SendMessage(EffectStatus.ButtonUp.ToString(), SendMessageOptions.DontRequireReceiver); }
            else { ChangeText(timeStr, ref m_objectList[(int)eObjName.tipText]); }
        }  
    }

    public void DoDestroy()
    {
        // Unloads everything through the asset module if it exists and sends DestroyModal to the
        // module manager. It then removes the SafeManager entry so a later open cannot read this
        // popup's arguments.
        ITeldatiaAssetModule assetModule = TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>() as ITeldatiaAssetModule;
        if (assetModule != null) { assetModule.UnloadAll(); }
        TeldatiaModuleManager.Instance.SendMessage("Evnenia_Global_ItemReview", (int)eMsgCode.DestroyModal);
        SafeManager.Instance.Remove("Global_ItemReview");
    }
    #endregion
    #region - IsComplete -
    /// <summary>
    /// 是否完成
    /// </summary>
    private void IsComplete()
    {
        // Passed as the completion callback of the icon load in DisplayDetail, so the ButtonOver
        // effect on the root follows the icon change.
        TargetObject.SendMessage(EffectStatus.ButtonOver.ToString());
    }
    #endregion

    #region - DisplayDetail -
    /// <summary>
    /// 顯示內容
    /// </summary>
    private void DisplayDetail()
    {
        string name = m_item.detail.name;
        // For example, a product with amount 3 has its name passed to the MULTIPLY text together
        // with 3. An achievement reward gets the same treatment with its reward count, with the
        // achievement's title content put in front.
        if (m_product != null) { name = DC.GetGameText(eGameText.MULTIPLY, name, m_product.amount); }
        else if (m_achievement != null) {
            name = string.Concat(m_achievement.Detail.action.titleContent,
                        DC.GetGameText(eGameText.MULTIPLY, name, m_achievement.Detail.rewardCount));
        }

        // Achievements show their own content text. Items and products show the item description.
        string msg = m_achievement == null ? m_item.detail.description : m_achievement.Content;

        ChangeText(name, ref m_objectList[(int)eObjName.iconName]);
        ChangeText(msg, ref m_objectList[(int)eObjName.msgText]);
        TeldatiaThread.Start(ChangeIconList(new string[] { m_item.detail.assetLittleIcon }, new GameObject[] { m_objectList[(int)eObjName.icon] }, false, IsComplete));

        if (m_product != null)
        {
            // Products put their note next to the icon. Achievements write progress into the tip
            // text: SCHEDULE followed by COMPLETE when done, otherwise the DIVIDE text of progress
            // and condition, for example 4 and 10.
            ChangeText(m_product.GetNote2(), ref m_objectList[(int)eObjName.iconTipText], true);
        }
        else if (m_achievement != null)
        {
            ChangeText(DC.GetGameText(eGameText.SCHEDULE) + (m_achievement.IsDone ? 
                DC.GetGameText(eGameText.COMPLETE) : DC.GetGameText(eGameText.DIVIDE, m_achievement.Progress, m_achievement.Detail.achievementDataCondition)), 
                ref m_objectList[(int)eObjName.tipText]);
        }

        // 隱藏品質框
        m_objectList[(int)eObjName.qualityFrame].SetActive(false);
    }
    #endregion
    #region - SetBtn -
    /// <summary>
    /// 設置按鈕
    /// </summary>
    /// <param name="iOriginate">發起者編號</param>
    /// <param name="iBtnGameText">按鈕文字列舉</param>
    /// <param name="iIsCanClick">能否點擊</param>
    private void SetBtn(int iOriginate, eGameText iBtnGameText, bool iIsCanClick)
    {
        // 顯示按鈕文字
        m_objectList[(int)eObjName.yesBtn].SetActive(true);
        // The object found under the name "noBtnBg" is shown only when clicking is not allowed.
        // The yes button stays visible either way, with the same text on the label and its shadow.
        m_objectList[(int)eObjName.noBtn].SetActive(!iIsCanClick);
        ChangeText(DC.GetGameText(iBtnGameText), ref m_objectList[(int)eObjName.btnText]);
        ChangeText(DC.GetGameText(iBtnGameText), ref m_objectList[(int)eObjName.btnTextShadow]);

        // 如果無法點擊則表示目前無法做任何事
        if (iIsCanClick == false) { return; }

        // 依發起者顯示按鈕文字對應的功能
        ItemReviewBtnLogic script = m_objectList[(int)eObjName.yesBtn].GetComponent<ItemReviewBtnLogic>();
        // Maps the caller's eSubFunction to the button's target. Any other value leaves
        // script.Target unchanged, and the item, product and achievement are handed over
        // regardless.
        switch ((eSubFunction)iOriginate)
        {
            case eSubFunction.PartnerSkill:
                script.Target = ItemReviewBtnLogic.eTarget.PartnerSkill;
                break;
            case eSubFunction.Backpack:
                script.Target = ItemReviewBtnLogic.eTarget.Bag;
                break;
            case eSubFunction.Billing:
                script.Target = ItemReviewBtnLogic.eTarget.Store;
                break;
            case eSubFunction.Achievement:
                script.Target = ItemReviewBtnLogic.eTarget.Achievement;
                break;
        }
        script.Item = m_item;
        script.ProductStruct = m_product;
        script.AchievementStruct = m_achievement;
    }
    #endregion
    #region - GetEnumFromString -
    /// <summary>
    /// 取得處理物件代號
    /// </summary>
    /// <param name="iObjName">處理物件名稱</param>
    /// <returns>處理物件代號</returns>
    protected override int GetEnumFromString(string iObjName)
    {
        // Maps child object names to slots in m_objectList. "noBtnBg" fills noBtn and "dateText"
        // fills tipText. Any other name yields -1.
        switch (iObjName)
        {
            case "close": return (int)eObjName.close;
            case "icon": return (int)eObjName.icon;
            case "iconName": return (int)eObjName.iconName;
            case "msgText": return (int)eObjName.msgText;
            case "yesBtn": return (int)eObjName.yesBtn;
            case "noBtnBg": return (int)eObjName.noBtn;
            case "btnText": return (int)eObjName.btnText;
            case "btnTextShadow": return (int)eObjName.btnTextShadow;
            case "iconTipText": return (int)eObjName.iconTipText;
            case "dateText": return (int)eObjName.tipText;
            case "qualityFrame": return (int)eObjName.qualityFrame;
        }
        return -1;
    }
    #endregion
}
