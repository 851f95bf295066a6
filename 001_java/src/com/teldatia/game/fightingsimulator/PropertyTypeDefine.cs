namespace com.teldatia.game.fightingsimulator
{
    /// <summary>
    /// Values are only meaningful within their own group. 1 is a skill target, HIT, a speed type
    /// and a soul-card kind at once. The effect ids 1 to 22 are matched against propertyTypeID and
    /// effectProperty. Rate ids are whole-number percentages, and the regulative attack and defence
    /// ids are flat points. The soul-card kinds here start at 1, while Formula's own soul-card
    /// selectors are 0 and 1.
    /// </summary>
    public class PropertyTypeDefine
    {
        /// <summary>
        /// 3攻擊側 技能目標-單體或最低hp
        /// </summary>
        public const byte SKILL_TARGET_SINGLE_OR_LOWESTHP = 1;

        /// <summary>
        /// 1攻擊側 技能目標-所有隊友
        /// </summary>
        public const byte SKILL_TARGET_ALL_TEAM_MEMBER = 2;

        /// <summary>
        /// 2攻擊側 技能目標-單體敵人
        /// </summary>
        public const byte SKILL_TARGET_SINGLE_OPPENET = 3;

        /// <summary>
        /// 4攻擊側 技能目標-所有敵人
        /// </summary>
        public const byte SKILL_TARGET_ALL_TEAM_OPPENET = 4;

        /// <summary>
        /// 武器 or 防具可攜帶上限
        /// </summary>
        public const byte EQIP_MAX_PP_COUNT = 2;

        /// <summary>
        /// 魂技可攜帶上限
        /// </summary>
        public const byte SOUL_CARD_MAX_PP_COUNT = 3;

        /// <summary>
        /// 值速類型 - 速度
        /// </summary>
        public const byte WALK_TIME = 1;

        /// <summary>
        /// 值速類型 - 發動攻擊時間
        /// </summary>
        public const byte ATK_TIME = 2;

        /// <summary>
        /// 值速類型 - 技能結算時間
        /// </summary>
        public const byte SKILL_EFFECT_TIME = 3;

        public const byte DEFSIDE_ENERGY_PLUS = 1;

        public const byte ATKSIDE_ENERGY_PLUS = 2;

        /// <summary>
        /// 命中
        /// </summary>
        public const int HIT = 1;

        /// <summary>
        /// 迴避
        /// </summary>
        public const int DODGE = 2;

        /// <summary>
        /// 格擋
        /// </summary>
        public const int BLOCK = 3;

        /// <summary>
        /// 爆擊
        /// </summary>
        public const int CRIT = 4;

        /// <summary>
        /// 攻增幅
        /// </summary>
        public const int ATT_PLUS = 5;

        /// <summary>
        /// 防增幅
        /// </summary>
        public const int DEF_PLUS = 6;

        /// <summary>
        /// 速度改變
        /// </summary>
        public const int ATT_SPEED_CHANGE = 7;

        /// <summary>
        /// 血量上限
        /// </summary>
        public const int BLOOD_LIMIT_PLUS = 8;

        /// <summary>
        /// 技能能量類型
        /// </summary>
        public const int SKILL_ENERGY = 9;

        /// <summary>
        /// 恢復血量 
        /// </summary>
        public const int BLOOD_PLUS_SINGLE_TIME = 10;

        /// <summary>
        /// 血量下降buff
        /// </summary>
        public const int BLOOD_DECREASE_BUFF = 11;

        /// <summary>
        /// 晌暈skill
        /// </summary>
        public const int SKILL_STUN = 12;

        /// <summary>
        /// The log shows this effect as the target's blood after minus before.
        /// </summary>
        public const int SKILL_ATK_DAMAGE_REF = 13;

        /// <summary>
        ///提升血量上限
        /// </summary>
        public const int BLOOD_LIMIT_PLUS_REGULATIVE = 14;

        /// <summary>
        /// 攻增幅比率
        /// </summary>
        public const int ATK_PLUS_REGULATIVE = 15;

        /// <summary>
        /// 防增減比率
        /// </summary>
        public const int DEF_PLUS_REGULATIVE = 16;

        /// <summary>
        /// 血量恢復比率
        /// </summary>
        public const int BLOOD_PLUS_REGULATIVE = 17;

        /// <summary>
        /// 輸出b增減
        /// </summary>
        public const int ATT_APM_PLUS = 18;

        /// <summary>
        /// 防守100%迫C
        /// </summary>
        public const int DAMAGE_REDUCTION = 19;

        /// <summary>
        /// 最大血量傷害%
        /// </summary>
        public const int BLOOD_DECREASE_SINGLE_TIME = 20;

        /// <summary>
        /// 造晌含(number based)
        /// </summary>
        public const int SKILL_ATK_DAMAGE_REG = 21;

        /// <summary>
        /// 持續恢復血量%(血量有增加，唯恢復太高時血量上限溢退)
        /// </summary>
        public const int BLOOD_ADD_BUFF = 22;

        /// <summary>
        /// 定義魂技 攻擊類型
        /// </summary>
        public const int SOUL_CARD_DEFINE_ATK = 1;

        /// <summary>
        /// 定義魂技 防御類型
        /// </summary>
        public const int SOUL_CARD_DEFINE_DEF = 2;

        /// <summary>
        /// 定義魂技 血量類型
        /// </summary>
        public const int SOUL_CARD_DEFINE_HP = 3;

        /// <summary>
        /// max tag amount
        /// </summary>
        public const int MAX_TAG_COUNT = 3;

        /// <summary>
        /// 連環技有效成員上限
        /// </summary>
        public const int SOUL_CARD_COMBOSKILL_MAX_PARTNER = 3;

        /// <summary>
        /// Holds only constants, so an instance carries no state.
        /// </summary>
        public PropertyTypeDefine()
        {

        }
    }

}
