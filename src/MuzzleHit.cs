/*
 * Each frame Fire1 is held, casts a ray 50 units along this object's forward axis. An Enemy-tagged
 * hit loses 20 from can, or, once can is below 1, is scored, destroyed and replaced by the
 * explosion prefab loaded in Start.
 */
using ControlFreak2;
using UnityEngine;

public class muzzleHit : MonoBehaviour
{

    public Vector3 direction;
    public GameObject patlama1;

    public GameObject explosion;

    void Start()
    {
        // Explode skips spawning if this load returns null.
        explosion = Resources.Load<GameObject>("Explosion 2");

    }

    void Update()
    {
        
        if (CF2Input.GetButton("Fire1"))
        {
            RaycastHit hit;
            Vector3 fwd = transform.TransformDirection(Vector3.forward);
            if (Physics.Raycast(transform.position, fwd, out hit, 50))
            {
                if (hit.collider.gameObject.tag == "Enemy")
                {
                    hit.collider.gameObject.GetComponent<Enemy>().goster =1;
                    // Damage and the kill happen on separate frames: can 50 drops to 30, 10 and
                    // -10, and only the fourth held frame destroys the enemy.
                    if (hit.collider.gameObject.GetComponent<Enemy>().can < 1)
                    {
                        
                        // The int overload excludes the upper bound, giving 1 to 9.
                        int kazanc = Random.Range(1, 10);

                        float multiplier = Random.Range(1f, 100f);

                        GameObject.Find("GameManager").GetComponent<ScoreManager>().AddScore(kazanc, multiplier);
                        Destroy(hit.collider.gameObject);
                        // Destroy waits until the frame ends, so the destroyed object's position
                        // can still be read here.
                        Explode(hit.collider.gameObject.transform.position);
                    }
                    else
                    {
                        hit.collider.gameObject.GetComponent<Enemy>().can -= 20;
                    }

                }


            }
            

        }
    }

    void Explode(Vector3 position)
    {
        if (explosion != null)
        {
            GameObject.Instantiate(explosion, position, Quaternion.identity);

        }
    }

    private void OnTriggerEnter(Collider hit)
    {
        
    }


}
