/*
 * Handles lineup-screen buttons by their Target: selecting a position tab, placing a partner into
 * the selected position, or forwarding confirm, paging and exit presses to OnButtonUpHandle. Tab
 * and partner values come from SetObjects, which must be called before a press for the first two
 * targets. The lineup array is read from SafeManager under "Lineup_BattleArray", edited in place,
 * stored back, then announced with MSG_BATTLE_ARRAY.
 */
using System;
using UnityEngine;

/// <summary>
/// 出战界面上的所有的功能按钮切换，转向，返回和确定
/// </summary>
public class ChangeLineupBtnLogic : ButtonCustomLogic
{
    object[] m_object = null;

    public eTarget Target { set; get; }

    IDataForGUI m_dc;
    /// <summary>
    /// Fetched from DataModule.GetDataCenterForGUI on first access and cached for later calls.
    /// </summary>
    IDataForGUI DC
    {
        get
        {
            if (m_dc == null)
            {
                m_dc = DataModule.GetDataCenterForGUI();
            }
            return m_dc;
        }
    }

    public Action OnButtonUpHandle;

    public enum eTarget
    {
        SelectLineupPart = 0,
        ChangeLineupLocalBtn = 1,
        ChangeLineupConfirmBtn = 2,
        PrePageBtn = 3,
        NextPageBtn = 4,
        ExitBtn = 5,
    }

    public void SetObjects(params object[] iArgs)
    {
        m_object = iArgs;
    }

    public override void CustomLogic(params object[] iArgs)
    {
        switch (Target)
        {
            case eTarget.SelectLineupPart:
                {
                    int index = (int)this.m_object[0];
                    SafeManager.Instance.Set("Lineup_SelectLineupPartTab", index);
                }
                break;
            case eTarget.ChangeLineupLocalBtn:
                {
                    int packID = (int)this.m_object[0];
                    // The position is the tab stored by an earlier SelectLineupPart press;
                    // unboxing throws if nothing was stored.
                    int partInt = (int)SafeManager.Instance.Get("Lineup_SelectLineupPartTab", null);
                    ePart part = (ePart)partInt;
                    this.ChangeLineupLocal(part, packID);
                }
                break;
            case eTarget.ChangeLineupConfirmBtn:
            case eTarget.PrePageBtn:
            case eTarget.NextPageBtn:
            case eTarget.ExitBtn:
                {
                    if (OnButtonUpHandle != null)
                        OnButtonUpHandle();
                }
                break;
            default:
                TeldatiaDebug.Log(typeof(ChangeLineupBtnLogic).ToString() + " of the " + this.gameObject.name + " has not target.");
                break;
        }
    }

    private void ChangeLineupLocal(ePart iPart, int iTargetPackPartnerID)
    {
        Partner[] partArray = (Partner[])SafeManager.Instance.Get("Lineup_BattleArray", null);

        int oldPackPartnerID = (partArray[(int)iPart] == null) ? -1 : partArray[(int)iPart].pack_id;

        #region 调整阵列数据

        // Choosing the partner already in this position clears it, so a second press on the same
        // partner removes them.
        if (iTargetPackPartnerID == oldPackPartnerID)
        {
            partArray[(int)iPart] = null;
        }
        else
        {
            // If the chosen partner sits in another position, that slot receives this position's
            // previous partner, swapping the two; e.g. partner 7 in Hou placed into Qian, where
            // partner 3 was, leaves 3 in Hou and 7 in Qian.
            for (int i = (int)ePart.Hou; i <= (int)ePart.Qian; i++)
            {
                if (i != (int)iPart && partArray[i] != null && partArray[i].pack_id == iTargetPackPartnerID)
                {
                    partArray[i] = DC.GetPartner(oldPackPartnerID);
                }
            }

            partArray[(int)iPart] = DC.GetPartner(iTargetPackPartnerID);
        }

        SafeManager.Instance.Set("Lineup_BattleArray", partArray);
        #endregion

        TeldatiaModuleManager.Instance.SendMessage(typeof(ChangeLineupBtnLogic).ToString(), (int)GlobalConst.eMessageID.MSG_BATTLE_ARRAY);
    }

}
