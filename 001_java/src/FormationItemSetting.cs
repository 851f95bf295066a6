/*
 * Shows one formation entry: icon and quality frame, name, three row texts, a "new" marker, an
 * equip button, and grey blocks over rows that are not yet open. Start binds these parts by child
 * name and then sets IsCreateOK. SetItemData hands its work to a coroutine that checks every 0.05
 * seconds until that flag is set. Equip clicks pass through OnEquipClick to the handler given in
 * SetEquipCallback, which receives the stored pack id.
 */
using UnityEngine;
using System.Collections;

public class FormationItemSetting : MonoBehaviour
{
    #region 委托

    /// <summary>
    /// Handler for an equip click. It receives the formation pack id stored by SetEquipCallback.
    /// </summary>
    public delegate void delOnClick(int iValue);

    #endregion

    #region 常数

    // 装备按钮
    private const string btnText = "equipText";
    /// <summary>
    /// Direct children of the equip button that hold its label and the label's shadow. Both always
    /// get the same text.
    /// </summary>
    private const string btnTextShadow = "equipTextShadow";

    #endregion

    #region 参数

    // 阵法图片
    private GameObject icon = null;
    // 阵法品质边框
    private GameObject qualityIcon = null;
    // 阵法名称
    private GameObject formationName = null;
    // 描述
    private GameObject description = null;

    // 前排位置描述
    private GameObject frontText = null;
    // 中排位置描述
    private GameObject middleText = null;
    // 后排位置描述
    private GameObject backText = null;

    // 新开放提示
    private GameObject newTip = null;

    // 装备按钮
    private GameObject equipBtn = null;

    // 灰色Block
    private GameObject frontBlock = null;
    private GameObject middleBlock = null;
    private GameObject backBlock = null;

    // 按钮可用的全部图片
    private GameObject redBg = null;
    private GameObject grayBg = null;

    /// <summary>
    /// Stays -1 until SetEquipCallback supplies an id. OnEquipClick sends whatever is stored here.
    /// </summary>
    private int formationPackID = -1;

    // 回调函数
    private delOnClick OnClickHandler = null;

    /// <summary>
    /// False until Start has bound the child parts, and SetItemDataDelay waits on it.
    /// </summary>
    private bool IsCreateOK = false;
    #endregion

    #region 继承方法

    private void Awake()
    {
        IsCreateOK = false;
    }
    void Start()
    {
        // Inactive children are included, so parts hidden at start, such as the new marker, are
        // still bound.
        TeldatiaBasePlane[] list = GetComponentsInChildren<TeldatiaBasePlane>(true);
        for (int i = 0; i < list.Length; i++)
        {
            switch (list[i].gameObject.name)
            {
                case "iconField":
                    icon = list[i].gameObject;
                    break;
                case "qualityFrame":
                    qualityIcon = list[i].gameObject;
                    break;
                case "name":
                    formationName = list[i].gameObject;
                    break;

                // 以下侧身，非基本控件。
                case "text1":
                    backText = list[i].gameObject;
                    break;
                case "text2":
                    middleText = list[i].gameObject;
                    break;
                case "text3":
                    frontText = list[i].gameObject;
                    break;
                case "new":
                    newTip = list[i].gameObject;
                    break;
                case "equipBtn":
                    equipBtn = list[i].gameObject;
                    break;

                case "block1":
                    backBlock = list[i].gameObject;
                    break;
                case "block2":
                    middleBlock = list[i].gameObject;
                    break;
                case "block3":
                    frontBlock = list[i].gameObject;
                    break;

                case "onBtnBg":
                    redBg = list[i].gameObject;
                    break;
                case "offBtnBg":
                    grayBg = list[i].gameObject;
                    break;

                default:
                    break;
            }
        };

        IsCreateOK = true;
    }

    void Update()
    {
    }
    #endregion

    #region 表示阵法数据
    /// <summary>
    /// 表示阵法数据
    /// </summary>
    /// <param name="iIconID">图片</param>
    /// <param name="iName">阵法名称</param>
    /// <param name="iFrontText">前排文字</param>
    /// <param name="iMiddleText">中排文字</param>
    /// <param name="iBackText">后排文字</param>
    /// <param name="bShowEquip">是否显示装备按钮</param>
    /// <param name="bCanEquip">是否能装备</param>
    /// <param name="iEquipText">按钮文字</param>
    /// <param name="iLevelNow">当前阵法等级</param>
    /// <param name="iOpenLevel">开放梯度</param>
    /// <param name="bNew">是否新阵法</param>
    public void SetItemData(
        string iIconID, string iQualityID,
        string iName,
        string iDescription,
        string iFrontText, string iMiddleText, string iBackText,
        string iEquipText, bool bShowEquip, bool bCanEquip,
        int iLevelNow, int[] iOpenLevel, bool bNew = false)
    {
        StartCoroutine(SetItemDataDelay(iIconID, iQualityID, iName,
            iDescription, iFrontText, iMiddleText, iBackText,
            iEquipText, bShowEquip, bCanEquip, iLevelNow, iOpenLevel, bNew));
    }

