/*
 * Tracks a red dragon's health, adds score for each crossbow hit and for the death, and loads the
 * winning game-over screen when the shared dead count reaches the total. Each of the three arrow
 * colliders deals 15 damage and adds 15 points. At 30 health the second arrow kills, for 330
 * points in all. Earlier deaths destroy the object after one second.
 */
using UnityEngine;

public class RedDragonHealth : MonoBehaviour
{
    /// <summary>
    /// Static counters are shared by every red dragon; the play menu resets the dead count when it
    /// starts the chapter.
    /// </summary>
    public static int totalNumOfRedDragons = 18;
    public static int totalNumOfDeadRedDragons;
	
    public float startingHealth = 30f;
    public int scoreValue = 300;
    public EnemySoundManager hitSound;
    public float currentHealth;
    public Animator playerAnim;

    private Animator anim;
    private bool isDead;
    private ParticleSystem hitEffect;
	
    void Awake ()
    {
        anim = GetComponentInChildren <Animator> ();
        // The hit effect is the second particle system found under this object, so there must be
        // at least two.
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
		
        totalNumOfDeadRedDragons ++;
		
        // Only the death that makes the count exactly equal to the total, 18 by default, ends the
        // level.
        if( totalNumOfDeadRedDragons == RedDragonHealth.totalNumOfRedDragons )
        {
            Invoke ("LoadGameOverScreen", 1f);
            // The level load clears this object; a Destroy due at the same moment could cancel the Invoke.
            return;
        }
		
        Destroy (gameObject, 1f);
    }
    
    /// <summary>
    /// A collider not named here is ignored, so any other contact deals no damage.
    /// </summary>
    public void OnCollisionEnter (Collision collision)
    {
        if (collision.collider.gameObject.name.Equals ("CrossBowArrowCollider"))
        {
            this.CollisionDetected (collision, 15, 15);
        }
        else if (collision.collider.gameObject.name.Equals ("DualCrossBowArrow1Collider"))
        {
            this.CollisionDetected (collision, 15, 15);
        }
        else if (collision.collider.gameObject.name.Equals ("DualCrossBowArrow2Collider"))
        {
            this.CollisionDetected (collision, 15, 15);
        }
    }
    
    void CollisionDetected (Collision collision, float damage, int score)
    {
        TakeDamage (damage, score);
        // TakeDamage comes first, so the killing arrow shows no effect. With several contacts, the
        // single effect is moved and replayed for each one and ends at the last point.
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
