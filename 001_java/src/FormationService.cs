/*
 * Holds the player's owned formations keyed by formation id, the equipped one by pack id, and the
 * study-card state: current card data, its experience and studies used. Server responses arrive
 * through OnAddExpResponse and OnEquipFormationResponse, update this state and are rebroadcast as
 * module messages. When a study gives a formation that is already owned, AddFormation moves it to
 * its next level. Each change to the study count pushes GetFreeStudyAmount to the home page
 * marker. Login seeds card 1 if none is set, and the seventh anniversary day resets the study
 * count.
 */
using HibernateEntity;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

public class FormationService : ServiceBase, IFormationService
{
    /// <summary>
    /// Pack id of the equipped formation; -1 means none, and then FormationDataNow returns null.
    /// </summary>
    private int equipPackID = -1;
    /// <summary>
    /// Maps formation id to Formation; SetupSelfFormationList replaces it as a whole.
    /// </summary>
    private Hashtable mFormationHash = new Hashtable();
    /// <summary>
    /// Stays -1 until SetupFormationTeacher runs, and the login handler uses that to seed a default
    /// card once.
    /// </summary>
    private int mFormationTeacherID = -1;
    private FormationTeacherData mFormationTeacher;

    /// <summary>
    /// 当前学习卡堆积的部分（这个是个近似值）
    /// </summary>
    private int mStudyCount;
    private int mTeacherExp;//学习卡经验值
    private ItemData mReturnItem;//返还道具

    #region HandMessage
    public override void InitService()
    {
        // On login, teacher id 1 with zero exp and a zero study count is set only when no card has
        // been set yet. The seventh anniversary day clears just the study count.
        dataModule.OnMessageHandle += (iMsgCode, iSender, iObject) =>
        {
            if (iMsgCode == (int)ModuleMessage.anniversary_receive_response)
            {
                byte iDay = (byte)iObject[0];
                if (iDay == (byte)VIPService.ZhouNianDay.Seven)
                {
                    SetupStudyCount(0);
                }
            }
            else if (iMsgCode == (int)ModuleMessage.login_response)
            {
                if (mFormationTeacherID == -1)
                {
                    SetupFormationTeacher(1, 0);
                    SetupStudyCount(0);
                }
            }
        };
    }
    #endregion
    public FormationData FormationDataNow
    {
        // Finds the formation by scanning all owned ones for the equipped pack id.
        get
        {
            if (equipPackID == -1)
            {
                return null;
            }
            Formation iFormationData = GetFormationInfoFromPackId(equipPackID);
            if (iFormationData == null)
                return null;
            return iFormationData.detail;
        }
    }
    /// <summary>
    /// 阵法装备
    /// </summary>
    /// <param name="id">阵法ID</param>
    public void SetFormation(int id)
    {
        // An id that is not owned leaves the equipped formation unchanged.
        if (!mFormationHash.ContainsKey(id))
        {
            return;
        }
        equipPackID = ((Formation)mFormationHash[id]).pack_id;
    }

    /// <summary>
    /// 装备阵法
    /// </summary>
    /// <param name="iPackID">PackID</param>
    public void SetFormationPackID(int iPackID)
    {
        equipPackID = iPackID;
    }

    public FormationData GetFormationData(int id)
    {
        FormationData[] iDatas = dataModule.LoadSourceData<FormationData>();
        return iDatas.Where(_Data => _Data.formationID == id).FirstOrDefault();
    }

	/// <summary>
	/// 获取有五行的拥有的阵法
	/// </summary>
	/// <returns></returns>
	public FormationData[] GetHasFormationDataList ()
	{
		// Returns null rather than an empty array when nothing is owned; owned entries are ordered
		// by quality, highest first.
		if (mFormationHash == null || mFormationHash.Count <= 0)
        { 
            return null;
        }
		FormationData[] iDatas = dataModule.LoadSourceData<FormationData>();
        
        var iResult = from _data in iDatas where mFormationHash.ContainsKey(_data.formationID) orderby _data.quality.qualityTypeID descending select _data;

        return iResult.ToArray<FormationData>();
	}

