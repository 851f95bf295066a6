/*
 * Request that sends the home-page banner image version the client currently holds.
 */
using TelnoRa.Framework;

//请求拉取最新home页面banner的图片版本号协议
public class CheckHomePageBannerVersionPacket : GamePacket
{
public int bannerVersion;	//当前版本
}
