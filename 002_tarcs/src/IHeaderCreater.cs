/// <summary>
/// Fills the header fields (such as size) of an outgoing packet before it is written.
/// </summary>
public interface IHeaderCreater<T>
{
	T InitializeHeader(T iHeader);
}
