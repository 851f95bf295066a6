public class PlayerInitPacket : GamePacket {

	/// <summary>
	/// -1 until the server supplies an id.
	/// </summary>
	public int playerID = -1;
	//玩家名称
	public string name;
	//玩家登陆时等级
	public int playerLevel;
	//经验
	public int playerExp;
	//玩家头像
	public int playerIcon;
	//最新体力回复倒计时
	public long next_energy_time;
	//体力倒计时间隔
	public long next_energy_gap;
	//玩家VIP
	public byte vip;
	//玩家登陆次数  首次登陆是1   最多31	
	public byte loginCount;
	//每日活动次数
	public byte activeScore;
	//战士岛排行 -1为未上榜
	public int wuYingRanking;
	//vip经验
	public int vipExp;
	//防沉迷计费 0：不计费，1：计费
	public byte isBilling;
//	新手引导进度 0 初始	
//    1 教学开始
//    2 完成与弱鸡PK
//    3 卡片合成后点击战灵界面
//    4 点击战灵头像后出现的详细界面点击阵型
//    5 点击阵型
//    6 返回到阵型后拖拽换位	
//	7 完成战灵强化	
//	8 完成合成	
//	9 ...等待新教学
//	20 发送点击+号新加战灵
	public byte guide_progress;
	//玩家客户端当前模式 0为新手模式 1为正常模式
	public byte client_mode;
	//每日聊天次数
	public short chat_count_daily;
	//被邀请好友次数
	public short invite_count;
	//领取好友赠送体力次数
	public short get_gift_count_daily;
	//历史战力最高
	public int highestOfFightingCapacity;

}
