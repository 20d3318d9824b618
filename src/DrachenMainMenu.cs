/*
 * Drives a menu-screen dragon that plays its wing sound at start and then, after one second and
 * every four seconds, picks a random action: stand, scream, walk or breathe fire, each with its
 * sound if one is assigned.
 */
using UnityEngine;
using Random = UnityEngine.Random;


public class DrachenMainMenu : MonoBehaviour
{

	public EnemySoundManager attackSound;
	public EnemySoundManager wingsSound;
	public EnemySoundManager screamSound;
	private Animator anim;
	private ParticleSystem flameThrower;


	void Awake ()
	{
		// setting up references
		anim = GetComponent <Animator> ();
		// The first particle system on this object or its children is the flame played by the
		// attack case.
		flameThrower = GetComponentInChildren <ParticleSystem> ();
	}

    void Start()
    {

        if (wingsSound != null)
        {
            wingsSound.PlaySound();
        }

        InvokeRepeating("PerformRandomAction", 1f, 4f);

    }

    private void PerformRandomAction()
    {
        // Idle Cases are Favored
        int randomAction = Random.Range(1, 5);

        switch (randomAction)
        {
            case 1:
				anim.SetBool("IsWalking", false);
				break;
			case 2:
				anim.SetTrigger("Scream");
				
				// play scream sound
				if (screamSound != null) {
					screamSound.PlaySound();
				}

				anim.SetBool("IsWalking", false);
				break;
			case 3:
				anim.SetBool("IsWalking", true);
				break;
			case 4:
				anim.SetTrigger("Attack");
				
				// play attack sound
				if (attackSound != null) {
					attackSound.PlaySound();
				}

				anim.SetBool("IsWalking", false);
                flameThrower.Play();
				break;
        }
    }

}
