/// <summary>
/// Whether other players' FuYing fights may be replayed (FuYingService.isOpenReplay: 0 closed, 1 open).
/// </summary>
public enum eFuYingRePlayStatus
{
    Close = 0,
}
