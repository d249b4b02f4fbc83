/*
 * Adds a fixed score of 100 with multiplier 100 whenever a Bullet-tagged collider enters this
 * object's trigger, using the ScoreManager cached from GameManager in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZombiHit : MonoBehaviour
{
   
    ScoreManager sm;

    

    void Start()
    {
        
        sm = GameObject.Find("GameManager").GetComponent<ScoreManager>();

    }

    
    void Update()
    {

        

    }

    /// <summary>
    /// Zombi mermiye isabet etti
    /// </summary>
    private void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.tag == "Bullet")
        {
            
            sm.AddScore(100, 100f);

        }
    }
}
