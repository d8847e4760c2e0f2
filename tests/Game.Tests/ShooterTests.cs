/*
 * Plays through the shooter stages by command and checks their timing, movement, firing, enemies,
 * damage, clear and fail states, the boss fight and the scenery. Stages show an introduction with
 * the time limit and goal, then count down while the score counts down from the goal with each
 * kill. Hit fires a bullet from the player and reports its contact, and static counters such as
 * GM.Score, GM.timer, EnemySpawn.EnemyCount, BossHP and LifePoint are read or set directly between
 * commands.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class ShooterTests : GameTest
{
    static GameObject[] Enemies => Tagged("Enemy");
    static Rigidbody Body(string path) => Get<Rigidbody>(path);
    static int Plays(string se) => Get<AudioSource>(se).plays;

    /// <summary>A bullet from the player's own gun, then its contact with the target.</summary>
    static void Hit(string target) => Run("call Player shot.Shot", $"trigger {target} Bullet(Clone)");

    [Fact]
    public void TitleResetsAndTogglesTheHowTo()
    {
        // Loading the title must undo a zero boss HP and a slowed time scale, and start with the
        // how-to panel hidden.
        BossEnemy.BossHP = 0;
        Time.timeScale = 0.3f;
        Run("load F3GameTitle");
        Assert.Equal((30, 1f, false), (BossEnemy.BossHP, Time.timeScale, Obj("Pannel").activeSelf));
        Run("call Canvas GameTutorial.SwitchIntroduction");
        Assert.True(Obj("Pannel").activeSelf);
        Run("call Canvas GameTutorial.SwitchIntroduction");
        Assert.False(Obj("Pannel").activeSelf);
    }

    [Fact]
    public void EachStageShowsItsLimitAndGoalThenRuns()
    {
        // Each entry is stage, time limit and goal; the final stage has no goal and sets BossHP to
        // 25, which the check after the loop relies on.
        foreach (var (stage, limit, goal) in new[] { ("F3Stage1", "45", "20"), ("F3Stage2", "35", "20"), ("F3Stage3", "30", "25"), ("F3Stage4", "30", "10"), ("F3FinalStage", "60", null) })
        {
            Run("load " + stage);
            Assert.Equal(limit, TextOf("Canvas/Introduction/TimeLimit"));
            if (goal != null) Assert.Equal((goal, goal), (TextOf("GoalScore"), TextOf("ScoreText")));
            // At 3.3 s the introduction is still up and the timer shows the full limit; 1.2 s
            // later it is gone and one second has been counted, e.g. 45 becomes 44.
            Run("wait 3.3");
            Assert.Equal(limit, TextOf("TimerText"));
            Assert.NotNull(Obj("Introduction"));
            Run("wait 1.2");
            Assert.Null(Obj("Introduction"));
            Assert.Equal((int.Parse(limit) - 1).ToString(), TextOf("TimerText"));
        }
        Assert.Equal(25, BossEnemy.BossHP);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void EnemiesSpawnNearASpawnPointUpToNine()
    {
        Run("load F3Stage3", "wait 3.5");
        // Steps up to 90 frames until the first enemy appears, then requires it within 30 units in
        // x and z of a spawn point and at the same height.
        for (int i = 0; i < 90 && Enemies.Length == 0; i++) Engine.Frame();
        var spawns = Engine.Find("EnemySpawns").Single().GetComponentsInChildren<Transform>().Skip(1).Select(t => t.position);
        var at = Enemies[0].transform.position;
        Assert.Contains(spawns, s => System.Math.Abs(at.x - s.x) <= 30 && System.Math.Abs(at.z - s.z) <= 30 && at.y == s.y);
        Run("wait 2");
        // Enemies keep spawning to four or five after 2 s more and stop at nine.
        Assert.InRange(Enemies.Length, 4, 5);
        Run("wait 5");
        Assert.Equal(9, Enemies.Length);
        Hit(Enemies[0].name);
        // After one kill, the timer set almost to zero stops any respawn, so the count stays at
        // eight.
        GM.timer = 0.01f;
        Run("wait 3");
        Assert.Equal(8, Enemies.Length);
    }

    [Fact]
    public void PlayerMovesAndShoots()
    {
        Run("load F3Stage1", "stick Horizontal 1", "wait 0.1");
        // A stick input of 1 gives a velocity of 30 on z; adding the axis input of 1 changes it to
        // 20 on x and 20 on z.
        Assert.Equal(new Vector3(0, 0, 30), Body("Player").velocity);
        Run("axis Horizontal 1", "wait 0.1");
        Assert.Equal(new Vector3(20, 0, 20), Body("Player").velocity);
        Run("stick Horizontal 0", "axis Horizontal 0", "stick RotateVertical 1", "wait 1");
        Assert.Equal(90, Obj("Player").transform.rotation.eulerAngles.y, 2);
        // Turning with the right stick for one second rotates the player to 90 degrees and fires
        // three bullets along the new facing.
        Assert.Equal(3, Count("Bullet(Clone)"));
        Assert.Equal(new Vector3(30, -1, 0), Body("Bullet(Clone)").velocity);
        Run("stick RotateVertical 0", "wait 0.1", "key space down", "wait 0.4");
        // After space is pressed, a fourth bullet appears only between 0.4 s and 0.6 s.
        Assert.Equal(3, Count("Bullet(Clone)"));
        Run("wait 0.2");
        Assert.Equal(4, Count("Bullet(Clone)"));
        // A bullet touching the ground is removed and leaves a hit effect that lasts under 1.1 s;
        // the other bullets are gone within about 5 s.
        Run("trigger Bullet(Clone) Ground");
        Assert.Equal((3, 1), (Count("Bullet(Clone)"), Count("HitEffect(Clone)")));
        Run("wait 1.1");
        Assert.Equal(0, Count("HitEffect(Clone)"));
        Run("wait 4");
        Assert.Equal((0, 0), (Count("Bullet(Clone)"), Count("HitEffect(Clone)")));
    }

    [Fact]
    public void EnemiesChaseAndDieOnBulletsAndTyphoons()
    {
        Run("load F3Stage1", "call EnemySpawns EnemySpawn.popEnemy 0", "call EnemySpawns EnemySpawn.popEnemy 1");
        float before = Vector3.Distance(Obj("Enemy0(Clone)").transform.position, Vector3.zero);
        Run("wait 1");
        // In one second the enemy closes its distance to the origin by 10.
        Assert.Equal(before - 10, Get<EnemyMove>("Enemy0(Clone)").distant, 0);
        Hit("Enemy0(Clone)");
        // A kill lowers the score from 20 to 19, leaves one enemy in the count, plays the beat
        // sound once and replaces the enemy with an explosion.
        Assert.Equal((19, 1, 1), (GM.Score, EnemySpawn.EnemyCount, Plays("BeatSE")));
        Assert.Equal((0, 1), (Count("Enemy0(Clone)"), Count("Explosion(Clone)")));
        Run("call Player PlayerMovement.Typhoon", "trigger Enemy1(Clone) TyphoonEffect");
        // The typhoon launches the enemy upward; shooting it still counts, but it is only removed
        // within the next 0.5 s.
        Assert.True(Body("Enemy1(Clone)").velocity.y > 0);
        Hit("Enemy1(Clone)");
        Assert.Equal((18, 0), (GM.Score, EnemySpawn.EnemyCount));
        Run("wait 0.5");
        Assert.Equal(0, Count("Enemy1(Clone)"));
    }

    [Fact]
    public void TyphoonShowsForALittleWhile()
    {
        Run("load F3Stage1", "call Player PlayerMovement.Typhoon");
        // The effect object and the Typhoon animator flag are set together and both are cleared
        // within 0.8 s.
        Assert.True(Obj("TyphoonEffect").activeSelf && Get<Animator>("Player").parameters["Typhoon"] is true);
        Run("wait 0.8");
        Assert.False(Obj("TyphoonEffect").activeSelf || Get<Animator>("Player").parameters["Typhoon"] is true);
    }

    [Fact]
    public void EnemiesCostHeartsUntilThePlayerDies()
    {
        // Two contacts in a row cost one heart, so a contact right after a hit does nothing;
        // spaced 0.4 s apart, four more take the player from 4 to 0.
        Run("load F3Stage1", "call EnemySpawns EnemySpawn.popEnemy 2", "trigger Player Enemy2(Clone)", "trigger Player Enemy2(Clone)");
        Assert.Equal((4, 4, 1), (PlayerMovement.LifePoint, Obj("HPGage").transform.childCount, Plays("DamageSE")));
        for (int i = 0; i < 4; i++) Run("wait 0.4", "trigger Player Enemy2(Clone)");
        Assert.Equal((0, 1), (PlayerMovement.LifePoint, Plays("DeathSE")));
        Assert.True(Get<Animator>("Player").parameters["Die"] is true);
        Assert.True(Obj("GameOver").activeSelf);
    }

    [Fact]
    public void ClearOrOverSlowsTimeAndButtonsMoveOn()
    {
        Run("load F3Stage4", "call EnemySpawns EnemySpawn.popEnemy 0");
        // On stage 4 the score starts at 1, so a single kill clears it.
        GM.Score = 1;
        Hit("Enemy0(Clone)");
        Assert.Equal((true, false), (Obj("GameClear").activeSelf, Obj("GameOver").activeSelf));
        Run("wait 1");
        // A second after the clear, time runs slower, between 0.1 and 0.6 of normal.
        Assert.InRange(Time.timeScale, 0.1f, 0.6f);
        Run("call GM GM.NextStageButton");
        Assert.Equal("F3FinalStage", Scene);
        Run("load F3Stage2");
        GM.timer = 0.5f;
        // With 0.5 s on the timer, 4.1 s later the stage has failed rather than cleared.
        Run("wait 4.1");
        Assert.Equal((false, true), (Obj("GameClear").activeSelf, Obj("GameOver").activeSelf));
        Run("call GM GM.RetryButton", "wait 0.1");
        // Retry must reload the stage at normal speed with the clear flag reset.
        Assert.Equal(("F3Stage2", 1f, false), (Scene, Time.timeScale, GM.GameClearFlag));
        Run("call GM GM.TitleButton");
        Assert.Equal("F3GameTitle", Scene);
    }

    [Fact]
    public void BossLosesHpPerBulletDiesAndTheEndingOpens()
    {
        Run("load F3FinalStage", "wait 3.6");
        // 3.6 s into the final stage the boss is heading for the origin, and the ending camera is
        // still off.
        Assert.Equal(new Vector3(0, 0, 0), Get<NavMeshAgent>("Boss").destination);
        Assert.False(Obj("EndCamera").activeSelf);
        // With 25 HP, 24 hits leave one and the slider reads 1; the 25th sets it to 0 and turns on
        // the ending camera.
        for (int i = 0; i < 24; i++) Hit("Boss");
        Assert.Equal(1, Get<Slider>("BossHPSllider").value);
        Hit("Boss");
        Assert.Equal(0, Get<Slider>("BossHPSllider").value);
        Assert.True(Obj("EndCamera").activeSelf);
        // Only the next hit destroys the boss, leaving one explosion, and about 4 s after that the
        // ending scene opens.
        Hit("Boss");
        Run("wait 2");
        Assert.Equal((0, 1), (Count("Boss"), Count("Explosion(Clone)")));
        Run("wait 2");
        Assert.Equal("EndScene", Scene);
        Run("load F3Stage1");
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void TrainShuttlesAndWaterScrolls()
    {
        Run("load F3Stage1", "wait 1");
        // Expected train positions after 1, 11 and 21 s show it moving out along z, across to x =
        // 160, then back to positive z.
        Assert.Equal(-0.8f * 31, Obj("Enoden").transform.position.z, 2);
        Run("wait 10");
        Assert.Equal(160, Obj("Enoden").transform.position.x, 2);
        Run("wait 10");
        Assert.True(Obj("Enoden").transform.position.z > 0);
        var water = Get<WaterFlow>("Water");
        // Water texture offsets must equal each flow vector times elapsed time, so they grow
        // linearly.
        Assert.Equal(water.MainFlow.x * Time.time, water.waterMaterial.offsets["_MainTex"].x, 4);
        Assert.Equal(water.DetailFlow.y * Time.time, water.waterMaterial.offsets["_DetailAlbedoMap"].y, 4);
    }
}
