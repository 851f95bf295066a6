// Stand-in for the native BundleVersionBindings plugin: reports the app's version (the bundle version string).
public static class BundleVersionBindings
{
	/// <summary>The client version that GameManager looks up in the version list (data.txt) and sends at login.</summary>
	public const string Version = "1.0.0";

	public static string GetVersionInfo()
	{
		return Version;
	}
}
