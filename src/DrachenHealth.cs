/*
 * Tracks a dragon's health from weapon and arrow hits, adds score for each hit and on death, and
 * at death decides whether to load the game-over scene or just remove this dragon.
 * OnCollisionEnter picks damage and score from the collider and the player's current attack
 * animation. CollisionDetected applies them and shows the hit effect, and TakeDamage calls Die
 * once health reaches zero. The shared isDead flag blocks further damage, effects and score after
 * death.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;


public class DrachenHealth : MonoBehaviour
{

	public float startingHealth = 100f;
	public EnemySoundManager hitSound;
	public int scoreValue = 1000;
	public float currentHealth;
	public Collider daggerCollider;
	public Collider spearCollider;
	public Animator playerAnim;


	private Animator anim;
	private bool isDead;
	private ParticleSystem hitEffect;



	void Awake ()
	{
		anim = GetComponentInChildren <Animator> ();
		// Takes the second particle system found on this object and its children, so at least two
		// must exist or Awake throws.
		hitEffect = GetComponentsInChildren<ParticleSystem> ()[1];
		
		currentHealth = startingHealth;
	}

	/// <summary>
	/// Each hit while alive subtracts the amount and adds its score; for example, from 100 health,
	/// twelve right spear hits of 8 leave 4, and the thirteenth drops health to -4 and calls Die.
	/// </summary>
	private void TakeDamage(float amount, int score) {
		
		if (isDead) {
			return;
		}
		
		// play hit sound
		if (hitSound != null) {
			hitSound.PlaySound();
		}
		
		anim.SetTrigger("GotHit");
		ScoreManager.score += score;
		
		currentHealth -= amount;
		
		if (currentHealth <= 0f && !isDead) {
			Die();
		}
		
	}

	private void ShowHitEffect(Vector3 hitPoint) {
		
		// TakeDamage runs first in CollisionDetected, so on the killing hit isDead is already set
		// and no effect is shown.
		if (isDead) {
			return;
		}
		hitEffect.transform.position = hitPoint;
		hitEffect.Play();
		
	}

	private void LoadGameOverScreen() {
		// The static win flag is set before the GameOver scene loads.
		GameOverScreen.userWon = true;
		Application.LoadLevel("GameOver");
	}

	private void Die() {
		
		isDead = true;
		
		// play death sound
		if (hitSound != null) {
			hitSound.PlaySound();
		}
		
		// start dying animation
		anim.SetTrigger("Die");
		ScoreManager.score += scoreValue;
		
		// once all drachen are dead, switch scene to Game Over
		
		string tag;
		string tag2;
		// Picks the tags of the other two dragons from this object's name; any other name falls
		// back to the Drachen and Drachen2 tags.
		if(gameObject.name.Equals("Drachen")) {
			tag = "DrachenInAir";
			tag2 = "Drachen2";
		} else if(gameObject.name.Equals("Drachen2")) {
			tag = "DrachenInAir";
			tag2 = "Drachen";
		} else {
			tag = "Drachen";
			tag2 = "Drachen2";
		}
		
		GameObject drachenOther = GameObject.FindGameObjectWithTag(tag);
		GameObject drachenOther2 = GameObject.FindGameObjectWithTag(tag2);
		
		DrachenHealth drachenOtherHealth = null;
		DrachenHealth drachenOther2Health = null;
		
		if(drachenOther != null) {
			drachenOtherHealth = drachenOther.GetComponent<DrachenHealth>();
		}
		if(drachenOther2 != null) {
			drachenOther2Health = drachenOther2.GetComponent<DrachenHealth>();
		}
		

		// Another dragon counts as gone when no object has its tag, the object has no
		// DrachenHealth, or it is already dead; the win screen is queued only when both are gone.
		if (drachenOtherHealth == null || drachenOtherHealth.GetIsDead())
		{
			if (drachenOther2Health == null || drachenOther2Health.GetIsDead())
			{
				Invoke("LoadGameOverScreen", 2f);
				// The level load clears this object; a Destroy due at the same moment could cancel the Invoke.
				return;
			}
		}

		Destroy(gameObject, 2f);
	
	}


	public void OnCollisionEnter(Collision collision)
	{

		// Weapon contact counts only while layer 0 of the player's animator is in a matching
		// attack state; otherwise nothing happens. Arrows are matched by the colliding object's
		// name instead.
		if (collision.collider == daggerCollider)
		{
			if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("leftswordattack"))
			{
				CollisionDetected(collision, 2.5f, 3);
			}
			else if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("rightswordattack"))
			{
				CollisionDetected(collision, 5f, 5);
			}
		}
		else if (collision.collider == spearCollider)
		{
			if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("leftspearattack"))
			{
				CollisionDetected(collision,  4f, 4);
			}
			else if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("rightspearattack"))
			{
				CollisionDetected(collision, 8f , 8);
			}
		} else if(collision.collider.gameObject.name.Equals("ReleasedDivineArrowCollider")) {
			CollisionDetected(collision, 10f, 10);
		} else if(collision.collider.gameObject.name.Equals("ReleasedArcaneArrowCollider")) {
			CollisionDetected(collision, 15f, 15);
		}

	}

	private void CollisionDetected(Collision collision, float damage, int score)
	{

		TakeDamage(damage, score);
		
		// Damage is applied once per collision, but every contact point moves and replays the same
		// hit effect.
		foreach (ContactPoint contact in collision.contacts)
		{

			ShowHitEffect(contact.point);

		}

	}

	public bool GetIsDead()
	{
		return isDead;
	}
}
