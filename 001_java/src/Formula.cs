/*
 * Battle stat math for the fighting simulator: each getter builds one stat for a MemberData from
 * its base value, equipment (weapon, armor, blood jade), soul cards, partner-tag bonuses and
 * active skill buffs, and rate sources are mostly combined as 1 minus a product of (1 - source).
 * Damage goes from base attack, or a skill value, through getTotalAtkAmp and getTotalDefDamageRdc
 * in getFinalAtkDamage, then through getCritDamage or getBlockDamage. getTotalHit and getTotalCrit
 * also write state: the part above their 1.0 cap is stored on the attacker with setOverHit and
 * setOverCrit. getTotalCrit reads the overflow hit and getCritAmp reads the overflow crit, so hit
 * must be computed before crit, and crit before crit damage.
 */
using System;
using com.teldatia.game.fightingsimulator;

public class Formula
{
    private const bool FORMULA_DETAIL = false;

    // The effect ids here are those of com.teldatia.game.fightingsimulator.PropertyTypeDefine; the
    // global PropertyTypeDefine (other ids) would hide it, so this name points at the right one.
    private class PropertyTypeDefine : com.teldatia.game.fightingsimulator.PropertyTypeDefine { }

    /**
	 * soul_card附加property型態
	 */
    private const byte soulCardEffect_ATK = 0;
    /// <summary>
    /// soulCardEffect_ATK and soulCardEffect_DEF only select which SoulCardRecordValue field
    /// getSoulCardPropertyValue sums; they are not PropertyTypeDefine ids.
    /// </summary>
    private const byte soulCardEffect_DEF = 1;

    /**
	 * 攻擊公式 1 參數q
	 */
    public const double q = 0.009;

    /**
	 * 攻擊公式 1 e
	 */
    public const double E = 2.71828;

    /**
	 * 攻擊公式 1 k
	 */
    public const double k = 0.00536;

    /**
	 * 攻擊公式 1 可微分常數c
	 */
    public const int c = 900;

    /// <summary>
    /// Private constructor, so Formula cannot be created from outside and is used only through its
    /// static methods.
    /// </summary>
    private Formula()
    {
        
    }

    /**
	 * 掛 類型 0
	 * @param attPlayer
	 * @param defPlayer
	 * @param final_dmg
	 * @return
	 */
    public static double getBlockDamage(MemberData attPlayer, MemberData defPlayer, double final_dmg)
    {
        // Scales the already computed final damage by 1 - getBlockDamageRdc; e.g. final damage 100
        // with a reduction of 0.3 gives 70.
        double blk_dmgRdc = getBlockDamageRdc(attPlayer, defPlayer);

        double h = Arith.sub(1.0, blk_dmgRdc);
        double v2 = Arith.mul(final_dmg,(h));
        return (v2);
    }

    /**
	 * 掛 類型 0 防守側減免
	 * @param attPlayer
	 * @param defPlayer
	 * @return
	 */
    public static double getBlockDamageRdc(MemberData attPlayer, MemberData defPlayer)
    {
        double sum_blk = getTotalBlock(attPlayer, defPlayer);

        // Only the part of sum_blk above 1.0 counts, a third of it, and it is added to the
        // defender's getmdmg value; e.g. sum_blk 1.6 adds 0.6 / 3 = 0.2, while any sum_blk at or
        // below 1.0 leaves just getmdmg.
        double @ref = (sum_blk > 1.0 ? sum_blk - 1.0 : 0.0);

        double mdmg = defPlayer.getmdmg() ;
        double v1 = Arith.div(@ref,3.0);

        double v2 = Arith.add(mdmg, v1);

        DebugLog("blk_dmgRdc:" + v2);
        return v2;
    }


    /**
	 * 爆 ,命中時才進行判斷
	 * @return
	 */
    public static double getCritDamage(MemberData attPlayer, MemberData defPlayer)
    {
        // Runs the full attack chain and then applies the crit multiplier; the overload below
        // takes an already computed damage value instead.
        double v1 = getFinalAtkDamage(attPlayer, defPlayer);

        return getCritDamage(attPlayer, v1);
    }

