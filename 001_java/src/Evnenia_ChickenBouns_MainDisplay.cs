using UnityEngine;
using System;
using System.Collections.Generic;

public class Evnenia_ChickenBouns_MainDisplay : Evnenia_Base_Display,IDataCenterAdhesives
{
    //memebr variable
    public const string ActionPointBounsRecord = "ActionPointBounsRecord";
    private GameObject[] _objectsFromUI = new GameObject[(int)eObjName.MAX];
    private const string SuccessTextStauts = "Chicken_anime";
    private const string IAmFullTextStaurs = "Chicken_anime2";
    private const string CanNotEatTextStauts = "Chicken_anime3";
    private const string yyyyMMdd = "yyyy/MM/dd";
    private const string DetailNameOf_Chicken_anime = "Base Layer.Chicken_anime";
    private const string DetailNameOf_Chicken_anime2 = "Base Layer.Chicken_anime2";
    private const string DetailNameOf_Chicken_anime3 = "Base Layer.Chicken_anime3";
    private const short DeadlineID_Lunch = 4001;
    private const short DeadlineID_Dinner = 4002;
    private const char SymbleOfSplit = ':';

    public static int[] DeadLineIDs = new int[] { DeadlineID_Lunch, DeadlineID_Dinner };
    private byte lenghtOfDeadline = (byte)DeadLineIDs.Length;

    public Evnenia_ChickenBouns_3DController InstanceOf3DController;
    private GameObject[] _objsOfLunchBtnChild, _objsOfDinnerBtnChild;

    private AnimatorStateInfo animationState;

    private EventHandlerBtnLogic _lunchBtnLogioc, _dinnerBtnLogioc;
    
    private IReckonTimingModule iReckonTimingModule;
    private byte[] reverseAryOfDigitPlaceOfBitmapOffsetValue;
    private bool[] aryOfStatus;
    private bool statusOfLunchUI, statusOfDinnerUI;
    public bool statusOfActivityForPlayer;
    public bool chickenPrefabStatusOf3DController;
    private bool initialBtnStatus;

    private bool stateFromServer;
    private bool isGetResPacket;
    private byte errorCode;
    // The home view to go back to when the screen goes; nothing in this build sets it, so DoDestroy stays put.
    private GameObject playHome = null;

    //member function
    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        setPlayInfoAndGlobalButtonOpenOrClose(Switch.Close);

        SetUpData(iDataCenter, string.Empty, iTargetObject);
        DC.OnMessageHandle += OnMessageHandle;
        FindGameObject(ref _objectsFromUI, iTargetObject);

        setBitmapOffsetValueToArray();
        setAnimationBitmapTexture();
        setNPCPrefab();
        setStaticText();
        setUIObjToReference();
        setInstanceToReference();
        
        ResPacketFromServerSetting();

