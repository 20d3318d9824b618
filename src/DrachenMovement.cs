/*
 * Drives a ground dragon that chases the player on a NavMeshAgent and stops in poses. While the
 * animator's IsWalking flag is set it follows the player. Hitting anything not named Ground clears
 * the flag, and the pose timer then counts down until a random roll makes it scream or walk again.
 * An attack fires every eight seconds while the player is inside the trigger, whether the dragon
 * is walking or posing. Once the player's health reaches zero, the agent gets no new destination
 * and PlayerDead is triggered every frame.
 */
using UnityEngine;

public class DrachenMovement : MonoBehaviour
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
        Walk();
    }

    void Update()
    {
        // The timer keeps growing while the player is out of range, so once eight seconds have
        // passed the attack fires on the first frame the player enters the trigger.
        attackTimer += Time.deltaTime;
        if (attackTimer >= timeBetweenAttacks && playerInRange)
        {
            Attack();
        }
    
        if (playerHealth.currentHealth <= 0)
        {
			anim.SetTrigger("PlayerDead");
        }
        else 
        {
            // poseTimer only counts down in this branch, so the 3 to 4 seconds last set by Walk
            // become the length of a pose started by a collision.
            if ( anim.GetBool("IsWalking") )
            {
                nav.SetDestination(player.position);
            }
            else
            {
                nav.Stop(true);

                poseTimer -= Time.deltaTime;
                if (poseTimer <= 0f)
                {
                    // The integer Range excludes its upper bound and yields 1, 2 or 3, so one pose
                    // in three ends in a scream.
                    if (Random.Range(1, 4) == 1)
                    {
                        Scream();     
                    } else
                    {
                        Walk();
                    }
                }
            }
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (! other.gameObject.name.Equals("Ground")  )
        {
            anim.SetBool("IsWalking", false);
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

    private void Attack()
    {
        flameThrower.Play();

        attackTimer = 0f;
        anim.SetTrigger("Attack");

        if (attackSound != null)
        {
            attackSound.PlaySound();    
        }

        anim.SetBool("IsWalking", false);
        poseTimer = POSE_DURATION + Random.Range (3f, 4f);
    }

    void Scream()
    {
        anim.SetTrigger("Scream");

        if (screamSound != null)
        {
            screamSound.PlaySound();  
        }

        anim.SetBool("IsWalking", false);
        poseTimer = POSE_DURATION + Random.Range (3.1f, 4f);
    }

    void Walk()
    {
        anim.SetBool("IsWalking", true);
        nav.Resume();

        if (transform.name.Equals("DrachenInAir") && wingsSound != null )
        {
            wingsSound.PlaySound();        
        }

        poseTimer = POSE_DURATION + Random.Range (2f, 3f);
    }

}
