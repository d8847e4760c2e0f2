/*
 * Breakable brick. On a physics collision it spawns a particle effect, reports the loss to
 * GMSmash2.instance, destroys itself and drops one candy plus, with small chance, a power-up. A
 * trigger contact from a Ball object does the same but always drops candy1 and no power-up.
 */
using UnityEngine;

public class block : MonoBehaviour {

    public GameObject brickParticle;

    public GameObject candy1;
    public GameObject candy2;
    public GameObject candy3;
    public GameObject candy4;
    public GameObject candy5;

    public GameObject division;
    public GameObject muteki;
    private int Candyslot;
    int itemslot;

    void OnCollisionEnter(Collision other)
    {
        //レンガにボールが物理衝突した時
        // エフェクトの発生
        Instantiate(brickParticle, transform.position, Quaternion.identity);
        GMSmash2.instance.DestroyBrick();
        Destroy(gameObject);
        // Destroy is deferred to the end of the frame, so the drops below still read this brick's
        // transform.
        Candyslot = Random.Range(0, 5);
        // Candyslot is 0 to 4, each candy at 1 in 5, and exactly one candy drops. itemslot has 40
        // outcomes: 0 drops division (1 in 40), while 10 and 30 both drop muteki, one turned 90
        // degrees about z, for 2 in 40.
        itemslot = Random.Range(0, 40);
        if (Candyslot == 0)
        {
            Instantiate(candy1, transform.position, transform.rotation);
        }
        if (Candyslot == 1)
        {
            Instantiate(candy2, transform.position, transform.rotation);
        }
        if (Candyslot == 2)
        {
            Instantiate(candy3, transform.position, transform.rotation);
        }
        if (Candyslot == 3)
        {
            Instantiate(candy4, transform.position, transform.rotation);
        }
        if (Candyslot == 4)
        {
            Instantiate(candy5, transform.position, transform.rotation);
        }
        if (itemslot == 0)
        {
            Instantiate(division, transform.position, transform.rotation);
        }
        if (itemslot == 10)
        {
            Instantiate(muteki, transform.position, Quaternion.Euler(0f,0f,90f));
        }
        if (itemslot == 30)
        {
            Instantiate(muteki, transform.position, transform.rotation);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Ball")
        {
            Instantiate(brickParticle, transform.position, Quaternion.identity);
            Destroy(gameObject);
            GMSmash2.instance.DestroyBrick();
            Instantiate(candy1, transform.position, transform.rotation);
        }
    }
}
