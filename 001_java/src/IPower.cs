/// <summary>
/// Anything that can report a battle power value.
/// </summary>
public interface IPower
{
    /// <summary>
    /// 计算战力
    /// </summary>
    /// <returns></returns>
    int GetPower();
}