        // setBounsBtnStatus runs each time the timing module reaches a time point, so the buttons
        // follow the lunch and dinner windows while the screen is open.
        DC.ReckonTimingModule.setOnArriveTimeLogic(setBounsBtnStatus,(int)Index.OfNowIndex);

    }
    
    /// <summary>
    /// The chicken's state is changed only while the eat animation is not playing, so the eat
    /// animation is never cut off; initialBtnStatus keeps this from running again until the status
    /// changes.
    /// </summary>
    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData){
        if (chickenPrefabStatusOf3DController &&
            initialBtnStatus != statusOfActivityForPlayer &&
            !InstanceOf3DController.isPlayingEatAnimation()) {
            InstanceOf3DController.StateOfChicken(statusOfActivityForPlayer);
            initialBtnStatus = statusOfActivityForPlayer;
        }
    }

    public void DoDestroy()
    {
        // The record is saved here only when the server refused the claim; after a success,
        // closeUIStatus has already saved it.
        if (!stateFromServer && aryOfStatus != null) {
            saveBtnSate();
        }

        DC.OnMessageHandle -= OnMessageHandle;
        DC.ReckonTimingModule.cancelReckonTiming(setBounsBtnStatus);

        if (playHome != null)
        {
            returnViewToHome();
        }
    }

    //read only property
    /// <summary>
    /// Bitmap's OffsetValue of DigitInOnesPlace Getter readonly
    /// </summary>
    private float DigitInOnesPlace
    {
        get {
            return getBitmapOffsetValue(Offset.InOnesPlace);
        }
    }

    /// <summary>
    /// Bitmap's OffsetValue of DigitInTensPlace Getter readonly
    /// </summary>
    private float DigitInTensPlace
    {
        get {
            return getBitmapOffsetValue(Offset.InTensPlace);
        }
    }
    
    /// <summary>
    /// Bitmap's OffsetValue of DigitInHundredsPlace Getter readonly
    /// </summary>
    private float DigitInHundredsPlace
    {
        get {
            return getBitmapOffsetValue(Offset.InHundredsPlace);
        }
    }

    /// <summary>
    /// Bitmap's OffsetValue of DigitInThousandsPlace Getter readonly
    /// </summary>
    private float DigitInThousandsPlace
    {
        get {
            return getBitmapOffsetValue(Offset.InThousandsPlace);
        }
    }
    
    /// <summary>
    /// According Bitmap's OffsetValue by ThePlaceOfTheDigit that you get from collect configs with ActionPointBouns
    /// </summary>
    /// <returns>The offset.</returns>
    /// <param name="digitInPlace">Digit in place.</param>
    /// <exception cref="System.ArgumentException">Given: the digit is not within ActionPointBouns.</exception>
    private float getBitmapOffsetValue(Offset digitInPlace)
    {
        byte nIndex = (byte)digitInPlace;
        byte aryLength = (byte)reverseAryOfDigitPlaceOfBitmapOffsetValue.Length;
        // With a one digit bonus the tens place does not exist, so reading DigitInTensPlace throws
        // here.
        if (nIndex >= aryLength)
        {
            throw new System.ArgumentException("Not default this digit " + System.Enum.GetName(typeof(Offset), digitInPlace) + " within ActionPointBouns");
        }
        // The digit sheet is laid out so each digit moves the texture by a tenth. Example: digit 7
        // gives offset 0.7.
        return (float)reverseAryOfDigitPlaceOfBitmapOffsetValue[nIndex] / 10f;     //because offsetValue donnt 0~9
    }

    /// <summary>
    /// Gets the animation game object. Decide use which gameObject according now UI Status
    /// </summary>
    /// <returns>The animation game object.</returns>
    /// <exception cref="System.Exception">Given: it's not time for ActionPointBouns</exception>
    private GameObject getAnimationGameObj()
    {
        GameObject animationGameObj;
        if (statusOfLunchUI)
        {
            animationGameObj = _objectsFromUI[(int)eObjName.L_Chicken_2DAnimL];
        }
        else if (statusOfDinnerUI)
        {
            animationGameObj = _objectsFromUI[(int)eObjName.L_Chicken_2DAnimR];
        }
        else
        {
            throw new Exception("Can't get Animation Game Object because now it's not time for ActionPointBouns");
        }
        return animationGameObj;
    }

    /// <summary>
    /// Gets the childs of ObjectOfBtn and add all of them to array of return 
    /// </summary>
    /// <returns>The childs of obj.</returns>
    /// <param name="_objOfBtn">Object of button.</param>
    /// <exception cref="System.ArgumentNullException">Given: "There is an Obj that is Null"</exception>
    private GameObject[] getChildsOfObj(GameObject _objOfBtn)
    {
        if (_objOfBtn == null) {
            throw new System.ArgumentNullException("There is an Obj that is Null");
        }
        int nChildCount = _objOfBtn.transform.childCount;
        GameObject[] ChildsOfObj = new GameObject[nChildCount];
        for (int i = 0; i < nChildCount; i++) {
            ChildsOfObj[i] = _objOfBtn.transform.GetChild(i).gameObject;
        }
        return ChildsOfObj;
    }


    /// <summary>
    /// Raises the get action point bouns button click event
    /// </summary>
    /// <param name="iValue">I value.</param>
    private void OnGetActionPointBounsBtnClick(int iValue)
    {
        ExceCommand(typeof(TimingGetActionPointCommand).ToString(), (byte)0);
        blockColliderView(Switch.Open);
    }

    private void blockColliderView(bool status)
    {
        if (status)
        {
            TeldatiaGUIManager.Instance.ChangeView("TCollider", string.Empty, string.Empty, "Global", "V_Global_TCollider", Switch.Close, Switch.Close);
        }
        else {
            TeldatiaGUIManager.Instance.ChangeView("TCollider", string.Empty, string.Empty, "Global", "V_Global__TCollider", Switch.Close, Switch.Close);
        }
    }

    /// <summary>
    /// Determines whether the current animation object is not playing any text animation.
    /// </summary>
    /// <returns><c>true</c> if the current animation object is not playing any text animation; otherwise, <c>false</c>.</returns>
    private bool isNotPlayingAnyAnimation() {
        // getAnimationGameObj throws when neither window is open; the click handlers call this
        // only after checking that their window is open.
        AnimatorStateInfo anmatStateRecord = getAnimationGameObj().GetComponent<Animator>().GetCurrentAnimatorStateInfo((int)Index.OfBaseLayer);
        int nowPlayingAnmatNameHash = anmatStateRecord.nameHash;
        // The full state path including the layer name is compared, because nameHash is built from
        // that path.
        bool playingChickenAnmat = nowPlayingAnmatNameHash == Animator.StringToHash(DetailNameOf_Chicken_anime);
        bool playingIAmFullAnmat = nowPlayingAnmatNameHash == Animator.StringToHash(DetailNameOf_Chicken_anime2);
        bool playingCanNotEatAnmat = nowPlayingAnmatNameHash == Animator.StringToHash(DetailNameOf_Chicken_anime3);
    
        return !(playingChickenAnmat || playingIAmFullAnmat || playingCanNotEatAnmat);
    }
    
    /// <summary>
    /// Raises the message handle event.
    /// </summary>
    /// <param name="iMsgCode">I message code.</param>
    /// <param name="iSender">I sender.</param>
    /// <param name="iObject">I object.</param>
    private void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        eMsgCode msgCode = (eMsgCode)iMsgCode;
        switch (msgCode)
        {
            case eMsgCode.ActivityForActBouns:
                
                TimingGetActionPointResPacket resPacket = iObject[0] as TimingGetActionPointResPacket;
                errorCode = resPacket.error_code;
                // The first reply only sets up the screen; every later reply answers a button
                // press and plays its text animation.
                if (isGetResPacket)
                {
                    showTextAnimation();
                }
                else {
                    // Must be set before ResPacketFromServerSetting runs, because that method
                    // reads the flag to choose between asking the server and applying the reply.
                    isGetResPacket = Switch.Open;
                    ResPacketFromServerSetting();
                }
                break;
            default:
                break;
        }
        
        
    }
    
    /// <summary>
    /// play animation of each(total 3) for user's operate(fall into one)
    /// </summary>
    private void playTextAnimation()
    {
        Animator animation = getAnimationGameObj().GetComponent<Animator>();
        string playWhichStauts;
        // Codes 1 and 2 both show the "can not eat" text; any code above 3 throws before an
        // animation is played.
        switch (errorCode)
        {
            case 0:
                playWhichStauts = SuccessTextStauts;
                break;
            case 1:
            case 2:
                playWhichStauts = CanNotEatTextStauts;
                break;
            case 3:
                playWhichStauts = IAmFullTextStaurs;
                break;
            default:
                throw new Exception("ErrorCode : " + errorCode + " is not defined!");
        }
        animation.Play(playWhichStauts);
    }

    private void returnViewToHome()
    {
        ExceCommand(typeof(UI_Global_Home).ToString());
    }

    private void ResPacketFromServerSetting()
    {
        // Before the first reply this shows loading and asks the server with argument 1; a button
        // press asks with argument 0 instead.
        if (!isGetResPacket)
        {
            DC.GetDialogController().ShowLoading(string.Empty);
            ExceCommand(typeof(TimingGetActionPointCommand).ToString(), (byte)1);
        }
        else {
            DC.GetDialogController().CloseLoading();
            stateFromServer = (errorCode > 0) ? Switch.Close : Switch.Open;
            // stateFromServer is true only when the last reply carried error code 0; any non-zero
            // code leaves both buttons shown as off, whatever the time window says.
            TeldatiaDebug.LogWarning("stateFromServer : " + stateFromServer);
            setBounsBtnStatus();
        }
        // The 3D chicken is hidden until a reply has arrived, and hidden again whenever the state
        // is asked for anew.
        _objectsFromUI[(int)eObjName.L_Chicken_3D].SetActive(isGetResPacket);
    }

    /// <summary>
    /// Sets the animation bitmap texture.
    /// </summary>
    private void setAnimationBitmapTexture()
    {
        GameObject[] _animationObjs = new GameObject[] {_objectsFromUI[(int)eObjName.L_Chicken_2DAnimL],
            _objectsFromUI[(int)eObjName.L_Chicken_2DAnimR] };
        foreach (GameObject Obj in _animationObjs) {
            // Only the ones and tens digits are drawn, so a bonus above 99 shows only its last two
            // digits.
            Obj.transform.Find("root/text_root/LvNum1").renderer.material.SetTextureOffset("_MainTex", new Vector2(DigitInOnesPlace, 0f));
            Obj.transform.Find("root/text_root/LvNum2").renderer.material.SetTextureOffset("_MainTex", new Vector2(DigitInTensPlace, 0f));
        }
    }

    /// <summary>
    /// Sets the bitmap offset value to array.
    /// </summary>
    private void setBitmapOffsetValueToArray()
    {
        // The bonus is cast to byte, so a configured value above 255 wraps around before its
        // digits are taken.
        byte actionPointBouns = (byte)DC.LoadSourceData<OtherSettingsData>()[Index.OfActionPointBouns].value;
        char[] arrayOfActionPointBouns = actionPointBouns.ToString().ToCharArray();
        byte nLength = (byte)arrayOfActionPointBouns.Length;
        reverseAryOfDigitPlaceOfBitmapOffsetValue = new byte[nLength];
        // Digits are stored ones first. Example: a bonus of 25 gives the array {5, 2}, so ones
        // reads 5 and tens reads 2.
        Array.Reverse(arrayOfActionPointBouns);
        for (int i = 0; i < nLength; i++) {
            reverseAryOfDigitPlaceOfBitmapOffsetValue[i] = byte.Parse(arrayOfActionPointBouns[i].ToString());
        }
    }

    /// <summary>
    /// Analysises all StaticDeadlineOfChickenBouns and CheckLastStatusLogic().
    /// Set Each Show Status of Bouns Btn. 
    /// </summary>
    private void setBounsBtnStatus()
    {
        // Returns one flag per entry of DeadLineIDs, in the same order, so index 0 is lunch and
        // index 1 is dinner; this order must match Index.OfLunchBoolStatusData and
        // Index.OfDinnerBoolStatusData.
        bool[] aryOfTempStatus = iReckonTimingModule.isNowTimeOnDeadlinesTimeBlock(DeadLineIDs);

        // aryOfStatus is null on the first pass after a server reply and after a window change; in
        // that case the buttons are rebuilt from the saved record, otherwise the new window flags
        // are only compared with the previous ones.
        if (aryOfStatus != null)
        {
            byte checkFunctionNumber = 0;

            for (byte i = 0; i < lenghtOfDeadline; i++) {

                if (aryOfTempStatus[i].Equals(aryOfStatus[i]))
                {
                    checkFunctionNumber++;
                }
                TeldatiaDebug.Log("aryOfTempStatus : " + aryOfTempStatus[i] + "   aryOfStatus : " + aryOfStatus[i]);
            }
            TeldatiaDebug.Log(checkFunctionNumber);
            // A window has opened or closed since the last check, so the server state is asked for
            // again; the buttons are rebuilt only once the reply comes back.
            if (checkFunctionNumber != lenghtOfDeadline)
            {
                isGetResPacket = Switch.Close;
                // Setting this to null makes the closing assignment reset aryOfStatus, so the
                // reply that follows takes the rebuild branch instead of the compare branch.
                aryOfTempStatus = null;
                ResPacketFromServerSetting();
            }
        }
        else {
            // The saved record can only turn a flag off: each flag stays true only if it is true
            // both now and in today's record.
            bool[] aryOfRecordStatus = AnalysisPrefabsModuleRecord.Instance.getAryOfactionPointBounsStatusRecord(aryOfTempStatus);
            statusOfLunchUI = aryOfRecordStatus[(int)Index.OfLunchBoolStatusData] && stateFromServer;
            statusOfDinnerUI = aryOfRecordStatus[(int)Index.OfDinnerBoolStatusData] && stateFromServer;
            statusOfActivityForPlayer = statusOfLunchUI || statusOfDinnerUI;
            setUISetting(eObjName.LunchBtn);
            setUISetting(eObjName.DinnerBtn);
        }
        // On every path this keeps the window flags used for the next comparison, or null when a
        // fresh server reply is awaited.
        aryOfStatus = aryOfTempStatus;
    }

    /// <summary>
    /// Sets the instance to reference.
    /// </summary>
    private void setInstanceToReference()
    {
        iReckonTimingModule = DC.ReckonTimingModule;
    }

    /// <summary>
    /// Sets the NPC prefab.
    /// </summary>
    private void setNPCPrefab()
    {
        TeldatiaThread.Start(base.ChangeIconList(new string[]{
            "Chicken_Chef"},
        new GameObject[]{
            _objectsFromUI[(int)eObjName.NonPlayerCharacter]}));
    }
    
    /// <summary>
    /// 有初始化的靜態Text設定到各個UI物件上
    /// </summary>
    private void setStaticText()
    {
        ChangeText(DC.GetGameText(eGameText.BACK), ref _objectsFromUI[(int)eObjName.GlobalBackText]);
        ChangeText(DC.GetGameText(eGameText.CHICKEN_TITLE), ref _objectsFromUI[(int)eObjName.TopTitleText]);
        ChangeText(DC.GetGameText(eGameText.CHICKEN_DIALOAG), ref _objectsFromUI[(int)eObjName.DialogMsgText]);
        ChangeText(DC.GetGameText(eGameText.CHICKEN_LUNCH), ref _objectsFromUI[(int)eObjName.LunchText],true);
        ChangeText(DC.GetGameText(eGameText.CHICKEN_DINNER), ref _objectsFromUI[(int)eObjName.DinnerText],true);

        IDeadlineService iDeadlineService = DC.deadlineService;
        // This local array hides the static DeadLineIDs field; both hold lunch then dinner, which
        // gives the indices 0 to 3 used below.
        int[] DeadLineIDs = {DeadlineID_Lunch, DeadlineID_Dinner};
        List<string> timeBlock = new List<string>();
        foreach (int val in DeadLineIDs) {
            // Only the part before the first ':' of each time is kept.
            timeBlock.Add(iDeadlineService.GetDeadline(val).startTime.Split(SymbleOfSplit)[0]);
            timeBlock.Add(iDeadlineService.GetDeadline(val).endTime.Split(SymbleOfSplit)[0]);
        }
        ChangeText(string.Format(DC.GetGameText(eGameText.CHICKEN_TIME_BLOCK),timeBlock[(int)Index.OfFirstStartTime],timeBlock[(int)Index.OfFirstEndTime]), ref _objectsFromUI[(int)eObjName.LunchTimeText]);
        ChangeText(string.Format(DC.GetGameText(eGameText.CHICKEN_TIME_BLOCK), timeBlock[(int)Index.OfSecondStartTime], timeBlock[(int)Index.OfSecondEndTime]),ref _objectsFromUI[(int)eObjName.DinnerTimeText]);
    }


    /// <summary>
    /// Sets the UIObj to reference and AddComponent<EventHanderBtnLogic> to each Btn
    /// </summary>
    private void setUIObjToReference()
    {
        _objsOfLunchBtnChild = getChildsOfObj(_objectsFromUI[(int)eObjName.LunchBtn]);
        _objsOfDinnerBtnChild = getChildsOfObj(_objectsFromUI[(int)eObjName.DinnerBtn]);

        _lunchBtnLogioc = this.AddComponent<EventHandlerBtnLogic>(_objectsFromUI[(int)eObjName.LunchBtn]);
        _dinnerBtnLogioc = this.AddComponent<EventHandlerBtnLogic>(_objectsFromUI[(int)eObjName.DinnerBtn]);
    }


    /// <summary>
    /// analysis where need to set on Off UISetting 
    /// </summary>
    /// <param name="objName">Object name.</param>
    private void setUISetting(eObjName objName)
    {
        switch (objName)
        {
            case eObjName.LunchBtn:
                //依狀態開啟或關閉物件
                _objsOfLunchBtnChild[(int)Index.OfOnStatus].SetActive(statusOfLunchUI);
                _objsOfLunchBtnChild[(int)Index.OfOffStatus].SetActive(!statusOfLunchUI);
                //宣告Event
                _lunchBtnLogioc.OnClickHandler = delegate(int value) {
                    // The claim is sent only while the window is open and no text animation is
                    // playing, so one press cannot send two requests.
                    if (statusOfLunchUI && isNotPlayingAnyAnimation()) {
                        OnGetActionPointBounsBtnClick(value);
                    }
                    else {
                        _objectsFromUI[(int)eObjName.L_Chicken_2DAnimL].GetComponent<Animator>().Play(CanNotEatTextStauts);
                    }
                };
                break;
            case eObjName.DinnerBtn:
                _objsOfDinnerBtnChild[(int)Index.OfOnStatus].SetActive(statusOfDinnerUI);
                _objsOfDinnerBtnChild[(int)Index.OfOffStatus].SetActive(!statusOfDinnerUI);
                _dinnerBtnLogioc.OnClickHandler = delegate(int value) {
                    if (statusOfDinnerUI && isNotPlayingAnyAnimation()) {
                        OnGetActionPointBounsBtnClick(value);
                    }
                    else {
                        _objectsFromUI[(int)eObjName.L_Chicken_2DAnimR].GetComponent<Animator>().Play(CanNotEatTextStauts);
                    }
                };
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// Showing current textAnimation and if success playing Chicken's 3dAnim.
    /// </summary>
    private void showTextAnimation()
    {
        playTextAnimation();
        if (errorCode == 0)
        {
            InstanceOf3DController.PlayEatAnimation();
            // Only a success closes both buttons and saves the record; on failure the buttons keep
            // their state.
            closeUIStatus();
        }
        // The collider view opened at the press is closed on every reply, success or not.
        blockColliderView(Switch.Close);
    }
    /// <summary>
    /// Closes the UI status.
    /// </summary>
    private void closeUIStatus()
    {
        saveBtnSate();
        statusOfLunchUI = statusOfDinnerUI  = statusOfActivityForPlayer =Switch.Close;
        setUISetting(eObjName.LunchBtn);
        setUISetting(eObjName.DinnerBtn);
    }

    /// <summary>
    /// Saves the state of the button. After analysis aryOfStatus and playerPrefs in the SD card, save it  into player's prefs  
    /// </summary>
    private void saveBtnSate()
    {
        // The record is written when a window is open now or when none exists yet; otherwise a
        // record saved earlier the same day is kept.
        if (aryOfStatus[(int)Index.OfDinnerBoolStatusData] || aryOfStatus[(int)Index.OfLunchBoolStatusData] || DC.PlayerPrefsModule.GetString(ActionPointBounsRecord, string.Empty, Switch.Open).Equals(string.Empty))
        {
            string todayDate = DC.Now.ToString(yyyyMMdd);
            string finalOutput = string.Empty;
            // Each flag is stored inverted: a window open now is saved as false, so reopening the
            // screen in the same window leaves that button off. Example: lunch open, dinner closed
            // on 2024/05/01 gives "False:True:2024/05/01".
            finalOutput += !aryOfStatus[(int)Index.OfLunchBoolStatusData] + SymbleOfSplit.ToString()
                + !aryOfStatus[(int)Index.OfDinnerBoolStatusData] + SymbleOfSplit.ToString() 
                + todayDate;
            DC.PlayerPrefsModule.SetString(ActionPointBounsRecord, finalOutput, Switch.Open);
        }

    }


    /// <summary>
    /// Gets the name of the enum from string that Predecessor set.
    /// </summary>
    /// <returns>The enum from string.</returns>
    /// <param name="InStr">In string.</param>
    protected override int GetEnumFromString(string InStr)
    {
        switch (InStr)
        {
            case "L_Chicken_2DAnimL":
                return (int)eObjName.L_Chicken_2DAnimL;
            case "L_Chicken_2DAnimR":
                return (int)eObjName.L_Chicken_2DAnimR;
            case "L_Chicken_3D":
                return (int)eObjName.L_Chicken_3D;
            case "backBtnText":
                return (int)eObjName.GlobalBackText;
            case "TopTitleText":
                return (int)eObjName.TopTitleText;
            case "ChefMsgText":
                return (int)eObjName.DialogMsgText;
            case "LunchText":
                return (int)eObjName.LunchText;
            case "lunchtimeText":
                return (int)eObjName.LunchTimeText;
            case "DinnerText":
                return (int)eObjName.DinnerText;
            case "dinnertimeText":
                return (int)eObjName.DinnerTimeText;
            case "LunchBtn":
                return (int)eObjName.LunchBtn;
            case "DinnerBtn":
                return (int)eObjName.DinnerBtn;
            case "ChefIcon":
                return (int)eObjName.NonPlayerCharacter;
            default:
                return (int)eObjName.None;
        }
    }

    //member enum
    /// <summary>
    /// All of the object has talked in this GUI's script MainDisplay. whatever i will use it or not.
    /// Plz use in defalut value is None an end of value is MAX. 
    /// </summary>
    private enum eObjName
    {
        None = -1,
        L_Chicken_2DAnimL,
        L_Chicken_2DAnimR,
        L_Chicken_3D,
        GlobalBackText,
        TopTitleText,
        DialogMsgText,
        LunchText,
        LunchTimeText,
        DinnerText,
        DinnerTimeText,
        LunchBtn,
        DinnerBtn,
        NonPlayerCharacter,
        MAX
    }
    /// <summary>
    /// Offset is Where we can get digit in Bitmap's ListValue.
    /// EachOffsetIndex ex:[arrayOfOffset] = {1.0,0.0,0.0,0.0}, 1.56f should write by [1] = 1.5f [2] = 1.6f
    /// Just only write in Before readOnly property's comment
    /// </summary>
    private enum Offset
    {
        InOnesPlace,
        InTensPlace,
        InHundredsPlace,
        InThousandsPlace
    }
}

/// <summary>
/// My AnalysisPrefabsModule's package. so you can only use it as:
/// AnalysisPrefabsModuleRecord.Instance.analysisPrefabsOf().
/// it will be again analysises with data of the SD Card
/// If you not want to do this, plz not call it.   
/// </summary>
class AnalysisPrefabsModuleRecord {

    //member variable
    public const string yyyyMMdd = "yyyy/MM/dd";
    public const char SymbleOfSplit = ':';
    private IDataForGUI DC;
    private string nameOfPrefabRecord;
    private string valueOfPrefabRecord;

    /// <summary>
    /// Prevents a default instance of the <see cref="AnalysisPrefabsModuleRecord"/> class from being created.
    /// </summary>
    private AnalysisPrefabsModuleRecord() { }
    public static AnalysisPrefabsModuleRecord Instance = new AnalysisPrefabsModuleRecord();
    
    /// <summary>
    /// Sets the class attribute. if DC is null mean call this the first times. and set DC = dataCenter or call this to change you need want to analysis player's prefab record  
    /// </summary>
    /// <param name="NameOfPrefabRecord">プレハブ's record的名稱.</param>
    /// <param name="dataCenter">DataForGUI.</param>
    public void setClassAttribute(string NameOfPrefabRecord, IDataForGUI dataCenter = null){
        // The first call with a data center keeps it; later calls can change the record name but
        // never replace DC.
        if (DC == null && dataCenter != null)
        {
            DC = dataCenter;
        }
        nameOfPrefabRecord = NameOfPrefabRecord;
        valueOfPrefabRecord = DC.PlayerPrefsModule.GetString(NameOfPrefabRecord,null,Switch.Open);
        TeldatiaDebug.Log(valueOfPrefabRecord);
    }
        
    /// <summary>
    /// Analysises the prefabs of you write record logic in a delegate and put back the aryOfBools. if at leat one value of aryOfNowStatus left true
    /// </summary>
    /// <returns><c>true</c>, if prefabs was analysised, <c>false</c> otherwise.</returns>
    /// <param name="customLogic">Custom logic.</param>
    /// <param name="aryOfNowStatus">Ary of now status.</param>
    public bool analysisPrefabsOf(AnalysisPrefabs.AnalysisPrefabsRecord customLogic, bool[] aryOfNowStatus){
        bool isStatusChanged = false;
        // customLogic runs at most once, and only when some flag is true; the result is true when
        // any flag it returns is true.
        foreach (bool value in aryOfNowStatus) {
            if (value)
            {
                bool[] aryOfTempStatus = customLogic(aryOfNowStatus);
                foreach (bool tempValue in aryOfTempStatus)
                {
                    isStatusChanged |= tempValue;
                }
                break;
            }
        }
        return isStatusChanged;
    }
    
    /// <summary>
    /// Gets the ary of action point bouns status record. 
    /// </summary>
    /// <returns>The ary of action point bouns status record.</returns>
    /// <param name="aryOfNowStatus">Ary of now status.</param>
    public bool[] getAryOfactionPointBounsStatusRecord(bool[] aryOfNowStatus) {
        if (getStringOffPrefabRecord() != string.Empty) {
            
                string[] aryOfRecordResult = getStringAryOfSplitPlayerPrefs();
                string todayDate = DC.Now.ToString(yyyyMMdd);
                // A record from another day is ignored, so the live window flags pass through
                // unchanged.
                if (todayDate.Equals(aryOfRecordResult[(int)Index.OfDateData])) {

                    aryOfNowStatus[(int)Index.OfLunchBoolStatusData] = bool.Parse(aryOfRecordResult[(int)Index.OfLunchBoolStatusData]) && aryOfNowStatus[(int)Index.OfLunchBoolStatusData];
                    aryOfNowStatus[(int)Index.OfDinnerBoolStatusData] = bool.Parse(aryOfRecordResult[(int)Index.OfDinnerBoolStatusData]) && aryOfNowStatus[(int)Index.OfDinnerBoolStatusData];
                }
        }
        return aryOfNowStatus;
    }

    /// <summary>
    /// Gets the string ary of split player prefs.
    /// </summary>
    /// <returns>The string ary of split player prefs.</returns>
    /// <exception cref="System.Exception">Given: string.Empty.</exception>
    private string[] getStringAryOfSplitPlayerPrefs()
    {
        if (getStringOffPrefabRecord() == string.Empty)
        {
            throw new Exception("This stringKey's content " + nameOfPrefabRecord + " is not Empty!");
        }
        return getStringOffPrefabRecord().Split(SymbleOfSplit);
    }

    /// <summary>
    /// Gets the string off prefab record.
    /// </summary>
    /// <returns>The string off prefab record.</returns>
    public string getStringOffPrefabRecord() {
        return valueOfPrefabRecord;
    }

    /// <summary>
    /// Determines whether this instance is record string empty.
    /// </summary>
    /// <returns><c>true</c> if this instance is record string empty; otherwise, <c>false</c>.</returns>
    public bool IsRecordStringEmpty() {
        return valueOfPrefabRecord.Equals(string.Empty);
    }
    /// <summary>
    /// clear ClassField. last time you call this. if you call this, it will go delete all of the record after analysis's result in player BackStageData.
    /// before you go call this. make shure analysis has right. plz call this is for do not influence anything. not for Analysis again.
    /// </summary>
    /// <param name="a">a.</param>
    public void ClearClassField(params object[] a) {
        nameOfPrefabRecord = null;
        valueOfPrefabRecord = null;
    }
}

/// <summary>
/// Sample Switch only use in Evnenia logic.
/// </summary>
public sealed class Switch
{
    public readonly byte Number;
    public readonly bool status;
    private Switch(byte Number, bool status)
    {
        this.Number = Number;
        this.status = status;
    }

    public static bool Close { get { return false; } }
    public static bool Open { get { return true; } }
    //otherSituation
    public static bool LoadingOK { get { return true; } }
    public static bool isLoading { get { return false; } }
}

/// <summary>
/// Sample Index only used in Evnenia logic. 
/// </summary>
public sealed class Index
{
    private Index()
    {
        //need nothing
    }

    //for lstOfDeadLine
    public static byte OfFirstStartTime { get { return 0; } }
    public static byte OfFirstEndTime { get { return 1; } }
    public static byte OfSecondStartTime { get { return 2; } }
    public static byte OfSecondEndTime { get { return 3; } }

    public static byte OfOffStatus { get { return 1; } }
    public static byte OfOnStatus { get { return 0; } }

    //for OtherSettingsData.lst
    public static byte OfActionPointBouns { get { return 34; } }

    //for player Prefs Record
    public static byte OfLunchBoolStatusData { get { return 0; } }
    public static byte OfDinnerBoolStatusData { get { return 1; } }
    public static byte OfDateData { get { return 2; } }

    public static byte OfBaseLayer { get { return 0; } }
    //For 2DAnimator Child
    public static byte OfIconTextObj { get { return 2; } }

    public static byte OfLastIndex { get { return 0; } }
    public static byte OfNowIndex { get { return 1; } }

    public static byte OfFirstData { get { return 0; } }
    public static byte OfSecondData { get { return 1; } }

    //for the soul draw balls (Evnenia_Soul_DrawCard.IndexOfTenDraw)
    public static byte OfTypeTen { get { return 2; } }

    //for the bag's use-item result (BagResponseModule: itemID, error code, equips, items, soul cards)
    public static byte BagChangeItemDoneCount_ItemId { get { return 0; } }
    public static byte BagChangeItemDoneCount_ResultCode { get { return 1; } }
    public static byte BagChangeItemDoneCount_ListOfNewEquipData { get { return 2; } }
    public static byte BagChangeItemDoneCount_ListOfOldItemData { get { return 3; } }
    public static byte BagChangeItemDonCount_ListOfNewSoulCardData { get { return 4; } }

    public static byte OfShowOffEcoin { get { return 47; } }
}




//Evnenia_Dialog_Anima ------------------------

public class Evnenia_Dialog_Anima : Evnenia_Base_Display,IDataCenterAdhesives
{
    //-------Member Variable--------
    public GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];
    public bool isOver = false;
    public float nowTime = 0;
    public float targetTime = 0;
    // The animation view this dialog plays on (its target object).
    private GameObject playHome { get { return TargetObject; } }
    
    
    //-------Member Function--------
    void IDataCenterAdhesives.DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        SetUpData(datacenter, attentionData, targetObject);
        this.FindGameObject<Transform>(ref ObjectList, playHome);
        SetAnima();
    }

    void IDataCenterAdhesives.DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
        // The dialog closes once the clip's length has passed since SetAnima, and isOver keeps
        // this from running more than once.
        if (!isOver && (Time.time - nowTime > targetTime))
        {
            isOver = true;
            DC.GetDialogController().CloseAnimaEffect();
            TeldatiaModuleManager.Instance.SendMessage(typeof(DialogModule).ToString(), (int)DialogModule.eMessageType.EndAnimation, new object[] {false});
        }
    }

    void IDataCenterAdhesives.DoDestroy()
    {
        //通知下一個對話
        TeldatiaModuleManager.Instance.SendMessage(typeof(DialogModule).ToString(), (int)DialogModule.eMessageType.EndAnimation, new object[] { false });
    }

    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "info_soul1":
                return (int)eObjName.info_soul1;
            case "info_soul2":
                return (int)eObjName.info_soul2;
            case "info_tiamning":
                return (int)eObjName.info_tiamning;
            case "info_reward":
                return (int)eObjName.info_reward;
            case "info_vip":
                return (int)eObjName.info_vip;
            case "info_formation":
                return (int)eObjName.info_formation;
            default:
                return (int)eObjName.None;
        }
    }
    
    
    public void SetAnima()
    {
        playHome.SendMessage(EffectStatus.ButtonDown.ToString());
        MsgMember member = SafeManager.Instance.Get("AnimaMember", null) as MsgMember;
        Animation ani = null;
        if (member.animaType == AnimationEffectType.NewCardTake)
        {
            TeldatiaDebug.LogWarning("新卡片取得");
            ObjectList[0].SetActive(true);
            ani = ObjectList[0].animation;
        }
        else if (member.animaType == AnimationEffectType.NewRelationTake)
        {
            TeldatiaDebug.LogWarning("新連攜技取得");
            ObjectList[1].SetActive(true);
            ani = ObjectList[1].animation;
        }
        else if (member.animaType == AnimationEffectType.NewCharacterTake)
        {
            TeldatiaDebug.LogWarning("新角色取得");
            ObjectList[2].SetActive(true);
            ani = ObjectList[2].animation;
        }
        else if (member.animaType == AnimationEffectType.NewAchievement)
        {
            TeldatiaDebug.LogWarning("新成就達成");
            ObjectList[3].SetActive(true);
            ani = ObjectList[3].animation;
        }
        else if (member.animaType == AnimationEffectType.NewVipLvUpgrade)
        {
            TeldatiaDebug.LogWarning("VIP升級");
            ObjectList[4].SetActive(true);
            ani = ObjectList[4].animation;
        }
        else if (member.animaType == AnimationEffectType.FormationUpgrade)
        {
            TeldatiaDebug.LogWarning("法陣師升級");
            ObjectList[5].SetActive(true);
            ani = ObjectList[5].animation;
        }
    

        nowTime = Time.time;
        // ani stays null when the type matches none of the cases above, and this line then throws.
        targetTime = ani.animation.clip.length;
        TeldatiaDebug.Log(nowTime + " : " + targetTime);

    }
    

    //-------Member Enum--------
    public enum eObjName
    {
        None = -1,
        info_soul1,         //靈魂取得
        info_soul2,
        info_tiamning,      //連耗技解鎖
        info_reward,        //成就達成
        info_vip,           //vip升級
        info_formation,     //法陣師
        MAX
    }
}




