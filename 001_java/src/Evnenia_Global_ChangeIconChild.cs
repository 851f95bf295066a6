/*
 * Fills one page of the icon picker. The page index comes from the target's
 * TeldatiaExtenGameItemBase.num, and the page gets up to 15 icon cells from the shared "NowIcons"
 * card list. Once the inner slide reports its cells are built, each cell's attentionData is set to
 * its card's pack_id, which the cell view parses later.
 */
using UnityEngine;
using System;

public class Evnenia_Global_ChangeIconChild : Evnenia_Base_Display, IDataCenterAdhesives
{


    public GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];
    TeldatiaLayerSlideAndExtern tempSlide;

    /// <summary>
    /// 66 stays in use only when "NowIcons" is absent.
    /// </summary>
    int SoulCard_Length = 66;
    int nowNum =-1;
    int iconCount =-1;
    #region IDataCenterAdhesives 成員

    protected override Int32 GetEnumFromString(String iObjectName)
    {
        switch(iObjectName)
        {
            case "V_Veiw_Player_IconListContent2": return (Int32)eObjName.V_Veiw_Player_IconListContent2;
        }

        return (int)eObjName.None;
    }

    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        SetUpData(datacenter, attentionData, targetObject);
        FindGameObject(ref ObjectList, TargetObject);

        if(SafeManager.Instance.Get("NowIcons".ToString()) != null)
        {
            SoulCard_Length = (SafeManager.Instance.Get("NowIcons".ToString()) as SoulCard[]).Length;
        }
        SetObject();
        
    }

    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
    }

    public void DoDestroy()
    {
    }
    #endregion


    //*設置按鈕等等標籤內容 
    public void SetObject()
    {
        tempSlide = ObjectList[(int)eObjName.V_Veiw_Player_IconListContent2].GetComponent<TeldatiaLayerSlideAndExtern>();
        nowNum = TargetObject.GetComponent<TeldatiaExtenGameItemBase>().num;
        // The last page gets the remainder. For example, with 31 cards page 2 gives 3*15 = 45 >
        // 31, so 31 - 30 = 1 cell; earlier pages get 15.
        if((nowNum+1)*15 > SoulCard_Length){
            iconCount = SoulCard_Length - nowNum*15;
        }
        else{
            iconCount = 15;
        }

        // Registered before the cells are laid out; ExternIsOK labels them when the slide reports
        // completion.
        tempSlide.AddCompleteListener(new TeldatiaLayerSlideAndExtern.StatusHandler(ExternIsOK));
        tempSlide.exampleExternObjectCount = iconCount;
        tempSlide.SetExternObjectPosition();
    }
    //*設置按鈕等接收的資料

    public void ExternIsOK(bool status)
    {
        if (status)
        {
            SoulCard[] tempsoulCardList = SafeManager.Instance.Get("NowIcons".ToString()) as SoulCard[];
 
            for (int i = 0; i <  tempSlide.externObjects.Length; i++)
            {
                // The card index is nowNum*15 + i; for example, page 1, cell 4 reads card 19.
                tempSlide.externObjects[i].GetComponent<TeldatiaAdhesives>().attentionData = tempsoulCardList[nowNum * 15 + i].pack_id.ToString();
            }
        }
    }


    public enum eObjName
    {
        None = -1,
        V_Veiw_Player_IconListContent2 = 0,

        MAX
    }

  
}
