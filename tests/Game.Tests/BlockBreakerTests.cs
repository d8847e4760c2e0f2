/*
 * Plays the block-breaking game's scenes through command strings given to Run (load, call, wait,
 * key, collide, trigger) and then checks positions, rotations, active states, UI texts, clone
 * counts and the time scale. Gm and Board look their objects up again on each use, so they follow
 * a manager or board replaced during a test. Expected vectors compare through Vector3.Equals,
 * which accepts a distance below 1e-5, and Euler angles come back rounded to three decimals, so
 * values such as 60 can match exactly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BlockBreakerTests : GameTest
{
    static GMSmash2 Gm => Get<GMSmash2>("GM");
    /// <summary>
    /// Single fails the test unless exactly one parentless object whose name starts with Board is
    /// listed, so a replaced board that lingers beside its successor is caught as well.
    /// </summary>
    static GameObject Board => Engine.Objects.Single(g => g.name.StartsWith("Board") && g.transform.parent == null);
    /// <summary>
    /// Reports a contact of other with the object at path, as a trigger unless told otherwise, and
    /// runs one frame before the caller asserts.
    /// </summary>
    static void Touch(string path, GameObject other, bool trigger = true) { Engine.Contact(Obj(path), other, trigger); Engine.Frame(); }

    [Fact]
    public void StageStartsWithTheFirstBoardAndCountsDown()
    {
        Run("load stage1");
        Assert.Equal(("Board0(Clone)", new Vector3(0, 3, 0)), (Board.name, Board.transform.position));
        Assert.Equal(new[] { "×10", "40", "×0", "×3" }, new[] { "RemainCandy", "Countdown", "Score", "Lives" }.Select(TextOf));
        Run("call GM GMSmash2.Gamestart", "wait 2");
        Assert.Equal("37", TextOf("Countdown"));
        Run("wait 3");
        Assert.False(Obj("gamestop").activeSelf);
        Run("call Paddle/Ball Ball.BallStart");
        var ball = Obj("Ball");
        Assert.Equal((null, false, new Vector3(10, 10, 0)), (ball.transform.parent, ball.GetComponent<Rigidbody>().isKinematic, ball.GetComponent<Rigidbody>().velocity));
    }

    [Fact]
    public void PaddleMovesWithinBoundsAndThrowsOneTyphoon()
    {
        Run("load stage1", "call Paddle Paddle.right", "wait 1");
        // 31 steps of 0.25 give 7.75 on x, and the y angle of 300 is a 60 degree turn the other
        // way, because a negative angle is wrapped by adding 360.
        Assert.Equal(0.25f * 31, Obj("Paddle").transform.position.x, 3);
        Assert.Equal(300, Obj("Paddle").transform.rotation.eulerAngles.y, 1);
        Run("call Paddle Paddle.rightUp", "key A down", "wait 10");
        Assert.Equal((-13.5f, 60f), (Obj("Paddle").transform.position.x, Obj("Paddle").transform.rotation.eulerAngles.y));
        Run("key A up", "wait 0.1");
        Assert.Equal(Quaternion.identity.eulerAngles, Obj("Paddle").transform.rotation.eulerAngles);
        Run("call Paddle Paddle.typhoonbutton", "wait 0.9");
        Assert.Equal(1, Count("Typhoon(Clone)"));
        // W pressed 1.4 s after the button must not leave two typhoons: the count 0.9 s later is
        // still 1.
        Run("wait 0.5", "key W down", "wait 0.9");
        Assert.Equal(1, Count("Typhoon(Clone)"));
    }

    [Fact]
    public void BallBreaksBlocksAndAnEmptiedBoardIsReplaced()
    {
        Run("load stage1", "collide Ball block");
        Assert.Equal(24, Gm.bricks);
        Assert.Equal(24, Board.transform.childCount);
        Assert.Equal(1, Count("BrickParticle(Clone)"));
        Assert.Single(Tagged("candy1"));
        // Each round makes the block about to be hit the last one counted, so each of the 30 hits
        // exercises a board replacement whose child count must match the manager's brick count.
        for (int i = 0; i < 30; i++)
        {
            Gm.bricks = 1;
            Run("collide Ball block");
            Assert.Equal(Board.transform.childCount, Gm.bricks);
        }
    }

    [Fact]
    public void PickUpsCountCandiesGiveBallsBlinkAndLives()
    {
        Run("load stage1", "collide Ball block");
        Touch("Paddle", Tagged("candy1")[0]);
        Assert.Equal(("×9", "×1"), (TextOf("RemainCandy"), TextOf("Score")));
        // A fresh copy of the block's division drop must spawn one yellow ball, and the muteki
        // copy must keep Muteki shown at 9.8 s and hidden by 10.1 s.
        Touch("Paddle", Object.Instantiate(Get<block>("block").division));
        Assert.Equal(1, Count("YellowBall(Clone)"));
        Touch("Paddle", Object.Instantiate(Get<block>("block").muteki));
        Run("wait 9.8");
        Assert.True(Obj("Muteki").activeSelf);
        Run("wait 0.3");
        Assert.False(Obj("Muteki").activeSelf);
        Assert.False(Obj("NextStageWindow").activeSelf);
        Gm.candy1 = 1;
        Run("call GM GMSmash2.GetCandy1", "wait 0.6");
        Assert.True(Obj("NextStageWindow").activeSelf);
        Assert.Null(Obj("Ball"));
        Run("load Endless");
        // In Endless, 99 candies leave lives at 3 and open no window; the 100th raises lives to 4.
        for (int i = 0; i < 99; i++) Gm.GetCandy1();
        Run("wait 1");
        Assert.Equal((3, false), (Gm.lives, Obj("NextStageWindow").activeSelf));
        Gm.GetCandy1();
        Assert.Equal(4, Gm.lives);
    }

    [Fact]
    public void BallOnPaddleCostsALifeAndBothComeBack()
    {
        // The ball touching the paddle costs a life (×3 to ×2), leaves one death effect and
        // removes the yellow ball Getitem1 added; paddle and ball come back within 2 s at (0,
        // -6.5, 0) and (10, 0, 0).
        Run("load stage1", "call GM GMSmash2.Getitem1", "trigger Paddle Ball");
        Assert.Equal(("×2", 1, 0), (TextOf("Lives"), Count("DeathParticles(Clone)"), Count("YellowBall(Clone)")));
        Assert.False(Obj("Paddle").activeSelf || Obj("Ball").activeSelf);
        Run("wait 2");
        Assert.True(Obj("Paddle").activeSelf && Obj("Ball").activeSelf);
        Assert.Equal((new Vector3(0, -6.5f, 0), new Vector3(10, 0, 0)), (Obj("Paddle").transform.position, Obj("Ball").transform.position));
        Run("load Endless");
        Gm.lives = 1;
        Run("trigger Paddle Ball");
        Assert.True(Obj("DeathWindow").activeSelf);
        Assert.Equal(0.2f, Time.timeScale);
    }

    [Fact]
    public void TimeUpSlowsTimeAndOpensTheWindow()
    {
        Run("load stage1");
        // Half a second of countdown runs out within 0.6 s and slows time to 0.2, and the time-up
        // window follows within another 0.5 s with the countdown text hidden.
        Gm.countdown = 0.5f;
        Run("call GM GMSmash2.Gamestart", "wait 0.6");
        Assert.Equal(0.2f, Time.timeScale);
        Run("wait 0.5");
        Assert.True(Obj("TimeUpWindow").activeSelf);
        Assert.False(Obj("Countdown").activeSelf);
    }

    [Fact]
    public void PauseStopsTimeAndResumes()
    {
        Run("load stage1", "call GM GMSmash2.Gamestart", "call GM GMSmash2.pose", "wait 1");
        Assert.Equal((0f, true), (Time.timeScale, Obj("PoseWindow").activeSelf));
        // While paused at scale 0 the countdown must not change across a second; after removepose
        // it runs again at scale 1.
        float left = Gm.countdown;
        Run("wait 1");
        Assert.Equal(left, Gm.countdown);
        Run("call GM GMSmash2.removepose", "wait 1");
        Assert.Equal((1f, false), (Time.timeScale, Obj("PoseWindow").activeSelf));
        Assert.True(Gm.countdown < left);
        Run("load GameTitle", "call Canvas Scene.pose", "wait 1");
        Assert.Equal(0, Time.timeScale);
        Run("call Canvas Scene.removepose");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MenusOpenTheirScenes()
    {
        // Each row loads stage1 afresh and calls the method on GM, so Retry must lead to Endless
        // and both Reset and Title to GameTitle.
        foreach (var (script, method, scene) in new[] {
            ("GMSmash2", "Stage1", "stage1"), ("GMSmash2", "Stage2", "stage2"), ("GMSmash2", "Stage3", "stage3"), ("GMSmash2", "Stage4", "stage4"),
            ("GMSmash2", "Stage5", "stage5"), ("GMSmash2", "Endless", "Endless"), ("GMSmash2", "Retry", "Endless"), ("GMSmash2", "Reset", "GameTitle"),
            ("GMSmash2", "Title", "GameTitle"), ("GMSmash2", "menu", "menu") })
        {
            Run("load stage1", $"call GM {script}.{method}");
            Assert.Equal(scene, Scene);
        }
        foreach (var (method, scene) in new[] { ("Endless", "Endless"), ("Stage1", "stage1"), ("Title", "GameTitle"), ("menu", "menu") })
        {
            Run("load GameTitle", $"call Canvas Scene.{method}");
            Assert.Equal(scene, Scene);
        }
        // After all these loads the orientation must still be Portrait and Engine.Errors must
        // still read 0.
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void LastBossThrowsBombsAndChangesItsChest()
    {
        Run("load stage5", "wait 8.8");
        Assert.Equal(0, Count("Bomb(Clone)"));
        Run("wait 0.3");
        Assert.Equal(1, Count("Bomb(Clone)"));
        Run("collide Ball DevilFoo");
        Assert.False(Obj("DevilFoo/Body").activeSelf);
        Run("wait 1");
        Assert.True(Obj("DevilFoo/Body").activeSelf);
        // A bomb reaching the ground is replaced by one explosion; that explosion and the block
        // particles are gone 1.1 s later, and the dropped candy within 4 s more.
        Run("collide Bomb(Clone) Ground");
        Assert.Equal((0, 1), (Count("Bomb(Clone)"), Count("Explosion(Clone)")));
        Run("collide Ball block", "wait 1.1");
        Assert.Equal((0, 0), (Count("Explosion(Clone)"), Count("BrickParticle(Clone)")));
        Run("wait 4");
        Assert.Empty(Tagged("candy1"));
    }

    [Fact]
    public void FooBlinks()
    {
        // Eyes open at 2.9 s, closed at 3.1 s and open again at 3.3 s, so a blink starts and ends
        // inside those windows.
        Run("load GameTitle", "wait 2.9");
        Assert.Equal("FooEyesOpen", Get<Renderer>("Foo").material.mainTexture.name);
        Run("wait 0.2");
        Assert.Equal("FooEyesClosed", Get<Renderer>("Foo").material.mainTexture.name);
        Run("wait 0.2");
        Assert.Equal("FooEyesOpen", Get<Renderer>("Foo").material.mainTexture.name);
    }

    [Fact]
    public void BallsRelaunchFromTheFloorAndTheBoss()
    {
        Run("load stage5", "call Paddle/Ball Ball.BallStart");
        var ball = Get<Rigidbody>("Ball");
        ball.velocity = Vector3.zero;
        Run("collide Ball Floor");
        Assert.Equal(new Vector3(10, 10, 0), ball.velocity);
        ball.velocity = Vector3.zero;
        // A DevilFoo hit both relaunches the ball at (10, 10, 0) and moves it to (8, 0, 0); the
        // yellow ball from Getitem1 must get the same treatment, and meeting the paddle removes it
        // without costing a life.
        Run("collide Ball DevilFoo");
        Assert.Equal((new Vector3(10, 10, 0), new Vector3(8, 0, 0)), (ball.velocity, ball.transform.position));
        Run("call GM GMSmash2.Getitem1", "wait 0.1");
        var yellow = Get<Rigidbody>("YellowBall(Clone)");
        Assert.Equal(new Vector3(10, 10, 0), yellow.velocity);
        yellow.velocity = Vector3.zero;
        Run("collide YellowBall(Clone) DevilFoo");
        Assert.Equal((new Vector3(10, 10, 0), new Vector3(8, 0, 0)), (yellow.velocity, yellow.transform.position));
        Run("trigger YellowBall(Clone) Paddle");
        Assert.Equal(0, Count("YellowBall(Clone)"));
        Assert.Equal(3, Gm.lives);
    }
}
