/// <summary>
/// Horizontal alignment values: Left 0, Center 1, Right 2.
/// </summary>
public enum TeldatiaAlignment
{
    Left,
    Center,
    Right,
}
