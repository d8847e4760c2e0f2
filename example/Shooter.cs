// The shooter's scenes and prefabs, as the scene files would hold them.
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Effect, bullet, heart and enemy prefabs are registered first without paths; the stage
        /// builders reach them only through these locals.
        /// </summary>
        static void RegisterShooter()
        {
            var explosion = Engine.RegisterPrefab(null, () => Obj("Explosion", null, typeof(ParticleDestroy)));
            var hitEffect = Engine.RegisterPrefab(null, () => Obj("HitEffect", null, typeof(ParticleDestroy)));
            var bullet = Engine.RegisterPrefab(null, () =>
            {
                var g = Obj("Bullet", null, typeof(Rigidbody), typeof(SelfDestroy)).Tag("Bullet");
                // Every bullet shares the one hit-effect prefab.
                g.C<SelfDestroy>().Effect = hitEffect;
                return g;
            });
            var heart = Engine.RegisterPrefab(null, () => Ui("Heart", null, typeof(Image)));
            var enemies = new GameObject[4];
            // RegisterPrefab runs the builder at once, so the names read Enemy0 to Enemy3 and each
            // gets the shared explosion.
            for (int i = 0; i < 4; i++)
                enemies[i] = Engine.RegisterPrefab(null, () =>
                {
                    var g = Obj("Enemy" + i, null, typeof(Rigidbody), typeof(Animator), typeof(EnemyMove)).Tag("Enemy");
                    g.C<EnemyMove>().explosion = explosion;
                    return g;
                });

            Engine.RegisterScene("F3GameTitle", () =>
            {
                var canvas = Ui("Canvas", null, typeof(SceneMaster), typeof(GameTutorial));
                canvas.C<GameTutorial>().Pannel = Ui("Pannel", canvas);
            });
            // Five stages share this builder; only F3FinalStage adds the end camera and the boss.
            foreach (var stage in new[] { "F3Stage1", "F3Stage2", "F3Stage3", "F3Stage4", "F3FinalStage" })
                Engine.RegisterScene(stage, () =>
                {
                    Obj("GM", null, typeof(GM));
                    var canvas = Ui("Canvas", null);
                    Ui("ConUI", canvas);
                    Ui("LastScore", Ui("GameOver", canvas), typeof(Text));
                    Ui("GameClear", canvas);
                    Ui("TimerText", canvas, typeof(Text));
                    Ui("ScoreText", canvas, typeof(Text));
                    // The boss slider's range tops out at 30.
                    Ui("BossHPSllider", canvas, typeof(Slider)).C<Slider>().maxValue = 30;
                    var intro = Ui("Introduction", canvas, typeof(DestroyIntroduction));
                    Ui("TimeLimit", intro, typeof(Text));
                    Ui("GoalScore", intro, typeof(Text));
                    var hp = Ui("HPGage", canvas).Tag("HPGage");
                    var spawns = Obj("EnemySpawns", null, typeof(EnemySpawn));
                    spawns.C<EnemySpawn>().Enemy = enemies;
                    // Four spawn points at the corners of a 100-unit square: i % 2 * 100 - 50 and
                    // i / 2 * 100 - 50 give (-50, -50), (50, -50), (-50, 50) and (50, 50) in x and
                    // z.
                    for (int i = 0; i < 4; i++) Obj("EnemySpawn" + i, spawns).At(i % 2 * 100 - 50, 0, i / 2 * 100 - 50);
                    var player = Obj("Player", null, typeof(Rigidbody), typeof(Animator), typeof(PlayerMovement), typeof(shot), typeof(AudioSource)).Tag("Player");
                    // Hearts is an array of five empty slots, beside the Heart prefab.
                    var move = player.C<PlayerMovement>();
                    (move.Heart, move.Hearts) = (heart, new GameObject[5]);
                    // The typhoon effect starts inactive under the player.
                    move.TyphoonEffect = Obj("TyphoonEffect", player).Tag("Typhoon").Off();
                    var gun = player.C<shot>();
                    (gun.Ball, gun.spawn, gun.Fire) = (bullet, Obj("BulletSpawn", player).At(0, 1, 1).transform, player.C<AudioSource>());
                    // Main Camera sits 30 up and 20 back, pitched 50 degrees down.
                    var camera = Obj("Main Camera", null, typeof(Camera)).Tag("MainCamera").At(0, 30, -20);
                    camera.transform.rotation = Quaternion.Euler(50, 0, 0);
                    // Each sound object carries its own name as tag.
                    foreach (var se in new[] { "DamageSE", "DeathSE", "BeatSE", "BeatBossSE" })
                        Obj(se, null, typeof(AudioSource)).Tag(se);
                    Obj("Ground", null).Tag("ground");
                    // Enoden stands at x 100, turned 90 degrees about y.
                    var train = Obj("Enoden", null, typeof(EnodenAnime)).Tag("Enoden").At(100, 0, 0);
                    train.transform.rotation = Quaternion.Euler(0, 90, 0);
                    var water = Obj("Water", null, typeof(WaterFlow)).C<WaterFlow>();
                    (water.MainFlow, water.DetailFlow, water.waterMaterial) = (new Vector2(0.1f, 0), new Vector2(0, 0.05f), new Material { name = "Water" });
                    // The other stages stop here.
                    if (stage != "F3FinalStage") return;
                    Obj("EndCamera", null, typeof(Camera)).Tag("EndCamera");
                    // The boss is tagged Enemy like the spawned enemies and starts at z 60.
                    var boss = Obj("Boss", null, typeof(BossEnemy), typeof(NavMeshAgent), typeof(Animator)).Tag("Enemy").At(0, 0, 60);
                    boss.C<BossEnemy>().explosion = explosion;
                });
        }
    }
}
