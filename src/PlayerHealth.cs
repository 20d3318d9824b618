/*
 * Holds player health, set to its starting value of 100 in Awake.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
	public float startingHealth = 100f;
	public float currentHealth;

	void Awake ()
	{
		currentHealth = startingHealth;
	}
} //end of PlayerHealth
