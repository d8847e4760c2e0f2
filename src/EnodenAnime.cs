/*
 * Moves its object 0.8 units along its local x axis every frame. When its world z passes -250 or
 * 350, it jumps to a fixed point at the same height and turns 180 degrees.
 */
using UnityEngine;

public class EnodenAnime : MonoBehaviour
{
    float MoveSpeed;
    void Start()
    {
        MoveSpeed = 0.8f;
    }

    void Update()
    {
        transform.Translate(MoveSpeed, 0, 0);

        if(transform.position.z < -250.0f)
        {
            transform.position = new Vector3(160.0f, transform.position.y, -230.0f);
            MoveSpeed = -0.8f;
            transform.Rotate(0, 180.0f, 0);
        }

        if(transform.position.z > 350.0f)
        {
            transform.position = new Vector3(73.3f, transform.position.y, 280.0f);
            MoveSpeed = -0.8f;
            transform.Rotate(0, 180.0f, 0);
        }
    }
}
