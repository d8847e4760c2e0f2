/*
 * Runs a stage. Start reads the scene name to set the time limit, the kill target in Score, the
 * spawn interval and the next scene. For the first 3.5 seconds the introduction shows and the
 * clock is held. After that, Update counts down, refreshes the UI, checks for an outcome and
 * spawns an enemy whenever Respawn passes EnemyInterval. Score, timer and GameClearFlag are static
 * and shared with the enemy, spawner and player scripts. Once GameClearFlag is set, the countdown
 * stops and time slows to a halt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GM : MonoBehaviour
{
    public static int Score;
    /// <summary>
    /// Static and read by BossEnemy, EnemyMove and EnemySpawn. In scenes other than the five named
    /// stages it keeps whatever value it last had.
    /// </summary>
    public static float timer = 45;

    string NextSceneName;

    public bool GameStop;
    private float EnemyInterval = 1f;

    /// <summary>
    /// Once set, the countdown stops, the slowdown runs, and GameEndCheck reports no second
    /// outcome.
    /// </summary>
    public static bool GameClearFlag = false;
    private float SlowDownTime;

    private float Respawn;
    private int SpawnNum;
    private EnemySpawn pop;

    GameObject TimerText;
    GameObject GameOverText;
    GameObject GameClear;
    GameObject ConUI;
    GameObject BossHPSllider;
    GameObject ScoreText;

    GameObject LastScoreText;

    GameObject TimeLimit;
    GameObject GoalScore;

    private bool Introduce = true;

    GameObject EndCamera;

    void Start()
    {
        // Statics and timeScale persist across scene loads, so the slowdown and flags from a
        // previous round are undone here.
        Time.timeScale = 1f;
        GameClearFlag = false;
        BossEnemy.BossHP = 30;
        ConUI = GameObject.Find("ConUI");
        GameOverText = GameObject.Find("GameOver");
        GameClear = GameObject.Find("GameClear");
        TimerText = GameObject.Find("TimerText");
        ScoreText = GameObject.Find("ScoreText");
        BossHPSllider = GameObject.Find("BossHPSllider");
        LastScoreText = GameObject.Find("/Canvas/GameOver/LastScore");

        TimeLimit = GameObject.Find("/Canvas/Introduction/TimeLimit");
        GoalScore = GameObject.Find("/Canvas/Introduction/GoalScore");

        pop = GameObject.Find("EnemySpawns").GetComponent<EnemySpawn>();

        ConUI.SetActive(true);
        GameClear.SetActive(false);
        GameOverText.SetActive(false);

        //ステージ1--------------------------------
        if (SceneManager.GetActiveScene().name == "F3Stage1")
        {
            timer = 45;
            Score = 20;
            EnemyInterval = 1.0f;
            NextSceneName = "F3Stage2";
        }

        //ステージ2--------------------------------
        else if (SceneManager.GetActiveScene().name == "F3Stage2")
        {
            timer = 35;
            Score = 20;
            EnemyInterval = 1.0f;
            NextSceneName = "F3Stage3";
        }

        //ステージ3--------------------------------
        else if (SceneManager.GetActiveScene().name == "F3Stage3")
        {
            timer = 30;
            Score = 25;
            EnemyInterval = 0.5f;
            NextSceneName = "F3Stage4";
        }

        //ステージ4--------------------------------
        else if (SceneManager.GetActiveScene().name == "F3Stage4")
        {
            timer = 30;
            Score = 10;
            EnemyInterval = 2f;
            NextSceneName = "F3FinalStage";
        }
        //----------------------------------------
        GoalScore.GetComponent<Text>().text = Score.ToString();

        //ラスボスステージ
        if (SceneManager.GetActiveScene().name == "F3FinalStage")
        {
            timer = 60;
            Score = 1000;
            BossEnemy.BossHP = 25;
            EnemyInterval = 1.5f;
            GoalScore.GetComponent<Text>().text = "デビルふーちゃんをたおそう!";
            EndCamera = GameObject.FindGameObjectWithTag("EndCamera");
            // Stays hidden until GameEndCheck sees BossHP reach 0.
            EndCamera.SetActive(false);
        }

        TimeLimit.GetComponent<Text>().text = ((int)(timer)).ToString();

        EnemySpawn.EnemyCount = 0;
        GameOverText.SetActive(false);

        TimerText.GetComponent<Text>().text = ((int)(timer)).ToString();
        StartCoroutine(WateIntroduction());
    }

    IEnumerator WateIntroduction()
    {
        yield return new WaitForSeconds(3.5f);
        Introduce = false;
    }

    void Update()
    {
        if (GameClearFlag)
        {
            SlowDownTime += Time.deltaTime;
            // Lerp clamps its factor to 0..1, so timeScale is 0 once SlowDownTime reaches 1.
            // Because deltaTime is scaled, each frame adds less as time slows.
            Time.timeScale = Mathf.Lerp(1f, 0f, SlowDownTime);
        }

        //導入秒数に入ったら、タイマーが減る
        if (!Introduce && !GameClearFlag)
        {
            timer -= Time.deltaTime;
            Respawn += Time.deltaTime;
        }

        // The int cast truncates toward zero, so 0.9 seconds left shows 0, and so does a slightly
        // negative timer.
        TimerText.GetComponent<Text>().text = ((int)(timer)).ToString();
        //ラスボスステージの制御

        if (SceneManager.GetActiveScene().name == "F3FinalStage")
        {
            BossHPSllider.GetComponent<Slider>().value = BossEnemy.BossHP;
        }
        else
        {
            ScoreText.GetComponent<Text>().text = Score.ToString();
        }
        GameEndCheck();
        EnemyInstant();
    }

    private void EnemyInstant()
    {
        // Respawn only grows between the introduction and an outcome, so nothing spawns outside
        // that window. At most one enemy spawns per frame, and any overshoot is dropped by the
        // reset to 0.
        if (Respawn > EnemyInterval)
        {
            Respawn = 0.0f;
            // The upper bound 4 is excluded, giving spawn points 0 to 3.
            SpawnNum = Random.Range(0, 4);
            pop.popEnemy(SpawnNum);
        }
    }

    private void GameEndCheck()
    {
        // Game over is checked first. If time runs out and Score hits 0 in the same frame, game
        // over wins because the flag blocks the clear check.
        if (timer <= 0 || PlayerMovement.LifePoint <= 0)
        {
            if (!GameClearFlag)
            {
                GameOver();
                GameClearFlag = true;
            }
        }

        if (Score <= 0 && !GameClearFlag)
        {
            GameClearFunc();
            GameClearFlag = true;
        }

        // On other stages Start resets BossHP to 30, so this only fires on the final stage, where
        // EndCamera exists. GameClearFlag is set only when GameEnd finishes, so this branch keeps
        // running every frame during the three-second wait.
        if(BossEnemy.BossHP <= 0 && !GameClearFlag)
        {
            EndCamera.SetActive(true);
            StartCoroutine("GameEnd");
        }
    }

    public void RetryButton()
    {
        GameClearFlag = false;
        // LoadScene takes effect on the next frame, so the lines below still act on the current
        // scene. The reloaded scene's Start repeats the full setup.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        GameOverText.SetActive(false);
        ConUI.SetActive(true);
        EnemySpawn.EnemyCount = 0;
    }

    public void TitleButton()
    {
        SceneManager.LoadScene("F3GameTitle");
    }

    public void NextStageButton()
    {
        SceneManager.LoadScene(NextSceneName);
    }

    void GameOver()
    {
        GameOverText.SetActive(true);
    }

    void GameClearFunc()
    {
        GameClear.SetActive(true);
    }

    IEnumerator GameEnd()
    {
        yield return new WaitForSeconds(3.0f);
        // Setting the flag stops the countdown, starts the slowdown in Update and stops
        // GameEndCheck from entering the boss branch again.
        GameClearFlag = true;
        Invoke("GoEnding", 0.5f);
    }
    void GoEnding()
    {
        SceneManager.LoadScene("EndScene");
    }
}
