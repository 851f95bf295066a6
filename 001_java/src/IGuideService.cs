/// <summary>
/// 新手引导服务
/// </summary>
public interface IGuideService
{
    /// <summary>
    /// 新手引导进度(属性应该与FunctionStateService.cs里的GameFunctionType对应）
    /// <para>0 << Init / 1 << 2 << 3 << 4 << 5 << 6 << 7 << 8 << 9 << 10 << 转生 << 11 << 12 << 13 << 14 (旧)圣诞</para>
    /// </summary>
    byte progress
    {
        // Guide step number; the summary lists the order the steps run in.
        set;
        // Read before showing the guide, so a finished step is not shown again.
        get;
    }
    
}
