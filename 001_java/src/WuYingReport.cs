/// <summary>
/// One WuYing (arena) battle report as the report replies bring it; WuYingService keeps them
/// newest first by time.
/// </summary>
public class WuYingReport
{
    /// <summary>
    /// Serial of the report's replay; -1 when it has none.
    /// </summary>
    public int wyReportSerialID;

    /// <summary>
    /// 0 lost, 1 won as challenger, 2 won as defender, 3 draw.
    /// </summary>
    public byte type;

    /// <summary>
    /// Java time (ms) of the battle.
    /// </summary>
    public long time;

    /// <summary>
    /// The report's text as the server words it.
    /// </summary>
    public string word;

    /// <summary>
    /// The line shown in the report list: the battle's time, then the report's text.
    /// </summary>
    public string GetWord()
    {
        IDataForLogic dataCenter = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
        return string.Format("[{0:MM/dd HH:mm}] {1}", dataCenter.ConvertLongToDateTime(this.time), this.word);
    }
}