    /**
	 * 爆 
	 * @return
	 */
    public static double getCritDamage(MemberData attPlayer, double v1)
    {
        // The multiplier is 1 + getCritAmp, which includes the overflow left by the last
        // getTotalCrit call; e.g. damage 40 with a crit amp of 0.5 gives 60.
        double v2 = getCritAmp(attPlayer);
        double v3 = Arith.add(1.0, (v2));
        return (Arith.mul((v1), (v3)));
    }

    public static double getFinalAtkDmgForSkill(double skillValue, MemberData attPlayer, MemberData defPlayer)
    {
        // Same chain as getFinalAtkDamage, with skillValue in place of getBaseAtk: value / (1 -
        // amp) * (1 - rdc) * random factor.
        double v1 = skillValue;
        double v2 = getTotalAtkAmp(attPlayer, defPlayer);
        double v3 = getTotalDefDamageRdc(attPlayer, defPlayer);
        double v4 = getRandomAtkParam();

        double v10 = Arith.sub(1.0, (v2));
        double v5 = Arith.sub(1.0, (v3));
        double v6 = Arith.div((v1), (v10));
        double v7 = Arith.mul((v6), (v5));
        return (Arith.mul((v7), (v4)));
    }

    /**
	 * 攻
	 * @return
	 */
    public static double getFinalAtkDamage(MemberData attPlayer, MemberData defPlayer)
    {
        // The result is base / (1 - amp) * (1 - rdc) * getRandomAtkParam(); e.g. base 65, amp 0.2
        // and rdc 0.55 give 65 / 0.8 = 81.25, times 0.45 = 36.5625, times 1.0.
        double v1 = getBaseAtk(attPlayer);
        double v2 = getTotalAtkAmp(attPlayer, defPlayer);
        double v3 = getTotalDefDamageRdc(attPlayer, defPlayer);
        double v4 = getRandomAtkParam();

        double v10 = Arith.sub(1.0, (v2));
        double v5 = Arith.sub(1.0, (v3));
        double v6 = Arith.div((v1), (v10));
        double v7 = Arith.mul((v6), (v5));
        double v8 = Arith.mul((v7), (v4));
        return (v8);
    }

    /**
	 * 攻- 總防 
	 * @param player
	 * @return
	 */
    public static double getTotalDefDamageRdc(MemberData attPlayer, MemberData defPlayer)
    {
        // Computes 1 - (1 - def_rdc) * (1 - soulCard - partner) * (1 - buff), where the soul-card
        // and partner DEF_PLUS values come off one shared factor; e.g. def_rdc 0.5, soul card 0.1
        // and the rest 0 give 1 - 0.5 * 0.9 = 0.55.
        double v1 = getDefDamageRdc(attPlayer, defPlayer);
        double v2 = getSoulCardProperty(defPlayer, PropertyTypeDefine.DEF_PLUS);
        double v3 = getSpProperty(defPlayer, attPlayer, PropertyTypeDefine.DEF_PLUS);
        // The buff factor uses DAMAGE_REDUCTION buffs, which getSkillBuffPropertyEffect has
        // already combined as 1 minus a product.
        double v4 = getSkillBuffPropertyEffect(defPlayer, PropertyTypeDefine.DAMAGE_REDUCTION);

        double v10 = Arith.sub(1.0, (v1));
        double v5 = Arith.sub(1.0, (v2));
        double v6 = Arith.sub(v5, (v3));
        double v7 = Arith.sub(1.0, (v4));
        double v8 = Arith.mul((v10), (v6));
        double v9 = Arith.mul((v8), (v7));
        double v11 = Arith.sub(1.0, (v9));
        DebugLog("dmg_rdc:" + v11);
        return (v11);
    }

