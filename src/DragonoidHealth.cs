/*
 * Tracks a dragonoid's health, turns player weapon hits into damage and score, and counts deaths
 * across all dragonoids to decide when the level is won. A dagger or spear collider only does
 * damage while the player's base animator layer is in the matching left or right attack state. The
 * two released arrow colliders do damage by name. Each hit adds its score at once, and a death
 * adds 500 more. The death that brings the shared count to the total loads the game-over screen
 * instead of destroying the object.
 */
using UnityEngine;

public class DragonoidHealth : MonoBehaviour
{
    /// <summary>
    /// Both counters are static and shared by every instance; the play menu resets the dead count
    /// when it starts the chapter.
    /// </summary>
    public static int totalNumOfDragonoids = 10;
    public static int totalNumOfDeadDragonoids;

    public float startingHealth = 60f;
    public int scoreValue = 500;
    public EnemySoundManager hitSound;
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
        // Takes the second particle system found under this object, so at least two must exist.
        hitEffect = GetComponentsInChildren<ParticleSystem>() [1];
        currentHealth = startingHealth;
    }

    void TakeDamage (float amount, int score)
    {
        if(isDead)
            return;

        if (hitSound != null)
        {
            hitSound.PlaySound ();   
        }

        anim.SetTrigger("GotHit");
        ScoreManager.score += score;

        currentHealth -= amount;
        if (currentHealth <= 0 && !isDead)
        {
            Die();
        }
    }

    void ShowHitEffect (Vector3 hitPoint)
    {
        if (isDead)
            return;

        hitEffect.transform.position = hitPoint;
        hitEffect.Play();
    }

    void LoadGameOverScreen ()
    {
        GameOverScreen.userWon = true;
        Application.LoadLevel ("GameOver");
    }

    void Die ()
    {
        isDead = true;

        if (hitSound != null)
        {
            hitSound.PlaySound();   
        }

        anim.SetTrigger("Die");
        ScoreManager.score += scoreValue;

		totalNumOfDeadDragonoids ++;

		// The test is equality, so only the death that makes the count exactly equal to the total
		// ends the level; any other death destroys the object after a second.
		if( totalNumOfDeadDragonoids == DragonoidHealth.totalNumOfDragonoids )
        {
            Invoke ("LoadGameOverScreen", 1f);
            // The level load clears this object; a Destroy due at the same moment could cancel the Invoke.
            return;
        }

        Destroy (gameObject, 1f);
    }

    public void OnCollisionEnter (Collision collision)
    {
        // Each weapon's right attack does twice its left attack's damage. At 60 health a dragonoid
        // falls to 24 left dagger hits at 2.5 each, or to 8 right spear hits, since 7 of them
        // leave 4. Contact outside these attack states does nothing.
        if (collision.collider == daggerCollider)
        {
            if (playerAnim.GetCurrentAnimatorStateInfo (0).IsName ("leftswordattack")) 
            {
                this.CollisionDetected (collision, 2.5f, 3);
            }
            else if (playerAnim.GetCurrentAnimatorStateInfo (0).IsName ("rightswordattack")) 
            {
                this.CollisionDetected (collision, 5, 5);
            }
        }
        else if (collision.collider == spearCollider)
        {
            if (playerAnim.GetCurrentAnimatorStateInfo (0).IsName ("leftspearattack")) 
            {
                this.CollisionDetected (collision, 4, 4);
            }
            else if (playerAnim.GetCurrentAnimatorStateInfo (0).IsName ("rightspearattack")) 
            {
                this.CollisionDetected (collision, 8, 8);
            }
        }
        else if( collision.collider.gameObject.name.Equals("ReleasedDivineArrowCollider") ) 
        {

            this.CollisionDetected (collision, 10, 10);
        }
        else if( collision.collider.gameObject.name.Equals("ReleasedArcaneArrowCollider") ) 
        {
            this.CollisionDetected (collision, 15, 15);
        }
    }

    void CollisionDetected (Collision collision, float damage, int score)
    {
        TakeDamage (damage, score);
        foreach (ContactPoint contact in collision.contacts)
        {
            ShowHitEffect (contact.point);
        }
    }

    public bool GetIsDead ()
    {
        return this.isDead;
    }
}
