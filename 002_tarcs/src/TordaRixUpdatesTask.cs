/*
 * Base for a chain of update steps: Start runs Work, and a subclass calls NextTask when its step
 * ends. That starts the next step or, on the last one, raises OnUpdateFinish with a null argument
 * array; Stop raises it directly.
 */
using UnityEngine;
using System;

public abstract class TordaRixUpdatesTask
{
    public delegate void FinishHendle(params object[] iParmas);
    public FinishHendle OnUpdateFinish;
    protected TordaRixUpdatesTask m_NextTask;

    public TordaRixUpdatesTask(TordaRixUpdatesTask iNextTask)
    {
        m_NextTask = iNextTask;
        if (m_NextTask != null)
        {
            // Delegates are immutable, so only handlers already on the next task's OnUpdateFinish
            // are copied; handlers added to it later are not.
            OnUpdateFinish += m_NextTask.OnUpdateFinish;
        }
    }

    abstract protected void Work();

    protected void NextTask()
    {
        if(m_NextTask != null)
        {
            m_NextTask.Start();
        }
        else
        {
            Finish();
        }
    }

    protected virtual void Finish()
    {
        if (OnUpdateFinish != null)
        {
            OnUpdateFinish(null);
        }
    }

    public void Stop()
    {
        Finish();
    }

    protected TordaRixUpdatesTask FindChind(TordaRixUpdatesTask iStartTask, Type iType)
    {
        if (iStartTask == null)
        {
            return null;
        }

        if (iStartTask.m_NextTask != null)
        {
            // Matches the exact runtime type, not subclasses, and never checks iStartTask itself.
            if (iStartTask.m_NextTask.GetType() != iType)
            {
                return FindChind(iStartTask.m_NextTask, iType);
            }
            else
            {
                return iStartTask.m_NextTask;
            }
        }

        return null;
    }


    public void Start()
    {
        Work();
    }
}
