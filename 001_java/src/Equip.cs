/*
 * Equip is a bag item whose display and upgrade values are derived from DataModule tables. The
 * detail row is looked up by id and cached until id changes. The enchant and evolve records are
 * cached too and fetched again once level, rank or part stop matching. Most derived members carry
 * the NetIOStatus Ignore tag, while equip_lv and evo_chance are the plain stored fields.
 */
using System;
using System.Linq;

public class Equip : BagGoods
{
	[NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
	public sbyte equip_parts
	{
		get 
		{
			// Requires detail to be non-null; an id with no table row makes this dereference fail.
			return (sbyte)detail.parts;
		}
	}
	[NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
	public EquipBaseData detail
	{
		get 
		{
			// The cache is refreshed whenever id changes, so reassigning id on a reused Equip
			// picks up the new row.
			if (mDetail == null || mDetail.equipID != id)
			{
				IDataForLogic _DataModule = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
				EquipBaseData[] _Datas = _DataModule.LoadSourceData<EquipBaseData>();
				// Linear scan of the whole table; FirstOrDefault yields null when no row has this
				// equipID.
				mDetail = _Datas.Where(_Data => _Data.equipID == id).FirstOrDefault();
			}
			return mDetail;
		}
	}
	[NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
	public Byte Quality
	{
		get
		{
			return (byte)detail.quality.qualityTypeID;
		}
	}
	[NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
	public Partner user
	{
		get
		{
			// Scans every partner's pack_equip_id list; the first partner holding this pack_id is
			// returned, otherwise null.
			Partner[] _AllPartner = (TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic).partners;
			foreach (Partner p in _AllPartner)
			{
				foreach (int _PackID in p.pack_equip_id)
				{
					if (_PackID == this.pack_id) 
						return p;
				}
			}
			return null;
		}
	}
	[NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
	public int equipValue
	{
		get 
		{
			// Example: baseValue 100, equip_lv 3 and addBase 5 give addValue 15 and equipValue
			// 115.
			return baseValue + addValue;
		}
	}
	[NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
	public int baseValue
	{
		get 
		{
			return detail.baseValue;
		}
	}
	[NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
	public int addValue
	{
		get 
		{
			return equip_lv * detail.addBase;
		}
	}
	
	public bool canEnch
	{	
		get 
		{
			// A maxLV of 0 means the item can never be enchanted; otherwise enchanting is allowed
			// while equip_lv is below maxLV.
			return detail != null && detail.maxLV != 0 && equip_lv < detail.maxLV;
		}
	}
	
	public bool canEvo
	{
		get 
		{
			// Evolving needs the level cap reached and a nextID row to evolve into.
			return detail != null && equip_lv >= detail.maxLV && detail.nextID != null;
		}
	}

	public short equip_lv;
	public byte evo_chance;
	
	[NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
	EquipBaseData mDetail;
	[NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
	EnchData mEnchData;
	[NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
	EvolvData mEvoData;
	
	[NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
	public EnchData enchData
	{
		get
		{
			EnchData _Result = null;
			// The cached record is reused only while it still matches the current level and rank;
			// otherwise it is fetched and cached again.
			if (detail != null && mEnchData != null && mEnchData.enchLevel == equip_lv && detail.rank == mEnchData.equipRank)
				_Result = mEnchData;
			else
			{
				IDataForLogic _DataModule = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
				
				EquipBaseData _Detail = detail;
				if (_Detail == null)
				{
					TeldatiaDebug.LogError("Detail is null");
					return null;
				}
				
				mEnchData = _DataModule.GetEnchData(_Detail.rank, equip_lv);
				_Result = mEnchData;
			}
			return _Result;
		}
	}
	
	[NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
	public int enchCost
	{
		get 
		{
			EnchData _EnchData = enchData;
			EquipBaseData _Detail = detail;
			// Returns -1 for missing data and, further down, for an unrecognised quality ID.
			if(_EnchData == null ||  _Detail == null){
				TeldatiaDebug.LogError(string.Format("_EnchData is {0} , _detail is {1}, equipID is {2}", (object)_EnchData, (object)_Detail,  (object)id));
				return -1;
			}
			
			int _Result = 0;
			QualityTypeData _quality = _Detail.quality;
			// Quality IDs 1 to 5 map to the white, green, blue, purple and gold cost columns.
			if (_quality.qualityTypeID == 1)
			{
				_Result = _EnchData.enchCostWhite;
			}
			else if (_quality.qualityTypeID == 2)
			{
				_Result = _EnchData.enchCostGreen;
			}
			else if (_quality.qualityTypeID == 3)
			{
				_Result = _EnchData.enchCostBlue;
			}
			else if (_quality.qualityTypeID == 4)
			{
				_Result = _EnchData.enchCostPurp;
			}
			else if (_quality.qualityTypeID == 5)
			{
				_Result = _EnchData.enchCostGold;
			}
			else
				return -1;
			
			return _Result;
		}
	}
	
	
	[NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
	public Equip GetNextLevelTempEquip()
	{
		if (canEnch)
		{
			// Detached preview: pack_id -1, the same id and equip_lv plus one, with evo_chance
			// left at 0.
			Equip _Equip = new Equip();
			_Equip.pack_id = -1;
			_Equip.id = this.id;
			short _NextLevel = (short)(this.equip_lv+1);
			_Equip.equip_lv = _NextLevel;
			return _Equip;
		}
		// When enchanting is not possible, this same instance is returned, not a copy.
		return this;
	}
	
	[NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
	public Equip GetNextRankTempEquip()
	{
		// The preview is the next-rank equip at level 1; otherwise this instance itself comes
		// back.
		if (canEvo)
		{
			//拿該裝備的下一階裝備ID
			return new Equip(){pack_id = -1 ,id = detail.nextID.equipID , equip_lv = 1 };
		}
		return this;
		
	}
	
	[NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
	public EvolvData evoData
	{
		get
		{
			EvolvData _Result = null;
			// The cached record stays valid while part and rank match; level plays no part here.
			if (detail != null && mEvoData != null && mEvoData.evoPart == equip_parts && mEvoData.evoRank == detail.rank)
				_Result = mEvoData;
			else
			{
				IDataForLogic _DataModule = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
				
				EquipBaseData _Detail = detail;
				if (_Detail == null)
				{
					TeldatiaDebug.LogError("Detail is null");
					return null;
				}
				
				mEvoData = _DataModule.GetEvolvData(equip_parts, detail.rank);
				_Result = mEvoData;
			}
			return _Result;
		}
	}
	
	/// <summary>
	/// Always false for equipment.
	/// </summary>
	public bool canSell()
	{
		return false;
	}
	
	/// <summary>
	/// Unlike enchCost, this maps quality through eEquipQuality (A to gold down to E to white) and
	/// returns 0, not -1, for a missing record or an unmatched quality.
	/// </summary>
	public int GetEnchMoneySum()
	{
		IDataForLogic _DataModule = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
		
		EnchData _Data = _DataModule.GetEnchData(detail.rank, equip_lv);
		if (_Data == null) return 0;
		
		switch ((eEquipQuality)detail.quality.qualityTypeID)
		{
		case eEquipQuality.A:
			return _Data.enchSumGold;
		case eEquipQuality.B:
			return _Data.enchSumPurp;
		case eEquipQuality.C:
			return _Data.enchSumBlue;
		case eEquipQuality.D:
			return _Data.enchSumGreen;
		case eEquipQuality.E:
			return _Data.enchSumWrite;
		}
		return 0;
	}
	
	/// <summary>
	/// Returns 0 when no evolution record exists for this part and rank.
	/// </summary>
	public int GetEvoItemSum()
	{
		IDataForLogic _DataModule = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
		EvolvData _Data = _DataModule.GetEvolvData((sbyte)detail.parts, detail.rank);
		if (_Data == null) return 0;
	
		return _Data.evo_itemSum;
	}

	#region Override


	/// <summary>
	/// Hands the base class the EquipBaseData row as the detail object.
	/// </summary>
	protected override object GetDetailObject(){
		return detail;
	}

	#endregion

}
