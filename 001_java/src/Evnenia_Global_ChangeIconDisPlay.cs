/*
 * Shows one icon cell in the picker. DoGetMethod waits until attentionData holds a pack id, then
 * looks up that soul card once, keeps it in SC and loads its small icon. On every call, it shows
 * the selected mark only when NowChooseIconNum equals this cell's pack id.
 */
using UnityEngine;
using System;

public class Evnenia_Global_ChangeIconDisPlay : Evnenia_Base_Display, IDataCenterAdhesives
{


    public GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];

    int SC_packID = -1;
    SoulCard SC = null;
    #region IDataCenterAdhesives 成員

    protected override Int32 GetEnumFromString(String iObjectName)
    {
        switch (iObjectName)
        {
            case "icon": return (Int32)eObjName.icon;
            case "selected": return (Int32)eObjName.selected;
        }

        return (int)eObjName.None;
    }

    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        SetUpData(datacenter, attentionData, targetObject);
        FindGameObject(ref ObjectList, TargetObject);
    }

    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
        // The -1 and null checks make the lookup and icon load run once per cell; int.Parse throws
        // if the attention text is not a number.
        if ((AttentionData != null ) && (AttentionData != string.Empty ) && (SC_packID == -1) && (SC == null))
        {
            SC_packID = int.Parse(AttentionData);

            SC = DC.GetSoulCard(SC_packID);
            SetObject();
        }

        // Checked on every call, so picking another cell clears this mark on this cell's next
        // update.
        if ((int)SafeManager.Instance.Get("NowChooseIconNum") == SC_packID)
        {
            ObjectList[(int)eObjName.selected].SetActive(true);
        }
        else
        {
            ObjectList[(int)eObjName.selected].SetActive(false);
        }

    }

    public void DoDestroy()
    {
    }
    #endregion


    //*設置按鈕等等標籤內容 
    public void SetObject()
    {
        FindGameObject(ref ObjectList, TargetObject);

        // Loads the small icon of the card found in DoGetMethod into the icon slot.
        string[] tempPicArry = new string[1] { SC.detail.assetLittleIcon};
        GameObject[] tempPicObject = new GameObject[1];
        tempPicObject[0] = ObjectList[(int)eObjName.icon];
        TeldatiaThread.Start(ChangeIconList(tempPicArry, tempPicObject, false));

    }

    public enum eObjName
    {
        None = -1,
        icon,
        selected,
        MAX
    }


}
