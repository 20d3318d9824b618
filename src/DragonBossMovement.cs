/*
 * Moves a flying boss dragon toward the player on a NavMeshAgent while the animator's IsFlying
 * flag is set. A collision with anything not named Ground clears that flag and holds the boss
 * still in a pose. During the pose the timer counts down, then a random roll chooses a scream one
 * time in three, or a return to flying. Every eight seconds in trigger range the boss attacks and
 * then poses for 4 to 5 seconds. The wing loop starts with each flight and stops on attacks and
 * screams.
 */
using UnityEngine;

public class DragonBossMovement : MonoBehaviour
{
    private const float POSE_DURATION = 1f;

    public EnemySoundManager attackSound;
    public EnemySoundManager wingsSound;
    public EnemySoundManager screamSound;
	
    private Transform player;
    private Animator anim;
    private NavMeshAgent nav;
    private float poseTimer;
    private float attackTimer;
    private bool playerInRange;
    private ParticleSystem flameThrower;
    private PlayerHealth playerHealth;

    private float timeBetweenAttacks = 8f;
	
    void Awake()
    {
        GameObject playerGO = GameObject.FindGameObjectWithTag("Player");
        player = playerGO.transform;
        playerHealth = playerGO.GetComponent<PlayerHealth>();
        anim = GetComponent<Animator>();
        nav = GetComponent<NavMeshAgent>();
		flameThrower = GetComponentInChildren<ParticleSystem>();
    }

    void Start()
    {
        Fly();
    }
	
    void Update()
    {
        attackTimer += Time.deltaTime;
        if (attackTimer >= timeBetweenAttacks && playerInRange)

        {
            Attack();
        }
		
        // The attack check above runs first, so the boss can still attack while this branch only
        // sets PlayerDead.
        if (playerHealth.currentHealth <= 0)
        {
            anim.SetTrigger("PlayerDead");
        }
        else 
        {
            if ( anim.GetBool("IsFlying") )
            {
                nav.SetDestination(player.position);
            }
            else
            {
                nav.Stop(true);

                poseTimer -= Time.deltaTime;
                if (poseTimer <= 0f)
                {
                    if (Random.Range(1, 4) == 1)
                    {
                        Scream();     
                    } else
                    {
                        Fly();
                    }
                }
            }
        }
    }
	
    void OnCollisionEnter(Collision other)
    {
        if (! other.gameObject.name.Equals("Ground")  )
        {
            anim.SetBool("IsFlying", false);
        }
    }
	
    private void OnTriggerEnter (Collider other)
    {
        GameObject collidedObject = other.gameObject;
        if (collidedObject.name.Equals ("Player"))
        {
            playerInRange = true;
        }
    }
	
    private void OnTriggerExit(Collider other)
    {
        GameObject collidedObject = other.gameObject;
        if (collidedObject.name.Equals("Player"))
        {
            playerInRange = false;
        }
    }
	
    /// <summary>
    /// The three sound fields are used here and in Fly and Scream without null checks, so all of
    /// them must be assigned.
    /// </summary>
    private void Attack()
    {
		flameThrower.Play();
        attackTimer = 0f;
        anim.SetTrigger("Attack");
        attackSound.PlaySound();
        wingsSound.StopSound();
        anim.SetBool("IsFlying", false);
        poseTimer = POSE_DURATION + Random.Range (3f, 4f);
    }
	
    /// <summary>
    /// The 3 to 4 seconds set here are not counted down while flying; they become the length of the
    /// pose a collision starts.
    /// </summary>
    void Fly()
    {
        anim.SetBool("IsFlying", true);
        nav.Resume();
        wingsSound.PlaySound();
        poseTimer = POSE_DURATION + Random.Range (2f, 3f);
    }	

    void Scream()
    {
        anim.SetTrigger("Scream");
        screamSound.PlaySound();
        wingsSound.StopSound();
        anim.SetBool("IsFlying", false);
        poseTimer = POSE_DURATION + Random.Range (3.1f, 4f);
    }

}
