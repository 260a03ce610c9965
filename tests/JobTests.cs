/*
 * End-to-end checks that drive the example's scenes the way the game does: set axes or press
 * buttons, advance whole frames, then inspect the live objects, the player's status and the shared
 * score keeper. A frame is 1/60 s, so per-second rates in the expected values are divided by 60,
 * and half-second delays are 30 frames. Most tests start from Play.Alone, which moves the player
 * to Play.Away, and then Place prefabs at offsets from there. The score keeper is one per process,
 * so tests pin CurrentLayer or read CurrentScore as a baseline before acting.
 */
using System.Collections.Generic;
using System.Linq;
using Bravatix.Scripts;
using Bravatix.Scripts.Stage;
using Example;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class JobTests
    {
        /// <summary>
        /// Two idle frames must leave Title in place; one Fire1 press then switches to GameMain
        /// after a single frame, because LoadScene only takes effect between frames.
        /// </summary>
        [Fact]
        public void TitleLoadsGameMainOnFire1()
        {
            Play.Load(SceneNames.Title);
            Play.Frames(2);
            Assert.Equal(SceneNames.Title, Engine.Scene);
            Engine.Press("Fire1");
            Play.Frames(1);
            Assert.Equal(SceneNames.GameMain, Engine.Scene);
        }

        /// <summary>
        /// The piece counts are fixed: 156 walls are the border of a 40 by 40 grid (4 × 40 − 4),
        /// and 1444 floor tiles fill its 38 by 38 interior. This matches the later check that every
        /// piece lies between 1 and 38.
        /// </summary>
        [Fact]
        public void StageLaysOutEveryPieceOnItsOwnCellAndReloads()
        {
            Play.Load(SceneNames.GameMain);
            var root = Engine.Live.First(o => o.name == "Stage").transform;
            var placed = Enumerable.Range(0, root.childCount).Select(i => root.GetChild(i).gameObject).ToList();
            var counts = new[] { "Wall", "Floor", "Fall", "Door", "Key", "Chaser", "Turret", "RecoverItem" }.Select(n => placed.Count(o => o.name == n));
            Assert.Equal(new[] { 156, 1444, 160, 1, 1, 40, 10, 10 }, counts);
            // Every placed piece other than tiles, plus the player, must stand on its own interior
            // cell. Distinct on positions catches two of them sharing a cell.
            var cells = placed.Where(o => o.name != "Wall" && o.name != "Floor").Select(o => o.transform.position)
                .Append(Play.Find<PlayerControl>().transform.position).ToList();
            Assert.Equal(cells.Count, cells.Distinct().Count());
            Assert.All(cells, c => Assert.True(c.x >= 1 && c.x <= 38 && c.y >= 1 && c.y <= 38));

            // Reloading must rebuild the same number of children, with none of the old objects
            // still live, so the earlier pieces are removed rather than kept.
            StageLoader.Instance.LoadStage();
            Play.Frames(1);
            Assert.Equal(placed.Count, root.childCount);
            Assert.Empty(placed.Intersect(Engine.Live));
        }

        [Fact]
        public void LeftStickMovesThePlayerWhileItsStatusDrifts()
        {
            var player = Play.Alone();
            var status = player.Status;
            var body = player.GetComponent<Rigidbody2D>();
            Engine.Axes["Horizontal"] = 1;
            // Speed is read before the frame, because the status values change every frame.
            var speed = status.Speed;
            Play.Frames(1);
            // A full Horizontal axis sets the body's x velocity to Speed × 20. The next frame
            // moves the player by one frame of it, Speed × 20 / 60.
            Assert.Equal(speed * 20, body.velocity.x, 3);
            var start = player.transform.position;
            status.Health = 0.5f;
            Play.Frames(1);
            Assert.Equal(start.x + speed * 20 / 60, player.transform.position.x, 3);
            // Health regenerates 0.02 per second scaled by Defense. From 0.5 with Defense 0.5,
            // that is 0.5 + 0.02 / 60 × 0.5 ≈ 0.500167. The guard sprite's alpha mirrors Defense.
            Assert.Equal(0.5f + 0.02f / 60 * status.Defense, status.Health, 6);
            Assert.Equal(status.Defense, player.GetComponentInChildren<PlayerGuard>().GetComponent<SpriteRenderer>().color.a);
            Assert.Equal(2f, (float)player.GetComponentInChildren<Animator>().Parameters["Blend"], 3);

            // Over 120 frames, the 360 samples of attack, defence and speed stay within 0 to 1.
            // They must still take more than 100 distinct values, so the values drift continually.
            var drawn = new List<float>();
            for (var i = 0; i < 120; i++)
            {
                Play.Frames(1);
                drawn.AddRange(new[] { status.Attack, status.Defense, status.Speed });
            }

            Assert.All(drawn, v => Assert.InRange(v, 0f, 1f));
            Assert.True(drawn.Distinct().Count() > 100);
        }

        /// <summary>
        /// The right stick fires bullets from the player's position at 30 units per second along x,
        /// with a sound.
        /// </summary>
        [Fact]
        public void RightStickFiresNoFasterThanAttackAllows()
        {
            var player = Play.Alone();
            Engine.Axes["RightHorizontal"] = 1;
            var seen = new HashSet<PlayerBullet>();
            var shots = new List<(int frame, float attack)>();
            for (var frame = 0; frame < 120; frame++)
            {
                Play.Frames(1);
                // HashSet.Add returns false for bullets already recorded, so this loop visits only
                // the bullets that appeared this frame.
                foreach (var bullet in Engine.All<PlayerBullet>().Where(seen.Add))
                {
                    shots.Add((frame, player.Status.Attack));
                    Play.Near(new Vector3(30, 0), bullet.Velocity);
                    Play.Near(player.transform.position, bullet.transform.position);
                }
            }

            Assert.True(player.GetComponentInChildren<AudioSource>().isPlaying);
            Assert.True(shots.Count > 8);
            for (var i = 1; i < shots.Count; i++)
            {
                // The wait after a shot is (1 − attack) × 12 frames, using the attack read in the
                // frame that shot appeared. For example, attack 0.25 gives 9 frames, and up to one
                // extra frame is allowed because the wait is only checked once per frame.
                var wait = (1 - shots[i - 1].attack) * 12;
                Assert.InRange(shots[i].frame - shots[i - 1].frame, wait - 1e-3f, wait + 1.001f);
            }
        }

        /// <summary>
        /// For its first 100 frames the chaser moves at speed 1. From then on it heads straight at
        /// the player at 4 plus the current layer, for example 5 units per second on layer 1.
        /// </summary>
        [Fact]
        public void ChasersCrawlThenRunAtTheLayersSpeed()
        {
            var player = Play.Alone();
            var chaser = Play.Place(Scenes.ChaserPrefab, Play.Away + new Vector3(10, 0));
            // The test sets Player so that the placed chaser targets this player.
            chaser.GetComponent<Enemy1Move>().Player = player;
            var body = chaser.GetComponent<Rigidbody2D>();
            Play.Frames(100);
            Assert.Equal(1f, body.velocity.magnitude, 3);
            Play.Frames(1);
            Play.Near((player.transform.position - chaser.transform.position).normalized * (4 + Play.Score.CurrentLayer), body.velocity);
        }

        /// <summary>
        /// The turret stands 3 units south of the player. Its bullets leave from the turret at (±5,
        /// ±5) per axis, stepping clockwise from north one eighth of a turn per shot. Each bullet
        /// is turned to face its velocity.
        /// </summary>
        [Fact]
        public void TurretsFireRoundTheCompassAndTheirBulletsHurt()
        {
            var player = Play.Alone();
            var status = player.Status;
            status.Health = 0.5f;
            var turret = Play.Place(Scenes.TurretPrefab, Play.Away + new Vector3(0, -3));
            var seen = new HashSet<EnemyBullet>();
            var fired = new List<(int frame, EnemyBullet bullet)>();
            var lost = 0f;
            for (var frame = 0; frame < 130; frame++)
            {
                var health = status.Health;
                Play.Frames(1);
                // The health regained this frame (0.02 / 60 × Defense) is added back, so lost
                // counts only damage.
                lost += health + 0.02f / 60 * status.Defense - status.Health;
                var live = Engine.All<EnemyBullet>();
                foreach (var bullet in live.Where(seen.Contains))
                {
                    Play.Near(bullet.Velocity.normalized, bullet.transform.rotation * Vector3.up);
                }

                fired.AddRange(live.Where(seen.Add).Where(b => b.transform.position.Equals(turret.transform.position)).Select(b => (frame, b)));
                // The fifth shot, fired south away from the player, must still be live 59 frames
                // after it appeared.
                if (fired.Count > 4 && frame == fired[4].frame + 59)
                {
                    Assert.Contains(fired[4].bullet, live);
                }

                // The first shot goes north at 5 units per second toward the player 3 units away.
                // It arrives after about 36 frames, so it must be gone by frame 40.
                if (fired.Count > 0 && frame == fired[0].frame + 40)
                {
                    Assert.DoesNotContain(fired[0].bullet, live);
                }
            }

            var courses = new[] { (0, 1), (1, 1), (1, 0), (1, -1), (0, -1), (-1, -1), (-1, 0), (-1, 1), (0, 1) };
            Assert.Equal(courses.Select(c => new Vector2(c.Item1 * 5, c.Item2 * 5)), fired.Take(9).Select(f => f.bullet.Velocity));
            // Consecutive shots are 12 or 13 frames apart.
            Assert.All(fired.Skip(1).Zip(fired, (b, a) => b.frame - a.frame), gap => Assert.InRange(gap, 12, 13));
            // Net of regeneration, the player loses 0.1 health in total over the 130 frames.
            Assert.Equal(0.1f, lost, 4);
            Assert.DoesNotContain(fired[4].bullet, Engine.All<EnemyBullet>());

            // From 0.05 health the turret's bullets push health below zero within 200 frames. That
            // sets the Death flag and loads Result 30 frames later.
            status.Health = 0.05f;
            for (var frame = 0; frame < 200 && status.Health >= 0; frame++)
            {
                Play.Frames(1);
            }

            Assert.True((bool)player.GetComponentInChildren<Animator>().Parameters["Death"]);
            Play.LoadsHalfASecondLater(SceneNames.Result, player.gameObject);
        }

        [Fact]
        public void KillsLeaveABombAndAPopUpAndAreHeard()
        {
            Play.Alone();
            // On layer 2 each kill below adds 1125 points.
            Play.Score.CurrentLayer = 2;
            var chaser = Play.Place(Scenes.ChaserPrefab, Play.Away + new Vector3(0, 5));
            var turret = Play.Place(Scenes.TurretPrefab, Play.Away + new Vector3(5, 0));
            var died = 0;
            // Chaser deaths add 1 and turret deaths add 10, so a total of 11 shows that each
            // OnDied fired exactly once.
            chaser.GetComponent<Enemy>().OnDied.Subscribe(_ => died++);
            turret.GetComponent<Enemy1>().OnDied.Subscribe(_ => died += 10);
            var score = Play.Score.CurrentScore;
            var effects = Engine.Live.Count(o => o.name == "Effect");

            Assert.Equal(3, Hits(chaser));
            Assert.Equal((1, score + 1125), (died, Play.Score.CurrentScore));
            var popUp = Play.Find<ScoreRenderer>().GetComponent<Text>();
            Assert.Equal("1125", popUp.text);
            // The pop-up shows the points, already sits above the chaser and has begun to fade.
            // After 60 frames the bombs and pop-ups are gone, and ten more Effect objects are
            // live.
            Assert.True(popUp.transform.position.y > chaser.transform.position.y && popUp.color.a < 1);
            Play.Frames(60);
            Assert.Empty(Engine.All<Bomb>().Concat<Component>(Engine.All<ScoreRenderer>()));
            Assert.Equal(effects + 10, Engine.Live.Count(o => o.name == "Effect"));

            Assert.Equal(4, Hits(turret));
            Assert.Equal((11, score + 2250), (died, Play.Score.CurrentScore));
        }

        /// <summary>Player bullets, one at a time where the enemy stands, until it dies.</summary>
        private static int Hits(GameObject enemy)
        {
            // Each pass fires one player bullet at the enemy and steps two frames. The count
            // includes the killing bullet, so a chaser dies on its third hit and a turret on its
            // fourth.
            var hits = 0;
            for (; Engine.Live.Contains(enemy); hits++)
            {
                Play.Place(Scenes.PlayerBulletPrefab, enemy.transform.position);
                Play.Frames(2);
                var flash = enemy.GetComponent<SpriteRenderer>().color;
                // Only enemies carrying Enemy must show the hit tint, with green below 0.5, two
                // frames after being struck.
                Assert.True(enemy.GetComponent<Enemy>() == null || flash.g < 0.5f);
            }

            return hits;
        }

        [Fact]
        public void ChaserContactCostsHealthUntilDeathLoadsResult()
        {
            var player = Play.Alone();
            var status = player.Status;
            var chaser = Play.Place(Scenes.ChaserPrefab, Play.Away + new Vector3(0.7f, 0));
            chaser.GetComponent<Enemy1Move>().Player = player;
            // Starting 0.7 units apart, two frames bring the chaser into contact.
            Play.Frames(2);
            foreach (var defence in new[] { 0f, 0.5f, 1f })
            {
                var health = status.Health = 0.5f;
                status.Defense = defence;
                Play.Frames(1);
                // Contact costs (1 − defence) × 0.4 health per second, offset by regeneration.
                // Defence 0.5 loses 0.2 / 60 ≈ 0.00333 and regains 0.01 / 60 per frame, while
                // defence 1 takes no damage.
                Assert.Equal(health - (1 - defence) * 0.4f / 60 + 0.02f / 60 * status.Defense, status.Health, 5);
            }

            // With 0.001 health and no defence, one frame of contact drops health below zero. The
            // player is then frozen with its Death flag set, and Result loads 30 frames later.
            status.Health = 0.001f;
            status.Defense = 0;
            Play.Frames(1);
            Assert.True(status.Health < 0);
            Assert.True((bool)player.GetComponentInChildren<Animator>().Parameters["Death"]);
            Assert.Equal(RigidbodyConstraints2D.FreezeAll, player.GetComponent<Rigidbody2D>().constraints);
            Play.LoadsHalfASecondLater(SceneNames.Result, player.gameObject);
        }

        [Fact]
        public void KeyOpensTheExitThatRaisesTheLayer()
        {
            var player = Play.Alone();
            Play.Score.CurrentLayer = 1;
            var score = Play.Score.CurrentScore;
            var door = Play.Find<Exit>();
            var key = Play.Find<Key>();
            var keySound = key.GetComponentInChildren<AudioSource>();
            // Without the key, touching the door changes neither the score nor the layer, and the
            // door stays shut.
            door.transform.position = player.transform.position;
            Play.Frames(1);
            Assert.Equal((score, 1), (Play.Score.CurrentScore, Play.Score.CurrentLayer));
            Assert.False((bool)door.GetComponent<Animator>().Parameters["Opened"]);

            door.transform.position = Play.Away + new Vector3(5, 0);
            // Picking up the key on layer 1 gives 4500 points, plays its sound, removes it and
            // opens the door.
            key.transform.position = player.transform.position;
            Play.Frames(1);
            Assert.True(player.HasKey && key.IsPlayerGetKey.Value && keySound.isPlaying);
            Assert.Equal(score + 4500, Play.Score.CurrentScore);
            Assert.DoesNotContain(key.gameObject, Engine.Live);
            Assert.True((bool)door.GetComponent<Animator>().Parameters["Opened"]);

            // With the key, touching the door gives 22500 points on layer 1, raises the layer to 2
            // and reloads GameMain 30 frames later.
            door.transform.position = player.transform.position;
            Play.Frames(1);
            Assert.Equal((score + 4500 + 22500, 2), (Play.Score.CurrentScore, Play.Score.CurrentLayer));
            Play.LoadsHalfASecondLater(SceneNames.GameMain, player.gameObject);
        }

        [Fact]
        public void RecoverItemsHealUpToFull()
        {
            var player = Play.Alone();
            Play.Score.CurrentLayer = 1;
            var score = Play.Score.CurrentScore;
            var items = Engine.All<RecoverItem>();
            // Each item heals 0.5, capped at full: 0.2 becomes 0.7 and 0.8 becomes 1. Items are
            // taken from the end of the list, so each pass uses a different one. The two pickups
            // on layer 1 are worth 1500 points together.
            foreach (var (health, healed) in new[] { (0.2f, 0.7f), (0.8f, 1f) })
            {
                var item = items[items.Count - 1];
                items.Remove(item);
                player.Status.Health = health;
                item.transform.position = player.transform.position;
                Play.Frames(1);
                Assert.Equal(healed, player.Status.Health, 3);
                Assert.DoesNotContain(item.gameObject, Engine.Live);
            }

            Assert.Equal(score + 1500, Play.Score.CurrentScore);
        }

        [Fact]
        public void ResultShowsTheScoreAndRanksTheRunOnFire1()
        {
            Play.Load(SceneNames.GameMain);
            // AddScore gives the run a nonzero score before Result shows it.
            Play.Score.AddScore(700, Vector2.zero);
            var score = Play.Score.CurrentScore;
            Play.Load(SceneNames.Result);
            var texts = Engine.All<Text>();
            Assert.Equal($"Score: {score}", texts.Single(t => t.gameObject.name == "Score").text);
            // The ranking text has ten non-empty lines, each starting with an ordinal before a
            // colon.
            var ranking = texts.Single(t => t.gameObject.name == "Ranking").text.Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(10, ranking.Length);
            Assert.Equal(new[] { "1st", "2nd", "3rd", "4th" }, ranking.Take(4).Select(l => l.Split(':')[0]));

            Engine.Press("Fire1");
            Play.Frames(1);
            // Fire1 on Result returns to Title and resets the score to 0 and the layer to 1. The
            // finished run's score becomes the ranking's highest entry.
            Assert.Equal(SceneNames.Title, Engine.Scene);
            Assert.Equal((0, 1), (Play.Score.CurrentScore, Play.Score.CurrentLayer));
            Assert.Equal(score, Play.Score.Ranking.Max());
        }

        [Fact]
        public void SpawnerPutsTurretsTwentyUnitsFromThePlayer()
        {
            var player = Play.Alone();
            var turrets = Engine.All<Enemy1>();
            // The loop waits up to 3000 frames (50 s) for a turret count different from the
            // starting set. Except compares by reference, so only new turrets remain.
            for (var i = 0; i < 3000 && Engine.All<Enemy1>().Count == turrets.Count; i++)
            {
                Play.Frames(1);
            }

            var spawned = Engine.All<Enemy1>().Except(turrets).ToList();
            Assert.NotEmpty(spawned);
            Assert.All(spawned, t => Assert.Equal(20f, (t.transform.position - player.transform.position).magnitude, 3));
        }

        [Fact]
        public void StatusUiShowsTheLiveStatus()
        {
            var player = Play.Alone();
            var status = player.Status;
            var sliders = Engine.All<Slider>().ToDictionary(s => s.gameObject.name);
            var indicator = Play.Find<StatusIndicator>().GetComponent<Text>();
            // Every 30 frames the four sliders, each with a maximum of 1, and the indicator text
            // must match the current status exactly.
            for (var i = 0; i < 2; i++)
            {
                Play.Frames(30);
                Assert.Equal(new[] { status.Attack, status.Defense, status.Speed, status.Health },
                    new[] { "attackSlider", "defenceSlider", "speedSlider", "hpSlider" }.Select(n => sliders[n].value));
                Assert.All(sliders.Values, s => Assert.Equal(1f, s.maxValue));
                Assert.Equal($"Health: {status.Health}\nDamage Multiplier: x{status.Attack}\nDefense: {status.Defense}\nSpeed: {status.Speed}", indicator.text);
            }
        }
    }
}
