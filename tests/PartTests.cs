/*
 * Checks single scripts and helpers: the ordinal suffixes, the top-ten ranking, and a few
 * components built directly on new GameObjects and stepped a frame. It also checks the
 * PrefabEvolution helpers, which need no scene.
 */
using System.Linq;
using Bravatix.Scripts;
using Example;
using PrefabEvolution;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PartTests
    {
        /// <summary>
        /// The suffix follows the last digit, except that endings 11 to 13 take "th", as 111 shows.
        /// Zero gets no suffix.
        /// </summary>
        [Fact]
        public void AddOrdinalTakesThAfterElevenToThirteen()
        {
            Assert.Equal(new[] { "0", "1st", "2nd", "3rd", "4th", "11th", "12th", "13th", "21st", "22nd", "23rd", "111th" },
                new[] { 0, 1, 2, 3, 4, 11, 12, 13, 21, 22, 23, 111 }.Select(ScoreRanking.AddOrdinal));
        }

        [Fact]
        public void RankingKeepsTheTopTenSorted()
        {
            // Register is needed here because this test creates its own ScoreManager instead of
            // loading a scene through Play.
            Scenes.Register();
            var manager = new ScoreManager();
            foreach (var points in new[] { 5, 1, 9, 3, 7, 2, 8, 4, 10, 6, 11, 1 })
            {
                manager.CurrentLayer = 0;
                manager.AddScore(points, Vector2.zero);
                manager.Reset();
            }

            Assert.Equal(Enumerable.Range(2, 10), manager.Ranking);
        }

        [Fact]
        public void HitPointRegenerationHealsThePlayerOnce()
        {
            var player = Play.Alone();
            var pickup = new GameObject("Pickup");
            pickup.AddComponent<CircleCollider2D>().isTrigger = true;
            var regeneration = pickup.AddComponent<HitPointRegeneration>();
            // Setting −1 reads back as 1, and a value of 1 heals the player from 0.25 to full in
            // one frame, after which the pickup is removed.
            regeneration.RecoveryValue = -1;
            Assert.Equal(1, regeneration.RecoveryValue);
            player.Status.Health = 0.25f;
            pickup.transform.position = player.transform.position;
            Play.Frames(1);
            Assert.Equal(1f, player.Status.Health);
            Assert.DoesNotContain(pickup, Engine.Live);
        }

        [Fact]
        public void Bullet1MoveHomesOnThePlayerFasterEachLayer()
        {
            var player = Play.Alone();
            Play.Score.CurrentLayer = 2;
            var bullet = new GameObject("Bullet1");
            bullet.AddComponent<Rigidbody2D>();
            bullet.AddComponent<Bullet1Move>().Player = player;
            // The bullet starts 5 units from the player, along (3, 4). On layer 2 it heads back at
            // 7 units per second, which gives a velocity of (−3, −4) × 7 / 5.
            bullet.transform.position = Play.Away + new Vector3(3, 4);
            Play.Frames(1);
            Play.Near(new Vector3(-3, -4) * (7f / 5), bullet.GetComponent<Rigidbody2D>().velocity);
        }

        [Fact]
        public void LinerMoverAddsVelocityTimesTheFrame()
        {
            // Moving from (1, 2) adds one frame of the velocity: 60 / 60 = 1 along x, giving (2,
            // 2).
            Play.Near(new Vector3(2, 2), new LinerMover { Velocity = new Vector3(60, 0) }.Move(new Vector3(1, 2)));
        }

        [Fact]
        public void PrefabEvolutionHelpers()
        {
            // The expanded state is shared by every group with the same Id, so a new group with Id
            // 41 reads true and one with Id 42 reads false.
            var group = new ExposedPropertyGroup { Id = 41 };
            Assert.False(group.Expanded);
            group.Expanded = true;
            Assert.True(new ExposedPropertyGroup { Id = 41 }.Expanded);
            Assert.False(new ExposedPropertyGroup { Id = 42 }.Expanded);

            var target = new GameObject("Wrapped");
            new GameObjectWrapper(target).m_IsActive = false;
            Assert.False(target.activeSelf);

            // HideFlagsSet sets or clears only the given flag and leaves DontSave as it was.
            target.hideFlags = HideFlags.DontSave;
            target.HideFlagsSet(HideFlags.HideInHierarchy, true);
            Assert.Equal(HideFlags.DontSave | HideFlags.HideInHierarchy, target.hideFlags);
            target.HideFlagsSet(HideFlags.HideInHierarchy, false);
            Assert.Equal(HideFlags.DontSave, target.hideFlags);
        }
    }
}
