using UnityEngine;

/// <summary>
/// The four user settings, kept in PlayerPrefs; music, FX and vibrate are on and the volume full
/// until the user changes them.
/// </summary>
public static class PrefManager
{
	private static bool musicSetting;
	private static bool fxSetting;
	private static float volumeSetting;
	private static bool vibrateSetting;

	/// <summary>
	/// Runs once, on the first use of the class. Call LoadUserPrefs to read the stored values
	/// again.
	/// </summary>
	static PrefManager()
	{
		LoadUserPrefs ();
	}

	public static void LoadUserPrefs()
	{
		// A missing key counts as on, and any stored value other than 1 counts as off.
		musicSetting = PlayerPrefs.GetInt ("MusicSetting", 1) == 1;
		fxSetting = PlayerPrefs.GetInt ("FXSetting", 1) == 1;
		// A missing volume means full volume (1). The stored value is used as it is.
		volumeSetting = PlayerPrefs.GetFloat ("VolumeSetting", 1f);
		vibrateSetting = PlayerPrefs.GetInt ("VibrateSetting", 1) == 1;
	} //end of LoadUserPrefs()

	public static bool GetMusicSetting()
	{
		return musicSetting;
	}

	public static void SetMusicSetting(bool value)
	{
		// Each setter updates the cached value and saves it to PlayerPrefs at once.
		musicSetting = value;
		PlayerPrefs.SetInt ("MusicSetting", value ? 1 : 0);
		PlayerPrefs.Save ();
	}

	public static bool GetFXSetting()
	{
		return fxSetting;
	}

	public static void SetFXSetting(bool value)
	{
		fxSetting = value;
		PlayerPrefs.SetInt ("FXSetting", value ? 1 : 0);
		PlayerPrefs.Save ();
	}

	public static float GetVolumeSetting()
	{
		return volumeSetting;
	}

	public static void SetVolumeSetting(float value)
	{
		volumeSetting = value;
		PlayerPrefs.SetFloat ("VolumeSetting", value);
		PlayerPrefs.Save ();
	}

	public static bool GetVibrateSetting()
	{
		return vibrateSetting;
	}

	public static void SetVibrateSetting(bool value)
	{
		vibrateSetting = value;
		PlayerPrefs.SetInt ("VibrateSetting", value ? 1 : 0);
		PlayerPrefs.Save ();
	}
} //end of PrefManager
