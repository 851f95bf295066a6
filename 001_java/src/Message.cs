using com.teldatia.game.fightingsimulator;

/// <summary>
/// One fight event. Every per-target array has targetCount entries, and index i means the same
/// target in all of them.
/// </summary>
public class Message
{
    public int type;

	public float time;

    /// <summary>
    /// 發動人
    /// </summary>
	public MemberData playing;

    /// <summary>
    /// 目標
    /// </summary>
	public MemberData target;

    /// <summary>
    /// 目標 作用前
    /// </summary>
	public MemberData[] beforeV;

    /// <summary>
    /// 目標 作用後
    /// </summary>
	public MemberData[] afterV;

	public int[] damage;

	public bool[] isHit;
	public bool[] isBlock;
	public bool[] isCrit;
	public bool[] isDie;

	public SkillData skillData;
	public ComboSkillData comboSkillData;

	public MemberData caster;

    /**
     * 
     * @param type
     *            魔法發動類型
     * @param time
     *            時間
     * @param playingActor
     *            發動人
     * @param targetCount
     *            targte數量
     */
	public Message(int type, float time, MemberData playingActor, int targetCount)
	{
		this.type = type;
		this.time = time;
		this.playing = playingActor;

		// Arrays start with null members, zero damage and false flags; the sender fills them.
		this.afterV = new MemberData[targetCount];
		this.beforeV = new MemberData[targetCount];

		this.damage = new int[targetCount];

		this.isHit = new bool[targetCount];
		this.isBlock = new bool[targetCount];
		this.isCrit = new bool[targetCount];
		this.isDie = new bool[targetCount];
	}

	/// <summary>
	/// Codes sent to DataModule: AutoRecoverModule's energy tick (the player's values changed, as
	/// eMsgCode.UpdatePlayerInfo) and ReConnectiingServer's log-in-again (eMessageFromGameLogic.ReLogin).
	/// </summary>
	public enum DataModule
	{
		NEXT_STRENGTH_UPDATED = (int)eMsgCode.UpdatePlayerInfo,
		LOGIN_SERVER = (int)eMessageFromGameLogic.ReLogin,
	}

	/// <summary>
	/// Tip-line conditions (NpcChatData.condirion) of the loading tips; the FuMo screens' tips are 2.
	/// </summary>
	public enum eTips
	{
		TIPS_FROM_UI_FUMO = 2,
	}
}
