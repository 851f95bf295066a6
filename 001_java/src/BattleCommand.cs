using System;

/// <summary>
/// 战斗指令
/// </summary>
public class BattleCommand
{
    /// <summary>
    /// 指令结算时间
    /// </summary>
    public float time;

    /// <summary>
    /// 出战英雄数据
    /// </summary>
    public MemberData p1;

    /// <summary>
    /// 战斗方式
    /// </summary>
    public eAction action;

    /// <summary>
    /// 被动攻防英雄数据
    /// </summary>
    public MemberData p2;

    /// <summary>
    /// 参数
    /// </summary>
    public int value;

    /// <summary>
    /// 老腰位 从左至右 //target pos
    /// </summary>
    public int oldPos;

    /// <summary>
    /// 新腰位 从左至右
    /// </summary>
    public int newPos;

    /// <summary>
    /// 0为主动执行的动作，1为在其他英雄技能后执行的动作，2为在本英雄执行出手动作后执行的动作
    /// </summary>
    public int executeState;
    /// <summary>
    /// Skill details carried with the command. This file gives no meaning for span or
    /// animationName.
    /// </summary>
    public SkillData skillData;
    public float span;
    public String animationName;

    /// <summary>
    /// 指令类型
    /// </summary>
    public enum eAction
    {
        /// <summary>
        /// 待机
        /// </summary>
        Idle,

        /// <summary>
        /// 跑动
        /// </summary>
        Walk,

        /// <summary>
        /// 攻击
        /// </summary>
        Attack,

        /// <summary>
        /// 死亡
        /// </summary>
        Die,

        /// <summary>
        /// 逃跑
        /// </summary>
        Flee,

        /// <summary>
        /// 受击
        /// </summary>
        GetAttack,

        /// <summary>
        /// 格挡
        /// </summary>
        Block,

        /// <summary>
        /// 暴击
        /// </summary>
        CriticalHits,

        /// <summary>
        /// 普通技
        /// </summary>
        SPAttack,

        /// <summary>
        /// 受普通技
        /// </summary>
        GetSPAttack,

        /// <summary>
        /// 连击技
        /// </summary>
        ComboSkill,

        /// <summary>
        /// 受连击技
        /// </summary>
        GetComboSkill,

        /// <summary>
        /// buff结束
        /// </summary>
        BuffExpired
    }
}