    public static double getDefDamageRdc(MemberData attPlayer, MemberData defPlayer)
    {
        // Computes def / (def + 100 * L * E^((L / 3 - 1) * k) + c), with L the attacker's level,
        // so a higher attacker level lowers this reduction; e.g. at L 3 the exponent is 0 and the
        // level term is 300, so def 1200 gives 1200 / (1200 + 300 + 900) = 0.5.
        double v1 = getTotalDef(defPlayer);

        double level = attPlayer.getLv();
        double v2 = Arith.div((level), (3.0));
        double v3 = Arith.sub((v2), (1.0));
        double v4 = Arith.mul((v3), (k));
        double v5 = Arith.mul((level), Math.Pow((E), (v4)));
        double v6 = Arith.mul((v5), (100.0));

        double v7 = Arith.add((v1), (v6));
        double v8 = Arith.add((v7), (c));
        double v9 = Arith.div((v1), (v8));

        DebugLog("def_rdc:" + v9);
        return v9;
    }

    /**
	 * 總防
	 * @param player
	 * @return
	 */
    public static double getTotalDef(MemberData player)
    {
        // Computes (def + armor def + soul-card Def) * (1 + DEF_PLUS buff percent) + the rounded
        // DEF_PLUS_REGULATIVE buff sum; the regulative part is a flat amount added after the
        // multiplier.
        double v1 = player.getDef();

        double v3 = player.getArmorDef();

        int v5 = getSoulCardPropertyValue(player, soulCardEffect_DEF);

        double v7 = getSkillBuffPropertyPercent(player, PropertyTypeDefine.DEF_PLUS);

        int v8 = getBuffPlusRegulative(player, PropertyTypeDefine.DEF_PLUS_REGULATIVE);

        double v2 = Arith.add((v1), (v3));
        double v6 = Arith.add(1.0, (v7));
        double v4 = Arith.add((v2), (v5));
        double v81 = Arith.mul((v4), (v6));
        double v9 = Arith.add((v81), (v8));
        return (v9);
    }

    /**
	 * random攻擊參數
	 * @return
	 */
    public static double getRandomAtkParam()
    {
        // Always returns 1.0, so every damage chain here gives the same result for the same
        // inputs.
        return 1.0;
    }

    /**
	 * 取得基礎攻擊力 = 65 * e^(0.009 * (lv - 1))
	 * @param player
	 * @return
	 */
    public static double getBaseAtk(MemberData player)
    {
        // Level 1 gives 65 * E^0 = 65; level 101 gives 65 * E^0.9, about 159.9.
        double lv = player.getLv();
        double v1 = Arith.sub(lv, (1));
        double v2 = Arith.mul(v1, (q));
        return (Arith.mul((65), Math.Pow((E), (v2))));
    }

    /**
	 * 攻增幅-總攻方
	 * @param player
	 * @return
	 */
    public static double getTotalAtkAmp(MemberData attPlayer, MemberData defPlayer)
    {
        // Attacker-side mirror of getTotalDefDamageRdc: 1 - (1 - atk_amp) * (1 - soulCard -
        // partner) * (1 - ATT_APM_PLUS buff effect); with every source at 0 the result is 0, so
        // getFinalAtkDamage divides by 1.
        double v1 = getAtkAmp(attPlayer, defPlayer);
        double v2 = getSpProperty(attPlayer, defPlayer, PropertyTypeDefine.ATT_PLUS);
        double v3 = getSoulCardProperty(attPlayer, PropertyTypeDefine.ATT_PLUS);
        double v4 = getSkillBuffPropertyEffect(attPlayer, PropertyTypeDefine.ATT_APM_PLUS);

        double v10 = Arith.sub(1.0, (v1));
        double v5 = Arith.sub(1.0, (v3));
        double v6 = Arith.sub(v5, (v2));
        double v7 = Arith.sub(1.0, (v4));
        double v8 = Arith.mul((v10), (v6));
        double v9 = Arith.mul((v8), (v7));
        double v11 = Arith.sub(1.0, (v9));
        DebugLog("dmg_amp:" + v11);
        return (v11);
    }

