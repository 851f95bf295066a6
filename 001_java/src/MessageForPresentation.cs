/*
 * Compact counterpart of Message for presentation: short type and time, MemberDataForPresentation
 * snapshots, per-target result arrays, and the skill held as an int id.
 */
using com.teldatia.game.fightingsimulator;

public class MessageForPresentation
{
    public short type;
    public short time;

    public MemberDataForPresentation playing;

    public MemberDataForPresentation target;

    public MemberDataForPresentation[] beforeV;

    public MemberDataForPresentation[] afterV;

    public int[] damage;

    public bool[] isHit;
    public bool[] isBlock;
    public bool[] isCrit;
    public bool[] isDie;

    /// <summary>
    /// skill id
    /// </summary>
    public int skillData;
}
