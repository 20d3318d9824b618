using UnityEngine;

public class PlayerActions : MonoBehaviour
{
	/// <summary>
	/// Destroys the first object Find returns with that name.
	/// </summary>
	public void DestroyShield (string shieldName)
	{
		Destroy (GameObject.Find (shieldName));
	} //end of DestroyShield()
} //end of PlayerActions
