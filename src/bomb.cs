/*
 * When it collides with a ground object, destroys itself and spawns an explosion. Destroy is
 * deferred to the end of the frame, so transform.position is still valid on the next line.
 */
using UnityEngine;

public class bomb : MonoBehaviour
{
    public GameObject explosion;

    void Start()
    {
        
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "ground")
        {
            Destroy(this.gameObject);
            Instantiate(explosion, transform.position, Quaternion.identity);
        }
    }
}
