/*
 * Boss that chases the player through its NavMeshAgent every frame and passes the remaining
 * distance to the animator's "Distance" parameter. Each bullet trigger plays the damage sound,
 * holds the Damage animation for half a second and lowers the static BossHP that GM watches. A hit
 * that arrives once BossHP is already 0 starts Die, which stops the chase, waits two seconds, then
 * plays the beat sound and replaces the boss with an explosion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class BossEnemy : MonoBehaviour
{
    /// <summary>
    /// Static, so the value survives scene loads. GameTutorial and GM reset it to 30, and GM sets it
    /// to 25 on the final stage.
    /// </summary>
    public static int BossHP = 30;
    Transform player;
    NavMeshAgent nav;
    Animator anim;
    public float distant;

    public GameObject explosion;
    GameObject beat;
    GameObject damageSE;

    float timer;
    private bool Dying = false;

    void Start()
    {
        beat = GameObject.FindGameObjectWithTag("BeatBossSE");
        damageSE = GameObject.FindGameObjectWithTag("DamageSE");
        player = GameObject.FindGameObjectWithTag("Player").transform;
        nav = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        timer -= Time.deltaTime;
        if (!Dying)
        {
            EnemyMoveNav();
        }
    }

    private void EnemyMoveNav()
    {
        //移動
        nav.SetDestination(player.position);
        distant = Vector3.Distance(transform.position, player.position);
        anim.SetFloat("Distance", distant);
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Bullet"))
        {
            damageSE.GetComponent<AudioSource>().Play();
            anim.SetBool("Damage", true);
            StartCoroutine("Damage");

            // The death check runs before the decrement. The hit that takes BossHP from 1 to 0
            // only lowers it, and the following hit starts Die. Both checks ignore hits while
            // GM.timer is below 1.
            if (GM.timer >= 1 && BossHP <= 0 && !Dying)
            {
                StartCoroutine("Die");
                Dying = true;
                anim.SetBool("Die", true);
            }
            if(GM.timer >= 1 && BossHP > 0)
            {
                BossHP--;
            }
        }
    }

    IEnumerator Die()
    {
        // Leaves two seconds for the death animation before the explosion appears and the boss is
        // destroyed.
        yield return new WaitForSeconds(2);

        beat.GetComponent<AudioSource>().Play();

        Instantiate(explosion, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }

    IEnumerator Damage()
    {
        yield return new WaitForSeconds(0.5f);
        anim.SetBool("Damage", false);
    }
}
