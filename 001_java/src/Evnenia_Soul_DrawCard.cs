/*
 * Runs a summoning screen with three balls: balls 0 and 1 each draw one card and ball 2 draws ten.
 * A draw is paid by a free draw, summon stones in the bag, money or ecoin. DoStart sets the screen
 * up in a fixed order, subscribes OnDCMessageHandler to DC messages and loads the free-draw
 * timing, polling for it when it is not yet stored. A click on a ball either shows an error dialog
 * or sends a draw command and hides the UI until the server response reaches OnDCMessageHandler,
 * which picks the result animation, sound and finish callback. The finish callbacks open the card,
 * goods or ten-draw review views, and DoDestroy unsubscribes and drops the references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Evnenia_Soul_DrawCard : Evnenia_Base_Display , IDataCenterAdhesives
{
    public JuHunDrawMember InstanceOfJuHunDraw;
    public Evnenia_Soul_3DBackground InstanceOf3DController;
    /// <summary>
    /// Collects the cards that GetCardsResCommand reports while a ten draw is clicked; outside a
    /// ten draw only isNewCard is set.
    /// </summary>
    public List<SoulCard> lztOfNewSoulCardRecord;
    /// <summary>
    /// Set when a card arrives outside a ten draw; SingleDrawAnimationFinished then plays the
    /// new-card effect.
    /// </summary>
    public bool isNewCard;

    public const string PathOfDrawCardView        = "V_Soul_TMain/V_Soul_Card_TView";
    public const byte Ball_Count           = 3;
    public const byte AmounOfTextObj              = 6;
    /// <summary>
    /// Ball indices used by every per-ball array here: 0 normal, 1 ultimate, 2 ten draw.
    /// </summary>
    public const byte IndexOfNormalDraw           = 0;
    public const byte IndexOfUltimateDraw         = 1;
    public const byte IndexOfTenDraw              = 2;
    /// <summary>
    /// The drawResType value that marks a ten-draw response; negative values mark errors.
    /// </summary>
    public const byte ResTypeOfTenDraw            = 3;
    public const byte ResultAnimationIndexOfAnItemBeDrawn  = 5;
    public const byte ResultAnimationIndexOfBeTenDraw      = 6;
    /// <summary>
    /// Draw modes that OnSoulBallClick passes with DrawSoulCardWithItemCommand.
    /// </summary>
    public const byte UseItemDraw                 = 0;
    public const byte UseFreeDraw                 = 1;
    public const byte TutorialDraw                = 2;
    /// <summary>
    /// Payment kind passed with DrawSoulCardCommand: money for ball 0, ecoin for the other balls.
    /// </summary>
    public const byte UseMoney                    = 0;
    public const byte UseEcion                    = 1;
    /// <summary>
    /// Error codes that ErrorCodeOfIndexSituation returns and OnErrorSituation handles; the value 0
    /// (SEOfDrawError) also stands for "no error" there.
    /// </summary>
    public const byte SoulCardIsFull              = 1;
    public const byte MoneyIsNotEnough            = 2;
    public const byte EcoinIsNotEnough            = 3;
    public const byte ErrorOfDrawResPacket        = 4;
    /// <summary>
    /// Sound indices that PlayResultSE maps to clip names.
    /// </summary>
    public const byte SEOfDrawError               = 0;
    public const byte SEOfDrawNormalCard          = 1;
    public const byte SEOfDrawGoodCard            = 2;
    public const byte SEOfDrawGreatCard           = 3;
    public const byte SEOfTenDraw                 = 4;
    public const byte SEOfDrawItem                = 5;
    /// <summary>
    /// Slot indices into each ball's row of ary2DOfDrawTextObj.
    /// </summary>
    public const byte FreeTimeObj                 = 0;
    public const byte FreeDrawItemText            = 1; 
    public const byte FreeDrawItemIcon            = 2;
    public const byte DrawResourse                = 3;  
    public const byte DrawResourseIcon            = 4;
    public const byte ParentOfDrawResourse        = 5;
    /// <summary>
    /// Slot indices into ary2DOfOriginalPosition: slot 0 is where the cost label sits when paying,
    /// slot 1 is where the stone-count label sits when stones are carried.
    /// </summary>
    public const byte ResourceDrawObjPosition     = 0; 
    public const byte ItemDrawObjPosition         = 1;
    /// <summary>
    /// The ultimate ball's free count is always reset to this value, because the packet only
    /// carries a remaining count for the normal ball.
    /// </summary>
    public const byte RemainCountOfUltimatelyFreeDraw      = 1;
    /// <summary>
    /// Number of characters GetReckonTimeText strips after each countdown: the first for ball 0,
    /// the second for ball 1.
    /// </summary>
    public const byte LengthOfGeneralReckontTxtStr         = 5;
    public const byte LengthOfUltimatelyReckontTxtStr      = 8;
    /// <summary>
    /// Added to the y of freeDrawPositionReplace when a free draw is due, so the resource label
    /// sits above the free text.
    /// </summary>
    public const byte AdjustmentPosition                   = 7;
    public const byte AmountOfTen                          = 10;
    /// <summary>
    /// Leftward x shift of the ten-draw resource object while summon stones are carried;
    /// isSwitchState makes it apply once per switch.
    /// </summary>
    private const byte ModifyTenDrawResourceText           = 21;

    private SummonerData[] summonerData;
    private ItemData[] resourceItem;
    /// <summary>
    /// For each ball, its child objects indexed by eCallSoul, filled in setClassField.
    /// </summary>
    private GameObject[][] m_callSoulList = new GameObject[3][];
    /// <summary>
    /// For each ball, six label and icon objects indexed by the FreeTimeObj..ParentOfDrawResourse
    /// constants; the ten-draw row fills only DrawResourse and DrawResourseIcon.
    /// </summary>
    private GameObject[][] ary2DOfDrawTextObj = new GameObject[3][];
    /// <summary>
    /// Positions captured at start so that moved labels can be put back: two entries each for balls
    /// 0 and 1, one for the ten-draw ball.
    /// </summary>
    private Vector3[][] ary2DOfOriginalPosition = new Vector3[3][];
    private GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];
    /// <summary>
    /// Ten-draw cards waiting to be shown one at a time; the response handler fills it, and
    /// TenDrawOfDrawAnimationFinsished and GetNextStorageSoulCard drain it.
    /// </summary>
    private Queue<SoulCard> queueOfNewSoulCardRecordForSerialReview ;
    /// <summary>
    /// Combo skills per card ID from GetNewComboSkillCommand; read and removed through CardID.
    /// </summary>
    private Dictionary<int, ComboSkillData[]> dicOfNewComboSkillRecord;
    private TimeSpan RemainTimeSpan;
    /// <summary>
    /// Holds the countdown prefix text; GetReckonTimeText appends to it and then trims it back to
    /// IndexOfFreeReckontTxtStr characters.
    /// </summary>
    private StringBuilder StrbuilderOfReckonTime;
    /// <summary>
    /// Server packet with the next free-draw times; null until the background module has stored it.
    /// </summary>
    private NextFreeDrawTimeResPacket FreeDrawInfo = null;
    private Evnenia_Soul_TenDrawReview EvneniaSoulTenDrawView;
    private SoulCard resultOfDrawSoulCard;
    private string strOfFreeDraw;
    private string strOfUltimateTimeForm;
    private string strOfGeneralTimeForm;
    private string strOfTempReckonTime;

    /// <summary>
    /// Next free-draw time for each ball. A zero-tick value counts as unset, and isOnTimeToFreeDraw
    /// treats it as not due; entry 2 is never filled.
    /// </summary>
    private DateTime[]      FreeDrawTime = new DateTime[Ball_Count];
    private int             CardID;
    /// <summary>
    /// Type of the last draw response: negative means an error, ResTypeOfTenDraw means a ten draw.
    /// OnFullScreenClick resets it to 0, so a skip acts only once.
    /// </summary>
    private sbyte           drawResType = 0;
    private byte IndexOfFreeReckontTxtStr = 0;
    private byte LengthOfRemove;
    /// <summary>
    /// m_objectList index of the first ball; adding 0, 1 or 2 reaches callSoul1..3, which relies on
    /// their order in eObjName.
    /// </summary>
    private byte IndexOfSoulBall_01 = (byte)eObjName.callSoul1;
    /// <summary>
    /// True from a draw request until its response arrives, so a second click cannot send another
    /// draw.
    /// </summary>
    private bool isWaiting = false;
    private bool isOverSerialSoulCardReview = false;
    /// <summary>
    /// Tracks whether the ten-draw resource object is currently shifted left, so
    /// CheckAndChangeTenDrawInfo shifts it once and not on every call.
    /// </summary>
    private bool isSwitchState = false;
    private EventHandlerBtnLogic[] aryOfBtnLogic = new EventHandlerBtnLogic[ Ball_Count ];
    /// <summary>
    /// Free draws left for each ball; a value above zero is required for any free draw or countdown
    /// display.
    /// </summary>
    private byte[] aryOfRemainCountForFreeDraw = new byte[Ball_Count];
    /// <summary>
    /// Cost shown for each ball, taken from summonerData: the soul stone cost for ball 0, the ecoin
    /// cost for the other balls.
    /// </summary>
    public  int[] AmountOfResource = new int[ Ball_Count ];
    /// <summary>
    /// Bag item for each ball, refreshed as a side effect of every IsNotCarrySummonStone call and
    /// read right after it.
    /// </summary>
    private Item[] StoneAtBags = new Item[ Ball_Count ];
    /// <summary>
    /// For each ball, whether the countdown text still needs updating; cleared once the free draw
    /// becomes available.
    /// </summary>
    private bool[] aryOfIsUpdateReckonTimeTxt = new bool[ Ball_Count ];
    /// <summary>
    /// Passed to the review view under "Global_SoulCardReview": slot 0 holds the card to show, slot
    /// 1 this instance.
    /// </summary>
    public object[] storageOfResultSoulCardAndAdhesiveInstance = new object[2];
    private bool mIsToturial = false;
    /// <summary>
    /// Seconds between polls in waitFreeDrawInfo.
    /// </summary>
    private float waitServerTime = 1f;

    /// <summary>
    /// The call order matters. setInstanceToReference supplies InstanceOf3DController, which
    /// setStaticData uses. setClassField builds the arrays, texts and button components that
    /// setStaticData and setFreeDrawInfo read. setFreeDrawInfo calls setSummonBallBtnLogic, which
    /// needs aryOfBtnLogic.
    /// </summary>
    public void DoStart( GameObject iTargetObject            , 
                         object     iDataCenter              , 
                         string     iAttentionData )
    {
        //基礎建構
        SetUpData(iDataCenter , iAttentionData , iTargetObject);
        this.FindGameObject(ref m_objectList  , iTargetObject);

        //基礎元件
        setInstanceToReference();
        setClassField();
        setStaticData();
        setFreeDrawInfo();

        // The rule button is shown only when the web switch is on; PlaneUIControl applies the same
        // rule when it reopens the UI.
        m_objectList[(int)eObjName.DrawSoulRuleBtn].SetActive(DC.functionStateService.isAllWeb_Switch);
    }
    public void DoGetMethod(GameObject iTargetObject            , 
                            object     iDataCenter              , 
                            string     iAttentionData )
    {
        // Each call refreshes the free-draw countdown labels and, once a free draw is due, rebinds
        // that ball's button to a draw.
        updateFreeDrawRectionTimeTxt();
    }
    public void DoDestroy()
    {
        //取消訊息
        InstanceOf3DController.SetPiShowVisible(Switch.Close)               ;
        InstanceOf3DController.isEnterDrawSoulCard = Switch.Close           ;
        InstanceOf3DController.ShowOutBall()                                ;
        // Removes the handler that setStaticData added, so DC messages stop reaching this screen.
        DC.OnMessageHandle -= new DataModuleMsgHandle( OnDCMessageHandler ) ;
        InstanceOfJuHunDraw.ClearClassField()                               ;

        //解除圖片
        m_TargetObject = null               ;
        m_callSoulList = null               ;
        ary2DOfDrawTextObj = null           ;
        ary2DOfOriginalPosition = null      ;
        storageOfResultSoulCardAndAdhesiveInstance = null ;
        m_objectList = null                 ;
        TeldatiaGUIManager.Instance.GetAssetModule().UnloadAll() ;
        TeldatiaGUIManager.Instance.SetTutorials(false)         ;
    }
    private void OnDCMessageHandler(int iMsgCode         , 
                                    string iSender       , 
                                    params object[] iObject)
    {
        if (iMsgCode == MessageCenter.DrawSoulCardWithItemCommand)
        {
            #region | 召喚完成 |
            // Tutorial progress. If only the super tutorial is pending, it is finished and
            // tutorial mode ends. If both tutorials are pending, only the normal one is finished
            // and mIsToturial stays true, so the next draw is again a tutorial draw.
            if (mIsToturial)
            {
                if( DC.IsFunctionNew(eSubFunction.NormalDrawCard) == false && DC.IsFunctionNew(eSubFunction.SuperDrawCard) == true)
                {
                    ExceCommand(typeof(GameFunctionTutorialFinishedCommand).ToString(), (int)eGameFunctionIsNewType.SuperDrawCard );
                    DC.RemoveFunctionNew(eSubFunction.SuperDrawCard);
                    mIsToturial = false;
                }
                else if (DC.IsFunctionNew(eSubFunction.NormalDrawCard) == true && DC.IsFunctionNew(eSubFunction.SuperDrawCard) == true)
                {
                    ExceCommand(typeof(GameFunctionTutorialFinishedCommand).ToString(), (int)eGameFunctionIsNewType.NormalDrawCard);
                    DC.RemoveFunctionNew(eSubFunction.NormalDrawCard); 
                }
            }
            // The response ends the wait, so the balls accept clicks again.
            isWaiting = false;
            // The packet is the first payload entry; `as` yields null for any other type, and
            // reading its type would then throw.
            DrawSoulCardResPacket DrawResData = iObject[(int)Index.OfFirstData] as DrawSoulCardResPacket;
            drawResType = DrawResData.type;
            byte indexOfSE = SEOfDrawError;
            // Negative type: show an error dialog built from drawResType, leave any ten-draw-again
            // review, and restore the UI. isWaiting is already false here, so PlaneUIControl
            // reopens the UI. The failure animation then plays, followed by standby.
            if (drawResType < 0)
            {
                OnErrorSituation(ErrorOfDrawResPacket) ;
                ErrorStateStop();
                PlaneUIControl();
                Animation anim = InstanceOf3DController.GetNowSoulBallAnimation();
                anim.Play("soulball_bomb_03");
                anim.PlayQueued("soulball_standby");
            }
            else
            {
                // Ten draw: every card is queued for one-by-one review, items and cards go to the
                // goods box, and the ten-draw finish callback is selected.
                if (drawResType == ResTypeOfTenDraw)
                {
                    var soulCards = DrawResData.soulCards;
                    for (byte i = (byte)soulCards.Length, j = 0; j < i; j++)
                        queueOfNewSoulCardRecordForSerialReview.Enqueue(soulCards[j]);

                    InstanceOfJuHunDraw.setDrawResultsToGoodsBox(new BagGoods[][]{ DrawResData.Items 
                                                                                 , soulCards })                 ;
                    // The controller's result animation index and finish handler are set here,
                    // before ShowDrawAnimation below plays the animation.
                    InstanceOf3DController.IndexOfAnimateDrawResult = ResultAnimationIndexOfBeTenDraw               ;
                    InstanceOf3DController.AnimFinishedHandler      = TenDrawOfDrawAnimationFinsished               ;
                    indexOfSE = SEOfTenDraw                                                                         ;
                    CheckAndChangeTenDrawInfo();
                }
                else
                {
                    // Single draw on the ball that OnSoulBallClick stored. If that draw was free,
                    // the ball's free count and next free time are reloaded from FreeDrawInfo and
                    // its countdown is re-enabled.
                    byte indexOfNow = InstanceOf3DController.GetNowIndexAttribute() ;
                    if (IsCanFreeDraw(indexOfNow))
                    {
                        bool isNormalDraw = indexOfNow == IndexOfNormalDraw;
                        aryOfRemainCountForFreeDraw[indexOfNow] = (isNormalDraw) ? FreeDrawInfo.normalFreeDrawRemainCount : RemainCountOfUltimatelyFreeDraw;
                        FreeDrawTime[indexOfNow] = DC.ConvertLongToDateTime((isNormalDraw) ? FreeDrawInfo.normalFreeDrawNextTime : FreeDrawInfo.ultimateFreeDrawNextTime);
                        aryOfIsUpdateReckonTimeTxt[indexOfNow] = Switch.Open;
                    }
                    setResourceTextAndPosition();

                    // An item result takes priority over a card: the first soul card is used only
                    // when Items is empty.
                    if (DrawResData.Items.Length != 0)
                    {
                        InstanceOfJuHunDraw.ItemWithDraw = DrawResData.Items[(int)Index.OfFirstData];
                        InstanceOf3DController.IndexOfAnimateDrawResult = ResultAnimationIndexOfAnItemBeDrawn;
                        InstanceOf3DController.AnimFinishedHandler = ItemOfDrawAnimationFinished;
                        indexOfSE = SEOfDrawItem;
                    }
                    else if (DrawResData.soulCards.Length != 0)
                    {
                        resultOfDrawSoulCard = DrawResData.soulCards[(int)Index.OfFirstData];
                        storageOfResultSoulCardAndAdhesiveInstance[(int)Index.OfFirstData] = resultOfDrawSoulCard ;
                        // The card's quality ID serves directly as the animation index. It also
                        // picks the sound: quality A gets the great sound, B or C the good sound,
                        // any other quality the normal sound.
                        InstanceOf3DController.IndexOfAnimateDrawResult = (byte)resultOfDrawSoulCard.detail.quality.qualityTypeID;
                        InstanceOf3DController.AnimFinishedHandler = SingleDrawAnimationFinished;
                        switch ((eCardQuality)resultOfDrawSoulCard.detail.quality.qualityTypeID)
                        {
                            case eCardQuality.A: indexOfSE = SEOfDrawGreatCard;
                                break;
                            case eCardQuality.B:
                            case eCardQuality.C: indexOfSE = SEOfDrawGoodCard;
                                break;
                            default: indexOfSE = SEOfDrawNormalCard;
                                break;
                        }
                    }
                }
                // Turns on the full-screen collider so a click can skip the animation through
                // OnFullScreenClick, then rebinds the ball buttons to match the new costs and free
                // counts.
                m_objectList[(int)eObjName.emptyCollider].SetActive(Switch.Open);
                setSummonBallBtnLogic();
                ShowDrawAnimation();
            }
            // An error leaves indexOfSE at SEOfDrawError, which plays the failure clip.
            PlayResultSE(indexOfSE);
            #endregion
        }
        else if (iMsgCode == MessageCenter.GameFunctionTutorialInitCommand)
        {
            TeldatiaModuleManager.Instance.SendMessage( typeof( GUITutorialsModule ).ToString(),
                                                    UICarrierOfGUITutorialsModuleMsgCode.SHOW_TUTORIAL   ,
                                                    new sbyte[]{ (sbyte)eGameFunctionIsNewType.SuperDrawCard }  ,
                                                    null                                ,
                                                    null                                );
        }
        else if (iMsgCode == UICarrierOfMainRefershedMsgCode.GetCardsResCommand)
        {
            #region | 取得新卡片資訊 |
            // During a ten draw each new card is collected; otherwise only a flag is kept for the
            // new-card effect.
            if (InstanceOf3DController.IsTenDrawBeClick())
            {
                lztOfNewSoulCardRecord.Add((SoulCard)iObject[(int)Index.OfFirstData]);
            }
            else
            {
                isNewCard = true;
            }
            #endregion
        }
        else if (iMsgCode == UICarrierOfMainRefershedMsgCode.GetNewComboSkillCommand)
        {
            #region | 取得新合體技資訊 | 
            // Keyed by the second payload entry; Dictionary.Add throws ArgumentException if that
            // key is already present.
            dicOfNewComboSkillRecord.Add((int)iObject[(int)Index.OfSecondData], (ComboSkillData[])iObject[(int)Index.OfFirstData]);
            #endregion
        }
        else if (iMsgCode == UICarrierOfMainRefershedMsgCode.GetLocalItemDataCommand)
        {
            #region | 召喚石使用更新 | 
            // The bag items changed, so the ten-draw stone or ecoin display and every ball's
            // button logic are recomputed.
            CheckAndChangeTenDrawInfo();
            setSummonBallBtnLogic();
            #endregion
        }
    }

    // ========== [Private Method] ==========================
    private void setInstanceToReference()
    {
        // Finds the 3D controller under "L_Soul_3D", a child of the target's parent. The `as` cast
        // yields null if the adhesive is of another type, and later calls on the controller then
        // fail.
        Evnenia_Soul_3DBackground instanceOf3DBackground = m_TargetObject
                                                           .transform.parent.transform
                                                           .Find("L_Soul_3D")
                                                           .GetComponentInChildren<TeldatiaAdhesives>()
                                                           ._IDataCenterAdhesives as Evnenia_Soul_3DBackground;
        InstanceOf3DController = instanceOf3DBackground;
        InstanceOfJuHunDraw = JuHunDrawMember.instance;
    }
    private void setClassField()
    {
        // IndexOfFreeReckontTxtStr is set below from this prefix's length; it marks where
        // GetReckonTimeText appends and trims.
        StrbuilderOfReckonTime = new StringBuilder(DC.GetGameText(eGameText.FREE_COUNT_BACKWARDS));
        lztOfNewSoulCardRecord = new List<SoulCard>();
        dicOfNewComboSkillRecord = new Dictionary<int, ComboSkillData[]>();
        queueOfNewSoulCardRecordForSerialReview = new Queue<SoulCard>();

        // Item data for each ball, used for the resource icons; balls 1 and 2 share the same item
        // ID.
        resourceItem = new ItemData[Ball_Count] {   DC.GetItemFormSoureData(500001),
                                                    DC.GetItemFormSoureData(500002),
                                                    DC.GetItemFormSoureData(500002) };
        strOfFreeDraw           = DC.GetGameText(eGameText.FREE_TIME_PICK_OUT_CARD)        ;
        strOfGeneralTimeForm    = DC.GetGameText(eGameText.FREE_PICK_OUT_TIME_TYPE2)       ;
        strOfUltimateTimeForm   = DC.GetGameText(eGameText.FREE_PICK_OUT_TIME_TYPE1)       ;
        IndexOfFreeReckontTxtStr = (byte)StrbuilderOfReckonTime.Length                     ;
        summonerData            = DC.LoadSourceData<SummonerData>()                        ;

        // Slot 1 of the review payload always refers back to this screen.
        storageOfResultSoulCardAndAdhesiveInstance[(int)Index.OfSecondData] = this ;
        for (byte i = 0; i < Ball_Count; i++)
        {
            m_callSoulList   [(int)i] = new GameObject[(int)eCallSoul.MAX];
            ary2DOfDrawTextObj[(int)i] = new GameObject[AmounOfTextObj];

            // Fills the ball's eCallSoul slots from its children, matching them by name through
            // GetCallSoulObjFromString.
            FindGameObject(ref m_callSoulList[ (int)i ], m_objectList[ IndexOfSoulBall_01 + i ], GetCallSoulObjFromString);

            aryOfBtnLogic[(int)i] = this.AddComponent<EventHandlerBtnLogic>( m_objectList[ IndexOfSoulBall_01 + i ] );
            // Ball 0 costs soul stones; balls 1 and 2 cost ecoin.
            AmountOfResource[i] = (i == IndexOfNormalDraw) ? summonerData[i].costSoulStone : summonerData[i].costeCoin;
            this.AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[IndexOfSoulBall_01 + i]).isPause = true;
        }
        // These positions are saved before setResourceTextAndPosition and
        // CheckAndChangeTenDrawInfo move the objects, so the original places can be restored
        // later.
        ary2DOfOriginalPosition[IndexOfNormalDraw] = new Vector3[] { m_callSoulList[IndexOfNormalDraw][(int)eCallSoul.Stone            ].transform.position,
                                                                     m_callSoulList[IndexOfNormalDraw][(int)eCallSoul.SummonStoneIcon  ].transform.position };

        ary2DOfOriginalPosition[IndexOfUltimateDraw] = new Vector3[] { m_callSoulList[IndexOfUltimateDraw][(int)eCallSoul.Money          ].transform.position ,
                                                                       m_callSoulList[IndexOfUltimateDraw][(int)eCallSoul.SummonStoneIcon].transform.position };

        ary2DOfOriginalPosition[IndexOfTenDraw] = new Vector3[] { m_callSoulList[ IndexOfTenDraw ][ (int)eCallSoul.Money ].transform.position };

        ary2DOfDrawTextObj[IndexOfNormalDraw][FreeTimeObj                 ] = m_callSoulList[IndexOfNormalDraw][(int)eCallSoul.freeDrawRoot         ].transform.Find("FreeText"               ).gameObject;
        ary2DOfDrawTextObj[IndexOfNormalDraw][FreeDrawItemText            ] = m_callSoulList[IndexOfNormalDraw][(int)eCallSoul.SummonStoneIcon      ].transform.Find("stoneText"              ).gameObject;
        ary2DOfDrawTextObj[IndexOfNormalDraw][FreeDrawItemIcon            ] = m_callSoulList[IndexOfNormalDraw][(int)eCallSoul.SummonStoneIcon      ].transform.Find("item_060_icon"          ).gameObject;
        ary2DOfDrawTextObj[IndexOfNormalDraw][DrawResourse                ] = m_callSoulList[IndexOfNormalDraw][(int)eCallSoul.Stone                ].transform.Find("numText"                ).gameObject;
        ary2DOfDrawTextObj[IndexOfNormalDraw][DrawResourseIcon            ] = m_callSoulList[IndexOfNormalDraw][(int)eCallSoul.Stone                ].transform.Find("icon"                   ).gameObject;
        ary2DOfDrawTextObj[IndexOfNormalDraw][ParentOfDrawResourse        ] = m_callSoulList[IndexOfNormalDraw][(int)eCallSoul.Stone                ];

        ary2DOfDrawTextObj[IndexOfUltimateDraw][FreeTimeObj               ] = m_callSoulList[IndexOfUltimateDraw][(int)eCallSoul.freeDrawRoot       ].transform.Find("FreeText"               ).gameObject;
        ary2DOfDrawTextObj[IndexOfUltimateDraw][FreeDrawItemText          ] = m_callSoulList[IndexOfUltimateDraw][(int)eCallSoul.SummonStoneIcon    ].transform.Find("stoneText"              ).gameObject;
        ary2DOfDrawTextObj[IndexOfUltimateDraw][FreeDrawItemIcon          ] = m_callSoulList[IndexOfUltimateDraw][(int)eCallSoul.SummonStoneIcon    ].transform.Find("item_062_icon"          ).gameObject;
        ary2DOfDrawTextObj[IndexOfUltimateDraw][DrawResourse              ] = m_callSoulList[IndexOfUltimateDraw][(int)eCallSoul.Money              ].transform.Find("numText"                ).gameObject;
        ary2DOfDrawTextObj[IndexOfUltimateDraw][DrawResourseIcon          ] = m_callSoulList[IndexOfUltimateDraw][(int)eCallSoul.Money              ].transform.Find("icon"                   ).gameObject;
        ary2DOfDrawTextObj[IndexOfUltimateDraw][ParentOfDrawResourse      ] = m_callSoulList[IndexOfUltimateDraw][(int)eCallSoul.Money              ];

        ary2DOfDrawTextObj[IndexOfTenDraw][DrawResourse                   ] = m_callSoulList[ IndexOfTenDraw ][(int)eCallSoul.Money                 ].transform.Find("numText").gameObject;
        // The ten-draw icon sits one level deeper than the others, under "icon".
        ary2DOfDrawTextObj[IndexOfTenDraw][DrawResourseIcon               ] = m_callSoulList[ IndexOfTenDraw ][(int)eCallSoul.Money                 ].transform.Find("icon"                   ).transform.Find("item_064_icon").gameObject;

        // Index 5 is emptyCollider in eObjName, so a click anywhere on the collider skips the draw
        // animation.
        this.AddComponent<OnButtonUpDelegateBtnLogic>(m_objectList[5]).OnButtonUpHandle = OnFullScreenClick;

        //--------------------新手-------------------
        if (DC.IsFunctionNew(eSubFunction.NormalDrawCard) == true)
        {
            // Tutorial mode starts when either the normal or the super draw tutorial is still
            // pending; the normal one is shown first.
            mIsToturial = true;
            TeldatiaModuleManager.Instance.SendMessage( typeof( GUITutorialsModule ).ToString(),
                                                    UICarrierOfGUITutorialsModuleMsgCode.SHOW_TUTORIAL   ,
                                                    new sbyte[]{ (sbyte)eGameFunctionIsNewType.NormalDrawCard }  ,
                                                    null                                 ,
                                                    null                                 );
        }
        else
        {
            if (DC.IsFunctionNew(eSubFunction.NormalDrawCard) == false && DC.IsFunctionNew(eSubFunction.SuperDrawCard) == true)
            {
                mIsToturial = true;
                TeldatiaModuleManager.Instance.SendMessage( typeof( GUITutorialsModule ).ToString(),
                                                        UICarrierOfGUITutorialsModuleMsgCode.SHOW_TUTORIAL   ,
                                                        new sbyte[]{ (sbyte)eGameFunctionIsNewType.SuperDrawCard }  ,
                                                        null                                 ,
                                                        null                                 );
            }
        }
        //-------------------------------------------

    }
    /// <summary>
    /// Copies the stored free-draw packet into per-ball state, or arranges to wait for it. With
    /// isNotLoading true (the DoStart call), a missing packet starts waitFreeDrawInfo and shows the
    /// loading dialog. With false (the poll), a missing packet does nothing and a found packet
    /// closes the loading dialog.
    /// </summary>
    private void setFreeDrawInfo(bool isNotLoading = true)
    {
        FreeDrawInfo = DC.BackgroundResponseModule.getStorageOfGamePacketAtBackground(PacketType.NextFreeDrawTimeResPacket) as NextFreeDrawTimeResPacket;
        if (FreeDrawInfo == null)
        {
            if (isNotLoading)
            {
                TeldatiaThread.Start( waitFreeDrawInfo() );
                DC.GetDialogController().ShowLoading(string.Empty);
            }
        }
        else
        {
            FreeDrawTime[IndexOfNormalDraw  ] = DC.ConvertLongToDateTime( FreeDrawInfo.normalFreeDrawNextTime   );
            FreeDrawTime[IndexOfUltimateDraw] = DC.ConvertLongToDateTime( FreeDrawInfo.ultimateFreeDrawNextTime );
            aryOfRemainCountForFreeDraw[IndexOfNormalDraw  ] =FreeDrawInfo.normalFreeDrawRemainCount  ;
            aryOfRemainCountForFreeDraw[IndexOfUltimateDraw] = RemainCountOfUltimatelyFreeDraw        ;
            aryOfIsUpdateReckonTimeTxt[IndexOfNormalDraw  ] = Switch.Open;
            aryOfIsUpdateReckonTimeTxt[IndexOfUltimateDraw] = Switch.Open;
            // Button logic and labels depend on the free counts and times just set, so both are
            // rebuilt here.
            setSummonBallBtnLogic() ;
            setResourceTextAndPosition() ;
            if (!isNotLoading)
            {
                DC.GetDialogController().CloseLoading();
            }
        }
    }
    /// <summary>
    /// Polls every waitServerTime seconds. It stops once DoDestroy has cleared m_TargetObject or
    /// once the packet has arrived.
    /// </summary>
    private IEnumerator waitFreeDrawInfo()
    {
        while (true)
        {
            yield return new WaitForSeconds(waitServerTime);
            if (m_TargetObject == null)
            {
                yield break;
            }
            setFreeDrawInfo(Switch.isLoading);
            if (FreeDrawInfo != null)
            {
                yield break;
            }
        }
    }
    private void setStaticData()
    {
        // This subscription is removed again in DoDestroy.
        DC.OnMessageHandle += new DataModuleMsgHandle(OnDCMessageHandler);
        InstanceOf3DController.isEnterDrawSoulCard = Switch.Open;
        InstanceOf3DController.ShowBallInto();
        InstanceOf3DController.SetPiShowVisible(Switch.Open)        ;
        this.ChangeText( DC.GetGameText( eGameText.BACK ) , ref m_objectList[ (int)eObjName.backBtnText ] , false);
        CheckAndChangeTenDrawInfo();
        // Covers only balls 0 and 1; the ten-draw ball's icon and text were already set by
        // CheckAndChangeTenDrawInfo above.
        for (byte i = 0; i < Ball_Count - 1; i++)
        {
            ChangeIconWithCoroutine ( resourceItem[i].assetLittleIcon       , 
                                                ary2DOfDrawTextObj[i][DrawResourseIcon ])          ;
            ChangeIconWithCoroutine ( summonerData[i].assetSummoner         , 
                                                ary2DOfDrawTextObj[i][FreeDrawItemIcon ])          ;
            ChangeText( AmountOfResource[i].ToString()              , 
                                        ref ary2DOfDrawTextObj[i][DrawResourse ] , 
                                        true                                                               )  ;
        }
    }
    /// <summary>
    /// For balls 0 and 1, picks which label shows. With no stones, the cost label under Stone or
    /// Money is shown at saved slot 0; with stones, the stone count under SummonStoneIcon is shown
    /// at saved slot 1. The other label's parent is hidden.
    /// </summary>
    private void setResourceTextAndPosition()
    {
        Vector3 replaceMoneyPositionVector;
        byte indexOfObjData = 0;
        foreach (GameObject[] ary1DOfTextObj in ary2DOfDrawTextObj)
        {
            // The ten-draw row is handled by CheckAndChangeTenDrawInfo, so the loop stops here.
            if (indexOfObjData == IndexOfTenDraw)
            {
                break;
            }
            bool haveRemainDrawCount = aryOfRemainCountForFreeDraw[indexOfObjData] > 0;
            byte resTypeObjIndex, carrierObjIndex, dynamicMoneyConstIndex;
            // IsNotCarrySummonStone also refreshes StoneAtBags, which the else branch reads for
            // the stone count.
            if (IsNotCarrySummonStone(indexOfObjData))
            {
                resTypeObjIndex          = DrawResourse                 ;
                carrierObjIndex          = FreeDrawItemText             ;
                dynamicMoneyConstIndex   = ResourceDrawObjPosition      ;
            }
            else
            {
                resTypeObjIndex = FreeDrawItemText;
                carrierObjIndex = DrawResourse;
                dynamicMoneyConstIndex = ItemDrawObjPosition;
                ChangeText( DC.GetGameText( eGameText.ITEM_AMOUNT , string.Empty , StoneAtBags[indexOfObjData].amount ) , ref ary1DOfTextObj[ (int)resTypeObjIndex ] , true );
            }
            replaceMoneyPositionVector = ary2DOfOriginalPosition[ indexOfObjData ][ (int)dynamicMoneyConstIndex ];
            bool tempFreeTimeObjIsActive;
            // With free draws left, the label moves to the height of freeDrawPositionReplace. It
            // is raised by AdjustmentPosition when the free draw is due and the free text is
            // shown, and it stays visible only while its countdown still updates. Example: a
            // replacer at y 100 puts the label at 107 when the draw is due and at 100 otherwise.
            if( haveRemainDrawCount )
            {
                tempFreeTimeObjIsActive = aryOfIsUpdateReckonTimeTxt[ indexOfObjData ];
                if ( isOnTimeToFreeDraw( indexOfObjData ))
                {
                    ChangeText(String.Format(strOfFreeDraw, aryOfRemainCountForFreeDraw[indexOfObjData]),
                                ref ary1DOfTextObj[FreeTimeObj], true);
                    replaceMoneyPositionVector.y = m_callSoulList[indexOfObjData][(int)eCallSoul.freeDrawPositionReplace].transform.position.y + AdjustmentPosition;
                }
                else
                {
                    replaceMoneyPositionVector.y = m_callSoulList[indexOfObjData][(int)eCallSoul.freeDrawPositionReplace].transform.position.y;
                }
            }
            else
            {
                // With no free draws, the label keeps its saved position and is always visible.
                tempFreeTimeObjIsActive = Switch.Open;
            }
            // The free-draw root is shown only while the ball has free draws left.
            m_callSoulList[indexOfObjData][(int)eCallSoul.freeDrawRoot].SetActive(haveRemainDrawCount);
            ary1DOfTextObj[(int)carrierObjIndex].transform.parent.gameObject.SetActive(Switch.Close)             ;
            ary1DOfTextObj[(int)resTypeObjIndex].transform.parent.transform.position = replaceMoneyPositionVector          ;
            ary1DOfTextObj[(int)resTypeObjIndex].transform.parent.gameObject.SetActive(tempFreeTimeObjIsActive);
            indexOfObjData++;
        }
    }
    /// <summary>
    /// Rebinds each ball's click. A nonzero error code makes the click show that error; otherwise
    /// the click passes the ball index to OnSoulBallClick.
    /// </summary>
    private void setSummonBallBtnLogic()
    {
        byte returnCode;
        for (byte i = 0; i < Ball_Count; i++)
        {
            returnCode = ErrorCodeOfIndexSituation(i);
            if( returnCode > 0 )
            {
                aryOfBtnLogic[(int)i].EnterValue = returnCode;
                aryOfBtnLogic[(int)i].OnClickHandler = OnErrorSituation;
            }
            else
            {
                aryOfBtnLogic[(int)i].EnterValue = i;
                aryOfBtnLogic[(int)i].OnClickHandler = OnSoulBallClick;
            }
        }
    }
    /// <summary>
    /// Shows the dialog for one error code; codes not listed do nothing. The ecoin dialog adds a
    /// button bound to GUI_EcoinNotEnough_GoToStore by its type name.
    /// </summary>
    public void OnErrorSituation(int ErrorCode)
    {
        switch(ErrorCode)
        {
            case SoulCardIsFull:
                DC.GetDialogController().ShowDialog(
                                        string.Empty                                    , 
                                        DC.GetGameText(eGameText.CARD_PACK_SPACE_FULL)  ,
                                        DC.GetGameText(eGameText.CONFIRM)
                                        );
                break ;
            case MoneyIsNotEnough:
                DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL_RESOURCE_NOT_ENOUGH) , 
                                        DC.GetGameText(eGameText.MSG_C_WAGER_MONEY_NOT_ENOUGH)     ,
                                        DC.GetGameText(eGameText.CONFIRM)
                                        );
                break ;
            case EcoinIsNotEnough:
                DC.GetDialogController().ShowDialog(
                                                    DC.GetGameText(eGameText.ECOIN_SHORT)              , 
                                                    DC.GetGameText(eGameText.MSG_C_GO_TO_BILLING_PAGE) ,
                                                    DC.GetGameText(eGameText.BACK)                     ,
                                                    string.Empty                                       ,
                                                    DC.GetGameText(eGameText.MSG_C_GO_TO_BILLING)      ,
                                                    typeof(GUI_EcoinNotEnough_GoToStore).ToString()
                                                   );
                break ;
            // The text is built from drawResType, so the failed response must already be stored
            // when this case runs.
            case ErrorOfDrawResPacket:
                DC.GetDialogController().ShowDialog(
                                        string.Empty                        , 
                                        strOfErrorCodeForResourceInsufficient()       ,
                                        DC.GetGameText(eGameText.CONFIRM)                      
                                        );
                break ;
            default: break ;
        }
    }
    /// <summary>
    /// Skips a running draw animation. drawResType 0 means there is nothing to skip; 2 selects the
    /// item callback, 1 the single-card callback, and any other value the ten-draw callback.
    /// Resetting drawResType to 0 turns later clicks into no-ops until the next response.
    /// </summary>
    private void OnFullScreenClick()
    {
        if( drawResType != SEOfDrawError )
        {
            if(drawResType == 2)
            {
                InstanceOf3DController.AnimFinishedHandler = ItemOfDrawAnimationFinished ;
            }
            else if(drawResType == SEOfDrawNormalCard)
            {
                InstanceOf3DController.AnimFinishedHandler = SingleDrawAnimationFinished ;
            }
            else
            {
                InstanceOf3DController.AnimFinishedHandler = TenDrawOfDrawAnimationFinsished ;
            }
            drawResType = (sbyte)SEOfDrawError ;
            InstanceOf3DController.StopDrawCardAnimation();
            StopSE();
        }
    }  
    /// <summary>
    /// Picks the command in this order: a tutorial draw, then a free draw when one is available.
    /// Without stones it sends DrawSoulCardCommand, paying money for ball 0 or ecoin for the other
    /// balls; otherwise it sends a stone draw. Example: ball 1 with no free draw and no stones
    /// sends DrawSoulCardCommand with UseEcion.
    /// </summary>
    public void OnSoulBallClick(int iValue)
    {
        if (isWaiting)
            return;

        byte indexOfBallClickd = (byte)iValue;
        if (mIsToturial)
        {
            ExceCommand(typeof(DrawSoulCardWithItemCommand).ToString(), indexOfBallClickd, TutorialDraw);
        }
        else if( IsCanFreeDraw( indexOfBallClickd ) )
        {
            ExceCommand( typeof( DrawSoulCardWithItemCommand ).ToString() , indexOfBallClickd , UseFreeDraw ) ;
        }
        else if( IsNotCarrySummonStone( indexOfBallClickd ) )
        {
            ExceCommand(typeof(DrawSoulCardCommand).ToString(), indexOfBallClickd, indexOfBallClickd > IndexOfNormalDraw ? UseEcion : UseMoney);
        }
        else
        {
            ExceCommand( typeof( DrawSoulCardWithItemCommand ).ToString() , indexOfBallClickd , UseItemDraw ) ;
        }
        // Set before PlaneUIControl, which hides the balls and buttons while isWaiting is true.
        // The index stored next is read back by the response handler.
        isWaiting = true;
        InstanceOf3DController.SetNowIndexAttribute(indexOfBallClickd)  ;

        // When drawing ten again from the review, the screen UI is already hidden, so only the
        // collider is turned off.
        if( InstanceOf3DController.GetIsTenDrawAgain() )
        {
            m_objectList[(int)eObjName.emptyCollider].SetActive(Switch.Close);
        }
        else
        {
            PlaneUIControl()                            ;
            InstanceOf3DController.ShowOutBall()        ;
        }
        InstanceOf3DController.ShowWaitingAnimationOfStoneBeClick() ;
    }
    /// <summary>
    /// Switches the ten-draw ball between showing its ecoin cost and its stone count. Without
    /// stones it restores the saved position; with stones it shifts x left by
    /// ModifyTenDrawResourceText, once. Example: a saved x of 50 becomes 29 on the first call with
    /// stones, stays 29 on later calls, and returns to 50 when the stones run out.
    /// </summary>
    private void CheckAndChangeTenDrawInfo()
    {
        string bag_description;
        string icon_directory;
        Vector3 tempTenDrawPosition = m_callSoulList[IndexOfTenDraw][(int)eCallSoul.Money].transform.position ;
        if( IsNotCarrySummonStone( (int)IndexOfTenDraw ) )//如果背包沒有 顯示美金
        {
            tempTenDrawPosition = ary2DOfOriginalPosition[IndexOfTenDraw][(int)Index.OfFirstData];
            bag_description     = summonerData[ IndexOfTenDraw ].costeCoin.ToString();
            icon_directory      = resourceItem[ IndexOfTenDraw ].assetLittleIcon ;
            isSwitchState = Switch.Close ;
        }
        else// 返回正常 顯示召喚石
        {
            if( !isSwitchState ) 
            {
                tempTenDrawPosition.x -= ModifyTenDrawResourceText ;
                isSwitchState = Switch.Open ;
            }
            bag_description = DC.GetGameText(eGameText.ITEM_AMOUNT , string.Empty , StoneAtBags[IndexOfTenDraw].amount );
            icon_directory  = summonerData[IndexOfTenDraw].assetSummoner ;
        }
        m_callSoulList[IndexOfTenDraw][(int)eCallSoul.Money].transform.position = tempTenDrawPosition;
        ChangeText ( bag_description , ref ary2DOfDrawTextObj[IndexOfTenDraw][DrawResourse] , Switch.Open )                          ;
        ChangeIconWithCoroutine ( icon_directory             , 
                                  ary2DOfDrawTextObj[ IndexOfTenDraw ][ DrawResourseIcon ] ,
                                  delegate(GameObject returnObj ){ ary2DOfDrawTextObj[IndexOfTenDraw][DrawResourseIcon] = returnObj ; }              ) ;
    } 
    /// <summary>
    /// Returns 0 when the ball can be used, and no check runs in tutorial mode. Otherwise a full
    /// card bag comes first. Then, only when no stones are carried and the draw is not free, ball 0
    /// compares money with costSoulStone and the ecoin comparison checks costeCoin.
    /// </summary>
    public byte ErrorCodeOfIndexSituation(byte bIndexOfSummonBall)
    {
        byte returnErrorCode = SEOfDrawError ;
        if( !mIsToturial )
        {
            // needMoney is false for a due free draw, which skips the money and ecoin checks.
            bool needMoney = !IsCanFreeDraw(bIndexOfSummonBall);//是否要花錢
            if( DC.bagService.IsSoulCardFull() )
            {
                returnErrorCode = SoulCardIsFull ;
            }
            else if( IsNotCarrySummonStone(bIndexOfSummonBall) && needMoney )
            {
                if (bIndexOfSummonBall < IndexOfUltimateDraw && DC.money < summonerData[bIndexOfSummonBall].costSoulStone)
                {
                    returnErrorCode = MoneyIsNotEnough;
                }
                else if (DC.ecoin < summonerData[bIndexOfSummonBall].costeCoin)
                {
                    returnErrorCode = EcoinIsNotEnough;
                }
            }
        }
        return returnErrorCode ;
    }
    /// <summary>
    /// After a failed ten-draw-again, ends that mode, shows the ten-draw review again and switches
    /// TInfo4 back to the global view; EvneniaSoulTenDrawView must be set first.
    /// </summary>
    private void ErrorStateStop()
    {
        if( InstanceOf3DController.GetIsTenDrawAgain() )
        {
            InstanceOf3DController.SetIsTenDrawAgainForAttribute(Switch.Close);
            EvneniaSoulTenDrawView.setGameObjectActive(Switch.Open);
            TeldatiaGUIManager.Instance.ChangeView( "TInfo4" , string.Empty , string.Empty , "Global" , "V_Global__TInfo4" , false , false );
        }
    }
    /// <summary>
    /// The result turns negative once the free time has passed.
    /// </summary>
    private TimeSpan disPlayDrawRemainTime(byte index)
    {
        return (FreeDrawTime[index] - DC.Now);
    }
    /// <summary>
    /// Throws KeyNotFoundException if CardID has no record; check with IsComposedOfComboSkill
    /// first.
    /// </summary>
    public ComboSkillData[] GetAryOfComboSkill()
    {
        return dicOfNewComboSkillRecord[CardID];
    }
    /// <summary>
    /// Looks up the ball's stone item and caches it in StoneAtBags. Returns true when the item is
    /// missing or its amount is zero.
    /// </summary>
    private bool IsNotCarrySummonStone(byte bIndexOfSummonBall)
    {
        StoneAtBags[bIndexOfSummonBall] = DC.GetItem(summonerData[bIndexOfSummonBall].summonStone.itemID);
        return ( StoneAtBags[bIndexOfSummonBall] == null ||
                 StoneAtBags[bIndexOfSummonBall].amount == 0   );
    }
    /// <summary>
    /// Needs both a remaining free count and a due time; always false for ball 2, through
    /// isOnTimeToFreeDraw.
    /// </summary>
    private bool IsCanFreeDraw(byte bIndexOfSummonBall)
    {
        return ( aryOfRemainCountForFreeDraw[bIndexOfSummonBall] > 0 &&
                 isOnTimeToFreeDraw( bIndexOfSummonBall )              );
    }
    public bool IsRemainCardToSerialReview()
    {
        return ( queueOfNewSoulCardRecordForSerialReview.Count > 0 );
    }
    public bool IsOverSerialSoulCardReview()
    {
        return isOverSerialSoulCardReview;
    }
    /// <summary>
    /// Queue.Dequeue throws InvalidOperationException when the queue is empty; check
    /// IsRemainCardToSerialReview first.
    /// </summary>
    public SoulCard GetNextStorageSoulCard()
    {
        return queueOfNewSoulCardRecordForSerialReview.Dequeue();
    }
    /// <summary>
    /// Appends the formatted remaining time to the prefix, takes the string, then removes
    /// LengthOfRemove characters starting at the end of the prefix. The builder only returns to the
    /// bare prefix if the formatted time is exactly 5 characters for ball 0 and 8 for ball 1. Ball
    /// 0 shows minutes and seconds; ball 1 adds hours, which are TotalHours truncated to a byte, so
    /// 2.5 hours shows as 2.
    /// </summary>
    private string GetReckonTimeText(byte index)
    {
        RemainTimeSpan = disPlayDrawRemainTime(index);
        if (index == IndexOfNormalDraw)
        {
            strOfTempReckonTime = StrbuilderOfReckonTime.AppendFormat(strOfGeneralTimeForm, 
                                                                            RemainTimeSpan.Minutes, 
                                                                            RemainTimeSpan.Seconds).ToString();
            LengthOfRemove = LengthOfGeneralReckontTxtStr;
        }
        else
        {
            strOfTempReckonTime = StrbuilderOfReckonTime.AppendFormat(strOfUltimateTimeForm,
                                                                            (byte)RemainTimeSpan.TotalHours,
                                                                            RemainTimeSpan.Minutes, 
                                                                            RemainTimeSpan.Seconds).ToString();
            LengthOfRemove = LengthOfUltimatelyReckontTxtStr;
        }
        StrbuilderOfReckonTime.Remove(IndexOfFreeReckontTxtStr, LengthOfRemove);
        return strOfTempReckonTime;
    }
    public bool IsComposedOfComboSkill()
    {
        return dicOfNewComboSkillRecord.ContainsKey(CardID);
    }
    private bool isOnTimeToFreeDraw(byte index)
    {
        bool isOn = false;
        if (index < IndexOfTenDraw)//10抽 沒有免費抽
        {
            // Ticks > 0 excludes an unset time; a draw is due once the remaining time is zero or
            // less.
            isOn = FreeDrawTime[index].Ticks > 0 && disPlayDrawRemainTime(index).TotalMilliseconds <= 0;
        }
        else
        {
            TeldatiaDebug.Log("Ten Draw is be Clicked and Now No Free Draw!");
        }
        return isOn;
    }
    /// <summary>
    /// Opens the goods view that shows the drawn item.
    /// </summary>
    private void ItemOfDrawAnimationFinished()
    {
        TeldatiaGUIManager.Instance.ChangeView( "TInfo4" , string.Empty , string.Empty ,
                                            "View" , "V_View_SoulGoods_TInfo4" , false , false);
    }
    public bool RemoveSkillRecord()
    {
        return dicOfNewComboSkillRecord.Remove(CardID);
    }
    /// <summary>
    /// Acts only during a ten-draw-again, when EvneniaSoulTenDrawView is in use.
    /// </summary>
    public void SetActiveForGameObjOfAhdSoulTenDraw(bool isActive)
    {
        if( InstanceOf3DController.GetIsTenDrawAgain() )
        {
            EvneniaSoulTenDrawView.setGameObjectActive(isActive);
        }
    }
    public void SetAttributeOfAhdSoulTenDraw(Evnenia_Soul_TenDrawReview ahdSoulTenDraw)
    {
        EvneniaSoulTenDrawView = ahdSoulTenDraw;
    }
    public void SetAttributeOfIsOverSerialSoulCardReview(bool state)
    {
        isOverSerialSoulCardReview = state;
    }
    /// <summary>
    /// Negative IDs are rejected with ArgumentException; CardID is the key for the combo-skill
    /// record.
    /// </summary>
    public void SetCardID(int cardId)
    {
        if (cardId < 0)
            throw new ArgumentException("Can't Enter minus value");
        CardID = cardId;
    }
    private void ShowDrawAnimation()
    {
        InstanceOf3DController.ShowDrawAnimation();
    }
    private void showNewCardAndNewComboSkillAnimation()
    {
        if (isNewCard == true)
        {
            DC.GetDialogController().ShowAnimaEffect(AnimationEffectType.NewCardTake);
        }
    }
    /// <summary>
    /// Passes [card, this] to the card review view, then plays the new-card effect if isNewCard is
    /// set.
    /// </summary>
    private void SingleDrawAnimationFinished()
    {
        TeldatiaGUIManager.Instance.Set2DCamera(true);
        SafeManager.Instance.Set("Global_SoulCardReview", storageOfResultSoulCardAndAdhesiveInstance);
        TeldatiaGUIManager.Instance.ChangeView( "TInfo4" , string.Empty , string.Empty ,
                                                 "View"      , "V_View_SoulCard_TInfo4" , false , false );
        showNewCardAndNewComboSkillAnimation();
    }
    /// <summary>
    /// Maps a negative drawResType to text. Known codes name the missing resource and are wrapped
    /// in NOT_ENOUGH: -8 names the current ball's summoner entry, and -19 uses the part of the
    /// free-draw text before its first ':'. Any other code shows the error code made positive; for
    /// example, -5 shows 5.
    /// </summary>
    private string strOfErrorCodeForResourceInsufficient()
    {
        bool isJustShowText = false                           ;
        string returnText                           ;
        switch( drawResType )
        {
            case -3 : returnText = DC.GetGameText(eGameText.CARD_PACK_SPACE_FULL)    ;
                break                                       ;
            case -6 : returnText = DC.GetItemFormSoureData(500001).name   ;
                break                                       ;
            case -7 : returnText = DC.GetItemFormSoureData(500002).name   ;
                break ;
            case -8 : returnText = summonerData[InstanceOf3DController.GetNowIndexAttribute()].name;
                break ;
            case -19: returnText = strOfFreeDraw.Split(':')[(int)Index.OfFirstData];
                break ;
            case -20: returnText = DC.GetGameText(eGameText.TUTORIALS);
                break;
            default : isJustShowText = true ;
                     returnText = DC.GetGameText(eGameText.MSG_C_ERROR_CODE, -1 * drawResType) ;
                break ;
        }
        if( isJustShowText == false )
        {
            returnText = DC.GetGameText(eGameText.NOT_ENOUGH , returnText);
        }
        return returnText ;
    }
    /// <summary>
    /// While the queue holds more cards than Index.OfFirstData, the next card is dequeued and shown
    /// in the card review. Otherwise the serial review is marked over and the ten-draw view is
    /// shown. Then an existing ten-draw-again view refreshes its goods, or else the ten-draw view
    /// is opened.
    /// </summary>
    private void TenDrawOfDrawAnimationFinsished()
    {
        if (queueOfNewSoulCardRecordForSerialReview.Count > (int)Index.OfFirstData)
        {
            storageOfResultSoulCardAndAdhesiveInstance[(int)Index.OfFirstData] = queueOfNewSoulCardRecordForSerialReview.Dequeue();
            SafeManager.Instance.Set("Global_SoulCardReview", storageOfResultSoulCardAndAdhesiveInstance);
            TeldatiaGUIManager.Instance.ChangeView( "TInfo4"         , string.Empty , string.Empty , 
                                                         "View"  , "V_View_SoulCard_TInfo4" , false , false );
        }
        else
        {
            isOverSerialSoulCardReview = Switch.Open;
            SetActiveForGameObjOfAhdSoulTenDraw(Switch.Open);
        }
        if( InstanceOf3DController.GetIsTenDrawAgain() == true )
        {
            EvneniaSoulTenDrawView.setGoodsIconAndOtherSetting();
        }
        else
        {
            TeldatiaGUIManager.Instance.ChangeView( "TInfo3"  , string.Empty     , string.Empty      , 
                                                "View"    , "V_View_SoulTenDraw_TInfo3"    , false             , false );
        }
    }
    /// <summary>
    /// For balls 0 and 1 that have updates pending and free draws left: once the draw is due, binds
    /// the button to OnSoulBallClick, hides the cost and stone icon, shows the free text, and
    /// clears the flag so this runs only once. Until then it shows the countdown.
    /// </summary>
    private void updateFreeDrawRectionTimeTxt()
    {
        for (byte i = IndexOfNormalDraw; i < IndexOfTenDraw; i++)
        {
            if ( aryOfIsUpdateReckonTimeTxt[i] && aryOfRemainCountForFreeDraw[i] > 0 )
            {
                if (isOnTimeToFreeDraw(i))
                {
                    aryOfBtnLogic[(int)i].EnterValue = i;
                    aryOfBtnLogic[(int)i].OnClickHandler = OnSoulBallClick;
                    ary2DOfDrawTextObj[i][ParentOfDrawResourse].SetActive(Switch.Close);
                    m_callSoulList[i][(int)eCallSoul.SummonStoneIcon].SetActive(Switch.Close);
                    ChangeText(String.Format(strOfFreeDraw , aryOfRemainCountForFreeDraw[i]) , ref ary2DOfDrawTextObj[i][FreeTimeObj], true);
                    aryOfIsUpdateReckonTimeTxt[i] = Switch.Close;
                }
                else
                {
                    ChangeText(GetReckonTimeText(i), ref ary2DOfDrawTextObj[i][FreeTimeObj], true);
                }
            }
        }
    }
    /// <summary>
    /// Hides the balls and the rule and back buttons while isWaiting is true, and shows them
    /// otherwise. On reopening it also hides the collider, brings the balls back in, and re-applies
    /// the web switch to the rule button, overriding the SetActive(true) above.
    /// </summary>
    public void PlaneUIControl()
    {
        bool isInvertIsWaiting = !isWaiting ;
        InstanceOf3DController.SetNowIsPlayingAnimationAttribute( isWaiting )  ;
        setPlayInfoAndGlobalButtonOpenOrClose( isInvertIsWaiting );
        m_objectList[(int)eObjName.callSoul1].SetActive( isInvertIsWaiting );
        m_objectList[(int)eObjName.callSoul2].SetActive( isInvertIsWaiting );
        m_objectList[(int)eObjName.callSoul3].SetActive( isInvertIsWaiting );
        m_objectList[(int)eObjName.DrawSoulRuleBtn].SetActive( isInvertIsWaiting );
        m_objectList[(int)eObjName.backBtn      ].SetActive( isInvertIsWaiting );
        if ( isInvertIsWaiting == true )
        {
            m_objectList[(int)eObjName.emptyCollider    ].SetActive(isWaiting);
            InstanceOf3DController                      .ShowBallInto()       ;

            m_objectList[(int)eObjName.backBtn      ].SendMessage( EffectStatus.Approach.ToString() );
            m_objectList[(int)eObjName.DrawSoulRuleBtn].SetActive(DC.functionStateService.isAllWeb_Switch);
        }
    }
    /// <summary>
    /// Maps a sound index to a clip: 0 gives "se_ui_ban", 1 to 3 give "se_ui_soulGacha_01" to
    /// "_03", 4 gives "_04", and 5 or higher gives "_05". Example: 2 is not above 3, but it is
    /// below 3 and above 1, so it gives "_02".
    /// </summary>
    private void PlayResultSE(byte numberOfSE)
    {
        string nameOfSE = "se_ui_ban";
        if (numberOfSE > SEOfDrawGreatCard)
        {
            if (numberOfSE > SEOfTenDraw)
            {
                nameOfSE = "se_ui_soulGacha_05";
            }
            else
            {
                nameOfSE = "se_ui_soulGacha_04";
            }
        }
        else
        {
            if (numberOfSE < SEOfDrawGreatCard)
            {
                if (numberOfSE > SEOfDrawNormalCard)
                {
                    nameOfSE = "se_ui_soulGacha_02";
                }
                else if ( numberOfSE != SEOfDrawError )
                {
                    nameOfSE = "se_ui_soulGacha_01";
                }
            }
            else
            {
                nameOfSE = "se_ui_soulGacha_03";
            }
        }
        PlaySE(nameOfSE);
    }
    /// <summary>Indexes of the summon balls the ten-draw review reads.</summary>
    public enum IndexIngredient : int
    {
        OfTypeTen = IndexOfTenDraw          // the ten-draw ball: its cost in AmountOfResource
      , OfType_Sub_Error = IndexOfTenDraw   // the ball whose error state is checked before drawing ten again
    }
    /// <summary>
    /// Slot order of each m_callSoulList row; MAX sets the row size, and None is returned for
    /// unrecognised child names.
    /// </summary>
    enum eCallSoul : int
    {
        None = -1
      , Stone             // 0
      , Money             // 1 
      , SummonStoneIcon   // 2
      , freeDrawRoot             // 3  
      , freeDrawPositionReplace            // 4
      , MAX               // 5
    }
    /// <summary>
    /// m_objectList is sized by MAX. callSoul1..3 must stay consecutive because setClassField
    /// indexes them as IndexOfSoulBall_01 + i, and emptyCollider must stay at 5 for the full-screen
    /// click handler.
    /// </summary>
    public enum eObjName : int
    {
        None = -1
      , callSoul1   // 0
      , callSoul2   // 1
      , callSoul3   // 2
      , backBtn     // 3   
      , backBtnText     // 4
      , emptyCollider   // 5
      , DrawSoulRuleBtn  // 6
      , MAX         // 7
    }
    /// <summary>
    /// Maps a child name to its eCallSoul slot; the FreeTime and FreeSite names fill the
    /// freeDrawRoot and freeDrawPositionReplace slots.
    /// </summary>
    private int GetCallSoulObjFromString(string inStr)
    {
        switch (inStr)
        {
            case eStringCommand.SummonStoneIcon: return (int)eCallSoul.SummonStoneIcon;
            case eStringCommand.Stone: return (int)eCallSoul.Stone;
            case eStringCommand.Money: return (int)eCallSoul.Money;
            case eStringCommand.FreeTime: return (int)eCallSoul.freeDrawRoot;
            case eStringCommand.FreeSite: return (int)eCallSoul.freeDrawPositionReplace;
            default: return (int)eCallSoul.None;
        }
    }
    /// <summary>
    /// Maps names to eObjName slots for m_objectList; unknown names give None.
    /// </summary>
    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case eStringCommand.BackBtn: return (int)eObjName.backBtn;
            case eStringCommand.BackBtnText: return (int)eObjName.backBtnText;
            case eStringCommand.CallSoul1: return (int)eObjName.callSoul1;
            case eStringCommand.CallSoul2: return (int)eObjName.callSoul2;
            case eStringCommand.CallSoul3: return (int)eObjName.callSoul3;
            case eStringCommand.EmptyCollider: return (int)eObjName.emptyCollider;
            case eStringCommand.DrawSoulRuleBtn:    return (int)eObjName.DrawSoulRuleBtn;
            default: return (int)eObjName.None;
        }
    }

    /// <summary>
    /// The names that both mapping methods compare against; changing a string changes which object
    /// fills its slot.
    /// </summary>
    class eStringCommand
    {
        public const String FreeTime = "FreeTime";
        public const String FreeSite = "FreeSite";
        public const String BackBtn = "backBtn";
        public const String BackBtnText = "backBtnText";
        public const String CallSoul1 = "callSoul1";
        public const String CallSoul2 = "callSoul2";
        public const String CallSoul3 = "callSoul3";
        public const String EmptyCollider = "emptyCollider";
        public const String DrawSoulRuleBtn = "Soul_QBtn";
        public const String SummonStoneIcon = "stoneicon";
        public const String Stone = "stone";
        public const String Money = "money";
    }
}
