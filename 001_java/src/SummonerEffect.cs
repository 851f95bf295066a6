/*
 * Controls one summoner in the summon effect. Start collects its named TeldatiaBasePlane children
 * into objectList and caches the level icon's EffectMoving and resting height, so Start must run
 * before the other methods here. Visual states are driven by SendMessage calls to those children
 * using EffectStatus member names, and summonerState decides which child gets which message.
 * Approach shows the summoner; after approachDelayTime it settles the children, and 3 seconds
 * later it starts or stops the level icon's bobbing. CloseInfo, SummonerDark and SummonerBright
 * are the calls JyuHunEffect makes around and during its sweep, which uses the public index field
 * as this summoner's array slot.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 召喚獸
/// </summary>
public class SummonerEffect : MonoBehaviour 
{
    /// <summary>
    /// 類型
    /// </summary>
    public int index;

    /// <summary>
    /// 接近延遲時間
    /// </summary>
    public float approachDelayTime = 0f;

    /// <summary>
    /// 是否進化,等級限制等
    /// </summary>
    public SummonerState summonerState = SummonerState.None;

    /// <summary>
    /// 物件名稱
    /// </summary>
    private GameObject[] objectList = new GameObject[(int)ObjectNameType.MAX];

    /// <summary>
    /// 等級圖片紫鑽石
    /// </summary>
    private EffectMoving levelIcon;

    /// <summary>
    /// 位置高度
    /// </summary>
    private float levelIconY;

    /// <summary>
    /// 物件名稱類型
    /// </summary>
    private enum ObjectNameType
    {
        /// <summary>
        /// None (-1) equals what GetEnumFromString returns for an unknown name, and MAX only sizes
        /// objectList, giving one slot each for all through coinValue.
        /// </summary>
        None = -1,
        all = 0, 
        icon,
        levelIcon,
        info,
        coinValue,
        MAX
    }

    /// <summary>
    /// 召喚獸狀態
    /// </summary>
    public enum SummonerState
    {
        None,
        Enable,
        Disable,
        Lock
    }

    /// <summary>
    /// JyuHunEffect's Approach checks this value and holds back every approach until each summoner
    /// reports true. Nothing in this class sets it.
    /// </summary>
    private bool _isOkChangePic;

    public bool isOkChangePic
    {
        get { return _isOkChangePic; }
        set { _isOkChangePic = value; }
    }

    /// <summary>
    /// The returned numbers equal the ObjectNameType values, from 0 for all to 4 for coinValue. The
    /// levelIcon slot takes the child named "levelIconBg", and an unknown name gives -1.
    /// </summary>
    private int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "L_JyuHun_Master":
                return 0;

            case "L_JyuHun_Icon":
                return 1;

            case "levelIconBg":
                return 2;

            case "L_JyuHun_Info":
                return 3;

            case "coinValue":
                return 4;

            default:
                break;
        }

        return -1;
    }

	/// <summary>
	/// 初始化
	/// </summary>
	void Start () 
    {
        FindGameObject();

        // This requires a "levelIconBg" child with an EffectMoving component. The cached y is the
        // height restored whenever bobbing stops.
        this.levelIcon = objectList[(int)ObjectNameType.levelIcon].GetComponent<EffectMoving>();
        this.levelIconY = objectList[(int)ObjectNameType.levelIcon].transform.localPosition.y;
	}

    /// <summary>
    /// 召喚獸名稱物件
    /// </summary>
    private void FindGameObject()
    {
        TeldatiaBasePlane[] child = this.gameObject.GetComponentsInChildren<TeldatiaBasePlane>(true);
        foreach (TeldatiaBasePlane obj in child)
        {
            // Inactive children are included. A slot stays null if no child has its name, and if
            // two children share a name, the later one in GetComponentsInChildren order takes the
            // slot.
            int i = GetEnumFromString(obj.gameObject.name);
            if (i != -1)
                objectList[i] = obj.gameObject;
        }
    }

    #region 下一般顯示

    /// <summary>
    /// 下一般移動
    /// </summary>
    public void Approach()
    {
        // EffectStatus.ButtonOver.ToString() gives the member name, which SendMessage calls as a
        // method on the child's components. DontRequireReceiver turns a child without that method
        // into a silent no-op.
        objectList[(int)ObjectNameType.icon].SendMessage(EffectStatus.ButtonOver.ToString(), SendMessageOptions.DontRequireReceiver);
        objectList[(int)ObjectNameType.all].SendMessage(EffectStatus.ButtonOver.ToString(), SendMessageOptions.DontRequireReceiver);
        // The info child gets the over state only for None and Enable summoners; for Disable and
        // Lock it is left alone.
        switch (summonerState)
        {
            case SummonerState.None:
            case SummonerState.Enable:
                objectList[(int)ObjectNameType.info].SendMessage(EffectStatus.ButtonOver.ToString(), SendMessageOptions.DontRequireReceiver);
                break;

            case SummonerState.Disable:
            case SummonerState.Lock:
                break;
        }

        StartCoroutine(ApproachHandle());
    }

    /// <summary>
    /// 下一般顯示
    /// </summary>
    private IEnumerator ApproachHandle()
    {
        yield return new WaitForSeconds(this.approachDelayTime);
        Vector3 tempPos = objectList[(int)ObjectNameType.all].transform.localPosition;
        tempPos.z = 0f;
        objectList[(int)ObjectNameType.all].transform.localPosition = tempPos;
        yield return new WaitForSeconds(Time.deltaTime);

        // This settles each child according to the state. None sends ButtonExit to icon, info and
        // all; Enable leaves all in its over state. Disable and Lock send Exit to the icon
        // instead, and only Lock also exits all.
        switch (summonerState)
        {
            case SummonerState.None:
                objectList[(int)ObjectNameType.icon].SendMessage(EffectStatus.ButtonExit.ToString(), SendMessageOptions.DontRequireReceiver);
                objectList[(int)ObjectNameType.info].SendMessage(EffectStatus.ButtonExit.ToString(), SendMessageOptions.DontRequireReceiver);
                objectList[(int)ObjectNameType.all].SendMessage(EffectStatus.ButtonExit.ToString(), SendMessageOptions.DontRequireReceiver);
        
                break;

            case SummonerState.Enable:
                objectList[(int)ObjectNameType.icon].SendMessage(EffectStatus.ButtonExit.ToString(), SendMessageOptions.DontRequireReceiver);
        
                objectList[(int)ObjectNameType.info].SendMessage(EffectStatus.ButtonExit.ToString(), SendMessageOptions.DontRequireReceiver);

                break;

            case SummonerState.Disable:
                objectList[(int)ObjectNameType.icon].SendMessage(EffectStatus.Exit.ToString(), SendMessageOptions.DontRequireReceiver);
        
                break;

            case SummonerState.Lock:
                objectList[(int)ObjectNameType.icon].SendMessage(EffectStatus.Exit.ToString(), SendMessageOptions.DontRequireReceiver);
        
                objectList[(int)ObjectNameType.all].SendMessage(EffectStatus.ButtonExit.ToString(), SendMessageOptions.DontRequireReceiver);

                break;
        }

        // The level icon starts or stops bobbing 3 seconds after the settle step above.
        yield return new WaitForSeconds(3f);

        SummonerLevelIconCheckUpDown();
    }

    /// <summary>
    /// 關閉Info
    /// </summary>
    public void CloseInfo()
    {
        // JyuHunEffect calls this on every summoner before its sweep starts. It leaves the
        // summoner dimmed with its info hidden, all in the over state, and the level icon back at
        // its cached height.
        SummonerLevelIconStopUpDown();
        SummonerDark();
        objectList[(int)ObjectNameType.info].SetActive(false);

        objectList[(int)ObjectNameType.all].SendMessage(EffectStatus.ButtonOver.ToString(), SendMessageOptions.DontRequireReceiver);
    }

    #endregion

    /// <summary>
    /// 召喚獸黑化
    /// </summary>
    public void SummonerDark()
    {
        // This does nothing when no "L_JyuHun_Icon" child was found.
        if (objectList[(int)ObjectNameType.icon] != null)
        {
            objectList[(int)ObjectNameType.icon].SendMessage(EffectStatus.ButtonDown.ToString(), SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// 召喚獸恢復
    /// </summary>
    public void SummonerBright()
    {
        if (objectList[(int)ObjectNameType.icon] != null)
        {
            objectList[(int)ObjectNameType.icon].SendMessage(EffectStatus.ButtonUp.ToString(), SendMessageOptions.DontRequireReceiver);
        }
    }

    #region 紫鑽石處理

    /// <summary>
    /// 紫鑽石開始起伏依狀態
    /// </summary>
    public void SummonerLevelIconCheckUpDown()
    { 
        // This uses the same state split as Approach: None and Enable summoners bob, while Disable
        // and Lock summoners stop at the cached height.
        switch (summonerState)
        {
            case SummonerState.None:
            case SummonerState.Enable:
                // 等級圖片 紫鑽石 開始起伏
                SummonerLevelIconUpDown();
                break;

            case SummonerState.Disable:
            case SummonerState.Lock:
                // 等級圖片紫鑽石 停止起伏
                SummonerLevelIconStopUpDown();
                break;
        }
    }

    /// <summary>
    /// 等級圖片紫鑽石 開始起伏
    /// </summary>
    private void SummonerLevelIconUpDown()
    {
        levelIcon.ChangeMyEffectStatus(EffectStatus.Continued);
    }

    /// <summary>
    /// 等級圖片紫鑽石 停止起伏
    /// </summary>
    private void SummonerLevelIconStopUpDown()
    {
        StartCoroutine(SummonerLevelIconStopUpDownHandle());
    }

    /// <summary>
    /// 等級圖片紫鑽石 停止起伏
    /// </summary>
    /// <returns></returns>
    private IEnumerator SummonerLevelIconStopUpDownHandle()
    {
        // The height reset waits one frame so it lands after the ButtonDown status change, leaving
        // the icon at the y cached in Start.
        levelIcon.ChangeMyEffectStatus(EffectStatus.ButtonDown);
        yield return new WaitForSeconds(Time.deltaTime);
        Vector3 tempPos = levelIcon.transform.localPosition;
        tempPos.y = levelIconY;
        levelIcon.transform.localPosition = tempPos;
    }

    #endregion
}
