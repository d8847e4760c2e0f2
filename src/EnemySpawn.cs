/*
 * Spawns enemies at four spawn points that Start finds by scene path. popEnemy places each enemy
 * at a random offset around its point. EnemyCount is shared static state: popEnemy raises it,
 * EnemyMove lowers it on each kill, and GM resets it.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemySpawn : MonoBehaviour
{
    public static int EnemyCount = 0;

    public Transform[] Spawns = new Transform[4];
    public GameObject[] Enemy = new GameObject[4];

    void Start()
    {
        Spawns[0] = GameObject.Find("/EnemySpawns/EnemySpawn0").transform;
        Spawns[1] = GameObject.Find("/EnemySpawns/EnemySpawn1").transform;
        Spawns[2] = GameObject.Find("/EnemySpawns/EnemySpawn2").transform;
        Spawns[3] = GameObject.Find("/EnemySpawns/EnemySpawn3").transform;
    }

    public void popEnemy(int Num) 
    {
        // Keeps at most 9 live enemies and stops spawning once GM.timer runs out. Num indexes both
        // arrays, so it must be 0 to 3.
        if (EnemyCount < 9 && GM.timer > 0)
        {
            GameObject enemy = Instantiate(Enemy[Num]);
            // Integer Random.Range excludes its upper bound, so each offset runs from -30 to 29.
            enemy.transform.position = Spawns[Num].position + new Vector3(Random.Range(-30, 30), 0, Random.Range(-30, 30));
            EnemyCount++;
        }    
    }
}
