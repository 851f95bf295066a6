public class SetTeachingProgressPacket : GamePacket
{
	//新手引导进度 0 初始	
	//1 教学开始
	//2 完成与弱鸡PK
	//3 卡片合成后点击战灵界面
	//4 点击战灵头像后出现的详细界面点击阵型
	//5 点击阵型
	//6 返回到阵型后拖拽换位	
	//7 完成战灵强化	
	//8 完成合成	
	//9 ...等待新教学
	//20 发送点击+号新加战灵	
	// -1 教学完成
	public byte guide_progress;
}


public class SetTeachingProgressResPacket : GamePacket
{
	// -1,操作失败
	public sbyte errorCode;
}
