/*
 * Reply with the newest banner version, plus image URLs and the links opened when each image is
 * clicked.
 */
using TelnoRa.Framework;

//请求拉取最新home页面banner的图片版本号返回协议
public class CheckHomePageBannerVersionResPacket : GamePacket
{
public int bannerVersion;	//最新版本
public string []bannerImageURL;	//banner时轮播的图片链接
public string []bannerLinkedURL;  //banner时对应图片的点击后给予用户跳转的链接
}
