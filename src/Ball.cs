/*
 * Launches a ball on request and keeps it bouncing. BallStart only raises StartFlag; the next
 * Update detaches the ball from its parent, hands it to physics and gives it velocity (10, 10, 0).
 * Collisions with "effect" or "devilfoo" objects restore that same velocity, and the latter also
 * moves the ball back to (8, 0, 0).
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Ball : MonoBehaviour
{
    public float ballIntialVelocity = 600f;
    private GameObject balldirector;
    public bool StartFlag = false;

    private Rigidbody rb;
    private bool ballInplay = false;

    private GameObject parent;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
        balldirector = GameObject.Find("GM");
    }

    void Update()
    {
        // ballInplay is never cleared here, so this launch block runs at most once per ball.
        if (StartFlag && !ballInplay)
        {
            // 親を解消する
            transform.parent = null;
            // ボールが打ち出されている状態にする
            ballInplay = true;
            StartFlag = false;
            rb.isKinematic = false;
            // ボールを打ち出す
            rb.velocity = new Vector3(10f, 10f, 0f);
        }
    }

    public void BallStart()
    {
        StartFlag = true;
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
