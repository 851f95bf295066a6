/*
 * Shows one soul card's stats, property bonuses, description, up to four combo skills, a new-card
 * icon and a share button. It reads the card, and an optional draw-screen reference, from
 * SafeManager under "Global_SoulCardReview". DoStart resolves that data, caches the scene objects,
 * wires the buttons and fills static text before card text; DoDestroy unhooks the message handler
 * and removes the stored entry. When opened from the draw screen, taps on an empty collider step
 * through line show-off messages for the card or its combo skills, driven by
 * GET_QUEUEANIMA_COMPLETE messages, then move to the next serial card or change to the TInfo4
 * view. With only the card stored, the view is a detail view whose card and skill colliders open
 * full-size reviews.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Evnenia_Global_SoulCardReview : Evnenia_Base_Display, IDataCenterAdhesives
{
    // Others
    private const byte IndexOfBeTenDraw = 2;
    /// <summary>
    /// Seconds DelayClose waits, with touch disabled, before the empty collider is switched back
    /// on.
    /// </summary>
    private const float DELAY_CLOSE_TIME = 0.50f;

    // GameObject List
    private GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];

    // Field
    private ComboSkillData[] aryOfComboSkill;
    /// <summary>
    /// Null in detail-view mode; every draw-flow method below dereferences it.
    /// </summary>
    private Evnenia_Soul_DrawCard referenceOfEvneniaSoulDraw;
    /// <summary>
    /// Tap handler on the empty collider: starts as OnNewSoulCardReview and may be swapped to
    /// ChangeViewReturnVGlobalTInfo4 by DelayClose.
    /// </summary>
    private OnButtonUpDelegateBtnLogic btnOfEmptyCollider;

    private SoulCard m_soulCard;
    private SoulCardData cardDetail;
    /// <summary>
    /// Payload of the next tap's line show-off: the card itself, or the first combo skill when the
    /// card is not purple quality.
    /// </summary>
    private object showOffObj;

    /// <summary>
    /// Selects detail mode: background shown, card and skill colliders enabled, empty collider left
    /// inactive after DelayClose.
    /// </summary>
    private bool isShowBigPhoto = Switch.Close;
    /// <summary>
    /// Set when a serial review moved to another card; makes DelayClose replay the Approach effect
    /// on the card up/down views.
    /// </summary>
    private bool isSerialReviewClick;
    /// <summary>
    /// Set once the draw screen has no queued cards left after taking the current one; DelayClose
    /// reads it.
    /// </summary>
    private bool isLastReview;
    /// <summary>
    /// While set, a tap sends a show-off instead of advancing; cleared when the combo skill queue
    /// runs out and reset for each serial card.
    /// </summary>
    private bool isLineShowOff = Switch.Open;
    private bool IsTenDrawBeClick;
    private bool isComposedOfComboSkill;
    private bool isCardQuailtyPurple;
    private bool isNewSoulCard;
    /// <summary>
    /// Set when a ten-draw review opens with the serial queue already empty; suppresses the
    /// new-card animation, the combo skill show-off and the reopening of the ten-draw view.
    /// </summary>
    private bool isReviewCardAtTewDrawView;

    /// <summary>
    /// Quality type ID that CheckIsComposedOfComboSkillAndShowAnimation treats as purple.
    /// </summary>
    private byte qualityForPurpleCard = 4;
    /// <summary>
    /// Offset added to Index.OfFirstData for the next combo skill; post-incremented on each use and
    /// reset to 0 per serial card.
    /// </summary>
    private byte index;
    /// <summary>
    /// Number of combo skill show-offs still to send after the one currently shown.
    /// </summary>
    private byte CountOfRemainComboSkillToShowOff;

    // Call Back Functions
    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter, iAttentionData, iTargetObject);

        // Expected layout: element 0 is the SoulCard, an optional element 1 is the draw screen.
        object[] lOriginData = (object[])SafeManager.Instance.Get("Global_SoulCardReview", null);

        m_soulCard = (SoulCard)lOriginData[0];
        if (m_soulCard == null)
        {
            throw new ArgumentNullException("Review Soul Card's Data is Null!");
        }
        cardDetail = m_soulCard.detail;

        FindGameObject(ref m_objectList, iTargetObject);
        // The share button is visible only while the function state service reports FB sharing as
        // open.
        m_objectList[(int)eObjName.fbBtn].SetActive(DC.functionStateService.isFBShare_Open);

        // A single stored element means detail view; any longer array is treated as a draw-screen
        // review.
        isShowBigPhoto = lOriginData.Length == 1;
        // The exact type check means a subclass of Evnenia_Soul_DrawCard is ignored, and the view then
        // behaves as a detail view with no draw reference.
        if (!isShowBigPhoto && lOriginData[1].GetType() == typeof(Evnenia_Soul_DrawCard))
        {
            referenceOfEvneniaSoulDraw = lOriginData[1] as Evnenia_Soul_DrawCard;
        }

        // Init DataSet
        SetInitialDataForDrawSoul();

        // SetInitialDataForDrawSoul has already set the flags these read: DisplayDetail schedules
        // DelayClose, which checks isLastReview and isCardQuailtyPurple.
        SetBtnLogic();
        DisplayStatic();
        DisplayDetail();

        // Subscribed after all setup; DoDestroy removes this same handler.
        DC.OnMessageHandle += OnMessageHandle;
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData) { }

    public void DoDestroy()
    {
        DC.OnMessageHandle -= OnMessageHandle;
        // When SuperDrawCard is no longer new but CardEquip still is, the tutorials module is told
        // to unpause its animation.
        if (!DC.IsFunctionNew(eSubFunction.SuperDrawCard) && DC.IsFunctionNew(eSubFunction.CardEquip))
        {
            TeldatiaModuleManager.Instance.SendMessage(typeof(GUITutorialsModule).ToString(), (int)LogicCommand.eLogicCommand.GUI_TUTORIALANIMA_UNPAUSE);
        }
        // When NormalDrawCard is no longer new but SuperDrawCard still is, the draw screen is told
        // to deactivate its tutorial.
        if (!DC.IsFunctionNew(eSubFunction.NormalDrawCard) && DC.IsFunctionNew(eSubFunction.SuperDrawCard))
        {
            TeldatiaModuleManager.Instance.SendMessage(typeof(Evnenia_Soul_DrawCard).Name, (int)LogicCommand.eLogicCommand.GUITUTORIAL_ACTIVE_FALSE);
        }

        // Assets are unloaded only when the asset module is found; the DESTROY broadcast is sent
        // either way.
        ITeldatiaAssetModule lAssetModule = TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>() as ITeldatiaAssetModule;
        if (lAssetModule != null)
        {
            lAssetModule.UnloadAll();
        }
        TeldatiaModuleManager.Instance.SendMessage(typeof(Evnenia_Global_SoulCardReview).Name, (int)LogicCommand.eLogicCommand.DESTROY);

        // Removing the entry means the next open reads only freshly stored data.
        SafeManager.Instance.Remove("Global_SoulCardReview");
    }

    /// <summary>
    /// Slots of m_objectList; comboField1 to comboField4 must stay consecutive because
    /// DisplayDetail addresses them as comboField1 + i, and MAX sizes the array.
    /// </summary>
    enum eObjName
    {
        None = -1,
        close,
        bg,
        emptyCollider,
        card,
        cardCollider,
        hpText,
        hp,
        atkText,
        atk,
        defText,
        def,
        propertieText,
        propertie,
        cardText,
        comboSkillText,
        comboField1,
        comboField2,
        comboField3,
        comboField4,
        newIcon,
        fbBtn,
        fbIcon,
        fbBtnText,
        L_View_SoulCardDown,
        L_View_SoulCardUp,
        MAX,
    }

    /// <summary>
    /// Child slots inside one combo skill field, resolved by GetEnumIconFromString.
    /// </summary>
    enum eObjIconName
    {
        None = -1,
        goods,
        goodsDark,
        iconName,
        qualityFrame,
        MAX,
    }

    private void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        switch (iMsgCode)
        {
            case (int)LogicCommand.eLogicCommand.GET_QUEUEANIMA_COMPLETE:
                // Example, non-purple card with 3 skills: skill 1 was the tap's payload and the
                // counter is 2, so two completions send skills 2 and 3 and the third clears both
                // flags, letting the next tap advance.
                if (CountOfRemainComboSkillToShowOff > 0)
                {
                    CountOfRemainComboSkillToShowOff--;
                    ExceCommand(typeof(UI_LineShowOffMessage).ToString(), new object[] { aryOfComboSkill[Index.OfFirstData + index++] });
                }
                else
                {
                    isLineShowOff = Switch.Close;
                    isComposedOfComboSkill = Switch.Close;
                }
                break;
            // A click event goes straight to CheckProcedure, bypassing the show-off check in
            // OnNewSoulCardReview.
            case (int)LogicCommand.EventTriggerCommand.ON_CLICK:
                CheckProcedure();
                break;
        }
    }

    /// <summary>
    /// Runs only in draw-screen mode: hooks the empty collider, decides the new icon and primes
    /// combo skill state.
    /// </summary>
    private void SetInitialDataForDrawSoul()
    {
        if (referenceOfEvneniaSoulDraw != null)
        {
            // The 3D controller's ten-draw state chooses between the serial and single review
            // paths for the whole view.
            IsTenDrawBeClick = referenceOfEvneniaSoulDraw.InstanceOf3DController.IsTenDrawBeClick();

            btnOfEmptyCollider = AddComponent<OnButtonUpDelegateBtnLogic>(m_objectList[(int)eObjName.emptyCollider]);
            showOffObj = m_soulCard;
            btnOfEmptyCollider.OnButtonUpHandle = OnNewSoulCardReview;

            if (IsTenDrawBeClick)
            {
                // No queued cards left at opening marks this as a review from the ten-draw view.
                isReviewCardAtTewDrawView = !referenceOfEvneniaSoulDraw.IsRemainCardToSerialReview();
                ShowNewIconAndAnimation();
            }
            else
            {
                // The draw screen's isNewCard flag is shown once and then cleared.
                ShowNewIcon(referenceOfEvneniaSoulDraw.isNewCard);
                referenceOfEvneniaSoulDraw.isNewCard = Switch.Close;
            }

            if (!isReviewCardAtTewDrawView)
            {
                CheckIsComposedOfComboSkillAndShowAnimation();
            }
            // Removes any ButtonChangeView from the empty collider, leaving the delegate button as
            // its tap behaviour.
            UnityEngine.Object.Destroy(m_objectList[(int)eObjName.emptyCollider].GetComponent<ButtonChangeView>());
        }
    }

    private void OnNewSoulCardReview()
    {
        // A show-off is sent only while isLineShowOff is set, outside the ten-draw view, and when
        // the card is purple or formed combo skills; otherwise the tap advances.
        if (isLineShowOff && (isCardQuailtyPurple || isComposedOfComboSkill) && !isReviewCardAtTewDrawView)
        {
            ExceCommand(typeof(UI_LineShowOffMessage).ToString(), new object[] { showOffObj });
        }
        else
        {
            CheckProcedure();
        }
    }

    private void CheckProcedure()
    {
        if (IsTenDrawBeClick)
        {
            CheckProcedureForSerialReview();
        }
        else
        {
            CheckProcedureForSingleReview();
        }
    }
    private void CheckProcedureForSingleReview()
    {
        // A sold card first shows a confirm dialog with the CHANGE_TO_PIECE text and its sell
        // price; the view change follows without waiting for it.
        if (m_soulCard.isSell)
        {
            DC.GetDialogController().ShowDialog(
                string.Empty, DC.GetGameText(eGameText.CHANGE_TO_PIECE, m_soulCard.detail.sellPrice), DC.GetGameText(eGameText.CONFIRM),
                    string.Empty, string.Empty, string.Empty, string.Empty, (int)eBubbleType.Normal, false, string.Empty, string.Empty, string.Empty, " ");
        }

        ChangeViewReturnVGlobalTInfo4();
        // Uses referenceOfEvneniaSoulDraw without a check, so a single review is only reached when
        // opened from the draw screen.
        referenceOfEvneniaSoulDraw.PlaneUIControl();
    }
    private void CheckProcedureForSerialReview()
    {
        // Recorded so DelayClose knows to replay the card up/down effect for the next card.
        isSerialReviewClick = referenceOfEvneniaSoulDraw.IsRemainCardToSerialReview();

        if (isSerialReviewClick)
        {
            ResetSoulCareReview();
        }
        else
        {
            ChangeViewReturnVGlobalTInfo4();
        }
    }

    /// <summary>
    /// Reopens the draw screen's ten-draw objects and marks its serial review as over.
    /// </summary>
    private void NotifyEvneniaSoulDrawOpenTenDrawView()
    {
        referenceOfEvneniaSoulDraw.SetActiveForGameObjOfAhdSoulTenDraw(Switch.Open);
        referenceOfEvneniaSoulDraw.SetAttributeOfIsOverSerialSoulCardReview(Switch.Open);
    }

    private void ChangeViewReturnVGlobalTInfo4()
    {
        // The ten-draw view is reopened only when leaving a serial ten-draw review; single draws
        // and ten-draw-view reviews go straight to TInfo4.
        if (IsTenDrawBeClick && !isReviewCardAtTewDrawView)
        {
            NotifyEvneniaSoulDrawOpenTenDrawView();
        }
        TeldatiaGUIManager.Instance.ChangeView("TInfo4", string.Empty, string.Empty, "Global", "V_Global__TInfo4", false, false);
    }

    private void ResetSoulCareReview()
    {
        // Reuses this view for the next card: show-off state is reset, the next card is pulled,
        // and isLastReview is read afterwards so it counts what remains after this card.
        index = 0;
        isLineShowOff = Switch.Open;
        m_soulCard = referenceOfEvneniaSoulDraw.GetNextStorageSoulCard();
        cardDetail = m_soulCard.detail;
        isLastReview = !referenceOfEvneniaSoulDraw.IsRemainCardToSerialReview();
        showOffObj = m_soulCard;

        ShowNewIconAndAnimation();
        // Must follow the showOffObj assignment, since a non-purple card with combo skills
        // replaces it with its first skill.
        CheckIsComposedOfComboSkillAndShowAnimation();

        // Hidden here so DelayClose can switch them back on and send Approach for the new card.
        m_objectList[(int)eObjName.L_View_SoulCardDown].SetActive(Switch.Close);
        m_objectList[(int)eObjName.L_View_SoulCardUp].SetActive(Switch.Close);

        DisplayDetail();
    }

    private void CheckIsComposedOfComboSkillAndShowAnimation()
    {
        // The draw screen is given this card's id before being asked whether combo skills formed
        // and for their array.
        referenceOfEvneniaSoulDraw.SetCardID(m_soulCard.id);
        isComposedOfComboSkill = referenceOfEvneniaSoulDraw.IsComposedOfComboSkill();
        isCardQuailtyPurple = cardDetail.quality.qualityTypeID == qualityForPurpleCard;
        if (isComposedOfComboSkill)
        {
            aryOfComboSkill = referenceOfEvneniaSoulDraw.GetAryOfComboSkill();
            byte lLength = (byte)aryOfComboSkill.Length;
            // A non-purple card shows its first skill directly as the payload, so the counter
            // excludes it; a purple card shows itself first and then every skill.
            CountOfRemainComboSkillToShowOff = isCardQuailtyPurple ? lLength : (byte)(lLength - 1);
            referenceOfEvneniaSoulDraw.RemoveSkillRecord();
            if (!isCardQuailtyPurple)
            {
                showOffObj = aryOfComboSkill[Index.OfFirstData + index++];
            }

            // Plays one NewComboSkillTake effect per combo skill, counting lLength down to zero.
            for (; lLength > 0; lLength--)
            {
                DC.GetDialogController().ShowAnimaEffect(AnimationEffectType.NewComboSkillTake);
            }
        }
    }

    private void ShowNewIconAndAnimation()
    {
        // Sold cards never count as new, even when listed in the draw screen's new card record.
        isNewSoulCard = referenceOfEvneniaSoulDraw.lztOfNewSoulCardRecord.Contains(m_soulCard) && !m_soulCard.isSell;
        ShowNewIcon(isNewSoulCard);

        // The icon still shows at the ten-draw view; only the NewCardTake animation is skipped
        // there.
        if (isNewSoulCard && !isReviewCardAtTewDrawView)
        {
            DC.GetDialogController().ShowAnimaEffect(AnimationEffectType.NewCardTake);
        }
    }

    private void SetBtnLogic()
    {
        OnButtonUpDelegateBtnLogic lFBShareBtn = AddComponent<OnButtonUpDelegateBtnLogic>(m_objectList[(int)eObjName.fbBtn]);
        // Runs after the screenshot: restores touch, shows a loading dialog and brings back the
        // share button hidden below.
        Action _TakeScreenShotCallBack = () =>
        {
            TeldatiaGUIManager.Instance.SetTouchStatus(true);
            DC.GetDialogController().ShowLoading(string.Empty); // 長時間作業開始Loading
            m_objectList[(int)eObjName.fbBtn].SetActive(true);
        };
        lFBShareBtn.OnButtonUpHandle = () =>
        {
            // Touch is blocked and the share button hidden until the screenshot callback restores
            // them.
            TeldatiaGUIManager.Instance.SetTouchStatus(false);
            m_objectList[(int)eObjName.fbBtn].SetActive(false);
            GetGUIModule<GUIFacebookModule>().PostSoulCard(DC.GetGameText(eGameText.FB_POST_SOUL_CARD, cardDetail.name, cardDetail.description), _TakeScreenShotCallBack);
        };

        // In draw-screen mode the card collider is disabled and no full-size preview is attached.
        m_objectList[(int)eObjName.cardCollider].GetComponent<BoxCollider>().enabled = isShowBigPhoto;
        if (!isShowBigPhoto)
        {
            return;
        }

        // A FULL_SIZE_CARD_URL text of "-1" or empty turns the full-size preview off, which is
        // only logged.
        if ((DC.GetGameText(eGameText.FULL_SIZE_CARD_URL) == "-1") || (DC.GetGameText(eGameText.FULL_SIZE_CARD_URL) == string.Empty))
        {
            TeldatiaDebug.Log("FULL SIZE SOULCARD PREVIEW CLOSE!");
        }
        else
        {
            OpenReviewBtnLogic lBtn = AddComponent<OpenReviewBtnLogic>(m_objectList[(int)eObjName.cardCollider]);
            lBtn.Target = OpenReviewBtnLogic.eTarget.GoToSoulCardFullSize;
            lBtn.SetObjects(m_soulCard.id);
        }
    }

    /// <summary>
    /// Card-independent labels, set once from DoStart; a serial review re-runs only DisplayDetail.
    /// </summary>
    private void DisplayStatic()
    {
        ChangeText(DC.GetGameText(eGameText.HP), ref m_objectList[(int)eObjName.hpText]);
        ChangeText(DC.GetGameText(eGameText.ATK), ref m_objectList[(int)eObjName.atkText]);
        ChangeText(DC.GetGameText(eGameText.DEF), ref m_objectList[(int)eObjName.defText]);
        ChangeText(DC.GetGameText(eGameText.SPECIAL), ref m_objectList[(int)eObjName.propertieText]);
        ChangeText(DC.GetGameText(eGameText.SUPER_SKILL), ref m_objectList[(int)eObjName.comboSkillText]);

        ChangeText(DC.GetGameText(eGameText.FB_POST_GET_SOULBALL), ref m_objectList[(int)eObjName.fbBtnText]);
        GameObject[] _fbObj = new GameObject[] { m_objectList[(int)eObjName.fbIcon] };
        // The icon loads asynchronously; the callback writes the object left in the one-element
        // array back into m_objectList.
        TeldatiaThread.Start(ChangeIconList(new string[] { DC.friendsService.GetSocialFormSourceData(eSocialPlatform.FB).assetID }, _fbObj, true,() => m_objectList[(int)eObjName.fbIcon] = _fbObj[0]));
    }

    /// <summary>
    /// Card-specific fields; runs at start and again for each serial card.
    /// </summary>
    private void DisplayDetail()
    {
        GameObject[] icon = new GameObject[] { m_objectList[(int)eObjName.card] };
        TeldatiaThread.Start(ChangeIconList(new string[] { cardDetail.assetPic }, icon, false, () => m_objectList[(int)eObjName.card] = icon[0]));

        ChangeText(m_soulCard.HP.ToString(), ref m_objectList[(int)eObjName.hp]);
        ChangeText(m_soulCard.ATK.ToString(), ref m_objectList[(int)eObjName.atk]);
        ChangeText(m_soulCard.DEF.ToString(), ref m_objectList[(int)eObjName.def]);
        ChangeText(GetPropertyText(), ref m_objectList[(int)eObjName.propertie]);
        ChangeText(cardDetail.description, ref m_objectList[(int)eObjName.cardText]);

        // Combo技が追加されたらここかゲームシートを書き換えて下さい。
        const byte lCountOfComboSkillField = 4;
        // Active skills come before passive ones; only the first four fit, and fields without a
        // skill get null and are hidden.
        List<ComboSkillData> lListOfComboSkill = new List<ComboSkillData>();
        lListOfComboSkill.AddRange(cardDetail.GetActiveSkill());
        lListOfComboSkill.AddRange(cardDetail.GetPassiveSkill());
        for (int i = 0; i < lCountOfComboSkillField; i++)
        {
            if (lListOfComboSkill.Count > i)
            {
                SetComboSkillIconField(lListOfComboSkill[i], m_objectList[(int)eObjName.comboField1 + i]);
            }
            else
            {
                SetComboSkillIconField(null, m_objectList[(int)eObjName.comboField1 + i]);
            }
        }

        // The empty collider stays inactive here so taps are ignored until DelayClose has
        // finished.
        m_objectList[(int)eObjName.bg].SetActive(isShowBigPhoto);
        m_objectList[(int)eObjName.emptyCollider].SetActive(false);

        // The empty collider is re-enabled only in draw-screen mode.
        TeldatiaThread.Start(DelayClose(!isShowBigPhoto));
    }
    /// <summary>
    /// Blocks touch for DELAY_CLOSE_TIME while the card settles, then restores it.
    /// </summary>
    private IEnumerator DelayClose(bool iIsActive)
    {
        TeldatiaGUIManager.Instance.SetTouchStatus(false);
        if (isSerialReviewClick)
        {
            m_objectList[(int)eObjName.L_View_SoulCardDown].SetActive(Switch.Open);
            m_objectList[(int)eObjName.L_View_SoulCardUp].SetActive(Switch.Open);
            m_objectList[(int)eObjName.L_View_SoulCardDown].SendMessage(EffectStatus.Approach.ToString());
            m_objectList[(int)eObjName.L_View_SoulCardUp].SendMessage(EffectStatus.Approach.ToString());
        }
        yield return new WaitForSeconds(DELAY_CLOSE_TIME);
        m_objectList[(int)eObjName.emptyCollider].SetActive(iIsActive);
        // On the last card of a ten-draw serial review, for a non-purple card, the next tap
        // changes view directly instead of running the show-off check.
        if (referenceOfEvneniaSoulDraw != null
            && referenceOfEvneniaSoulDraw.InstanceOf3DController.IsTenDrawBeClick()
                && isLastReview
                    && !isCardQuailtyPurple)
        {
            btnOfEmptyCollider.OnButtonUpHandle = ChangeViewReturnVGlobalTInfo4;
        }
        TeldatiaGUIManager.Instance.SetTouchStatus(true);
    }

    /// <summary>
    /// A null skill hides the field and leaves its children untouched.
    /// </summary>
    private void SetComboSkillIconField(ComboSkillData iComboSkill, GameObject iIconRootObj)
    {
        if (iComboSkill == null)
        {
            iIconRootObj.SetActive(Switch.Close);
            return;
        }

        iIconRootObj.SetActive(Switch.Open);

        GameObject[] lObjPool = new GameObject[(int)eObjIconName.MAX];
        FindGameObject(ref lObjPool, iIconRootObj, GetEnumIconFromString);

        ChangeText(iComboSkill.name, ref lObjPool[(int)eObjIconName.iconName]);
        // Icon and quality frame load asynchronously with no write-back callback.
        TeldatiaThread.Start(ChangeIconList(new string[] { iComboSkill.assetLittleIcon, iComboSkill.quality.assetQualitySoulBack }, new GameObject[] { lObjPool[(int)eObjIconName.goods], lObjPool[(int)eObjIconName.qualityFrame] }, false));
        // The dark overlay shows unless the skill's state is Finish.
        lObjPool[(int)eObjIconName.goodsDark].SetActive(!(iComboSkill.GetState() == eComboSkillState.Finish));

        // In detail mode the field is expected to already carry an OpenReviewBtnLogic, which is
        // pointed at the combo skill review.
        iIconRootObj.GetComponent<BoxCollider>().enabled = isShowBigPhoto;
        if (!isShowBigPhoto)
        {
            return;
        }

        OpenReviewBtnLogic lBtn = iIconRootObj.GetComponent<OpenReviewBtnLogic>();
        lBtn.Target = OpenReviewBtnLogic.eTarget.GoToComboSkillReview;
        lBtn.SetObjects(iComboSkill);
    }

    private string GetPropertyText()
    {
        // A factor of 1 prints each value unchanged.
        const float OutputCorrection = 1f;

        string lText = string.Empty;

        List<PropertyTypeData> TypeData = new List<PropertyTypeData>();
        TypeData.Add(cardDetail.propertyType1);
        TypeData.Add(cardDetail.propertyType2);
        TypeData.Add(cardDetail.propertyType3);

        List<float> ValueData = new List<float>();
        ValueData.Add(cardDetail.propertyValue1);
        ValueData.Add(cardDetail.propertyValue2);
        ValueData.Add(cardDetail.propertyValue3);

        // Joins up to three name-plus-value pairs, skipping null types.
        for (int i = 0; i < TypeData.Count; i++)
        {
            if (TypeData[i] == null)
            {
                continue;
            }

            string DataText = TypeData[i].Name + DC.GetGameText(eGameText.PLUS, (ValueData[i] * OutputCorrection).ToString());

            // Example: types A=5 and B=3 give A+PLUS("5") followed by STRING_COMMA of B+PLUS("3").
            if (i == 0)
            {
                lText += DataText;
            }
            else
            {
                lText += DC.GetGameText(eGameText.STRING_COMMA, DataText);
            }
        }

        return lText;
    }
    private void ShowNewIcon(bool iIsShow)
    {
        m_objectList[(int)eObjName.newIcon].SetActive(iIsShow);
    }

    /// <summary>
    /// Unknown child names map to None.
    /// </summary>
    private int GetEnumIconFromString(string iObjName)
    {
        switch (iObjName)
        {
            case "goods":        return (int)eObjIconName.goods;
            case "goodsDark":    return (int)eObjIconName.goodsDark;
            case "iconName":     return (int)eObjIconName.iconName;
            case "qualityFrame": return (int)eObjIconName.qualityFrame;
        }
        return (int)eObjIconName.None;
    }
    /// <summary>
    /// Several scene names differ from the slot names: "Global_Background01" is bg, "cardBg" is
    /// cardCollider, "new" is newIcon, "fbBtnGroup" is fbBtn, "friendIcon" is fbIcon and "fbText"
    /// is fbBtnText; unknown names map to None.
    /// </summary>
    protected override int GetEnumFromString(string iObjName)
    {
        switch (iObjName)
        {
            case "L_View_SoulCardDown": return (int)eObjName.L_View_SoulCardDown;
            case "L_View_SoulCardUp":   return (int)eObjName.L_View_SoulCardUp;
            case "close":               return (int)eObjName.close;
            case "Global_Background01": return (int)eObjName.bg;
            case "emptyCollider":       return (int)eObjName.emptyCollider;
            case "card":                return (int)eObjName.card;
            case "cardBg":              return (int)eObjName.cardCollider;
            case "hpText":              return (int)eObjName.hpText;
            case "hp":                  return (int)eObjName.hp;
            case "atkText":             return (int)eObjName.atkText;
            case "atk":                 return (int)eObjName.atk;
            case "defText":             return (int)eObjName.defText;
            case "def":                 return (int)eObjName.def;
            case "propertieText":       return (int)eObjName.propertieText;
            case "propertie":           return (int)eObjName.propertie;
            case "cardText":            return (int)eObjName.cardText;
            case "comboSkillText":      return (int)eObjName.comboSkillText;
            case "comboField1":         return (int)eObjName.comboField1;
            case "comboField2":         return (int)eObjName.comboField2;
            case "comboField3":         return (int)eObjName.comboField3;
            case "comboField4":         return (int)eObjName.comboField4;
            case "new":                 return (int)eObjName.newIcon;
            case "fbBtnGroup":          return (int)eObjName.fbBtn;
            case "friendIcon":          return (int)eObjName.fbIcon;
            case "fbText":              return (int)eObjName.fbBtnText;
        }
        return (int)eObjName.None;
    }
}
