/*
 * Basic enemy that turns toward the player, moves forward at 10 units per second and passes its
 * distance to the animator. A bullet trigger kills it at once. A "Typhoon" trigger knocks it
 * backward and upward and delays death by half a second. Each kill lowers GM.Score, which counts
 * the kills still needed, and EnemySpawn.EnemyCount, which frees a spawn slot. Die then plays the
 * beat sound and swaps the enemy for an explosion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class EnemyMove : MonoBehaviour
{
    Transform player;
    Animator anim;
    public float distant;

    public GameObject explosion;
    GameObject beat;

    float timer;
    private bool Dying = false;
    private float deathTime = 0.0f;

    void Start()
    {
        beat = GameObject.FindGameObjectWithTag("BeatSE");
        player = GameObject.FindGameObjectWithTag("Player").transform;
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
        Quaternion targetRot = Quaternion.LookRotation(player.position - transform.position);
        //角度補完
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRot, Time.deltaTime*10);
        //移動
        transform.Translate(Vector3.forward * 10 * Time.deltaTime);
        //距離を計算
        distant = Vector3.Distance(transform.position, player.position);
        anim.SetFloat("Distance", distant);
    }

    private void OnTriggerEnter(Collider col)
    {
        // Dying guards both branches, so a second trigger during the death delay cannot lower
        // Score or EnemyCount again.
        if (!Dying && col.gameObject.CompareTag("Bullet"))
        {
            // A bullet hit explodes at once.
            deathTime = 0.0f;
            StartCoroutine("Die");
            Dying = true;

            if (GM.timer >= 1 && GM.Score > 0)
            {
                GM.Score--;
            }
            EnemySpawn.EnemyCount--;
        }

        if (!Dying && col.gameObject.CompareTag("Typhoon"))
        {
            //ノックバック
            gameObject.GetComponent<Rigidbody>().AddForce(-transform.forward * 2000.0f);
            gameObject.GetComponent<Rigidbody>().AddForce(transform.up * 2000.0f);
            deathTime = 0.5f;
            StartCoroutine("Die");
            Dying = true;

            if (GM.timer >= 1 && GM.Score > 0)
            {
                GM.Score--;
            }
            EnemySpawn.EnemyCount--;
        }
    }

    IEnumerator Die()
    {
        // deathTime is set before StartCoroutine, which runs up to this yield immediately, so the
        // wait uses the value chosen for this kill.
        yield return new WaitForSeconds(deathTime);

        beat.GetComponent<AudioSource>().Play();

        Instantiate(explosion, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
