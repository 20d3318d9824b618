using UnityEngine;
using System.Collections;

public class TimedObjectActivator : MonoBehaviour
{

	public Entries entries = new Entries();

	
	/// <summary>
	/// Each entry runs on its own, and every delay counts from Awake rather than from the previous
	/// entry.
	/// </summary>
	void Awake ()
	{
		foreach (var entry in entries.entries)
		{
			switch (entry.action)
			{
				case Action.Activate:
					StartCoroutine(Activate(entry));
					break;
				case Action.Deactivate:
					StartCoroutine(Deactivate(entry));
					break;
				case Action.Destroy:
					// The engine handles this delay itself, so it does not stop if this
					// component's coroutines are stopped.
					Object.Destroy(entry.target, entry.delay);
					break;
				case Action.ReloadLevel:
					StartCoroutine(ReloadLevel(entry));
					break;
			}
		}
		
	}


    IEnumerator Activate(Entry entry)
    {
        yield return new WaitForSeconds(entry.delay);

        entry.target.SetActive(true);
    }


    IEnumerator Deactivate(Entry entry)
    {
        yield return new WaitForSeconds(entry.delay);

        entry.target.SetActive(false);
    }


    IEnumerator ReloadLevel(Entry entry)
    {
        yield return new WaitForSeconds(entry.delay);

        // Reloading runs this Awake again, so a ReloadLevel entry restarts the level every delay
        // seconds.
        Application.LoadLevel(Application.loadedLevel);
    }


    public enum Action
    {
        Activate,           // turns an inactive object on
        Deactivate,         // turns an active object off
        Destroy,            // destroys the gameobject
        ReloadLevel,        // restarts the current level
		Call				// not handled
    }
	


	/// <summary>
	/// Serializable so entries can be edited in the Inspector.
	/// </summary>
	[System.Serializable]
	public class Entry
	{
		public GameObject target = null; // the game object to target
		public Action action; // the action to perform
		public float delay = 0; //delay, in seconds
	}

	[System.Serializable]
	public class Entries 
	{
		public Entry[] entries = null;
	}
}