    public static double getAtkAmp(MemberData attPlayer, MemberData defPlayer)
    {
        // Same curve as getDefDamageRdc, but with the attacker's total attack against the
        // defender's level term; e.g. a total attack of 1200 against a level-3 defender gives 0.5.
        double v1 = getTotalAtk(attPlayer);

        double level = defPlayer.getLv();
        double v2 = Arith.div((level), (3.0));
        double v3 = Arith.sub((v2), (1.0));
        double v4 = Arith.mul((v3), (k));
        double v5 = Arith.mul((level), Math.Pow((E), (v4)));
        double v6 = Arith.mul((v5), (100.0));

        double v7 = Arith.add((v1), (v6));
        double v8 = Arith.add((v7), (c));
        double v9 = Arith.div((v1), (v8));

        DebugLog("atk_amp:" + v9);
        return v9;
    }

    /**
	 * 總攻
	 * @param player
	 * @return
	 */
    public static double getTotalAtk(MemberData player)
    {
        // Example: atk 100, weapon 50, soul-card Atk 10, ATT_PLUS buffs summing to 20 and
        // ATK_PLUS_REGULATIVE 5 give 160 * 1.2 + 5 = 197.
        double v1 = player.getAtk();

        double v3 = player.getWeaponAtk();

        int v5 = getSoulCardPropertyValue(player, soulCardEffect_ATK);

        double v7 = getSkillBuffPropertyPercent(player, PropertyTypeDefine.ATT_PLUS);

        int v8 = getBuffPlusRegulative(player, PropertyTypeDefine.ATK_PLUS_REGULATIVE);

        double v2 = Arith.add((v1), (v3));
        double v6 = Arith.add(1.0, (v7));
        double v4 = Arith.add((v2), (v5));
        double v81 = Arith.mul((v4), (v6));
        double v9 = Arith.add((v81), (v8));
        return (v9);
    }

    /**
	 * 魂技攻防增益
	 * @param player
	 * @param type
	 * @return
	 */
    public static int getSoulCardPropertyValue(MemberData player, int type)
    {
        // Walks the soul-card vector by index and adds the integer Atk or Def of the record value
        // at each index; any other type adds 0 per card. Unlike getSoulCardProperty, the sum is
        // not divided by 100.
        int sum = 0;

        java.Vector<SoulCardData> tmp_v = player.getSoulCardVector();

        for (int i = 0; i < tmp_v.size(); i++)
        {
            SoulCardRecordValue valueP = player.getSoulCardRecordValue(i);
            int v = 0;

            switch (type)
            {
                case (int)soulCardEffect_ATK:
                    v = valueP.Atk;
                    break;
                case (int)soulCardEffect_DEF:
                    v = valueP.Def;
                    break;
            }

            sum += v;
        }

        return sum;
    }


    public static double getTotalBlock(MemberData atkPlayer, MemberData defPlayer)
    {
        // Computes 3 - 3 * (1 - (base + equip + partner) / 3) * (1 - soulCard / 3) * (1 - buff /
        // 3). A single source comes through unchanged, e.g. base 0.3 alone gives 3 - 3 * 0.9 =
        // 0.3, while base 0.3 plus soul card 0.3 give 0.57, less than their sum; all zeros give 0.
        double v1 = defPlayer.getBlock();
        double v2 = getEqipProperty(defPlayer, PropertyTypeDefine.BLOCK);
        double v3 = getSpProperty(defPlayer, atkPlayer, PropertyTypeDefine.BLOCK);
        double v4 = getSoulCardProperty(defPlayer, PropertyTypeDefine.BLOCK);
        double v5 = getSkillBuffPropertyEffect(defPlayer, PropertyTypeDefine.BLOCK);

        double v02 = Arith.add((v1), (v2));
        double v03= Arith.add((v02), (v3));
        double v0 = Arith.div((v03), (3.0));
        double v10 = Arith.sub(1.0, (v0));
        double v01 = Arith.div((v4), (3.0));
        double v11 = Arith.sub(1.0, (v01));
        double v02_ = Arith.div((v5), (3.0));
        double v12 = Arith.sub(1.0, (v02_));

        double v031 = Arith.mul((3.0), (v10));
        double v032 = Arith.mul((v031), (v11));
        double v033 = Arith.mul((v032), (v12));
        double v04 = Arith.sub((3.0), (v033));

        DebugLog("sum_blk:" + v04);
        return (v04);
    }

