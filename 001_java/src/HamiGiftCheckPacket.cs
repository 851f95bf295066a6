using TelnoRa.Framework;

//请求查看哈密礼包核验
public class HamiGiftCheckPacket : GamePacket
{
	/// <summary>
	/// Identifies the source type of the redeem request.
	/// </summary>
	public int app_id;     //哈密的礼包来源类型
	public string account;	//玩家账号
	public int gs_id;		//玩家服务器ID
	public string uid;		//玩家ID
	public string redeem_code; //礼包内容
	/// <summary>
	/// Nonzero asks to open the customer-service contact page.
	/// </summary>
	public byte askHamiService; //是否打开哈密客服联系页面
}
