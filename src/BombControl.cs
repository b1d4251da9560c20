/*
 * When a collider tagged BOMBABLE enters the trigger, this spawns the explosion effect, removes it
 * after 0.3 s and removes the bomb after 0.35 s.
 */
using UnityEngine;
public class BombControl : MonoBehaviour
{
    [SerializeField] GameObject explosionParticle;
     [SerializeField] float explosionForce=5f;
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag==TAGS.BOMBABLE)
        {
            GameObject Explosion= Instantiate(explosionParticle,transform.position,transform.rotation);
            Destroy(Explosion, 0.300f);
            Destroy(gameObject,0.350f);
        }
    }
}
