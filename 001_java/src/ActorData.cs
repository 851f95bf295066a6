using System;

/// <summary>
/// 角色数据
/// </summary>
public class ActorData
{
    /// <summary>
    /// 循环动作
    /// </summary>
    public string animAlive;
    /// <summary>
    /// 攻击
    /// </summary>
    public string[] animAttack;
    /// <summary>
    /// 死亡动作
    /// </summary>
    public string animDie;

    /// <summary>
    /// 待机
    /// </summary>
    public string animIdle;

    /// <summary>
    /// 跑动
    /// </summary>
    public string animRun;

    /// <summary>
    /// 眩晕动作
    /// </summary>
    public string animGiddy;

    /// <summary>
    /// 格挡音效
    /// </summary>
    public string sndBlock;

    /// <summary>
    /// 暴击音效
    /// </summary>
    public string sndCrit;

    /// <summary>
    /// 攻击音效
    /// </summary>
    public string[] sndAttacks;

    /// <summary>
    /// 死亡音效
    /// </summary>
    public string sndDie;

    /// <summary>
    /// 1号技飞镖特效
    /// </summary>
    public string assetDart;

    /// <summary>
    /// 连击状态粒子特效
    /// </summary>
    public string assetParticleCombo;

    /// <summary>
    /// 冒烟特效
    /// </summary>
    public string assetSmoking;

    /// <summary>
    /// 眩晕特效
    /// </summary>
    public string assetGiddy;

    /// <summary>
    /// 普通技能特效
    /// </summary>
    public string assetSPAttack;

    /// <summary>
    /// 奥义特效
    /// </summary>
    public string assetSPAttackEx;

    /// <summary>
    /// 普通技能动作名称
    /// </summary>
    public string animSPAttack;

    /// <summary>
    /// 治疗技能动作名称
    /// </summary>
    public string animSPAttack_Heal;

    /// <summary>
    /// 奥义动作
    /// </summary>
    public string animSPAttackEx;

    /// <summary>
    /// 治疗奥义动作
    /// </summary>
    public string animSPAttackEx_Heal;

    /// <summary>
    /// 右挂接点
    /// </summary>
    public string[] dummyR;

    /// <summary>
    /// 左挂接点
    /// </summary>
    public string[] dummyL;

    /// <summary>
    /// 受击动作名称
    /// </summary>
    public string animHurt;

    /// <summary>
    /// 受击音效
    /// </summary>
    public string sndHit;

    /// <summary>
    /// 受伤音效
    /// </summary>
    public string sndHurt;

    /// <summary>
    /// 普通技能音效
    /// </summary>
    public string sndSPAttack;

    /// <summary>
    /// 奥义技能音效
    /// </summary>
    public string sndSPAttackEx;

    /// <summary>
    /// 胜利动作
    /// </summary>
    public string animVictory;

    /// <summary>
    /// 入场动作
    /// </summary>
    public string animInto;

    /// <summary>
    /// 普通攻击速度
    /// </summary>
    public float[][] attackRatio;

    /// <summary>
    /// 普通技能速度
    /// </summary>
    public float[] spattackRatio;

    /// <summary>
    /// 奥义速度
    /// </summary>
    public float[] spattackExRatio;

    /// <summary>
    /// 连击技速度
    /// </summary>
    public float[] comboSkillRatio = { 1f };

    /// <summary>
    /// 攻击特效名称
    /// </summary>
    public string[] assetAttack;

    /// <summary>
    /// 受击挂接点
    /// </summary>
    public string dummyHurt;

    /// <summary>
    /// 复活音效
    /// </summary>
    public string sndRevive;

    /// <summary>
    /// 胜利音效
    /// </summary>
    public string sndVictory;

    /// <summary>
    /// 入场音效
    /// </summary>
    public string sndInto;

    /// <summary>
    /// 入场特效
    /// </summary>
    public string assetInto;

    /// <summary>
    /// 死亡特效
    /// </summary>
    public string assetDie;

    /// <summary>
    /// 格挡特效
    /// </summary>
    public string assetBlock;

    /// <summary>
    /// 闪避特效
    /// </summary>
    public string assetDodge;

    /// <summary>
    /// 受击特效
    /// </summary>
    public string assetHit;

    /// <summary>
    /// 暴击特效
    /// </summary>
    public string assetCritHit;

    /// <summary>
    /// 连击动作
    /// </summary>
    public string animCombo;

    /// <summary>
    /// 私有构造
    /// </summary>
    private ActorData()
    {
    }

