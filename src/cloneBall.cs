/*
 * Extra ball that starts moving at (10, 10, 0) and disappears when it meets a Player object's
 * trigger. Like Ball, an "effect" hit restores that velocity, and a "devilfoo" hit also moves it
 * to (8, 0, 0).
 */
using UnityEngine;

public class cloneBall : MonoBehaviour
{
    public float ballIntialVelocity = 800f;

    private Rigidbody rb;
    private bool ballInplay = false;

    void Awake()
    {

        rb = GetComponent<Rigidbody>();


    }

    void Start()
    {
        rb.velocity = new Vector3(10f, 10f, 0f);
    }

    void Update()
    {
        // Clearing isKinematic every frame leaves the ball under physics from its first Update,
        // whatever the prefab's setting.
        rb.isKinematic = false;
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// 物体接触時
    /// </summary>
    /// <param name="col">接触情報</param>
    private void OnCollisionEnter(Collision col)
    {
        //地面に触れたら初期化2
        if (col.gameObject.tag == "effect")
        {
            rb.velocity = new Vector3(10f, 10f, 0f);
        }
        //デビルふーちゃんにあたったら初期化3
        if (col.gameObject.tag == "devilfoo")
        {
            rb.velocity = new Vector3(10f, 10f, 0f);
            transform.position = new Vector3(8.0f, 0.0f, 0.0f);
        }
    }
}
