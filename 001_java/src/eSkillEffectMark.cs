/// <summary>
/// Skill effects as SkillData.effectProperty holds them (SkillDataExtensions picks cues by them).
/// Members that are effect ids of PropertyTypeDefine keep that number (BuffCenter: 11 blood loss
/// over time, 22 blood gain over time; Actor: 12 stun); the others have no id there and are
/// numbered from 101, past the table's ids.
/// </summary>
public enum eSkillEffectMark
{
    INCREASE_ATTACK = 5,                // PropertyTypeDefine.ATT_PLUS (a negative value lowers it)
    INCREASE_DEFENSE = 6,               // DEF_PLUS
    HEAL = 10,                          // BLOOD_PLUS_SINGLE_TIME
    POISON = 11,                        // BLOOD_DECREASE_BUFF
    STUN = 12,                          // SKILL_STUN
    INCREASE_DAMAGE = 13,               // SKILL_ATK_DAMAGE_REF
    INCREASE_NETRAL_ATTACK = 15,        // ATK_PLUS_REGULATIVE
    INCREASE_NETRAL_DEFENSE = 16,       // DEF_PLUS_REGULATIVE
    REGEN = 17,                         // BLOOD_PLUS_REGULATIVE
    INCREASE_DAMAGE_TEMP = 18,          // ATT_APM_PLUS
    BAD_POISON = 20,                    // BLOOD_DECREASE_SINGLE_TIME
    REGEN_BLOOD = 22,                   // BLOOD_ADD_BUFF
    DECREASE_ATTACK = 101,
    DECREASE_DEFENSE = 102,
    INCREASE_ATTACK_TEMP = 103,
    INCREASE_NETRAL_ATTACK_TEMP = 104,
    HOLDBACK = 105,
    HOLDBACK_DEF = 106,
    IGNORE_DEFENSE = 107,
    SELF_HEALING = 108,
    RECOVER = 109,
}
