/*
 * Turns combat Message records into one line of text each and prints it through TeldatiaDebug.Log.
 * toString(Message) switches on msg.type, and most cases start with toString2, which gives the
 * time, an actor label from toString(MemberData) and a type tag from toString(int). Per-target
 * details come from getDesc, which compares the beforeV and afterV snapshots at the same index.
 * Some values are recomputed through Formula when the line is written instead of being read from
 * the message.
 */
using System;
using com.teldatia.game.fightingsimulator;

public class LogShowMsg : IShowMsg
{
    // The ids here are those of com.teldatia.game.fightingsimulator.PropertyTypeDefine, which the global one hides.
    private class PropertyTypeDefine : com.teldatia.game.fightingsimulator.PropertyTypeDefine { }

    public LogShowMsg()
    {
    }

    /// <summary>
    /// MsgCenter.showMsg calls this for every message, and MsgCenter's constructor registers one
    /// instance.
    /// </summary>
    public void showMsg(Message msg)
    {
        TeldatiaDebug.Log((object)toString(msg));
    }

    /// <summary>
    /// Type values without a case, such as 6, give an empty string.
    /// </summary>
    public static string toString(Message msg)
    {
        switch (msg.type)
        {
            case 1:
                // A move message reads only the first before and after snapshots, so it needs at
                // least one target; the line ends with the two positions.
                int v0 = msg.beforeV[0].getPos();
                int v1 = msg.afterV[0].getPos();

                return (toString2(msg) + "從" + v0 + "到" + v1);
            case 2:
                java.StringBuffer tmp = new java.StringBuffer();

                // A miss prints a hit chance recomputed by Formula.getRealHit from the current
                // players, not a stored value; that call also rewrites the overflow hit on
                // msg.playing through getTotalHit.
                if (!msg.isHit[0])
                {
                    tmp.append(String.Format(", 未命中, 命中率: {0:0.00}", Formula.getRealHit(msg.playing, msg.target)));
                }
                else
                {
                    // A hit lists the block, crit and kill flags for target 0 only when they are
                    // set, then target 0's damage.
                    tmp.append(", 命中").append(msg.isBlock[0] ? ", 格擋" : String.Empty).append(msg.isCrit[0] ? ", 爆擊" : String.Empty).append(msg.isDie[0] ? ", 致死" : String.Empty).append(", 造成傷害" + msg.damage[0]);
                }

                return (toString2(msg) + toString(msg.target) + tmp);
            case 10:
            case 11:
            case 12:
                java.StringBuffer t_buffer = new java.StringBuffer();
                string v = msg.skillData.name;

                // beforeV[i] is paired with afterV[i], so beforeV must be at least as long as
                // afterV; with no targets, only the prefix and the skill name are printed.
                if (msg.afterV.Length > 0)
                {
                    t_buffer.append(String.Format(", 對象({0}):{{ ", msg.afterV.Length));

                    for (int i = 0; i < msg.afterV.Length; i++)
                    {
                        MemberData target = msg.afterV[i];
                        t_buffer.append(i == 0 ? String.Empty : ", ").append(toString(target)).append(": " + getDesc(msg.skillData, msg.beforeV[i], target));
                    }

                    t_buffer.append(" }");
                }

                return (toString2(msg) + "技能:" + v + t_buffer);
            case 3:
                java.StringBuffer t_b = new java.StringBuffer();

                // Builds the same target list as cases 10 to 12, but the names come from the
                // actor's active combo skill and its skillID; with no active combo skill, the
                // whole line is an error text without the prefix.
                if (msg.afterV.Length > 0)
                {
                    t_b.append(String.Format(", 對象({0}) {{ ", msg.afterV.Length));

                    for (int i = 0; i < msg.afterV.Length; i++)
                    {
                        MemberData target = msg.afterV[i];
                        t_b.append(i == 0 ? String.Empty : ", ").append(toString(target)).append(": " + getDesc(msg.skillData, msg.beforeV[i], target));
                    }

                    t_b.append(" }");
                }

                ComboSkillData cs = msg.playing.getActiveComboSkill();

                if (cs != null)
                {
                    SkillData v3 = cs.skillID;
                    return (toString2(msg) + "技能:" + cs.name + ", 效果:" + v3.name + t_b);
                }

                return ("錯誤!! 連環技 數量 >1 或 <1");
            case 4:
                return (toString2(msg) + "技能:" + msg.skillData.name);
            case 5:
                return (toString2(msg) + "技能:" + msg.skillData.name);
            case 7:
                return (toString2(msg) + "發動:" + msg.skillData.name);
            case 8:
                return (toString2(msg));
            case 9:
                java.StringBuffer tb = new java.StringBuffer();
                tb.append(toString2(msg)).append(msg.skillData.name);

                // Only speed change and the four blood properties add a value; blood values are
                // after minus before for target 0, e.g. 80 before and 95 after prints 15.
                switch (msg.skillData.effectProperty)
                {
                    case PropertyTypeDefine.ATT_SPEED_CHANGE:
                        tb.append(String.Format("影響值速:{0:0.00}", msg.playing.getSkillEffectSpeed()));
                        break;
                    case PropertyTypeDefine.BLOOD_DECREASE_BUFF:
                    case PropertyTypeDefine.BLOOD_ADD_BUFF:
                        {
                            MemberData v4 = msg.beforeV[0];
                            MemberData v5 = msg.afterV[0];
                            tb.append(String.Format("影響血量:{0}", v5.getBlood() - v4.getBlood()));
                            break;
                        }
                    case PropertyTypeDefine.BLOOD_LIMIT_PLUS:
                    case PropertyTypeDefine.BLOOD_LIMIT_PLUS_REGULATIVE:
                        {
                            MemberData v43 = msg.beforeV[0];
                            MemberData v55 = msg.afterV[0];
                            tb.append(String.Format("影響血量:{0}, 最大血量:{1}", v55.getBlood() - v43.getBlood(), v55.getMaxBlood() - v43.getMaxBlood()));
                            break;
                        }
                }

                return (tb.ToString());
            case 14:
                return (toString2(msg) + "發動:" + msg.skillData.name);
            case 13:
                return (toString2(msg) + "發動:" + msg.skillData.name);
            default:
                return (String.Empty);
        }
    }

