/// <summary>
/// The game's own store page, opened on the phone (rating) or shared on the web.
/// </summary>
public static class Constants
{
	private const string PACKAGE_NAME = "YOUR_PACKAGE_NAME";

	public static string GetMobileDSURL()
	{
		return "market://details?id=" + PACKAGE_NAME;
	}

	public static string GetNonMobileDSURL()
	{
		return "https://play.google.com/store/apps/details?id=" + PACKAGE_NAME;
	}
} //end of Constants
