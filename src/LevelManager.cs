using UnityEngine;

public static class LevelManager
{
	/// <summary>
	/// level is a scene name, such as "MainMenu" or "GameOver".
	/// </summary>
	public static void Load(string level)
	{
		Application.LoadLevel (level);
	} //end of Load()
} //end of LevelManager