    public static string toString(MemberData m)
    {
        // Team 0 gives L and any other team gives R, followed by the weight; e.g. team 0 with
        // weight 3 gives TL-3.
        return (String.Format("T{0}-{1}", ((int)m.team == 0 ? "L" : "R"), m.getWeight()));
    }

    public static string toString(int type)
    {
        // Gives tags for the same type values toString(Message) handles; any other value gives an
        // empty tag.
        switch (type)
        {
            case 1:
                return ("[攻擊]");
            case 10:
                return ("[攻擊增益]");
            case 11:
                return ("[降-攻擊增益]");
            case 2:
                return ("[受擊]");
            case 3:
                return ("[連環技]");
            case 4:
                return ("[振槍技觸發]");
            case 5:
                return ("[魔法技觸發]");
            case 7:
                return ("[被動技能]");
            case 8:
                return ("[被動技發動-此魂技無傷害]");
            case 9:
                return ("[BUFF]");
            case 12:
                return ("[行動支援技]");
            case 14:
                return ("[被動技]");
            case 13:
                return ("[被動技發動]");
           default:
                return (String.Empty);
        }
    }

    private static string toString2(Message msg)
    {
        // The time is printed with two decimals, e.g. 1.5 becomes 1.50, and the prefix ends with a
        // space before the details.
        return (String.Format("時間:{0:0.00} {1} {2} ", msg.time, toString(msg.playing), toString(msg.type)));
    }

