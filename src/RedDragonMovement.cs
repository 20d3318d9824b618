/*
 * Moves a red dragon toward the player on a NavMeshAgent while the animator's IsFlying flag is
 * set, at an agent height picked at random once per dragon. A collision with anything not named
 * Ground clears the flag and starts a pose. When the pose timer runs out, a roll makes it scream
 * one time in three, or fly again. Attacks come every eight seconds in trigger range, each
 * followed by a 4 to 5 second pose. The wing loop stops on attacks and screams and restarts with
 * flight.
 */
using UnityEngine;

public class RedDragonMovement : MonoBehaviour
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

        // baseOffset scales with height by a fixed factor. A height of 280 gives an offset of
        // about 230, and the 260 to 320 range gives about 214 to 263.
        float height = Random.Range (260f, 320f);
        float factor = 0.8214286f;
        nav.height = height;
        nav.baseOffset = height * factor;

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
        
        // The attack check runs before this, so attacks continue after the player's health reaches
        // zero.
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
    
    private void Attack()
    {
        flameThrower.Play();
        
        attackTimer = 0f;
        anim.SetTrigger("Attack");

        if (attackSound != null)
        {
            attackSound.PlaySound();   
        }

        if (wingsSound != null)
        {
            wingsSound.StopSound();   
        }

        anim.SetBool("IsFlying", false);
        poseTimer = POSE_DURATION + Random.Range (3f, 4f);
    }
    
    void Fly()
    {
        anim.SetBool("IsFlying", true);
        nav.Resume();

        if (wingsSound != null)
        {
            wingsSound.PlaySound();   
        }

        // These 3 to 4 seconds are not counted down while flying; they set the length of a pose
        // started by a collision.
        poseTimer = POSE_DURATION + Random.Range (2f, 3f);
    } 

    void Scream()
    {
        anim.SetTrigger("Scream");

        if (screamSound != null)
        {
            screamSound.PlaySound();   
        }

        if (wingsSound != null)
        {
            wingsSound.StopSound();   
        }

        anim.SetBool("IsFlying", false);
        // A scream pose lasts 4.1 to 5 seconds before the next roll.
        poseTimer = POSE_DURATION + Random.Range (3.1f, 4f);
    }

}
