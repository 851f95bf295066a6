using System.Linq;

/// <summary>
/// A formation (阵法天书) owned in the bag: only the BagGoods fields travel on the wire; the
/// level row of FormationData is looked up by id.
/// </summary>
public class Formation : BagGoods
{
    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    private FormationData mDetail;

    /// <summary>
    /// The FormationData row of this formation's id (looked up again when the id changes, as
    /// FormationService.AddFormation moves an owned formation to its next level).
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    public FormationData detail
    {
        get
        {
            if (this.mDetail == null || this.mDetail.formationID != this.id)
            {
                IDataForLogic dataCenter = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
                FormationData[] details = dataCenter.LoadSourceData<FormationData>();
                this.mDetail = details.Where(_Data => _Data.formationID == this.id).FirstOrDefault();
            }
            return this.mDetail;
        }
    }

    /// <summary>
    /// For the front, middle and back slot: the formationID of the first higher level in the
    /// nextLevelID chain whose slot has a skill, or -1 when the slot is open already or never opens.
    /// </summary>
    public int[] GetOpenSkillLevelID()
    {
        int[] tResult = new int[] { -1, -1, -1 };
        for (int i = 0; i < 3; i++)
        {
            if (GetSlotSkill(this.detail, i) != null)
            {
                continue;
            }
            for (FormationData tData = this.detail.nextLevelID; tData != null; tData = tData.nextLevelID)
            {
                if (GetSlotSkill(tData, i) != null)
                {
                    tResult[i] = tData.formationID;
                    break;
                }
            }
        }
        return tResult;
    }

    /// <summary>
    /// For the front, middle and back slot: the level at which the slot has a skill (this level
    /// when it is open already), or int.MaxValue when no level of the chain opens it.
    /// </summary>
    public int[] GetOpenSkillLevel()
    {
        int[] tResult = new int[] { int.MaxValue, int.MaxValue, int.MaxValue };
        for (int i = 0; i < 3; i++)
        {
            for (FormationData tData = this.detail; tData != null; tData = tData.nextLevelID)
            {
                if (GetSlotSkill(tData, i) != null)
                {
                    tResult[i] = tData.Level;
                    break;
                }
            }
        }
        return tResult;
    }

    private static FormationSkillData GetSlotSkill(FormationData iData, int iSlot)
    {
        switch (iSlot)
        {
            case 0: return iData.frontSkillID;
            case 1: return iData.middleSkillID;
            default: return iData.backSkillID;
        }
    }

    /// <summary>
    /// Lets the base class get the formation's data-table entry.
    /// </summary>
    protected override object GetDetailObject()
    {
        return this.detail;
    }
}