    /// <summary>
    /// 添加阵法
    /// </summary>
    /// <param name="iFormation"></param>
    /// <returns></returns>
	public int AddFormation(Formation iFormation)
    {
        if (mFormationHash == null)
        {
            mFormationHash = new Hashtable();
        }

        FormationData formationData = iFormation.detail;
        for (; formationData != null; formationData = formationData.nextLevelID)
        {
            if (!mFormationHash.ContainsKey(formationData.formationID))
            {
                continue;
            }
            Formation formation = mFormationHash[formationData.formationID] as Formation;
            if (formation == null)
            {
                break;
            }
            if (formation.detail.nextLevelID == null)
            {
                // A negative return means the owned formation cannot level further, and nothing
                // changes.
                return -1 * iFormation.id;
            }

            // It is removed and added back under the next level's id, since the hash key is the
            // formation id; the same object is kept and its detail follows the new id.
            mFormationHash.Remove(formation.id);
            formation.id = formation.detail.nextLevelID.formationID;
            if (!mFormationHash.ContainsKey(formation.id))
            {
                mFormationHash.Add(formation.id, formation);
            }
            return formation.id;
        }
        // formationData ends as null only when no level in the chain is owned. Otherwise the loop
        // stopped on a non-Formation entry, and 0 is returned without adding.
        if (formationData == null)
        {
            mFormationHash.Add(iFormation.id, iFormation);
            return 0;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 当前学习卡
    /// </summary>
    public FormationTeacherData FormationTeacherNow
    {
        get
        {
            return this.mFormationTeacher;
        }
    }

    /// <summary>
    /// 设置学习卡 和经验 //登陆时候才会调用、、
    /// </summary>
    /// <param name="id"></param>
    /// <param name="exp"></param>
	public void SetupFormationTeacher(int id, int exp)
    {
        this.mFormationTeacherID = id;
        FormationTeacherData[] iDatas = dataModule.LoadSourceData<FormationTeacherData>();
        // The card is null if the id is missing from the table; AddTeacherExp and
        // GetStudyReturnItemData then dereference it.
        mFormationTeacher = iDatas.Where(_data => _data.formationTeacherID == mFormationTeacherID).FirstOrDefault();
        mTeacherExp = exp;
    }

	/// <summary>
	/// 当前学习消耗的道具
	/// </summary>
	/// <returns></returns>
	public ItemData GetNeedItem()
    {
        // Returns null until a card has been set.
        if (mFormationTeacher == null)
        {
            return null;
        }
        return dataModule.GetItemFormSoureData(mFormationTeacher.useItem.itemID);
    }

    /// <summary>
    /// //根据阵法ID获得阵法信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
	public Formation GetFormationInfo(int id)
    {
        if (mFormationHash.ContainsKey(id))
        {
            return this.mFormationHash[id] as Formation;
        }
        return null;
    }

    /// <summary>
    /// 根据PackId获得阵法信息
    /// </summary>
    /// <param name="iPackID"></param>
    /// <returns></returns>
    public Formation GetFormationInfoFromPackId(int iPackID)
    {
        // Scans every owned formation and returns the first with the pack id, or null.
        foreach (DictionaryEntry item in mFormationHash)
        {
            Formation iFormation = (item.Value as Formation);
            if (iFormation.pack_id == iPackID)
            {
                return iFormation;
            }
        }
        return null;
    }

    /// <summary>
    /// 增加当前学习卡等级
    /// </summary>
    /// <param name="iAddValue"></param>
    private void AddTeacherExp(int iAddValue)
    {
        // When exp reaches iQMax, a card with a next level moves to it and exp resets to 0,
        // dropping any excess; the top card keeps exp at iQMax. For example, iQMax 100, exp 90 and
        // 25 added gives 115, then the next card with exp 0. At most one level is gained per call.
        mTeacherExp += iAddValue;

        if (mTeacherExp >= mFormationTeacher.iQMax)
        {
            if (mFormationTeacher.nextTeacherID != null)//不是最高级
            {
                mTeacherExp = 0;
                this.mFormationTeacher = mFormationTeacher.nextTeacherID;
            }
            else
            {
                mTeacherExp = mFormationTeacher.iQMax;
            }
        }
    }
    public int GetExp
    {
        get { return this.mTeacherExp; }
    }
    /// <summary>
    /// 通过ID获得学习卡数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public FormationTeacherData GetTeacherDataFromID(int id)
    {
        FormationTeacherData[] iDatas = dataModule.LoadSourceData<FormationTeacherData>();
        FormationTeacherData iTeacherData = iDatas.Where(_data => _data.formationTeacherID == id).FirstOrDefault();
        return iTeacherData;
    }

    /// <summary>
    /// 消耗学习卡学习
    /// </summary>
    /// <param name="error_code"></param>
    /// <param name="iAddExp">升级学习卡等级，获得的经验值</param>
    /// <param name="iStudyFormation">获得新的阵法</param>
    /// <param name="iLevelUpFormation">升级阵法</param>
    /// <param name="iReturnItem">返还道具</param>
	public void OnAddExpResponse(sbyte error_code, int iAddExp, Formation iStudyFormation, Formation iLevelUpFormation, Item iReturnItem)
    {
        // Codes 0 and 1 both count as success. The study count rises, the home marker is
        // refreshed, card exp is added, and then the studied and levelled formations are merged in
        // that order. The broadcast carries each formation along with its AddFormation result.
        if (error_code == 0 || error_code == 1)
        {
            //consume teacher and item
            this.mStudyCount++;
            this.homePageService.SetFunctionExclamation(eSubFunction.Formation, this.GetFreeStudyAmount());

            //add teacher exp  
            AddTeacherExp(iAddExp);

            int iStudyFormationID = 0;
            int iLevelUpFormationID = 0;

            //1 add iStudyFormationID  
            if (iStudyFormation != null)
            {
                TeldatiaDebug.LogWarning(TeldatiaDebug.ToString(iStudyFormation));
                iStudyFormationID = AddFormation(iStudyFormation);
            }

            //2 iLevelUpFormationID  
            if (iLevelUpFormation != null)
            {
                TeldatiaDebug.LogWarning(TeldatiaDebug.ToString(iLevelUpFormation));
                iLevelUpFormationID = AddFormation(iLevelUpFormation);
            }

            dataModule.BroadcastModuleMessage((int)ModuleMessage.formation_add_exp_response, error_code, iAddExp, iStudyFormation, iStudyFormationID, iLevelUpFormation, iLevelUpFormationID);
        }
        else
        {
            // A failure broadcasts only the error code.
            dataModule.BroadcastModuleMessage((int)ModuleMessage.formation_add_exp_response, error_code);
        }
    }

	/// <summary>
	/// 装备阵法
	/// </summary>
	/// <param name="error_code">错误字符</param>
	/// <param name="iFormationID">阵法装备ID</param>
	public void OnEquipFormationResponse(sbyte error_code, int iFormationID)
	{
		// The equipped formation changes only on success.
		if (error_code == 0) {
            SetFormation(iFormationID);
            dataModule.BroadcastModuleMessage((int)ModuleMessage.equip_formation_response, error_code, iFormationID);
         
		} else {
            dataModule.BroadcastModuleMessage((int)ModuleMessage.equip_formation_response, error_code);
		}
	}

    /// <summary>
    /// 设置自己拥有的阵法列表。
    /// </summary>
    /// <param name="iList"></param>
	public void SetupSelfFormationList(Formation[] iList)
	{
        // Drops any previous table; duplicate ids in iList make Hashtable.Add throw.
        mFormationHash = new Hashtable();
        if (iList != null && iList.Length > 0)
        {
            for (int i = 0, max = iList.Length; i < max; i++)
            {
                mFormationHash.Add(iList[i].id, iList[i]);
            }
        }
    }

    /// <summary>
    /// 设置堆积的学习卡数量
    /// </summary>
    /// <param name="count"></param>
    public void SetupStudyCount(int count)
    {
        mStudyCount = count;
        this.homePageService.SetFunctionExclamation(eSubFunction.Formation, this.GetFreeStudyAmount());
    }

    /// <summary>
    /// 获取返还道具
    /// </summary>
    /// <returns></returns>
    public ItemData GetStudyReturnItemData()
    {
        // Falls back to the current card's use item, so a card must be set.
        if (mReturnItem != null)
        {
            return mReturnItem;
        }
        return dataModule.GetItemFormSoureData(mFormationTeacher.useItem.itemID);
    }

    /// <summary>
    /// 获取免费学习卡数量
    /// </summary>
    /// <returns></returns>
    public int GetFreeStudyAmount()
    {
        // Free studies are the VIP allowance minus studies used, floored at 0. For example,
        // allowance 3 and 5 used gives 0.
        int studyCount = Math.Max(this.vipService.GetFreeStudyCount() - this.mStudyCount , 0);
        return studyCount;
    }


    /// <summary>
    /// 获取阵法加成
    /// </summary>
    /// <param name="partner"></param>
    /// <param name="formationID"></param>
	public void ChallengeGetFormationData(Partner[] partner, int formationID)
	{
		// Partner index 0 gets the front skill, 1 the middle skill and 2 the back skill; partners
		// past index 2 keep their old data. A formation id that is not found clears every
		// partner's skills.
		FormationData iFormationData = GetFormationData(formationID);

		for (int i = 0; i < partner.Length; i++)
		{
            if (iFormationData == null)
            {
                partner[i].otherPlayerFormationSkillData = new FormationSkillData[0];
            }
            else
            {
                if (i == 0)
                {
                    partner[i].otherPlayerFormationSkillData = new FormationSkillData[] { iFormationData.frontSkillID };
                }
                else if (i == 1)
                {
                    partner[i].otherPlayerFormationSkillData = new FormationSkillData[] { iFormationData.middleSkillID };
                }
                else if (i == 2)
                {
                    partner[i].otherPlayerFormationSkillData = new FormationSkillData[] { iFormationData.backSkillID };
                }
            }
		}
	}

	/// <summary>
	/// Partners are matched by partnerID against partnerLineup slots 0 to 2, in that order. A
	/// partner that matches no slot, or any partner when formationData is null, gets an empty skill
	/// array.
	/// </summary>
	public void GetPlayerDeitalFormationData(WuYingPartnerData[] partner, FormationData formationData, int[] partnerLineup)
	{
		foreach (WuYingPartnerData item in partner) {
			if (formationData == null) {
				item.formationSkillData = new FormationSkillData[0];
			} else if (item.partnerID == partnerLineup [0]) {
				item.formationSkillData = new FormationSkillData[1] { formationData.frontSkillID };
			} else if (item.partnerID == partnerLineup [1]) {
				item.formationSkillData = new FormationSkillData[1] { formationData.middleSkillID };
			} else if (item.partnerID == partnerLineup [2]) {
				item.formationSkillData = new FormationSkillData[1] { formationData.backSkillID };
			} else {
				item.formationSkillData = new FormationSkillData[0];
			}
		}
	}
}