    /// <summary>
    /// 解析数据
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static ActorData Parse(DollSettingData data)
    {
        // Only some fields go through Trim or Split. The rest are copied as they are, so they can
        // be null or keep surrounding spaces. Split gives an empty array, never null, for a null
        // or empty string.
        ActorData actorData = new ActorData
                {
                        animAlive = Trim(data.animAlive),
                        animAttack = Split(data.animAttack),
                        animDie = Trim(data.animDie),
                        animIdle = Trim(data.animIdle),
                        animRun = Trim(data.animRun),
                        animGiddy = Trim(data.animGiddy),
                        animSPAttack = Trim(data.animSPAttack),
                        animSPAttack_Heal = Trim(data.animSPAttack_Heal),
                        sndBlock = Trim(data.sndBlock),
                        sndCrit = Trim(data.sndCrit),
                        sndAttacks = Split(data.sndAttack),
                        sndDie = Trim(data.sndDie),
                        assetDart = Trim(data.assetDart),
                        assetParticleCombo = Trim(data.assetParticleCombo),
                        assetSmoking = Trim(data.assetSmoking),
                        assetGiddy = Trim(data.assetGiddy),
                        assetSPAttack = Trim(data.assetSPAttack),
                        assetSPAttackEx = Trim(data.assetSPAttackEx),
                        dummyR = Split(data.dummyR),
                        dummyL = Split(data.dummyL),
                        animHurt = data.animHurt,
                        sndHit = data.sndHit,
                        sndHurt = data.sndHurt,
                        sndSPAttack = data.sndSPAttack,
                        animSPAttackEx = data.animSPAttackEx,
                        animSPAttackEx_Heal = data.animSPAttackEx_Heal,
                        animVictory = data.animVictory,
                        animInto = data.animInto,
                        sndSPAttackEx = data.sndSPAttackEx,
                        assetAttack = Split(Trim(data.assetAttack)),
                        dummyHurt = data.dummyHurt,
                        sndRevive = data.sndRevive,
                        sndVictory = data.sndVictory,
                        sndInto = data.sndInto,
                        assetInto = data.assetInto,
                        assetDie = data.assetDie,
                        assetBlock = data.assetBlock,
                        assetDodge = data.assetDodge,
                        assetHit = data.assetHit,
                        assetCritHit = data.assetCritHit,
                        animCombo = data.animCombo
                };
        // pos walks one flat ratio list across three sections in order: special skill, ultimate,
        // then each normal attack. For example, attackCount "2,1,3" with one attack animation
        // needs 2+1+3 = 6 ratio values.
        int pos = 0;
        string[] count = Split(data.attackCount);
        string[] ratio = Split(data.attackRatio);
        // attackCount must have at least two entries, plus one per attack animation. Fewer entries
        // throw IndexOutOfRangeException.
        actorData.spattackRatio = new float[int.Parse(count[0])];
        for (int i = 0; i < actorData.spattackRatio.Length; i++)
        {
            // Ratios are written as percentages, so "50" becomes 0.5.
            actorData.spattackRatio[i] = float.Parse(ratio[pos++]) / 100;
        }
        actorData.spattackExRatio = new float[int.Parse(count[1])];
        for (int i = 0; i < actorData.spattackExRatio.Length; i++)
        {
            actorData.spattackExRatio[i] = float.Parse(ratio[pos++]) / 100;
        }

        // One row per attack animation, sized by count[2 + i]. An empty animAttack gives zero rows
        // and reads no more counts.
        actorData.attackRatio = new float[actorData.animAttack.Length][];

        for (int i = 0; i < actorData.attackRatio.Length; i++)
        {
            actorData.attackRatio[i] = new float[int.Parse(count[2 + i])];
            for (int j = 0; j < actorData.attackRatio[i].Length; j++)
            {
                actorData.attackRatio[i][j] = float.Parse(ratio[pos++]) / 100;
            }
        }
        return actorData;
    }

    /// <summary>
    /// 设置连击占比
    /// </summary>
    /// <param name="comboRatio"></param>
    public void SetComboSkillRatio(string comboRatio)
    {
        // An empty or null string replaces the default { 1f } with an empty array. Values are
        // percentages, so "120" becomes 1.2.
        string[] comboRatioStringyArray = Split(comboRatio);
        comboSkillRatio = new float[comboRatioStringyArray.Length];
        for (int i = 0; i < comboSkillRatio.Length; ++i)
        {
            comboSkillRatio[i] = float.Parse(comboRatioStringyArray[i]) / 100;
        }
    }

    /// <summary>
    /// 切小字符串
    /// </summary>
    /// <param name="token"></param>
    /// <returns></returns>
    private static string Trim(string token)
    {
        // Returns string.Empty instead of null, so callers can use the result without a null
        // check.
        if (string.IsNullOrEmpty(token))
        {
            return string.Empty;
        }
        return token.Trim();
    }

    /// <summary>
    /// 切割数组字符串
    /// </summary>
    /// <param name="text"></param>
    /// <param name="c"></param>
    /// <returns></returns>
    private static string[] Split(string text, char c = ',')
    {
        // Empty tokens are kept. "a,,b" gives three entries with an empty middle one, and " x " is
        // trimmed to "x".
        if (string.IsNullOrEmpty(text))
        {
            return new string[0];
        }
        string[] tokens = text.Split(c);
        for (int i = 0; i < tokens.Length; i++)
        {
            tokens[i] = Trim(tokens[i]);
        }
        return tokens;
    }
}
