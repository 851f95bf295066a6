/// <summary>
/// Stores a single byte progress value that other code sets and reads.
/// </summary>
public class GuideService : ServiceBase, IGuideService
{
	public byte progress { set; get; }
}
