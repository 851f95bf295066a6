/*
 * Runs the summon effect over the active SummonerEffect children. Start indexes them, starts
 * Approach and sets the card-view callback; with a positive turnEggDamoDelayTime, it also calls
 * PlayTurnEgg after that many seconds. Approach waits until the summoners report isOkChangePic
 * (unless isDamoApproach is set) and then tells each one to approach. PlayTurnEgg dims them all
 * and sweeps a lit marker back and forth at turnSeed per step for cycleTime round trips. It then
 * steps five times slower up to stopIndex, waits stopTime, clears isTurnEgging and calls
 * ChangeViewToShowCard.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 入戶聖典特效
/// </summary>
public class JyuHunEffect : MonoBehaviour 
{
    /// <summary>
    /// 是否是入戶聖典召喚兵直接接近
    /// </summary>
    public bool isDamoApproach = false;

    /// <summary>
    /// 入戶聖典召喚兵轉蛋時延遲時間 
    /// </summary>
    public int turnEggDamoDelayTime = 0;
	
	/// <summary>
    /// 是否為入戶聖典召喚兵轉蛋中
	/// </summary>
	private bool _isTurnEgging;

    public bool isTurnEgging
    {
        get { return _isTurnEgging; }
        set { _isTurnEgging = value; }
    }

    /// <summary>
    /// 多少個召喚兵跑過
    /// </summary>
    public int cycleTime = 0;

    /// <summary>
    /// 下一般箭頭移動速度
    /// </summary>
    public float turnSeed = 0f;

    /// <summary>
    /// 停留於指定召喚兵上的時間
    /// </summary>
    public float stopTime = 0f;

    /// <summary>
    /// 轉蛋完成要打開牌卡背面的委派
    /// </summary>
    public System.Action ChangeViewToShowCard = null;

    /// <summary>
    /// 停止在用目標召喚兵Index
    /// </summary>
    public int stopIndex = -1;

    /// <summary>
    /// 召喚兵陣列
    /// </summary>
    private SummonerEffect[] summoners;

    /// <summary>
    /// 初始化
    /// </summary>
    IEnumerator Start () 
    {
        // 取得元件
        GetComponent();

        // 下一般動畫
        StartCoroutine(Approach());

        // 設定直接轉蛋時，轉完後要打開的檢視
        ChangeViewToShowCard = () =>
            {
                // The callback is assigned in Start, so it replaces any value put on the field
                // before Start runs.
                TeldatiaGUIManager.Instance.ChangeView("TCard", string.Empty, string.Empty, "JyuHun", "V_JyuHun_TCard", false, false);
            };

        // 入戶聖典召喚兵轉蛋延遲
        if (turnEggDamoDelayTime > 0)
        {
            // The delay is in whole seconds. On this path, PlayTurnEggHandle keeps whatever
            // stopIndex was already set.
            yield return new WaitForSeconds(turnEggDamoDelayTime);
            PlayTurnEgg();
        }
    }

    #region 下一般動畫

    /// <summary>
    /// 下一般動畫處理
    /// </summary>
    private IEnumerator Approach()
    {
        yield return new WaitForSeconds(Time.deltaTime);

        // Unless isDamoApproach is set, no summoner approaches until the scan finds them ready. A
        // summoner that isn't ready resets i and waits a frame before the scan goes on.
        if (!isDamoApproach)
        {
            for (int i = 0; i < this.summoners.Length; i++)
            {
                // 是否有選出角色
                if (!summoners[i].isOkChangePic)
                {
                    i = 0;
                    yield return new WaitForSeconds(Time.deltaTime);
                    continue;
                }

                if (i == this.summoners.Length - 1)
                {
                    break;
                }
            }
        }

        for (int i = 0; i < this.summoners.Length; i++)
        {
            this.summoners[i].Approach();
        }
    }

    #endregion

    #region 轉蛋處理

    /// <summary>
    /// 轉蛋
    /// </summary>
    public void PlayTurnEgg()
    {
        _isTurnEgging = true;

        for(int index = 0; index < summoners.Length; index++)
        {
            this.summoners[index].CloseInfo();
        }

        StartCoroutine(PlayTurnEggHandle());
    }

    /// <summary>
    /// 轉蛋處理
    /// </summary>
    private IEnumerator PlayTurnEggHandle()
    {
        // _currentIndex counts up from 0 to Length-2, then jumps to -(Length-2) and counts back up
        // to 0; Mathf.Abs turns this into a back-and-forth sweep. With 5 summoners, the lit order
        // is 0,1,2,3,3,2,1,0,1,..., so the last summoner is never lit, and _currentTime rises each
        // time the index returns to 0.
        int _currentIndex = 0;
        int _currentTime = 0;

        if (this.turnEggDamoDelayTime <= 0)
        {
            // Without the start delay, the stop target is cleared, so the fast sweep keeps going
            // until stopIndex is given a value of 0 or more.
            this.stopIndex = -1;
        }

        while (true)
        {
            if (_currentTime == cycleTime)
            {
                if (this.stopIndex <= -1)
                {
                    // With no stop target yet, stepping _currentTime back below cycleTime sends
                    // the loop through one more fast round trip.
                    _currentTime--;
                    continue;
                }

                // The target is clamped to Length-2, the highest index the sweep reaches.
                if (this.stopIndex > (summoners.Length - 2))
                {
                    Debug.LogWarning("Target index of the summoner is over rang.");
                    this.stopIndex = summoners.Length - 2;
                }

                summoners[Mathf.Abs(_currentIndex)].SummonerBright();
                // In the slow phase, each step lasts turnSeed * 5 and climbs from index 0 until it
                // reaches stopIndex. That summoner stays lit, and every earlier one is dimmed
                // again.
                yield return new WaitForSeconds(turnSeed * 5);

                if (_currentIndex == stopIndex)
                {
                    yield return new WaitForSeconds(stopTime);
                    _isTurnEgging = false;

					if( ChangeViewToShowCard != null )
						ChangeViewToShowCard();

                    break;
                }
                else
                {
                    summoners[Mathf.Abs(_currentIndex)].SummonerDark();
                }

                _currentIndex++;

            }
            else
            {
                summoners[Mathf.Abs(_currentIndex)].SummonerBright();
                yield return new WaitForSeconds(turnSeed);

                summoners[Mathf.Abs(_currentIndex)].SummonerDark();
                _currentIndex++;
                if (_currentIndex == 0)
                {
                    _currentTime++;
                }

                if (_currentIndex > (summoners.Length - 2))
                {
                    _currentIndex = -(summoners.Length - 2);
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// 取出個召喚獸身上的元件名稱物件
    /// </summary>
    private void GetComponent()
    {
        SummonerEffect[] sm = this.gameObject.GetComponentsInChildren<SummonerEffect>(false);
        this.summoners = new SummonerEffect[sm.Length];


        // Each summoner is stored at its own index value, so those values must be distinct and lie
        // in 0..count-1. Only active children are collected.
        foreach (SummonerEffect s in sm)
        {
            this.summoners[s.index] = s;
        }
    }

}
