/*
 * Fills the confirm text of a LINE gift item dialog from the type and item ID stored in
 * SafeManager. Review mode shows the item's name and description; any other mode shows a
 * gift-received message naming the item.
 */
using UnityEngine;


public class Evnenia_Friend_LineItemReview : Evnenia_Base_Display, IDataCenterAdhesives {
    private int nowItemID = -1;
    private GameObject Text_Confirm;
    private eLineGiftReviewType nowReviewType;
    private ItemData nowItemData;
    public enum eObjName
    {
        None = -1,
        Message4,
        MAX,
    }


    public GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];



    #region ==== set up Action ====
    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "Message4":
                return (int)eObjName.Message4;
        }

        return -1;
    }

    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        SetUpData(datacenter, attentionData, targetObject);
        FindGameObject(ref ObjectList);

        // Text_Confirm must exist under Message4, since SetObj writes into it.
        Text_Confirm = ObjectList[(int)eObjName.Message4].transform.Find("Text_Confirm").gameObject;
        SetObj();
        
        
    }

    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {

    }

    public void DoDestroy()
    {

    }

    private void SetObj()
    {
        // Both keys must be set before DoStart, because casting a missing value to an enum or int
        // throws.
        nowReviewType = (eLineGiftReviewType)SafeManager.Instance.Get("BE_LineInviteGiftType");
        nowItemID = (int)SafeManager.Instance.Get("BE_LineInviteGiftID");
        nowItemData = DC.GetItemFormSoureData(nowItemID);
        string s = string.Empty;
        if(nowReviewType == eLineGiftReviewType.Review){
            string t = "<color=#FFFFFF>" + nowItemData.description + "</color>";
            // Each "、" in the description becomes "#", the same separator placed between the name
            // and the text.
            s = nowItemData.name + "#" + t.Replace("、", "#");
        }else{
            s = "<color=#FFFFFF>恭喜獲得 : </color>#" + nowItemData.name + "#<color=#FFFFFF>請至飛鴿領取。</color>";
        }
        
        ChangeText(s, ref Text_Confirm);
    }
    #endregion
}
