using System.Diagnostics;

/// <summary>
/// Shares one stopwatch, so nested or overlapping Start calls reset the timing of the outer one.
/// </summary>
public static class TeldatiaStopwatch
{
	private static Stopwatch stopwatch = new Stopwatch();

	/// <summary>
	/// ストップウォッチ（開始）
	/// </summary>
	public static void Start()
	{
		stopwatch.Reset();
		stopwatch.Start();
	}

	/// <summary>
	/// ストップウォッチ（終了）
	/// </summary>
	public static void Stop(string title = "")
	{
		stopwatch.Stop();
		// Goes through TeldatiaDebug.Log, so nothing is printed unless privilege is above zero.
		TeldatiaDebug.Log(string.Format("{0}{1}ms", title, stopwatch.ElapsedMilliseconds));
	}
}
