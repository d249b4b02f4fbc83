/*
 * Moves a projectile each frame through the base update and casts a forward ray to find enemies.
 * On the first enemy it reaches, it reduces the enemy's health or, once health is below 1, awards
 * a random score, destroys the enemy and spawns an explosion. A hit effect is then spawned and
 * base damage applied, and a flag stops any further hits.
 */
using UnityEngine;
using UltraReal.WeaponSystem;

public class BasicAmmoRayCast : UltraRealAmmoBase
{
    /// <summary>
    /// Set only after an enemy is handled, so each projectile hits at most once; hits on other
    /// objects leave it false and casting continues.
    /// </summary>
    bool _hit = false;
    public GameObject explosion; // Patlama efekti için prefab

    [SerializeField]
    protected float _fireDistance = 100f;

    protected override void OnStart()
    {
        // Patlama efektini Resources klasöründen yükle
        explosion = Resources.Load<GameObject>("Explosion 2");
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();

        RaycastHit hit = new RaycastHit();
        Ray ray = new Ray(CachedTransform.position, transform.TransformDirection(Vector3.forward));

        // Both checks must pass, so an enemy is handled only within 50 units, even when
        // _fireDistance is larger.
        if (!_hit && _hitPrefab != null && Physics.Raycast(ray, out hit, _fireDistance))
        {
            // Ray'i oluştur
            Vector3 rayDirection = transform.TransformDirection(Vector3.forward);

            // Raycast ile nesneyi kontrol et
            if (Physics.Raycast(transform.position, rayDirection, out hit, 50f))
            {
                // Eğer "Enemy" tag'ine sahip bir nesne vurulduysa
                if (hit.collider.gameObject.tag == "Enemy")
                {
                    hit.collider.gameObject.GetComponent<Enemy>().goster = 1;
                    // Health is checked before it is reduced: an enemy at 30 drops to 10, then
                    // -10, and the third hit destroys it.
                    if (hit.collider.gameObject.GetComponent<Enemy>().can < 1)
                    {
                        // The int range excludes its upper bound, giving 1 to 9.
                        int kazanc = Random.Range(1, 10);
                        float multiplier = Random.Range(1f, 100f);
                        GameObject.Find("GameManager").GetComponent<ScoreManager>().AddScore(kazanc, multiplier);
                         // Destruction is deferred to the end of the frame, so the position is
                         // still readable below.
                         Destroy(hit.collider.gameObject); // Nesneyi yok et
                        // Patlama efektini oluştur
                        Explode(hit.collider.gameObject.transform.position);
                    }
                    else
                    {
                        hit.collider.gameObject.GetComponent<Enemy>().can -= 20;
                    }
                   
                    SpawnHit1(hit.collider, hit.point, Quaternion.FromToRotation(Vector3.forward, hit.normal));
                   
                    _hit = true;
                }
            }
        }



    }

    void Explode(Vector3 position)
    {
        // Patlama efekti oluştur
        if (explosion != null)
        {
            Instantiate(explosion, position, Quaternion.identity);
        }
    }

    /// <summary>
    /// The rotation from the caller turns the effect's forward axis to the surface normal.
    /// </summary>
    protected virtual void SpawnHit1(Collider col, Vector3 position, Quaternion rotation)
    {
        Instantiate(_hitPrefab, position, rotation);
        DamageTarget(col.gameObject);
    }
}
