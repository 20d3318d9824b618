/*
 * Tracks the health of one of two boss dragons, scores each hit and the death, and ends the level
 * once both bosses are dead. The three crossbow arrow colliders each deal 15 damage and add 15
 * points. At 800 health the 54th arrow kills, since 53 arrows leave 5, which gives 810 points from
 * hits plus 3000 for the death. On death it looks up the other boss by tag. If that boss is gone
 * or dead, the game-over scene loads one second later. Otherwise this boss is destroyed after a
 * second, so the surviving boss later finds no partner.
 */
using UnityEngine;

public class DragonBossHealth : MonoBehaviour
{
    public float startingHealth = 800f;
    public int scoreValue = 3000;
    public EnemySoundManager hitSound;
    public float currentHealth;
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

        string tag;
        // An object named DragonBossParent looks for the tag DragonBossParent2, and any other name
        // looks for DragonBossParent, so the two bosses must carry these names and tags.
        if (gameObject.name.Equals ("DragonBossParent"))
        {
            tag = "DragonBossParent2";
        }
        else
        {
            tag = "DragonBossParent";
        }

        GameObject dragonOther = GameObject.FindGameObjectWithTag (tag);
        DragonBossHealth dragonOtherHealth = null;
        if (dragonOther != null)
        {
            dragonOtherHealth = dragonOther.GetComponent<DragonBossHealth>();
        }

        if (dragonOtherHealth == null || dragonOtherHealth.GetIsDead ())
        {
            Invoke ("LoadGameOverScreen", 1f);
            // The level load clears this object; a Destroy due at the same moment could cancel the Invoke.
            return;
        }

        // The one-second delay lets the death animation start.
        Destroy (gameObject, 1f);
    }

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
        // TakeDamage runs first, so the killing hit sets isDead and shows no effect. With several
        // contacts, the single effect is moved and replayed for each one and ends at the last
        // point.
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
