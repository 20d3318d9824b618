/*
 * Holds shield health. Each particle collision costs 1 point while the player animator's base
 * layer is in the "shield" state, and when health falls to zero or below, the shield's name is
 * passed to PlayerActions.DestroyShield exactly once.
 */
using UnityEngine;

public class Shield : MonoBehaviour {
	public float startingHealth = 100f;
	public PlayerActions playerActions;
	public Animator playerAnim;
	
	public float currentHealth;
	private bool isDead;
	
	void Awake(){
		currentHealth = startingHealth;
	}

	public void TakeDamage(float amount){
		if (isDead) {
			return;
		}
		currentHealth -= amount;
		if(currentHealth <= 0 && !isDead){
			isDead = true;
			playerActions.DestroyShield(gameObject.name);
		}
	}

	void OnParticleCollision(GameObject other){
		if (currentHealth > 0) {
			if (playerAnim.GetCurrentAnimatorStateInfo (0).IsName ("shield")) {
				TakeDamage (1f);
			}
		}
	}
} //end of Shield class
