/// <summary>
/// The success code of a server reply's error_code, as the formation review list reads it.
/// </summary>
public enum ReturnCode
{
    CODE_OK = 0,
}
