/// <summary>
/// Sorts a skill into groups such as damaging, healing, over-time and buff-or-debuff by comparing
/// its integer effectProperty with eSkillEffectMark values. It also maps the skill to names of
/// visual effect and sound assets. Each method is a standalone switch or comparison on that field,
/// and only the asset and sound lookups also read effectValue.
/// </summary>
public static class SkillDataExtensions
{

    /*
     * 根据效果属性判断条件
     */
    public static bool isPoisoning(this SkillData iSD)
    {
        return iSD.effectProperty == (int)eSkillEffectMark.POISON;
    }

    public static bool isStun(this SkillData iSD)
    {
        return iSD.effectProperty == (int)eSkillEffectMark.STUN;
    }

    public static bool isDamaging(this SkillData iSD)
    {
        // POISON belongs to this group and also to isOverTime, while STUN is not counted as
        // damaging.
        switch (iSD.effectProperty)
        {
            case (int)eSkillEffectMark.POISON:
            case (int)eSkillEffectMark.BAD_POISON:
            case (int)eSkillEffectMark.INCREASE_DAMAGE:
            case (int)eSkillEffectMark.INCREASE_DAMAGE_TEMP:
                return true;
            default:
                return false;
        }
    }

    public static bool isHealing(this SkillData iSD)
    {
        switch (iSD.effectProperty)
        {
            case (int)eSkillEffectMark.SELF_HEALING:
            case (int)eSkillEffectMark.HEAL:
            case (int)eSkillEffectMark.RECOVER:
            case (int)eSkillEffectMark.REGEN:
            case(int)eSkillEffectMark.REGEN_BLOOD:
                return true;
            default:
                return false;
        }
    }

    public static bool isOverTime(this SkillData iSD)
    {
        // Only POISON and REGEN_BLOOD count as over-time. Other healing marks such as HEAL and
        // REGEN return false here, even though isHealing accepts them.
        switch (iSD.effectProperty)
        {
            case (int)eSkillEffectMark.POISON:
            case (int)eSkillEffectMark.REGEN_BLOOD:
                return true;
            default:
                return false;
        }
    }

    public static string getEffectAssetID(this SkillData iSD)
    {
        // The attack and defense groups pick the buff or debuff asset from the sign of
        // effectValue. A value of 5 gives the buff name, while 0 or -5 gives the debuff name.
        // Healing marks always give the blood buff asset and POISON the blood debuff, whatever the
        // value.
        switch (iSD.effectProperty)
        {
            case (int)eSkillEffectMark.INCREASE_ATTACK:
            case (int)eSkillEffectMark.DECREASE_ATTACK:
            case (int)eSkillEffectMark.INCREASE_ATTACK_TEMP:
            case (int)eSkillEffectMark.HOLDBACK:
            case (int)eSkillEffectMark.INCREASE_NETRAL_ATTACK:
            case (int)eSkillEffectMark.INCREASE_NETRAL_ATTACK_TEMP:
                return iSD.effectValue > 0 ?"buff_attack_skill_vfx" : "debuff_attack_skill_vfx";
            case (int)eSkillEffectMark.INCREASE_DEFENSE:
            case (int)eSkillEffectMark.DECREASE_DEFENSE:
            case (int)eSkillEffectMark.IGNORE_DEFENSE:
            case (int)eSkillEffectMark.HOLDBACK_DEF:
            case (int)eSkillEffectMark.INCREASE_NETRAL_DEFENSE:
                return iSD.effectValue > 0 ? "buff_defense_skill_vfx" : "debuff_defense_skill_vfx";
            case (int)eSkillEffectMark.REGEN:
            case (int)eSkillEffectMark.HEAL:
            case(int)eSkillEffectMark.REGEN_BLOOD:
                return "buff_blood_skill_vfx";
            case (int)eSkillEffectMark.POISON:
                return "debuff_blood_skill_vfx";
            default:
                // Any other mark, for example STUN or BAD_POISON, gets an empty ID.
                return string.Empty;
        }
    }

    public static string getEffectSoundID(this SkillData iSD)
    {
        // Uses the same case set as getEffectAssetID. Both the attack and defense groups give
        // se_buff for a positive effectValue and se_debuff for zero or below, so the two groups
        // differ in asset name but not in sound.
        switch (iSD.effectProperty)
        {
            case (int)eSkillEffectMark.INCREASE_ATTACK:
            case (int)eSkillEffectMark.DECREASE_ATTACK:
            case (int)eSkillEffectMark.INCREASE_ATTACK_TEMP:
            case (int)eSkillEffectMark.HOLDBACK:
            case (int)eSkillEffectMark.INCREASE_NETRAL_ATTACK:
            case (int)eSkillEffectMark.INCREASE_NETRAL_ATTACK_TEMP:
                return iSD.effectValue > 0 ? "se_buff" : "se_debuff";
            case (int)eSkillEffectMark.INCREASE_DEFENSE:
            case (int)eSkillEffectMark.DECREASE_DEFENSE:
            case (int)eSkillEffectMark.IGNORE_DEFENSE:
            case (int)eSkillEffectMark.HOLDBACK_DEF:
            case (int)eSkillEffectMark.INCREASE_NETRAL_DEFENSE:
                return iSD.effectValue > 0 ? "se_buff" : "se_debuff";
            case (int)eSkillEffectMark.REGEN:
            case (int)eSkillEffectMark.HEAL:
            case (int)eSkillEffectMark.REGEN_BLOOD:
                return "se_buff";
            case (int)eSkillEffectMark.POISON:
                return "se_debuff";
            default:
                return string.Empty;
        }
    }

    public static bool isBuffOrDebuff(this SkillData iSD)
    {
        // The fifteen marks here are exactly the ones getEffectAssetID and getEffectSoundID map to
        // a name. So this returns true exactly when both lookups return a non-empty string.
        switch (iSD.effectProperty)
        {
            case (int) eSkillEffectMark.INCREASE_ATTACK:
            case (int) eSkillEffectMark.INCREASE_DEFENSE:
            case (int) eSkillEffectMark.DECREASE_ATTACK:
            case (int) eSkillEffectMark.DECREASE_DEFENSE:
            case (int) eSkillEffectMark.INCREASE_ATTACK_TEMP:
            case (int) eSkillEffectMark.IGNORE_DEFENSE:
            case (int) eSkillEffectMark.REGEN:
            case (int) eSkillEffectMark.POISON:
            case (int) eSkillEffectMark.HOLDBACK:
            case (int) eSkillEffectMark.HOLDBACK_DEF:
            case (int) eSkillEffectMark.INCREASE_NETRAL_ATTACK:
            case (int) eSkillEffectMark.INCREASE_NETRAL_ATTACK_TEMP:
            case (int) eSkillEffectMark.INCREASE_NETRAL_DEFENSE:
            case (int) eSkillEffectMark.HEAL:
            case (int) eSkillEffectMark.REGEN_BLOOD:
                return true;
        }
        return false;
    }

}
