/*
 * Drives a progress bar with a "now/max" label and a reward hint line. Start binds the bar, value
 * text and hint text by child name and then sets IsCreateOK. The public setters only store values
 * and start coroutines that wait for that flag, so they can be called right after the object is
 * created. SetDefaultValue draws the state at once. SetChangeValue counts up one point per step
 * toward the target in changeValue, which is -1 when no count is pending. Both paths end by
 * refreshing the hint.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

internal class FormationExpBarSetting : MonoBehaviour
{
    #region 参数

    /// <summary>
    /// Stays false until Start has found the child objects, and every coroutine waits on it before
    /// touching them.
    /// </summary>
    private bool IsCreateOK = false;

    // 进度条
    private GameObject expBar = null;
    private TeldatiaLayerDefaultBar expBarComponent;

    // 数值
    private GameObject valueText = null;
    // 教学文字
    private GameObject tutorialText = null;


    // 现在的值
    private string nowValueText = string.Empty;

    private int maxValue = int.MaxValue;
    private int nowValue = 0;
    /// <summary>
    /// Target of the running count. -1 means none is pending, and SetChangeValue then starts from
    /// nowValue.
    /// </summary>
    private int changeValue = -1;

    // 提示
    private int[] rewardPercent = null;
    private string rewardString = null;
    private string addVlaueName = null;
    #endregion

    #region 继承方法
    private void Awake()
    { 
        IsCreateOK = false; 
    }
    void Start()
    { 
        // 取得Folder下的全部的AuerBasePlanes
        TeldatiaBasePlane[] list = GetComponentsInChildren<TeldatiaBasePlane>(true);
        // The true argument to the lookup includes inactive children, so parts hidden at start are
        // still bound.
        for (int i = 0; i < list.Length; i++)
        {
            switch (list[i].gameObject.name)
            {
                case "smartBar":
                    expBar = list[i].gameObject;
                    break;
                    // 以下侧身，非基本控件。
                case "knowledgeText":
                    valueText = list[i].gameObject;
                    break;
                case "barText":
                    tutorialText = list[i].gameObject;
                    break;
                default:
                    break;
            }
        }

        expBarComponent = expBar.GetComponent<TeldatiaLayerDefaultBar>();

        IsCreateOK = true;

    }
    void Update()
    { 
    }
    void Destroy()
    { 
    }
    #endregion

    #region 设置数值
    /// <summary>
    /// 设置初期值（只有没进度条动画的）
    /// </summary>
    /// <param name="iText">显示文字</param>
    /// <param name="iValue">当前数值</param>
    /// <param name="iMax">最大值</param>
    /// <param name="iPercent">奖励梯度</param>
    /// <param name="iValueName">奖励名字</param>
    public void SetDefaultValue(string iText, int iValue, int iMax, string iPercentString, int[] iPercent, string iValueName)
    {
        nowValueText = iText;

        nowValue = iValue;
        maxValue = iMax;

        // Setting the target to the shown value means a later SetChangeValue adds on top of this
        // value.
        changeValue = nowValue;

        rewardPercent = iPercent;
        rewardString = iPercentString;
        addVlaueName = iValueName;

        StartCoroutine(SetDefaultValue());
    }

    /// <summary>
    /// 设置增加的值(可连续不断增加)
    /// </summary>
    public void SetChangeValue(int iValue,
        System.Action iUpgradeAction = null, System.Action iAddFinishedAction = null)
    {
        // The target adds onto any pending target and is clamped to maxValue, so a single call
        // never carries past one level; 90 + 30 with max 100 targets 100.
        changeValue = System.Math.Min((changeValue < 0 ? nowValue : changeValue) + iValue, maxValue);

        StartCoroutine(SetChangeValue(iUpgradeAction, iAddFinishedAction));
    }
    #endregion

    #region 私有方法

    private IEnumerator SetDefaultValue()
    {
        yield return null;
        while (IsCreateOK == false)
        {
            yield return null;
        }

        // 设置进度条的值
        expBarComponent.barThumb = (float)nowValue / maxValue;

        // 设置文本的值
        Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(valueText,
            string.Format(nowValueText, nowValue.ToString(), maxValue.ToString()));

        UpdateRewardTutorialString();
    }

    private IEnumerator SetChangeValue(
        System.Action iUpgradeAction = null, System.Action iAddFinishedAction = null)
    {
        yield return null;
        
        while (IsCreateOK == false)
        {
            yield return null;
        }

        // Each run advances nowValue by one point, waits 0.01 seconds and starts the next run. A
        // gain of 20 takes 20 chained runs.
        if (nowValue < changeValue)
        {
            yield return new WaitForSeconds(0.01f);

            // Fill is the fraction of the level reached, so 30 of 100 gives 0.3.
            expBarComponent.barThumb = (float)Mathf.Min(++nowValue, changeValue) / maxValue;

            Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(valueText,
                string.Format(nowValueText, nowValue.ToString(), maxValue.ToString()));

            // If the count reaches the maximum and an upgrade callback exists, the chain stops
            // here. The target is lowered by one level, and the callback decides what follows.
            // Without a callback, counting goes on toward the target.
            if (nowValue == maxValue && iUpgradeAction != null)
            {
                changeValue -= maxValue;

                iUpgradeAction();
            }
            else
            {
                StartCoroutine(SetChangeValue(iUpgradeAction, iAddFinishedAction));
            }
        }
        else
        {
            // Reset so that the next SetChangeValue counts from the shown value and not from an
            // old target.
            changeValue = -1;

            if (iAddFinishedAction != null)
            {
                iAddFinishedAction();
            }
        }

        UpdateRewardTutorialString();
    }

    private void UpdateRewardTutorialString()
    {
        // Index = 1 + min(ceil(now * last / max), last - 1), where last is the final index. With
        // four entries and max 100: now 0 gives index 1, now 10 gives ceil(0.3) = 1 and index 2,
        // and now 50 gives ceil(1.5) = 2 and index 3. Entry 0 is never read. The format gets 1,
        // the value name and that entry as {0}, {1} and {2}.
        int _maxPoint = rewardPercent.Length - 1;

        var _text = string.Format(rewardString,
            1, addVlaueName,
            rewardPercent[1 + Mathf.Min(Mathf.CeilToInt((((float)nowValue * _maxPoint) / maxValue)),
                _maxPoint - 1)].ToString());

        Evnenia.Base.Evnenia_Base_Display.ChangeTextForGameObject(tutorialText, _text);
    }

    #endregion
}
