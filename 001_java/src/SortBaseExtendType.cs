/// <summary>
/// Two kinds: Layer at 0 and View at 1.
/// </summary>
public enum SortBaseExtendType
{
    Layer,
    View
}