//Evnenia_Dialog_Loading ------------------------

public class Evnenia_Dialog_Loading : Evnenia_Base_Display,IDataCenterAdhesives
{
    //-------Member Variable--------
    private const string checkStr = "EMPTY";
    public GameObject[] ObjectList;



    //-------Member Function--------
    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        SetUpData(datacenter, attentionData, targetObject);

        // With "EMPTY" no objects are looked up and no tip is shown; DoDestroy then reports false
        // instead of true.
        if (AttentionData == checkStr)
        {
            return;
        }
        
        ObjectList = new GameObject[(int)ObjectNameType.MAX];
        FindGameObject(ref ObjectList, targetObject);

        //處理tips
        string content = string.Empty;
        if (SafeManager.Instance.ContainsKey("LoadingMember"))
        {
            MsgMember member = SafeManager.Instance.Get("LoadingMember", null) as MsgMember;
            content = member.content;
            // The tip is removed after it is read, so each tip shows on one loading screen only.
            SafeManager.Instance.Remove("LoadingMember");
        }
        ChangeText(content, ref ObjectList[(int)ObjectNameType.tips_Text]);
    }

    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
    }

    public void DoDestroy()
    {
        if (AttentionData != checkStr)
        {
            TeldatiaModuleManager.Instance.SendMessage(typeof(DialogModule).ToString(), (int)DialogModule.eMessageType.RunningDialogOver, new object[] { true });
        }
        else {
            TeldatiaModuleManager.Instance.SendMessage(typeof(DialogModule).ToString(), (int)DialogModule.eMessageType.RunningDialogOver, new object[] { false });
        }
        
        
    }

    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "tips_Text":
                return (int)ObjectNameType.tips_Text;
            default:
                return (int)ObjectNameType.None;
        }
    }

    public enum ObjectNameType
    {
        None = -1,
        tips_Text,
        MAX
    }
}
