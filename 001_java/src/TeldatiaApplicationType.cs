/// <summary>
/// Two application states: None is 0 and Moving is 1.
/// </summary>
public enum TeldatiaApplicationType
{
    None,
    Moving,
}