    private IEnumerator SetItemDataDelay(
        string iIconID, string iQualityID,
        string iName,
        string iDescription,
        string iFrontText, string iMiddleText, string iBackText,
        string iEquipText, bool bShowEquip, bool bCanEquip,
        int iLevelNow, int[] iOpenLevel, bool bNew = false)
    {
        // Checks every 0.05 seconds until Start has run, so SetItemData can be called as soon as
        // the object exists.
        while (IsCreateOK == false)
        {
            yield return new WaitForSeconds(0.05f);
        }

        // 设置图片
        GameObject[] _objList = new GameObject[] { icon, qualityIcon };
        // The icon helper runs as its own coroutine. Its callback copies whatever it leaves in
        // _objList back into icon and qualityIcon, so the fields follow any object the helper
        // places in the array.
        StartCoroutine(Evnenia.Base.Evnenia_Base_Display.ChangeIconListForGameObject(new string[] { iIconID, iQualityID }, _objList, true, () =>
        {
            icon = _objList[0];
            qualityIcon = _objList[1];
        }));

        // 设置阵法描述

        Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(formationName, iName);

        Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(frontText, iFrontText);
        Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(middleText, iMiddleText);
        Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(backText, iBackText);

        // 设置按钮
        if (bShowEquip)
        {
            // Reuses the button's click component or adds one. Its click is sent to OnEquipClick,
            // so the stored pack id is reported and the button's own value is not.
            EventHandlerBtnLogic btnLogic = equipBtn.GetComponent<EventHandlerBtnLogic>();
            if (btnLogic == null)
            {
                btnLogic = equipBtn.AddComponent<EventHandlerBtnLogic>();
            }
            btnLogic.OnClickHandler = OnEquipClick;

            Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(equipBtn.transform.FindChild(btnText).gameObject, iEquipText);
            Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(equipBtn.transform.FindChild(btnTextShadow).gameObject, iEquipText);

            equipBtn.SetActive(bShowEquip);

            // Exactly one background is active: red when the formation can be equipped, grey when
            // it cannot.
            redBg.SetActive(bCanEquip);
            grayBg.SetActive(!bCanEquip);
        }
        else if(equipBtn != null)
        {
            equipBtn.SetActive(bShowEquip);
        }

        // 设置新开放
        newTip.SetActive(bNew);

        // 设置位置开放
        frontBlock.SetActive(iLevelNow < iOpenLevel[0]);
        // A row stays blocked while the current level is below its open level, so iOpenLevel needs
        // at least three entries in front, middle, back order. With level 5 and open levels {1, 5,
        // 10}, the front and middle rows are open (5 < 5 is false) and the back row is blocked.
        middleBlock.SetActive(iLevelNow < iOpenLevel[1]);
        backBlock.SetActive(iLevelNow < iOpenLevel[2]);
    }

    #endregion

    #region 装备阵法镜头回调
    /// <summary>
    /// 阵法装备镜头回调
    /// </summary>
    public void SetEquipCallback(delOnClick iClick, int iPack_id)
    {
        OnClickHandler = iClick;
        formationPackID = iPack_id;
    }
    /// <summary>
    /// The button's iValue is ignored, and the handler always gets formationPackID.
    /// </summary>
    public void OnEquipClick(int iValue)
    {
        if (OnClickHandler != null)
        {
            OnClickHandler(formationPackID);
        }
    }
    #endregion

    #region 设置装备文字
    /// <summary>
    /// Runs at once without waiting on IsCreateOK, so it must only be called after Start has bound
    /// equipBtn and both backgrounds.
    /// </summary>
    public void SetEquipButton(bool bShow, 
        string iEquipText,
        bool iCanEquip)
    {
        equipBtn.SetActive(bShow);

        Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(equipBtn.transform.FindChild(btnText).gameObject, iEquipText);
        Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(equipBtn.transform.FindChild(btnTextShadow).gameObject, iEquipText);

        redBg.SetActive(iCanEquip);
        grayBg.SetActive(!iCanEquip);
    }
    #endregion
}