    public static double getCritAmp(MemberData player)
    {
        // Adds the attacker's getmcrit value to the overflow stored by getTotalCrit; if
        // getTotalCrit has not run for this attack, the overflow from an earlier call is used.
        double v1 = player.getmcrit();
        double v2 = Arith.add(v1, player.getOverCrit());
        DebugLog("crit_dmgAmp:" + v2);
        return (v2);
    }

    public static double getTotalCrit(MemberData atkPlayer, MemberData defPlayer)
    {
        // A plain sum of base, equipment, soul-card, partner and buff crit, plus twice the
        // attacker's getOverHit, so hit above its cap raises crit; getTotalHit has to run first.
        double v1 = atkPlayer.getCrit();
        double v2 = getEqipProperty(atkPlayer, PropertyTypeDefine.CRIT);
        double v3 = getSoulCardProperty(atkPlayer, PropertyTypeDefine.CRIT);
        double v4 = getSkillBuffPropertyEffect(atkPlayer, PropertyTypeDefine.CRIT);
        double v5 = atkPlayer.getOverHit();
        double v6 = getSpProperty(atkPlayer, defPlayer, PropertyTypeDefine.CRIT);
        double vhex = Arith.mul(v5, 2.0d);

        double svh = Arith.add((v1), (v2));
        double sv3 = Arith.add((svh), (v3));
        double sv6 = Arith.add((sv3), (v6));
        double sv4 = Arith.add((sv6), (v4));
        double sum = Arith.add((sv4), (vhex));

        double limit = 1.0;

        // Capped at 1.0, with the excess stored by setOverCrit for getCritAmp; e.g. a sum of 1.3
        // returns 1.0 and stores 0.3. Below the cap the stored overflow is reset to 0.
        if (sum > limit)
        {

            atkPlayer.setOverCrit(Arith.sub(sum, limit));
            return limit;
        }

        atkPlayer.setOverCrit(0.0);
        DebugLog("sum_crit:" + sum);
        return sum;
    }

    public static double getRealHit(MemberData attPlayer, MemberData defPlayer)
    {
        // Hit chance is total hit minus total dodge with no lower bound, so it goes negative when
        // dodge exceeds hit. Each call also sets or resets the attacker's overflow hit through
        // getTotalHit.
        double v1 = getTotalHit(attPlayer, defPlayer);
        double v2 = getTotalDodge(attPlayer, defPlayer);
        double v3 = Arith.sub((v1), (v2));
        DebugLog("real_hit:" + v3);
        return (v3);
    }
    public static double getTotalHit(MemberData atkPlayer, MemberData defPlayer)
    {
        // All five hit sources are added in one plain sum, unlike dodge and block, which combine
        // as a product.
        double v1 = atkPlayer.getHit();
        double v2 = getEqipProperty(atkPlayer, PropertyTypeDefine.HIT);
        double v3 = getSoulCardProperty(atkPlayer, PropertyTypeDefine.HIT);
        double v4 = getSpProperty(atkPlayer, defPlayer, PropertyTypeDefine.HIT);
        double v5 = getSkillBuffPropertyEffect(atkPlayer, PropertyTypeDefine.HIT);

        double v10 = Arith.add((v1), (v2));
        double v11 = Arith.add((v10), (v3));
        double v12 = Arith.add((v11), (v4));
        double v6 = Arith.add((v12), (v5));

        double sum = (v6);

        double limit = 1.0;
        // Capped at 1.0, with the excess kept through setOverHit, and getTotalCrit doubles that
        // excess; e.g. a sum of 1.2 returns 1.0 and stores 0.2, which adds 0.4 to crit.
        if (sum > limit)
        {
            atkPlayer.setOverHit(Arith.sub(sum, limit));
            return limit;
        }

        atkPlayer.setOverHit(0.0);

        DebugLog("sum_hit:" + sum);
        return sum;
    }