    private static string getDesc(SkillData s, MemberData before, MemberData after)
    {
        // Rate cases print getSkillBuffPropertyEffect for the before snapshot, which is the
        // combined 0-to-1 fraction, so one buff of 20 prints 0.20; ATT_SPEED_CHANGE reads the
        // after snapshot's getSkillEffectSpeed instead.
        switch (s.effectProperty)
        {
            case PropertyTypeDefine.HIT:
                return (String.Format("命中率:{0:0.00}", Formula.getSkillBuffPropertyEffect(before, PropertyTypeDefine.HIT)));
            case PropertyTypeDefine.DODGE:
                return (String.Format("迴避率:{0:0.00}", Formula.getSkillBuffPropertyEffect(before, PropertyTypeDefine.DODGE)));
            case PropertyTypeDefine.BLOCK:
                return (String.Format("格擋率:{0:0.00}", Formula.getSkillBuffPropertyEffect(before, PropertyTypeDefine.BLOCK)));
            case PropertyTypeDefine.CRIT:
                return (String.Format("爆擊率:%{0:0.00}", Formula.getSkillBuffPropertyEffect(before, PropertyTypeDefine.CRIT)));
            case PropertyTypeDefine.ATT_PLUS:
                return (String.Format("攻撃加成:%{0:0.00}", Formula.getSkillBuffPropertyEffect(before, PropertyTypeDefine.ATT_PLUS)));
            case PropertyTypeDefine.DEF_PLUS:
                return (String.Format("防禦加成:%{0:0.00}", Formula.getSkillBuffPropertyEffect(before, PropertyTypeDefine.DEF_PLUS)));
            case PropertyTypeDefine.ATT_SPEED_CHANGE:
                return (String.Format("速速加成:%{0:0.00}", after.getSkillEffectSpeed()));
            case PropertyTypeDefine.BLOOD_LIMIT_PLUS:
                // Change cases print after minus before, so a loss shows as negative; e.g. max
                // blood going from 500 to 600 prints 100.
                return (String.Format("血量加成:{0}", after.getMaxBloodDefine() - before.getMaxBloodDefine()));
            case PropertyTypeDefine.SKILL_ENERGY:
                return (String.Format("戰蟀乖鰷:{0}", after.getEnergy() - before.getEnergy()));
            case PropertyTypeDefine.BLOOD_PLUS_SINGLE_TIME:
                return (String.Format("血量恢復:{0}%({1})", s.effectValue, after.getBlood() - before.getBlood()));
            case PropertyTypeDefine.BLOOD_DECREASE_BUFF:
                // Timed cases print the skill's configured effectValue and effectTime, not a
                // measured change.
                return (String.Format("血量下降:{0}({1}秒)", s.effectValue, s.effectTime));
            case PropertyTypeDefine.SKILL_STUN:
                return (String.Format("瞬間暈眩:{0}秒", s.effectTime));
            case PropertyTypeDefine.SKILL_ATK_DAMAGE_REF:
                return (String.Format("造晌:{0}", after.getBlood() - before.getBlood()));
            case PropertyTypeDefine.BLOOD_LIMIT_PLUS_REGULATIVE:
                return (String.Format("提升血量上限{0}({1})", s.effectValue, after.getMaxBlood() - before.getMaxBlood()));
            case PropertyTypeDefine.ATK_PLUS_REGULATIVE:
                // Regulative attack and defense cases print the configured value, then the rounded
                // buff sum that getBuffPlusRegulative computes for the before snapshot.
                return (String.Format("攻撃加成{0}%({1})", s.effectValue, Formula.getBuffPlusRegulative(before, PropertyTypeDefine.ATK_PLUS_REGULATIVE)));
            case PropertyTypeDefine.DEF_PLUS_REGULATIVE:
                return (String.Format("防禦加成{0}%({1})", s.effectValue, Formula.getBuffPlusRegulative(before, PropertyTypeDefine.DEF_PLUS_REGULATIVE)));
            case PropertyTypeDefine.BLOOD_PLUS_REGULATIVE:
                return (String.Format("血量恢復{0}({1}秒)", s.effectValue, s.effectTime));
            case PropertyTypeDefine.ATT_APM_PLUS:
                return (String.Format("傷害增幅{0}({1}秒)", s.effectValue, s.effectTime));
            case PropertyTypeDefine.DAMAGE_REDUCTION:
                return (String.Format("傷害減免{0}({1}秒)", s.effectValue, s.effectTime));
            case PropertyTypeDefine.BLOOD_DECREASE_SINGLE_TIME:
                return (String.Format("最大血量傷害{0}%:{1}", s.effectValue, after.getBlood() - before.getBlood()));
            case PropertyTypeDefine.SKILL_ATK_DAMAGE_REG:
                return (String.Format("造晌{0:0}({1})", s.effectValue, after.getBlood() - before.getBlood()));
            case PropertyTypeDefine.BLOOD_ADD_BUFF:
                return (String.Format("持續恢復{0}%({1}秒)", s.effectValue, s.effectTime));
            // Properties without a case give an empty detail.
            default:
                return (String.Empty);
        }
    }
}
