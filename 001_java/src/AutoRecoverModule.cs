/*
 * Regenerates energy and spirit power on a fixed schedule. Start registers one AutoRecover built
 * from the data center's next recovery time and gap, and Update polls every registered recorder
 * once per frame. When the data center's Now reaches a recorder's due time, its callback adds one
 * point to each stat still below its maximum, advances dataCenter.nextEnergyTime and notifies
 * DataModule; the recorder then moves its own due time forward by the same gap.
 */
using System;
using System.Collections.Generic;

public class AutoRecoverModule : LogicBaseModule
{
    private List<AutoRecover> mRecoverList = new List<AutoRecover>();

	void Start ()
    {
        mRecoverList.Add(new AutoRecover(dataCenter, dataCenter.nextEnergyTime, dataCenter.nextEnergyGap, delegate()
        {
            dataCenter.nextEnergyTime += (long)dataCenter.nextEnergyGap;
            if (dataCenter.energy < dataCenter.maxEnergy)
                dataCenter.AddEnergy(1);
            if (dataCenter.spiritPower < dataCenter.maxSpiritPower)
                dataCenter.AddSpiritPower(1);
            ModuleMessage(typeof(DataModule), (int)Message.DataModule.NEXT_STRENGTH_UPDATED);
        }));
	}
	
	void Update ()
    {
        foreach (AutoRecover iRecover in mRecoverList)
            iRecover.Update();
	}

    private class AutoRecover
    {
        
        private long mNextRecoverLong; // 下一次回體或回靈的時間
        private long mGap;// 回復的間隔時間
        private DateTime mNextRecoverTime;
        private IDataForLogic mDataCenter;
        private Action mOnRecover;

        public AutoRecover(IDataForLogic iDC, long iNextTime, long iGap, Action iAction)
        {
            mDataCenter = iDC;
            mNextRecoverLong = iNextTime;
            mGap = iGap;
            mOnRecover = iAction;
            mNextRecoverTime = mDataCenter.ConvertLongToDateTime(mNextRecoverLong);
        }

        public void Update()
        {
            // Fires at most once per call, so after a long pause recovery catches up one gap per
            // frame: three missed gaps take three frames.
            if ((mNextRecoverTime - mDataCenter.Now).TotalSeconds <= 0)
            {
                if (mOnRecover != null) mOnRecover();
                UpdateNextTime();
            }
        }

        private void UpdateNextTime()
        {
            mNextRecoverLong += mGap;
            mNextRecoverTime = mDataCenter.ConvertLongToDateTime(mNextRecoverLong);
        }

    }
}