    public static double getTotalDodge(MemberData atkPlayer, MemberData defPlayer)
    {
        // Computes 1 - (1 - base - equip) * (1 - soulCard - partner) * (1 - buff); e.g. base 0.2,
        // soul card 0.1 and the rest 0 give 1 - 0.8 * 0.9 = 0.28.
        double v1 = defPlayer.getDodge();
        double v2 = getEqipProperty(defPlayer, PropertyTypeDefine.DODGE);
        double v3 = getSpProperty(defPlayer, atkPlayer, PropertyTypeDefine.DODGE);
        double v4 = getSoulCardProperty(defPlayer, PropertyTypeDefine.DODGE);
        double v5 = getSkillBuffPropertyEffect(defPlayer, PropertyTypeDefine.DODGE);

        double v10 = Arith.sub(1.0, (v1));
        double v11 = Arith.sub(v10, (v2));
        double v12 = Arith.sub(1.0, (v4));
        double v13 = Arith.sub(v12, (v3));
        double v14 = Arith.sub(1.0, (v5));
        double v6 = Arith.mul((v11), (v13));
        double v7 = Arith.mul((v6), (v14));
        double sum = Arith.sub(1.0, (v7));

        DebugLog("sum_ddg:" + sum);
        return sum;
    }

    public static double getEqipProperty(MemberData player, int type)
    {
        // Sums the type's values from the weapon, armor and blood jade, checking both property
        // slots of each item, then divides by 100; an item whose propertyType1 is null adds
        // nothing. E.g. a weapon value of 5 and an armor value of 3 for HIT give 0.08.
        double sum1 = 0.0;

        double sum2 = 0.0;

        double sum3 = 0.0;

        if (player.getWeapon().propertyType1 != null)
        {
            if (type == player.getWeapon().propertyType1.propertyTypeID)
            {
                sum1 = Arith.add(sum1, player.getWeapon().propertyValue1);
            }

            if (type == player.getWeapon().propertyType2.propertyTypeID)
            {
                sum1 = Arith.add(sum1, player.getWeapon().propertyValue2);
            }
            
        }

        if (player.getArmor().propertyType1 != null)
        {
            if (type == player.getArmor().propertyType1.propertyTypeID)
            {
                sum2 = Arith.add(sum2, player.getArmor().propertyValue1);
            }
      
            if (type == player.getArmor().propertyType2.propertyTypeID)
            {
                sum2 = Arith.add(sum2, player.getArmor().propertyValue2);
            }
        }

        if (player.getBloodJade().propertyType1 != null)
        {
            if (type == player.getBloodJade().propertyType1.propertyTypeID)
            {
                sum3 = Arith.add(sum3, player.getBloodJade().propertyValue1);
            }

            if (type == player.getBloodJade().propertyType2.propertyTypeID)
            {
                sum3 = Arith.add(sum3, player.getBloodJade().propertyValue2);
            }
        }


        double v1 = Arith.add(sum1, sum2);
        double v2 = Arith.add(v1, sum3);
        double v3 = Arith.div(v2, 100.0);
        return (v3);
    }

    public static double getSoulCardProperty(MemberData player, int type)
    {
        // Checks all three property slots of every soul card and skips null slots, so one card can
        // add up to three matching values; the total is divided by 100.
        double sum = 0.0;

        foreach (SoulCardData soulCard in player.getSoulCardVector())
        {
            if ( soulCard.propertyType1 != null && type == soulCard.propertyType1.propertyTypeID)
            {
                sum = Arith.add(sum, soulCard.propertyValue1);
            }

            if ( soulCard.propertyType2 != null && type == soulCard.propertyType2.propertyTypeID)
            {
                sum = Arith.add(sum, soulCard.propertyValue2);
            }

            if ( soulCard.propertyType3 != null && type == soulCard.propertyType3.propertyTypeID)
            {
                sum = Arith.add(sum, soulCard.propertyValue3);
            }
        }

        return Arith.div(sum, 100.0);
    }

    public static double getSkillBuffProperty(MemberData player, int type)
    {
        // A raw sum of effectValue over buffs whose effectProperty matches and whose getTime() is
        // at least the player's getDeltaTime(); callers apply their own scaling.
        double sum = 0;

        for (int i = 0; i < player.getBuffCenter().getBuffVectorSize(); i++)
        {
            BuffData buff = player.getBuffCenter().getBuffVector().elementAt(i);

            if (buff.getTime() >= player.getDeltaTime() && buff.getSkillData().effectProperty == type)
            {
                sum = Arith.add(sum, buff.getSkillData().effectValue);
            }
        }

        return sum;
    }

