/// <summary>
/// Shared numeric constants: skill target kinds, equipment and soul-card property counts, action
/// types, energy gain sides, attribute effect ids and soul-card stat kinds. WALK_TYPE and ATK_TYPE
/// choose the action length in MemberData.setDeltaTimeByType.
/// </summary>
public class PropertyTypeDefine {
	public const byte SKILL_TARGET_TYPE_0 = 0;
	public const byte SKILL_TARGET_TYPE_1 = 1;
	public const byte SKILL_TARGET_TYPE_2 = 2;
	public const byte SKILL_TARGET_TYPE_3 = 3;
	public const byte SKILL_TARGET_TYPE_4 = 4;
	public const byte SKILL_TARGET_TYPE_5 = 5;
	public const byte SKILL_TARGET_TYPE_6 = 6;
	public const byte SKILL_TARGET_TYPE_7 = 7;
	public const byte SKILL_TARGET_TYPE_8 = 8;
	public const byte SKILL_TARGET_TYPE_9 = 9;
	public const byte SKILL_TARGET_TYPE_10 = 10;
	
	public const byte EQIP_MAX_PP_COUNT = 2;
	public const byte SOUL_CARD_MAX_PP_COUNT = 3;
	
	/// <summary>
	/// setDeltaTimeByType gives WALK_TYPE a fixed 0.5, the same as WALK_TIME, and gives ATK_TYPE
	/// the member's getAttTime().
	/// </summary>
	public const byte WALK_TYPE = 1; 			//移动
	public const byte ATK_TYPE = 2;				//普攻
	public const float WALK_TIME = 0.5f; 		//移动
	
	/// <summary>
	/// Value 1 matches the type that addEnergyByType rewards with a flat 5 energy; any other type,
	/// including ATKSIDE_ENERGY_PLUS, uses the enemy, boss or weapon gain.
	/// </summary>
	public const byte DEFSIDE_ENERGY_PLUS = 1; 	//防守方怒气加
	public const byte ATKSIDE_ENERGY_PLUS = 2;	//进攻方怒气加
	
	
	//ATT
	public const int ATT_01 = 1; //攻击加值(%)
	public const int ATT_02 = 2; //攻击减值(%)
	public const int ATT_03 = 3; //防御加值(%)
	public const int ATT_04 = 4; //防御减值(%)
	public const int ATT_05 = 5; //必杀加值(%)
	public const int ATT_06 = 6; //必杀减值(%)
	public const int ATT_07 = 7; //闪躲加值(%)
	public const int ATT_08 = 8; //闪躲减值(%)	
	public const int ATT_09 = 9; //格挡加值(%)
	public const int ATT_10 = 10; //格挡减值(%)	
	public const int ATT_11 = 11; //命中加值(%)
	public const int ATT_12 = 12; //命中减值(%)	
	public const int ATT_13 = 13; //伤害加值 (真实伤害)	
	public const int ATT_14 = 14; //直接伤害(真实伤害,减)			
	public const int ATT_15 = 15; //眩晕加值			
	public const int ATT_16 = 16; //眩晕减值			
	public const int ATT_17 = 17; //攻速限制加值			
	public const int ATT_18 = 18; //攻速限制减值			
	public const int ATT_19 = 19; //沉默加值 --未设定			
	public const int ATT_20 = 20; //沉默减值 --未设定			
	public const int ATT_21 = 21; //魂魄卡攻击加值(%)
	public const int ATT_22 = 22; //魂魄卡防御加值(%)
	public const int ATT_23 = 23; //魂魄卡气血加值(%)
	
	public const int ATT_24 = 24;
	
	//29 SOUL_CARD_DEFINE
	public const int SOUL_CARD_DEFINE_ATK = 1;
	public const int SOUL_CARD_DEFINE_DEF = 2;
	public const int SOUL_CARD_DEFINE_HP = 3;
	
	public const int MAX_TAG_COUNT = 3;
	
	public const int SOUL_CARD_COMBOSKILL_MAX_PARTNER = 3; //每个连携技最大支持拥有魂卡对应的伙伴
}
