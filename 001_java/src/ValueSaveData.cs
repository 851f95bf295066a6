/// <summary>
/// PlayerPrefs keys of the formation room.
/// </summary>
public static class ValueSaveData
{
    public const string KeyAutoRead = "KeyAutoRead";   //bool: study again automatically
}
