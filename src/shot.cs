/*
 * Fires balls. Shot spawns Ball at the spawn point's position and rotation, pushes it with force
 * 1500 along this object's forward and 50 downward, and plays Fire. PlayerMovement calls Shot
 * directly when aiming, and the space key schedules a shot 0.5 seconds later.
 */
using UnityEngine;

public class shot : MonoBehaviour
{
    public GameObject Ball;
    public Transform spawn;
    public AudioSource Fire;

    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetKeyDown("space"))
        {
            Invoke("Shot", 0.5f);
        }
    }

    public void Shot()
    {
        GameObject newBall;
        newBall = Instantiate(Ball);
        newBall.transform.position = spawn.position;
        newBall.transform.rotation = spawn.rotation;
        newBall.GetComponent<Rigidbody>().AddForce(transform.forward * 1500);
        newBall.GetComponent<Rigidbody>().AddForce(-transform.up * 50);

        Fire.Play();
    }
}
