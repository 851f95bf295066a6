/*
 * Shows the single item won by a soul draw. It reads the drawn Item and the ten-draw flag from the
 * draw-card screen beside it, fills in the name, description and amount text, and loads the icon.
 * It then either switches off the ten-draw effects or makes a button release hand control back to
 * the draw screen. DoStart runs these steps in a fixed order: child objects are collected, the
 * draw-card adhesive is looked up, and the item and flag are copied from it. Only then are the
 * text and icon filled, because those steps read the copied fields.
 */
using UnityEngine;

public class Evnenia_Soul_DrawGoodsReview : Evnenia_Base_Display, IDataCenterAdhesives
{
    enum eObjName : int
    {
        None = -1,
        ItemIcon = 0,
        ItemName,
        DescriptionOfItem,
        QualityFrameOfItem,
        L_View_SoulGoodsBg,
        TenDrawLight,
        TextOfAmountOfGoods,
        MAX
    }

    Evnenia_Soul_DrawCard adhesiveInstanceOfSoulDrawCard;

    /// <summary>
    /// Slots indexed by eObjName, filled by FindGameObject from the child names that
    /// GetEnumFromString maps.
    /// </summary>
    GameObject[] _objectsFromUI = new GameObject[(int)eObjName.MAX];

    Item resultOfItemWithDraw;

    bool IsTenDrawViewOpen;

    public Evnenia_Soul_DrawGoodsReview() { }

    public void DoStart(GameObject iTargetObject, System.Object iDataCenter, string iAttentionData)
    { 
        this.SetUpData(iDataCenter, iAttentionData, iTargetObject);
        FindGameObject(ref _objectsFromUI, iTargetObject);
        setInstanceToReference();
        setClassAttribute();
        setStaticData();
        changePrefabs();
    }

    public void DoGetMethod(GameObject iTargetObject, System.Object iDataCenter, string iAttentionData)
    {
    }

    public void DoDestroy()
    {
        adhesiveInstanceOfSoulDrawCard = null;
        _objectsFromUI = null;
    }

    void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
    }

    /// <summary>
    /// Must run after setInstanceToReference, because both reads go through
    /// adhesiveInstanceOfSoulDrawCard.
    /// </summary>
    void setClassAttribute()
    {
        resultOfItemWithDraw = 
            adhesiveInstanceOfSoulDrawCard.InstanceOfJuHunDraw.ItemWithDraw;
        IsTenDrawViewOpen =
            adhesiveInstanceOfSoulDrawCard.InstanceOf3DController.IsTenDrawBeClick();
    }

    void setInstanceToReference()
    {
        // This screen's parent must contain V_Soul_TMain/V_Soul_Card_TView with a TeldatiaAdhesives
        // whose adhesive is an Evnenia_Soul_DrawCard. Otherwise the cast yields null and later reads
        // throw.
        adhesiveInstanceOfSoulDrawCard =
            aTransform.parent.GetComponent<Transform>()
            .Find("V_Soul_TMain/V_Soul_Card_TView")
            .GetComponent<TeldatiaAdhesives>()
            ._IDataCenterAdhesives as Evnenia_Soul_DrawCard;
    }

    void setStaticData()
    {
        //ICON name
        ChangeText(resultOfItemWithDraw.detail.name, 
            ref _objectsFromUI[(int)eObjName.ItemName],false);
        //Description
        ChangeText(resultOfItemWithDraw.detail.description, 
            ref _objectsFromUI[(int)eObjName.DescriptionOfItem],false);
        ChangeText(DC.itemService.TextOfItemAmount(resultOfItemWithDraw, 1),
            ref _objectsFromUI[(int)eObjName.TextOfAmountOfGoods],false);

        // In the ten-draw view, the per-item particle and the TenDrawLight are switched off. In
        // the single-draw view, a button-up handler on this screen's own object calls the
        // draw-card screen's PlaneUIControl instead.
        if (IsTenDrawViewOpen)
        {
            _objectsFromUI[(int)eObjName.L_View_SoulGoodsBg]
                .transform.Find("movingTarget/TenDraw_Particle").gameObject
                .SetActive(Switch.Close);
            _objectsFromUI[(int)eObjName.TenDrawLight].SetActive(Switch.Close);
        }
        else
        {
            this.AddComponent<OnButtonUpDelegateBtnLogic>(aTransform.gameObject)
                .OnButtonUpHandle = adhesiveInstanceOfSoulDrawCard.PlaneUIControl;
        }
    }


    void changePrefabs()
    {
        //ICON
        ChangeIconWithCoroutine(resultOfItemWithDraw.detail.assetLittleIcon,
            _objectsFromUI[(int)eObjName.ItemIcon],
            (GameObject returnObj) =>
            {
                // Runs from the icon load callback, so the ButtonOver effect starts only after the
                // icon has been placed.
                aTransform.gameObject.SendMessage(EffectStatus.ButtonOver.ToString());
            }, string.Empty);
    }
    protected override int GetEnumFromString(string inStr)
    {
        // Maps child object names to eObjName slots; any other name gives None.
        switch (inStr)
        {
            case "icon":
                return (int)eObjName.ItemIcon;

            case "iconName":
                return (int)eObjName.ItemName;

            case "msgText":
                return (int)eObjName.DescriptionOfItem;

            case "qualityFrame":
                return (int)eObjName.QualityFrameOfItem;

            case "L_View_SoulGoodsBg":
                return (int)eObjName.L_View_SoulGoodsBg;

            case "TenDrawLight":
                return (int)eObjName.TenDrawLight;

            case "numberText":
                return (int)eObjName.TextOfAmountOfGoods;

            default:
                return (int)eObjName.None;
        }
    }
}