    public static double getSkillBuffPropertyPercent(MemberData player, int type)
    {
        double sum1 = getSkillBuffProperty(player, type);
        // E.g. matching buffs of 20 and 10 give 0.3.
        return Arith.div(sum1, 100);
    }

    /**
	 * type 等加值 %
	 * @param player
	 * @param type
	 * @return
	 */
    public static int getBuffPlusRegulative(MemberData player, int type)
    {
        // A flat integer bonus: the raw buff sum rounded with java.Math.round, e.g. 4.6 becomes 5;
        // getTotalAtk and getTotalDef add it after their multiplier.
        double sum1 = getSkillBuffProperty(player, type);
        return (int)java.Math.round(sum1);
    }


    public static double getSkillBuffPropertyEffect(MemberData player, int type)
    {
        // sum1 stays 1 and sum2 collects the product of (1 - value / 100) over the same buff
        // filter as getSkillBuffProperty, so the result is 1 minus that product; e.g. two buffs of
        // 20 give 1 - 0.8 * 0.8 = 0.36, and no matching buff gives 0.
        double sum1 = 1;

        double sum2 = 1;

        for (int i = 0; i < player.getBuffCenter().getBuffVectorSize(); i++)
        {
            BuffData buff = player.getBuffCenter().getBuffVector().elementAt(i);

            if (buff.getTime() >= player.getDeltaTime() && buff.getSkillData().effectProperty == type)
            {
                double v = Arith.div(buff.getSkillData().effectValue, 100);

                double vn = Arith.sub((sum1), (v));

                sum2 = Arith.mul(sum2, vn);
            }
        }

        return Arith.sub(sum1 , sum2);
    }

    /**
	 * partner property 
	 * @param player
	 * @param type
	 * @return
	 */
    public static double getSpProperty(MemberData mainPlayer, MemberData playerMayHaveTag, int type)
    {
        // For each tag of the second player, adds the tfxValue of mainPlayer's armor, weapon and
        // blood jade when that item's tfxType matches type and its tfxTagID.partnerTagID equals
        // the tag, so each matching tag counts again. A null second player gives 0, and the sum is
        // divided by 100.
        double sum = 0.0;

        if (playerMayHaveTag == null)
        {
            return 0;
        }

        for (int j = 0; j < playerMayHaveTag.getTags().Length; j++)
        {
            if (mainPlayer.getArmor().tfxType != null && mainPlayer.getArmor().tfxTagID != null && type == mainPlayer.getArmor().tfxType.propertyTypeID
                    && mainPlayer.getArmor().tfxTagID.partnerTagID == playerMayHaveTag.getTags()[j])
            {
                sum = Arith.add(sum, mainPlayer.getArmor().tfxValue);
            }



            if (mainPlayer.getWeapon().tfxType != null && mainPlayer.getWeapon().tfxTagID != null && type == mainPlayer.getWeapon().tfxType.propertyTypeID
                    && mainPlayer.getWeapon().tfxTagID.partnerTagID == playerMayHaveTag.getTags()[j])
            {
                sum = Arith.add(sum, mainPlayer.getWeapon().tfxValue);
            }


            if (mainPlayer.getBloodJade().tfxType != null && mainPlayer.getBloodJade().tfxTagID != null && type == mainPlayer.getBloodJade().tfxType.propertyTypeID
                    && mainPlayer.getBloodJade().tfxTagID.partnerTagID == playerMayHaveTag.getTags()[j])
            {
                sum = Arith.add(sum, mainPlayer.getBloodJade().tfxValue);
            }
        }

        return Arith.div(sum, 100);
    }

    public static double getLv(MemberData player)
    {
        // The player's level divided by 3; e.g. level 9 gives 3.
        return Arith.div(player.getLv(), 3);
    }

    /// <summary>
    /// The body is empty, so every DebugLog call here only builds its string and changes no result.
    /// </summary>
    private static void DebugLog(string text)
    {
    }
}
