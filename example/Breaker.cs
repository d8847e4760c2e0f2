// The block breaker's scenes and prefabs, as the scene files would hold them.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>Blocks on each board, as GMSmash2.CheckGameOver counts them.</summary>
        static readonly int[] BoardBlocks = { 25, 20, 24, 24, 24, 24, 35, 50, 30, 30, 30, 30, 15 };

        /// <summary>
        /// Builds the prefabs first, because the boards and the stage scenes store references to
        /// them. Each prefab here is registered without a path, so Resources.Load cannot find it
        /// and it is reached only through these locals.
        /// </summary>
        static void RegisterBlockBreaker()
        {
            GameObject Effect(string name) => Engine.RegisterPrefab(null, () => Obj(name, null, typeof(TimedDestroy)));
            // Drop prefabs carry dropitem, itemDestroy and a tag on the root. Effect prefabs carry
            // only TimedDestroy.
            GameObject Drop(string name, string tag) => Engine.RegisterPrefab(null, () => Obj(name, null, typeof(dropitem), typeof(itemDestroy)).Tag(tag));
            var particles = Effect("BrickParticle");
            var typhoon = Effect("Typhoon");
            var deathParticles = Effect("DeathParticles");
            var explosion = Effect("Explosion");
            var candies = new GameObject[5];
            // All five candies share the tag candy1, so a tag test does not tell them apart;
            // Candy1 to Candy5 differ only in name.
            for (int i = 0; i < 5; i++) candies[i] = Drop("Candy" + (i + 1), "candy1");
            var division = Drop("Division", "item1");
            var muteki = Drop("MutekiItem", "item2");
            var yellowBall = Engine.RegisterPrefab(null, () => Obj("YellowBall", null, typeof(Rigidbody), typeof(cloneBall)));
            var bomb = Engine.RegisterPrefab(null, () =>
            {
                var g = Obj("Bomb", null, typeof(Rigidbody), typeof(bomb));
                g.C<bomb>().explosion = explosion;
                return g;
            });
            var boards = new GameObject[BoardBlocks.Length];
            // RegisterPrefab runs the builder before it returns, so the lambda reads the n and
            // count of the current pass, giving Board0 to Board12 with 25, 20, 24 and so on
            // blocks.
            for (int n = 0; n < boards.Length; n++)
            {
                int count = BoardBlocks[n];
                boards[n] = Engine.RegisterPrefab(null, () =>
                {
                    var board = Obj("Board" + n, null);
                    for (int i = 0; i < count; i++)
                    {
                        // Ten blocks a row: x is i % 10 * 2 - 9, running from -9 to 9 in steps of
                        // 2, and y rises by one every ten blocks from 2. Block 23 lands at x = 3 *
                        // 2 - 9 = -3, y = 2 + 2 = 4; a 50-block board fills rows 2 to 6.
                        var b = Obj("block", board, typeof(block)).At(i % 10 * 2 - 9, 2 + i / 10, 0).C<block>();
                        // Every block on every board holds the same shared particle and drop
                        // prefabs.
                        b.brickParticle = particles;
                        (b.candy1, b.candy2, b.candy3, b.candy4, b.candy5) = (candies[0], candies[1], candies[2], candies[3], candies[4]);
                        b.division = division;
                        b.muteki = muteki;
                    }
                    return board;
                });
            }

            // The title scene holds a canvas and the face object, whose two textures are bare
            // instances carrying only a name.
            Engine.RegisterScene("GameTitle", () =>
            {
                Ui("Canvas", null, typeof(Scene));
                var foo = Obj("Foo", null, typeof(Renderer), typeof(FooFaceAnimation)).C<FooFaceAnimation>();
                foo.FooTexture1 = new Texture { name = "FooEyesOpen" };
                foo.FooTexture2 = new Texture { name = "FooEyesClosed" };
            });
            // The six stage scenes share this builder and differ only where stage is tested below:
            // the normal flag, the candy count of Endless and the boss of stage5.
            foreach (var stage in new[] { "stage1", "stage2", "stage3", "stage4", "stage5", "Endless" })
                Engine.RegisterScene(stage, () =>
                {
                    var gm = Obj("GM", null, typeof(GMSmash2), typeof(Setup)).At(0, 3, 0).C<GMSmash2>();
                    var canvas = Ui("Canvas", null);
                    // Label gives a Text under the canvas; Window gives an object that starts
                    // inactive.
                    GameObject Label(string name) => Ui(name, canvas, typeof(Text));
                    GameObject Window(string name) => Ui(name, canvas).Off();
                    gm.remaincandy = Label("RemainCandy");
                    gm.countdowntext = Label("Countdown");
                    gm.manpukutext = Label("Score");
                    gm.livestext = Label("Lives");
                    gm.nextstagewindow = Window("NextStageWindow");
                    gm.timeupwindow = Window("TimeUpWindow");
                    gm.posewindow = Window("PoseWindow");
                    gm.Deathwindow = Window("DeathWindow");
                    gm.typhoonbutton = Ui("TyphoonButton", canvas);
                    gm.rightbutton = Ui("RightButton", canvas);
                    gm.leftbutton = Ui("LeftButton", canvas);
                    gm.GetComponent<Setup>().gamestop = Ui("gamestop", canvas);
                    // The ball is a child of the paddle, one unit above it, and kinematic, so
                    // physics forces do not move it.
                    var paddle = Obj("Paddle", null, typeof(Animator), typeof(Paddle)).Tag("Player").At(0, -6.5f, 0);
                    var ball = Obj("Ball", paddle, typeof(Rigidbody), typeof(Ball)).Tag("Ball").At(0, 1, 0);
                    ball.C<Rigidbody>().isKinematic = true;
                    var p = paddle.C<Paddle>();
                    (p.Ball, p.typhoon, p.deathParticles) = (ball, typhoon, deathParticles);
                    gm.muteki = Obj("Muteki", paddle).Off();
                    (gm.Paddle, gm.Ball, gm.yellowBall, gm.bricksPrefabs) = (paddle, ball, yellowBall, boards);
                    // bricks starts at the first board's count, 25.
                    gm.bricks = BoardBlocks[0];
                    // nomalflag is false only in Endless, where candy1 also starts at 999.
                    gm.nomalflag = stage != "Endless";
                    if (stage == "Endless") gm.candy1 = 999;
                    Obj("Floor", null).Tag("effect").At(0, -9, 0);
                    Obj("Ground", null).Tag("ground").At(0, -10, 0);
                    // Only stage5 goes on to build the boss; the other stages end here.
                    if (stage != "stage5") return;
                    var devil = Obj("DevilFoo", null, typeof(lastbossmove)).Tag("devilfoo").At(0, 2.5f, 0);
                    var boss = devil.C<lastbossmove>();
                    boss.bombprefab = bomb;
                    boss.LastBossObject = Obj("Body", devil);
                    var chests = new GameObject[6];
                    for (int i = 0; i < 6; i++) chests[i] = Obj("Chest" + (i + 1), devil);
                    // Of the six chests only Chest1 starts active.
                    for (int i = 1; i < 6; i++) chests[i].SetActive(false);
                    (boss.devilfoochest1, boss.devilfoochest2, boss.devilfoochest3, boss.devilfoochest4, boss.devilfoochest5, boss.devilfoochest6)
                        = (chests[0], chests[1], chests[2], chests[3], chests[4], chests[5]);
                });
        }
    }
}
