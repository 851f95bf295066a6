/// <summary>
/// Rows of the OtherSettingsData table the settings screens read, by their eOtherSettings index.
/// </summary>
public enum eOtherSettingData
{
    MaxRestartLevel = eOtherSettings.RESET_LEVEL_LIMIT,     //the highest level that may still reset the account
}
