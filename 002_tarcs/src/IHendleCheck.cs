/// <summary>
/// Decides whether a received packet belongs to a handle.
/// </summary>
public interface IHendleCheck<T>
{
	bool Check(T iHeader);
	/// <summary>
	/// The packet type the check accepts, as text (used to find and remove handles).
	/// </summary>
	string ShowPacketType();
}
