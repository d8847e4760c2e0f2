/*
 * Projectile lifetime. The object is destroyed after five seconds of scaled time, or earlier when
 * a trigger contact with a ground, Enemy or Enoden object leaves an Effect instance at its
 * position.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour
{
    public GameObject Effect;
    float Timer;
    void Start()
    {
        
    }

    void Update()
    {
        //5秒で消える
        Timer += Time.deltaTime;
        if (Timer >= 5)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("ground") || col.gameObject.CompareTag("Enemy") || col.gameObject.CompareTag("Enoden"))
        {
            Instantiate(Effect, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
