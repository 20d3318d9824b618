/*
 * Moves a dragonoid toward the player on a NavMeshAgent in one of three animator states: walking,
 * flying, or posing when neither flag is set. A collision with anything not named Ground clears
 * both flags. When the pose timer then runs out, a roll sends it flying one time in four and
 * walking otherwise. While flying, the transform is also lifted every frame by a growing step. An
 * attack fires every eight seconds in trigger range and starts a 4 to 5 second pose.
 */
using UnityEngine;

public class DragonoidMovement : MonoBehaviour
{
    private const float POSE_DURATION = 1f;

    public EnemySoundManager attackSound;
    public EnemySoundManager wingsSound;

    private Transform player;
    private Animator anim;
    private NavMeshAgent nav;
    private float poseTimer;
    private float attackTimer;
    private bool playerInRange;
    private ParticleSystem flameThrower;
    private PlayerHealth playerHealth;
    private float deltaY;

    private float timeBetweenAttacks = 8f;
	
	void Awake()
	{
        GameObject playerGO = GameObject.FindGameObjectWithTag("Player");
        player = playerGO.transform;
        playerHealth = playerGO.GetComponent<PlayerHealth>();
		anim = GetComponent<Animator>();
		nav = GetComponent<NavMeshAgent>();
        flameThrower = GetComponentInChildren<ParticleSystem>();
        deltaY = 0;
	}

    void Start()
    {
        Walk();
    }
	
	void Update()
	{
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
            if ( anim.GetBool("IsWalking") || anim.GetBool("IsFlying") )
            {
				nav.SetDestination(player.position);

				if( anim.GetBool("IsFlying") )
				{
					// deltaY grows by 0.1 per frame until it reaches about 6. The first 60 or so
					// flying frames therefore add roughly 183 units of height, and each frame
					// after that adds about 6.
					if ( deltaY < 6 )
					{
						deltaY += 0.1f;
					}

					transform.position = new Vector3 (transform.position.x,
                        transform.position.y + deltaY,
                        transform.position.z); 
				}
				else
				{
					// deltaY is reset only in this walking branch, so a pose between two flights
					// keeps the step the last flight reached.
					deltaY = 0;
				}

            }
            else
            {
                nav.Stop(true);

                poseTimer -= Time.deltaTime;
                if (poseTimer <= 0f)
                {
                    // The integer upper bound is excluded, so the roll gives 1 to 4 and one roll
                    // in four picks Fly.
                    if (Random.Range(1, 5) == 1)
                    {
                        Fly();     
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

        anim.SetBool("IsWalking", false);
        anim.SetBool("IsFlying", false);
        poseTimer = POSE_DURATION + Random.Range (3f, 4f);
	}

    void Fly()
    {
        anim.SetBool("IsWalking", false);
        anim.SetBool("IsFlying", true);
        nav.Resume();

        if (wingsSound != null)
        {
            wingsSound.PlaySound();   
        }

        poseTimer = POSE_DURATION + Random.Range (2f, 3f);
    }

    /// <summary>
    /// Stops the wing loop that Fly started. Walking and flying both give the next
    /// collision-started pose 3 to 4 seconds.
    /// </summary>
    void Walk()
    {
        anim.SetBool("IsWalking", true);
        anim.SetBool("IsFlying", false);
        nav.Resume();

        if (wingsSound != null)
        {
            wingsSound.StopSound();   
        }

        poseTimer = POSE_DURATION + Random.Range (2f, 3f);
    }

}
