/*
 * In play mode, Awake finds the TeldatiaBasePlane, registers this effect in its list and calls the
 * EffectAwake hook. The plane calls EffectApplication for effects whose effectStatus matches its
 * event. Approach and Exit effects then register as running with the GUI manager. EndEffect, which
 * also runs on disable, unregisters them and moves the plane from Approach to Continued.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Effects must sit on the same object as a TeldatiaBasePlane or they disable themselves.
/// </summary>
public abstract class TeldatiaEffectBase : MonoBehaviour
{
    /// <summary>
    /// One tenth of useTime; useTime 2 gives 0.2.
    /// </summary>
    public float speed { get { return useTime / 10; } }
    protected float breakLimit = 0.01f;
    [SerializeField]
    private float _useTime;
    /// <summary>
    /// Negative values are stored as 0.
    /// </summary>
    public float useTime
    {
        get { return _useTime; }
        set
        {
            if (value < 0)
                _useTime = 0;
            else
                _useTime = value;
        }
    }
    public EffectStatus effectStatus;
    public bool isCycle;
    public bool isDestroy;
    public bool isConnectToChild;
    public float delayTime;
    public float endWaitTime;

    protected bool isRunning = false;
    /// <summary>
    /// Set only in play mode; every method that reaches the plane needs Awake to have found it.
    /// </summary>
    private TeldatiaBasePlane targerPlane;


    private List<TeldatiaEffectBase> effectList = new List<TeldatiaEffectBase>();

    private void Awake()
    {
        if (Application.isPlaying)
        {
            targerPlane = gameObject.GetComponent<TeldatiaBasePlane>();
            if (targerPlane == null)
            {
                enabled = false;
            }
            else
            {
                AddEffectList(this);
                EffectAwake();
            }
        }
    }

    public virtual void EffectApplication()
    {
        if (isRunning == false)
        {
            if (effectStatus == EffectStatus.Approach || effectStatus == EffectStatus.Exit)
                targerPlane.AddRuningEffect(this);
            // Runs for any status but Approach. GetComponentsInChildren includes this object, and
            // the hash test drops every effect on this transform; children fire only when their
            // effectStatus matches.
            if (isConnectToChild && effectStatus != EffectStatus.Approach)
            {

                TeldatiaEffectBase[] effects = gameObject.transform.GetComponentsInChildren<TeldatiaEffectBase>();
                foreach (TeldatiaEffectBase child in effects)
                    if (child.transform.GetHashCode() != transform.GetHashCode())//不加入自己
                        effectList.Add(child);
                foreach (TeldatiaEffectBase child in effectList)
                    if (child.effectStatus == effectStatus)
                        child.EffectApplication();
            }
        }

    }

    public void EndEffect()
    {
        if (effectStatus == EffectStatus.Approach || effectStatus == EffectStatus.Exit)
        {
            targerPlane.RemoveRunningEffect(this);
            if (GetNowEffectStatus() == EffectStatus.Approach)
                ChangeNowEffectStatus(EffectStatus.Continued);
        }
    }

    public abstract void CycleEffect();

    /// <summary>
    /// Clears the plane's Continued flags so Update re-tests Continued effects.
    /// </summary>
    public void ChangeMyEffectStatus(EffectStatus tempEffect)
    {
        effectStatus = tempEffect;
        targerPlane.CheckStatus();
    }

    protected void AddEffectList(TeldatiaEffectBase tempEffect)
    {
        targerPlane.AddEffectList(this);
    }

    

    protected EffectStatus GetNowEffectStatus()
    {
        return targerPlane.nowEffectStatus;
    }

    protected void ChangeNowEffectStatus(EffectStatus nowStatus)
    {
        targerPlane.nowEffectStatus = nowStatus;
    }

    /// <summary>
    /// True only for a positive delay.
    /// </summary>
    protected bool checkDelayTime()
    {
        if (delayTime > 0)        
            return true;
        else
            return false;
    }

    protected bool checkEndWaitTime()
    {
        if (endWaitTime > 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Clears isRunning so EffectApplication acts again after re-enabling.
    /// </summary>
    public virtual void OnEnable()
    {
        if (Application.isPlaying)
        {

            isRunning = false;
        }
    }

    public virtual void OnDisable()
    {

        if (Application.isPlaying)
            EndEffect();
    }

    public virtual void EffectAwake()
    {

    }
}
