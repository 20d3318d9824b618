using UnityEngine;

public static class VibrateManager
{
	public static void Vibrate()
	{
		if (PrefManager.GetVibrateSetting ()) {
			Handheld.Vibrate ();
		}
	} //end of Vibrate()
} //end of VibrateManager
