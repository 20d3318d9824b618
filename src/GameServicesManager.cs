/*
 * Activates the Google Play Games platform once; later Init calls find the instance already made
 * and do nothing.
 */
using UnityEngine;
using GooglePlayGames;

public class GameServicesManager 
{
    private static GameServicesManager instance = null;
	
    public static void Init()
    {
        if( instance == null )
        {
            instance = new GameServicesManager();
        }    
    }
	
	private GameServicesManager ()
	{
		PlayGamesPlatform.Activate();
	}
}
