/*
 * Turns a gun toward a nearby tagged object and, while the fire button is held, shoots at a fixed
 * rate. Each frame it takes the first object tagged enemyTag that is within minDist as the target
 * and slerps its rotation toward it. An earlier target is kept when none is near. When startFiring
 * is set (Set_Fire_down sets it, Set_Fire_Up clears it) and FireRate seconds have passed, it casts
 * an unlimited ray from muzilepos forward. It damages the hit collider if that collider is tagged
 * "Enemy". It then plays the firing sound and spawns a bullet object and a short-lived muzzle
 * flash, neither of which affects the damage.
 */
using UnityEngine;

public class MachineGun : MonoBehaviour {

   //Basics
	public Transform bulletFlake;
	public Transform muzzile;
	public string enemyTag;
	public float minDist;
	public Transform target;

	public Transform muzilepos;
	
	public bool startFiring;
	public float FireRate;
	private float currentFireRate;
	public AudioClip firingsound;
    private RaycastHit hit;
	
    void Start()
    {
        
    }

    //for every frame refresh find target due to multiple enemy
    void Update () {
        if (!GameController.IsGameOver && !GameController.IsGamePaused)
        {
            GameObject[] gos;
            gos = GameObject.FindGameObjectsWithTag(enemyTag);

            if (gos.Length > 0)
            {
                for (int i = 0; i < gos.Length; i++)
                {
                    if (Vector3.Distance(transform.position, gos[i].transform.position) < minDist)
                    {
                        // Only the first enemy in range, in the order FindGameObjectsWithTag
                        // returns them, is taken, not necessarily the nearest.
                        target = gos[i].transform;
                        break;
                    }
                }


                if (target)
                {
                    Quaternion targetRotation = Quaternion.LookRotation(target.position - transform.position);
                    // Multiplying deltaTime by 2 covers about 0.033 of the remaining angle per
                    // frame at 60 fps.
                    transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 2);
                }
            }

            if (startFiring && FireRate + currentFireRate < Time.time)
            {
                currentFireRate = Time.time;
                if (Physics.Raycast(muzilepos.position, muzilepos.forward, out hit, Mathf.Infinity))
                {
                    // Damage depends on the fixed tag "Enemy", which is separate from the enemyTag
                    // used for aiming.
                    if (hit.collider.tag == "Enemy")
                    {
                        hit.collider.GetComponent<HealthManager>().Dodamage();
                    }
                }

                GetComponent<AudioSource>().PlayOneShot(firingsound);
                GameObject bullet = Instantiate(bulletFlake.gameObject, muzilepos.position, muzilepos.rotation) as GameObject;
                // Stops the spawned bullet from colliding with the gun's own root collider. Both
                // objects need a Collider for this call.
                Physics.IgnoreCollision(bullet.GetComponent<Collider>(), transform.root.GetComponent<Collider>());

                GameObject flash = Instantiate(muzzile.gameObject, muzilepos.position, muzilepos.rotation) as GameObject;
                Destroy(flash, 0.5f);

            }
        }
	   
	}
	
    public void Set_Fire_down()
    {
        startFiring = true;
    }

    public void Set_Fire_Up()
    {
        startFiring = false;
    }
}
