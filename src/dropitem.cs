/*
 * Pickup that disappears after destroyTime seconds, 5 by default, or as soon as a Player object
 * enters its trigger.
 */
using UnityEngine;

public class dropitem : MonoBehaviour
{
    public float destroyTime = 5f;

    void Start()
    {
        Destroy(gameObject, destroyTime);
    }

    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            Destroy(gameObject);
        }
    }
}
