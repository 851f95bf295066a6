/*
 * Fills a wager detail panel for one fighter. The panel has a title with icon and amount, three
 * partner slots, the player's photo, name and level, a formation icon with total power, a support
 * ratio drawn from digit images, and a wager button. Start finds the fixed children by name, adds
 * a click component to the wager button and sets IsCreateOK. Each public setter only starts a
 * coroutine that checks every 0.05 seconds until that flag is set and then writes its part. So the
 * setters can be called right after creation and in any order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

internal class FuYingWagerFighterDetail : MonoBehaviour
{
    #region 常数

    // Base
    private const string PARTNER_TOP = "Partner0";
    private const string PARTNER_MIDDLE = "Partner1";
    private const string PARTNER_DOWN = "Partner2";
    private const string PLAYER_DATA = "Player0";

    /// <summary>
    /// Container for the power, formation and support-ratio parts. SetOtherDataDelay looks all of
    /// these up under it.
    /// </summary>
    private const string PLAYER_OTHER_DATA = "Combat";

    // Use
    private const string TITLE = "PlayMoney_title";
    /// <summary>
    /// These names are looked up under the parent objects found in Start. A name used by more than
    /// one parent, such as "icon" or "LvText", resolves under whichever parent it is searched from.
    /// </summary>
    private const string TITLE_ICON = "icon";
    private const string PARTNER_ICON = "icon";
    private const string PARTNER_LEVEL = "LvText";
    private const string WAGER_AMOUNT = "Betblack_Text";
    private const string ITEM_NUMBER = "numText";

    private const string SUPPORT_RATIO_ONE = "Combat_Num1";
    private const string SUPPORT_RATIO_TWO = "Combat_Num2";
    private const string SUPPORT_RATIO_THREE = "Combat_Num3";
    /// <summary>
    /// Digit children inside each ratio widget: Num0 holds the ones digit, Num1 the tens and Num2
    /// the hundreds.
    /// </summary>
    private const string SUPPORT_RATIO_NUMBER_ONE = "Num0";
    private const string SUPPORT_RATIO_NUMBER_TWO = "Num1";
    private const string SUPPORT_RATIO_NUMBER_THREE = "Num2";

    private const string ALL_POWER = "CombatText";
    private const string ALL_POWER_VALUE = "NumText";
    private const string FORMATION_TOP = "Item";
    private const string FORMATION_ICON = "Item_Tetrue";
    private const string FORMATION_QUALITY = "Item_Quality";

    private const string PLAYER_ICON = "PlayerPhoto";
    private const string PLAYER_LEVEL = "LvText";
    private const string PLAYER_NAME = "NameText";

    private const string WAGER_BUTTON = "yesBtn";
    private const string WAGER_BTN_TEXT = "btnText";
    private const string WAGER_BTN_TEXTSHW = "btnTextShadow";
    private const string WAGER_SUCCESS = "noBtn";
    private const string WAGER_SUCCESS_TEXT = "RedCloudText";

    #endregion

    #region 参数

    // 標頭(押什麼)
    private GameObject mTitleText = null;

    // 伙伴们(希少, top, left, middle)
    private GameObject mPartnerLeft = null;
    private GameObject mPartnerMiddle = null;
    private GameObject mPartnerRight = null;

    // 玩家 or 确定下注
    private GameObject mPlayerData = null;

    // 其他資料（战斗力, 阵型, 预测比例）
    private GameObject mOtherData = null;

    private GameObject mWagerBtn = null;
    private GameObject mWageredObject = null;

    /// <summary>
    /// False until Start has bound the children, and every Delay coroutine waits on it.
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
        // Slots map in reverse: Partner2 is the left slot and Partner0 the right, so partner entry
        // 0 lands on the right.
        mPartnerLeft = transform.FindChild(PARTNER_DOWN).gameObject;
        mPartnerMiddle = transform.FindChild(PARTNER_MIDDLE).gameObject;
        mPartnerRight = transform.FindChild(PARTNER_TOP).gameObject;

        mPlayerData = transform.FindChild(PLAYER_DATA).gameObject;
        mTitleText = transform.FindChild(TITLE).gameObject;

        mOtherData = transform.FindChild(PLAYER_OTHER_DATA).gameObject;

        GameObject _buttonObj = transform.FindChild(WAGER_BUTTON).gameObject;
        // Added here without a check. SetWagerButtonDelay later finds this component and sets its
        // handler and value.
        _buttonObj.AddComponent<EventHandlerBtnLogic>();

        IsCreateOK = true;
    }
    #endregion

    #region 夥伴設置
    public void SetPartnerData(Partner[] iPartners)
    {
        StartCoroutine(SetPartnerDataDelay(iPartners));
    }

    private IEnumerator SetPartnerDataDelay(Partner[] iPartners)
    {
        while (IsCreateOK == false)
        {
            yield return new WaitForSeconds(0.05f);
        }

        // 判断下注人是否存在
        if (iPartners == null)
        {
            // 不显示
            System.Action<GameObject> _SetIcon = (iObj) =>
            {
                iObj.transform.FindChild(PARTNER_ICON).gameObject.SetActive(false);
                Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(iObj.transform.FindTransform(PARTNER_LEVEL).gameObject, string.Empty);
            };

            //3个夥伴
            _SetIcon(mPartnerRight);
            _SetIcon(mPartnerMiddle);
            _SetIcon(mPartnerLeft);
        }
        else
        {
            // 有此玩家。
            System.Action<GameObject, Partner> _SetIcon = (iObj, iPartner) =>
            {
                GameObject[] _objs = new GameObject[] { iObj.transform.FindChild(PARTNER_ICON).gameObject };

                // A pack_id of zero or less marks an empty slot. Its icon is hidden, its level is
                // cleared, and the review component is not configured.
                if (iPartner.pack_id <= 0)
                {
                    iObj.transform.FindChild(PARTNER_ICON).gameObject.SetActive(false);
                    Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(iObj.transform.FindTransform(PARTNER_LEVEL).gameObject, string.Empty);
                    return;
                }

                StartCoroutine(Evnenia.Base.Evnenia_Base_Display.ChangeIconListForGameObject(
                    new string[] { iPartner.detail.assetLittleIcon },
                    _objs, true));
                Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(iObj.transform.FindTransform(PARTNER_LEVEL).gameObject, iPartner.lv.ToString());

                // 滑鼠功能
                OpenReviewBtnLogic _reviewBtn = iObj.GetComponent<OpenReviewBtnLogic>();
                // Reuses the slot's review component or adds one, so repeated calls configure a
                // single component. It targets the role review and gets this partner and false as
                // its objects.
                if (_reviewBtn == null)
                {
                    _reviewBtn = iObj.AddComponent<OpenReviewBtnLogic>();
                }
                _reviewBtn.Target = OpenReviewBtnLogic.eTarget.GoToRoleReview;
                _reviewBtn.SetObjects(new object[] { iPartner, false });
            };

            // 加载夥伴图

            //3个夥伴
            _SetIcon(mPartnerRight, iPartners[0]);
            // iPartners must hold at least three entries: entry 0 goes to the right slot, 1 to the
            // middle and 2 to the left.
            _SetIcon(mPartnerMiddle, iPartners[1]);
            _SetIcon(mPartnerLeft, iPartners[2]);
        }
    }
    #endregion

    #region 設定下注金額
    public void SetWagerCost(string iAssetId, string iAmount)
    {
        StartCoroutine(SetWagerCostDelay(iAssetId, iAmount));
    }

    private IEnumerator SetWagerCostDelay(string iAssetId, string iAmount)
    {
        while (IsCreateOK == false)
        {
            yield return new WaitForSeconds(0.05f);
        }

        // An empty asset id hides the title icon. Otherwise the icon is loaded by a separate
        // coroutine that this one does not wait for.
        if (iAssetId != string.Empty)
        {
            StartCoroutine(
                Evnenia.Base.Evnenia_Base_Display.ChangeIconListForGameObject(new string[] { iAssetId },
                new GameObject[] { mTitleText.transform.FindChild(TITLE_ICON).gameObject }, true));
        }
        else
        {
            mTitleText.transform.FindChild(TITLE_ICON).gameObject.SetActive(false);
        }

        // The text goes to WAGER_AMOUNT here, while SetItemAmount writes under ITEM_NUMBER. Both
        // set the same title icon.
        Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(mTitleText.transform.FindChild(WAGER_AMOUNT).gameObject, iAmount);
    }

    public void SetItemAmount(string iAssetId, string iAmount)
    {
        StartCoroutine(SetItemAmountDelay(iAssetId, iAmount));
    }

    private IEnumerator SetItemAmountDelay(string iAssetId, string iAmount)
    {
        while (IsCreateOK == false)
        {
            yield return new WaitForSeconds(0.05f);
        }

        if (iAssetId != string.Empty)
        {
            StartCoroutine(
                Evnenia.Base.Evnenia_Base_Display.ChangeIconListForGameObject(new string[] { iAssetId },
                new GameObject[] { mTitleText.transform.FindChild(TITLE_ICON).gameObject }, true));
        }
        else
        {
            mTitleText.transform.FindChild(TITLE_ICON).gameObject.SetActive(false);
        }

        Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(mTitleText.transform.FindTransform(ITEM_NUMBER).gameObject, iAmount);
    }
    #endregion

    #region 其它資料
    public void SetOtherData(string iPowerText, string iPowerNumber, FormationData iFormation, int iSupportValue)
    {
        StartCoroutine(SetOtherDataDelay(iPowerText, iPowerNumber, iFormation, iSupportValue));
    }

    private IEnumerator SetOtherDataDelay(string iPowerText, string iPowerNumber, FormationData iFormation, int iSupportValue)
    {
        while (IsCreateOK == false)
        {
            yield return new WaitForSeconds(0.05f);
        }

        // Without formation data, both formation images are hidden. The icon lookup is
        // null-checked, but the quality frame must exist.
        if (iFormation == null)
        {
            // 不显示
            Transform _game = mOtherData.transform.FindTransform(FORMATION_ICON);
            if (_game != null)
            {
                _game.gameObject.SetActive(false);
            }
            mOtherData.transform.FindTransform(FORMATION_QUALITY).gameObject.SetActive(false);
        }
        else
        {
            // 有此玩家。

            GameObject _Icon = mOtherData.transform.FindTransform(FORMATION_ICON).gameObject;
            _Icon.SetActive(true);
            GameObject _Quality = mOtherData.transform.FindTransform(FORMATION_QUALITY).gameObject;
            _Quality.SetActive(true);

            StartCoroutine(Evnenia.Base.Evnenia_Base_Display.ChangeIconListForGameObject(
                new string[] { 
                    iFormation.assetLittleIcon, iFormation.quality.assetQualityFormation },
                    new GameObject[] { _Icon, _Quality },
                    true));

            // 设置阵法职业滑鼠进入
            GameObject _formation_top = mOtherData.transform.FindTransform(FORMATION_TOP).gameObject;
            // Only a review component already on the object is configured, and none is added. It
            // targets the skill review and gets a Formation that carries just the formation id.
            var _reviewLogic = _formation_top.GetComponent<OpenReviewBtnLogic>();

            if (_reviewLogic != null)
            {
                _reviewLogic.Target = OpenReviewBtnLogic.eTarget.GoToSkillReview;
                _reviewLogic.SetObjects(new object[] { new Formation() { id = iFormation.formationID, } });
            }
        }

        // 战力总和
        Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(mOtherData.transform.FindChild(ALL_POWER).gameObject, iPowerText);
        Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(mOtherData.transform.FindChild(ALL_POWER_VALUE).gameObject, iPowerNumber);

        // 处理比例
        // 赔率

        GameObject _NumOne = mOtherData.transform.FindChild(SUPPORT_RATIO_ONE).gameObject;
        GameObject _NumTwo = mOtherData.transform.FindChild(SUPPORT_RATIO_TWO).gameObject;
        GameObject _NumThree = mOtherData.transform.FindChild(SUPPORT_RATIO_THREE).gameObject;

        // Splits the ratio into decimal digits: 123 gives one 3, two 2, three 1, and 45 gives 5,
        // 4, 0.
        int one = iSupportValue % 10;
        int two = (iSupportValue % 100 - one) / 10;
        int three = iSupportValue / 100;

        // The widget is chosen by the highest nonzero digit, and only that widget stays active. So
        // 105 uses the three-digit widget even though its tens digit is 0, and 0 uses the
        // one-digit widget showing 0.
        if (three > 0)
        {
            _NumOne.SetActive(false);
            _NumTwo.SetActive(false);
            _NumThree.SetActive(true);
            // Each digit shifts its material's main texture sideways by a tenth per unit, so digit
            // 3 gives an offset of 0.3.
            _NumThree.transform.FindChild(SUPPORT_RATIO_NUMBER_ONE).gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(one / 10f, 0));
            _NumThree.transform.FindChild(SUPPORT_RATIO_NUMBER_TWO).gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(two / 10f, 0));
            _NumThree.transform.FindChild(SUPPORT_RATIO_NUMBER_THREE).gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(three / 10f, 0));
        }
        else if (two > 0)
        {
            _NumOne.SetActive(false);
            _NumTwo.SetActive(true);
            _NumThree.SetActive(false);
            _NumTwo.transform.FindChild(SUPPORT_RATIO_NUMBER_ONE).gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(one / 10f, 0));
            _NumTwo.transform.FindChild(SUPPORT_RATIO_NUMBER_TWO).gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(two / 10f, 0));
        }
        else
        {
            _NumOne.SetActive(true);
            _NumTwo.SetActive(false);
            _NumThree.SetActive(false);
            _NumOne.transform.FindChild(SUPPORT_RATIO_NUMBER_ONE).gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(one / 10f, 0));
        }
    }
    #endregion

    #region 玩家数据
    public void SetPlayerData(string iName = "", string iLevel = "", string iIcon = "")
    {
        StartCoroutine(SetPlayerDataDelay(iName, iLevel, iIcon));
    }

    private IEnumerator SetPlayerDataDelay(string iName = "", string iLevel = "", string iIcon = "")
    {
        while (IsCreateOK == false)
        {
            yield return new WaitForSeconds(0.05f);
        }

        // An empty icon id hides the player photo. Name and level are written either way, and the
        // default arguments write empty text.
        if (iIcon != string.Empty)
        {
            StartCoroutine(
                Evnenia.Base.Evnenia_Base_Display.ChangeIconListForGameObject(new string[] { iIcon },
                new GameObject[] { mPlayerData.transform.FindChild(PLAYER_ICON).gameObject }, true));
        }
        else
        {
            mPlayerData.transform.FindChild(PLAYER_ICON).gameObject.SetActive(false);
        }

        Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(mPlayerData.transform.FindChild(PLAYER_NAME).gameObject, iName);
        Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(mPlayerData.transform.FindTransform(PLAYER_LEVEL).gameObject, iLevel);
    }
    #endregion

    #region 下注按鈕
    public void SetWagerButton(bool iShow, bool iWagerYet, string iText, EventHandlerBtnLogic.delOnClick iEventCallback, int iFyRgId)
    {
        StartCoroutine(SetWagerButtonDelay(iShow, iWagerYet, iText, iEventCallback, iFyRgId));
    }

    private IEnumerator SetWagerButtonDelay(bool iShow, bool iWagerYet, string iText, EventHandlerBtnLogic.delOnClick iEventCallback, int iFyRgId)
    {
        while (IsCreateOK == false)
        {
            yield return new WaitForSeconds(0.05f);
        }

        GameObject WagerBtn = transform.FindChild(WAGER_BUTTON).gameObject;
        GameObject Wagered = transform.FindChild(WAGER_SUCCESS).gameObject;

        // 設定顯示
        if (!iShow)
        {
            // When iShow is false, both the wager button and the confirmed panel are turned off.
            WagerBtn.SetActive(false);
            Wagered.SetActive(false);
        }
        else
        {
            // When iWagerYet is true, the wager button shows with iText on its label and shadow.
            // When it is false, the confirmed panel shows with iText as its message.
            WagerBtn.SetActive(iWagerYet);
            Wagered.SetActive(!iWagerYet);

            // 未下注
            if (iWagerYet)
            {
                // 押注文字
                Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(WagerBtn.transform.FindChild(WAGER_BTN_TEXT).gameObject, iText);
                // 押注文字陰影
                Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(WagerBtn.transform.FindChild(WAGER_BTN_TEXTSHW).gameObject, iText);
            }
            // 已下注
            else
            {
                // 下注成功文字
                Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(Wagered.transform.FindChild(WAGER_SUCCESS_TEXT).gameObject, iText);
            }
        }

        // 設定點擊
        var _btnLogic = WagerBtn.GetComponent<EventHandlerBtnLogic>();
        // The handler and value are set whether or not the button is shown, so a hidden button
        // keeps the latest callback.
        if (_btnLogic == null)
        {
            _btnLogic = WagerBtn.AddComponent<EventHandlerBtnLogic>();
        }
        _btnLogic.OnClickHandler = iEventCallback;

        // 把福延主Id傳回去
        _btnLogic.EnterValue = iFyRgId;
    }
    #endregion
}
