/// <summary>
/// Product list packets. A request carries a version byte, and its reply lists products with an ID,
/// package name and two URLs. A reward claim by product ID is answered with an error code and
/// message.
/// </summary>
public class GetProductsLeadReward : GamePacket
{
	public byte ProductsLeadID;
}


public class GetProductsLeadRewardRes : GamePacket
{
	//错误码 0为交换成功 1为没有该产品或者错误的产品ID 2为已领奖
	public byte errorCode;
	//描述text	
	public string GetRewardMsg;
}

public class ProductsLeadPacket : GamePacket 
{
	//产品列表版本号
	public byte os_version;
}


public class ProductsLeadResPacket : GamePacket 
{
	//产品列表
	public ProductsLead[] productsLeadList;
}

public class ProductsLead{
	public byte ProductsLeadID;
	public string PackageName;
	public string LinkedURL;
	public string TextureURL;

}
