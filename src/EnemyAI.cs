/*
 * Drives an enemy that chases its target and shoots it. Each frame while the game is neither over
 * nor paused, it refreshes the target through FindTarget. Within 12 units it stops the
 * NavMeshAgent, turns toward the target and fires once every fireRate seconds; farther away it
 * runs toward the target along the NavMesh. Each shot casts a ray from eye height to the target's
 * eye height. Only a ray that first reaches a collider tagged "Player" plays the hit effects,
 * shows the muzzle flash (GunAffect hides it again) and applies damage. CreateDeathScene sets
 * isdead, which stops all of this, and removes the enemy after one second.
 */
using UnityEngine;
using System.Collections;

public class EnemyAI : SetInitPlayer {
    private UnityEngine.AI.NavMeshAgent navagent;
    private Animation animations;

    [SerializeField] public bool isdead = false;   
    [SerializeField] public bool isStartFiring = false;
	[SerializeField] private float fireRate;
	[SerializeField] private float currentfireRate;
	

	private Vector3 rayorigion;
	private Vector3 direction;
	private Vector3 targetnewpos;
    public float eyeheight;
    private RaycastHit hit;
    public AudioSource firesource;
	public AudioClip robofire;
	public AudioClip hitsounds;
	
    public GameObject muzzileflash;
    public GameObject hitaffects;

    void Start() {
        FindTarget();

        navagent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        animations = GetComponent<Animation>();
        firesource = GetComponent<AudioSource>();
		// Sets the delay between shots to one second, replacing any value set in the Inspector.
		fireRate = 1f;
    }
    void Update() {
        if (!GameController.IsGameOver && !GameController.IsGamePaused)
        {
            FindTarget();

            // With no target there is nothing to chase or shoot, so the frame ends here.
            if (target == null) return;

            //find target when distance is less than defination then fire start firing
            if (!isdead && !target.GetComponent<HealthManager>().Isdied)
            {
                // 12 units is the firing range: inside it the agent halts and the enemy turns and
                // shoots, and outside it the enemy chases.
                if (Vector3.Distance(transform.position, target.position) < 12f)
                {
                    isStartFiring = true;
                    navagent.Stop();
                    Vector3 lookDirection = target.position - transform.position;
                    // Zeroing y keeps the turn about the vertical axis, so the enemy doesn't tilt
                    // toward a higher or lower target.
                    lookDirection.y = 0;
                    // Slerp by 4 * deltaTime covers a fraction of the remaining angle each frame
                    // (about 0.067 at 60 fps), so the turn eases in rather than snapping.
                    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(lookDirection), 4 * Time.deltaTime);
                }
                else
                {
                    animations.Play("run");
                    navagent.Resume();
                    navagent.SetDestination(target.position);
                    isStartFiring = false;
                    // The timer is reset on every chasing frame, so the first shot comes only
                    // fireRate after the enemy stops. Entering range at 5.00 with the last reset
                    // at 4.98 fires once Time.time passes 5.98.
                    currentfireRate = Time.time;
                }
                if (isStartFiring)
                {
                    animations.CrossFade("shoot");
                    if (currentfireRate + fireRate < Time.time)
                    {
                        currentfireRate = Time.time;
                        FireOneShot();
                    }
                }
            }
            
        }

        //if game is pause then stop navemeshagent
        else if(navagent.hasPath)
        {
            navagent.Stop();
        }
        
	}
	
	
    void FireOneShot()
	{              
        rayorigion = new Vector3(transform.position.x, transform.position.y + eyeheight, transform.position.z);
        targetnewpos = new Vector3(target.position.x, target.position.y + playerEye, target.position.z);
        direction = (targetnewpos - rayorigion).normalized;

        // The ray is only as long as the gap to the target's eye point, so colliders behind the
        // player are never hit.
        RaycastHit[] hits = Physics.RaycastAll(rayorigion, direction, Vector3.Distance(rayorigion, targetnewpos));

        foreach(RaycastHit h in hits)
        {
            Debug.DrawLine(rayorigion, h.point, Color.red);
        }

        // RaycastAll does not sort hits by distance, so the nearest of this ray is looked for.
        hit = new RaycastHit();
        foreach(RaycastHit h in hits)
        {
            if (hit.collider == null || h.distance < hit.distance)
                hit = h;
        }
        
        // With no hit, hit has no collider and nothing is damaged.
        if (hit.collider != null && hit.collider.gameObject.tag == "Player")
        {
            AudioSource.PlayClipAtPoint(hitsounds, hit.point);
            GameObject particle = Instantiate(hitaffects, hit.point, Quaternion.LookRotation(hit.normal)) as GameObject;
            particle.GetComponent<ParticleEmitter>().emit = true;

            //play gun sound
            firesource.clip = robofire;
            // A random pitch between 0.8 and 1 makes repeated shots sound slightly different.
            firesource.pitch = Random.Range(0.8f, 1f);

            //gun Affect after every bullet fire
            if (firesource.volume > 0)
            {
                // PlayOneShot's volumeScale multiplies the source volume, so dividing by it makes
                // the shot play at about 0.8 whatever the source volume is. The check above keeps
                // this from dividing by zero.
                firesource.PlayOneShot(firesource.clip, 0.8f / firesource.volume);
            }

            muzzileflash.GetComponent<MeshRenderer>().enabled = true;

            //health reduces if player hits
            hit.collider.GetComponent<HealthManager>().Dodamage();
            // Hides the flash again after 0.1 s. A shot that doesn't reach the player never shows
            // the flash.
            StartCoroutine(GunAffect());

            //destroy particle object after 0.3f
            Destroy(particle, 0.3f);
        }
    }

   

    IEnumerator GunAffect()
    {
        
        yield return new WaitForSeconds(0.1f);
        //closed muzzile flash after 0.1f
        muzzileflash.GetComponent<MeshRenderer>().enabled = false;
    }

    public void CreateDeathScene() {

        // Turns off any flash still showing, so it isn't left visible during the enemy's last
        // second.
        if (muzzileflash.GetComponent<MeshRenderer>().enabled)
            muzzileflash.GetComponent<MeshRenderer>().enabled = false;
        
        // isdead makes Update skip the chase and fire block for the one second before the object
        // is destroyed.
        isdead = true;
        animations.Stop();
       
        Destroy(this.gameObject, 1);     
        
    }

}
