using System.Linq;
using Bravatix.Scripts;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine and the score keeper are one per process, as in the game.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Plays the example's scenes as the program does: input, then frames.</summary>
    internal static class Play
    {
        /// <summary>Off the stage, out of reach of its enemies and their bullets.</summary>
        public static readonly Vector3 Away = new Vector3(-50, -50);

        static Play() => Scenes.Register();

        public static ScoreManager Score => Singleton<ScoreManager>.Instance;

        public static void Load(string scene)
        {
            Engine.Axes.Clear();
            SceneManager.LoadScene(scene);
            Engine.Frame();
        }

        public static void Frames(int count)
        {
            for (; count > 0; count--)
            {
                Engine.Frame();
            }
        }

        public static T Find<T>() => Engine.All<T>().First();

        /// <summary>GameMain with the player moved Away.</summary>
        public static PlayerControl Alone()
        {
            Load(SceneNames.GameMain);
            var player = Find<PlayerControl>();
            player.transform.position = Away;
            Frames(1);
            return player;
        }

        public static GameObject Place(GameObject prefab, Vector3 position)
        {
            var placed = Object.Instantiate(prefab);
            placed.transform.position = position;
            return placed;
        }

        /// <summary>The scene replaces the one that holds the object after 30 frames.</summary>
        public static void LoadsHalfASecondLater(string scene, GameObject old)
        {
            Frames(29);
            Assert.Contains(old, Engine.Live);
            Frames(1);
            Assert.Equal(scene, Engine.Scene);
            Assert.DoesNotContain(old, Engine.Live);
        }

        public static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.Equal(expected.x, actual.x, 3);
            Assert.Equal(expected.y, actual.y, 3);
        }
    }
}
