/// <summary>
/// Update-version record. Strings default to empty rather than null, so unset fields can still be
/// compared and printed.
/// </summary>
public class VersionMember
{
    //type：需包 1、资源包
    public int type = 0;
    //platform:平台 - 配合platform.txt使用，将根据具体平台从资源服务器下载不同的资源
    //status：强制类型  0提示 1强制
    public int status = 0;


    public string platform = string.Empty;
    //当前版本
    public string version = string.Empty;
    //更新描述
    public string msg = string.Empty;
    //资源包assetbundle的管理根节点
    public string assetbundlenode = string.Empty;


    //非强制情况下，玩家获得资源服务器地址
    //url:强制时，该字段是应用市场的下载地址，非强制是 下载资源包所需的资源服务器地址
    public string url = string.Empty;


    public override string ToString()
    {
        return TeldatiaDebug.ToString(this);
    }
}
