/*
 * Pins down rules that the game's features rely on: when shooter hits score, when a tie loses,
 * when the boss dies and stops hurting, paddle direction locks, the ten-entry back history, block
 * drops, the boss chest sequence and list reloads. Tests use GameTest's fresh state and set
 * statics such as the timer, score and boss HP directly to reach edge cases fast.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches the game's features rest on.</summary>
public class RulesTests : GameTest
{
    /// <summary>
    /// Fires the player's gun, then reports the new bullet touching the target, the same way
    /// ShooterTests does.
    /// </summary>
    static void Hit(string target) => Run("call Player shot.Shot", $"trigger {target} Bullet(Clone)");

    [Fact]
    public void ShooterHitsCountOnlyWithTimeLeftAndATieIsALoss()
    {
        Run("load F3Stage1", "call EnemySpawns EnemySpawn.popEnemy 0", "call EnemySpawns EnemySpawn.popEnemy 1");
        // With 0.9 s left the hit leaves the score at its starting 20, so it does not count.
        GM.timer = 0.9f;
        Hit("Enemy0(Clone)");
        Assert.Equal(20, GM.Score);
        GM.timer = 30;
        // A score of 0 with time left shows GameClear, but a score of 0 when the timer reaches 0
        // shows GameOver instead.
        GM.Score = 0;
        Hit("Enemy1(Clone)");
        Assert.Equal(0, GM.Score);
        Assert.True(Obj("GameClear").activeSelf);
        Run("load F3Stage1");
        GM.Score = 0;
        GM.timer = 0;
        Run("wait 0.1");
        Assert.Equal((true, false), (Obj("GameOver").activeSelf, Obj("GameClear").activeSelf));
    }

    [Fact]
    public void BossDiesOnlyOnTheHitAfterZeroAndStopsHurting()
    {
        Run("load F3FinalStage", "call EnemySpawns EnemySpawn.popEnemy 0");
        // From 1 HP one hit brings the boss to 0, yet it is still there 2.1 s later, so reaching
        // zero alone does not kill it.
        BossEnemy.BossHP = 1;
        Hit("Boss");
        Run("wait 2.1");
        Assert.Equal((0, 1), (BossEnemy.BossHP, Count("Boss")));
        Run("load F3FinalStage", "call EnemySpawns EnemySpawn.popEnemy 0");
        (BossEnemy.BossHP, GM.timer) = (0, 0.5f);
        Hit("Boss");
        Run("wait 2.1");
        Assert.Equal(1, Count("Boss"));
        Run("trigger Player Enemy0(Clone)");
        Assert.Equal(5, PlayerMovement.LifePoint);
    }

    [Fact]
    public void PaddleDirectionsExcludeEachOther()
    {
        // Once right is held, a later left is ignored; after rightUp, the typhoon button blocks
        // left until about a second has passed.
        Run("load stage1", "call Paddle Paddle.right", "call Paddle Paddle.left");
        var paddle = Get<Paddle>("Paddle");
        Assert.Equal((true, false), (paddle.rightFlag, paddle.leftFlag));
        Run("call Paddle Paddle.rightUp", "call Paddle Paddle.typhoonbutton", "call Paddle Paddle.left");
        Assert.False(paddle.leftFlag);
        Run("wait 1", "call Paddle Paddle.left");
        Assert.True(paddle.leftFlag);
    }

    [Fact]
    public void BackWrapsRoundTheRingOfTen()
    {
        SceneMaster.TransBool = false;
        Run("load main");
        // Five Menu and Home round trips make ten navigations, matching the ten slots installed by
        // the base constructor, so the backs that follow read the history after its index has
        // wrapped.
        for (int i = 0; i < 5; i++) Run("call Canvas SceneMaster.Menu", "call Canvas/List SceneMaster.Home");
        Run("call Canvas SceneMaster.BackScene");
        Assert.Equal("ShopList2", Scene);
        Run("call Canvas/List SceneMaster.BackScene");
        Assert.Equal(("main", 0), (Scene, Engine.Errors));
    }

    [Fact]
    public void TriggerHitOnABlockAlwaysDropsCandy1()
    {
        Run("load stage1");
        // Five trigger hits give five Candy1 drops with the brick count still at 20.
        for (int i = 0; i < 5; i++) Run("trigger block Ball");
        Assert.Equal(5, Count("Candy1(Clone)"));
        Assert.Equal(20, Get<GMSmash2>("GM").bricks);
    }

    [Fact]
    public void BossChestFollowsTheHitCount()
    {
        Run("load stage5");
        var shown = Enumerable.Range(0, 7).Select(_ =>
        {
            // Skip(2) drops DevilFoo's own transform and the first one under it, and Single
            // requires exactly one chest to remain after each hit.
            Run("collide Ball DevilFoo", "wait 1");
            return Obj("DevilFoo").GetComponentsInChildren<Transform>().Skip(2).Single().name;
        });
        // Expected chest after each of seven hits in a row.
        Assert.Equal(new[] { "Chest3", "Chest4", "Chest1", "Chest1", "Chest1", "Chest2", "Chest3" }, shown);
    }

    [Fact]
    public void ReloadingAListKeepsOneCopyOfTheRows()
    {
        // Loading the same list twice must keep three rows and two buttons, not add a second copy.
        Run("load ShopList2", "load ShopList2");
        Assert.Equal(3, CSVReader.csvDatas.Count);
        Assert.Equal(2, Count("HorizontalNode(Clone)"));
    }
}
