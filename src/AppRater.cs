using UnityEngine;

/// <summary>
/// Counts launches and asks for a rating on every fifth one, until the user has rated the game.
/// </summary>
public static class AppRater
{
	public interface AppRaterListener
	{
		void DisplayAppRaterDialog();
	}

	private const int LAUNCHES_BETWEEN_PROMPTS = 5;

	public static void Init(AppRaterListener listener)
	{
		int launches = PlayerPrefs.GetInt ("AppRaterLaunches", 0) + 1;
		PlayerPrefs.SetInt ("AppRaterLaunches", launches);
		PlayerPrefs.Save ();
		if (PlayerPrefs.GetInt ("AppRated", 0) == 0 && launches % LAUNCHES_BETWEEN_PROMPTS == 0) {
			listener.DisplayAppRaterDialog ();
		}
	} //end of Init()

	public static void AppRatedByUser()
	{
		PlayerPrefs.SetInt ("AppRated", 1);
		PlayerPrefs.Save ();
	} //end of AppRatedByUser()
} //end of AppRater
