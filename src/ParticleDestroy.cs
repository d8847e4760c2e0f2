/*
 * Destroys its object one second after Start, counted in scaled time by Invoke.
 */
using UnityEngine;

public class ParticleDestroy : MonoBehaviour
{
    void Start()
    {
        Invoke("DestroyParticle", 1f);
    }

    void DestroyParticle()
    {
        Destroy(this.gameObject);
    }
}
