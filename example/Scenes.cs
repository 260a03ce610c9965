// The host's part that the Unity editor's scene and prefab files would hold: the three scenes and
// the prefabs that the scripts' fields expect, laid out in code and registered with the engine.
using System;
using System.Reflection;
using Bravatix.Scripts;
using Bravatix.Scripts.Stage;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Register must run before the first scene load, since the engine looks up each layout by
    /// name; a load destroys the previous scene's live objects first, so each layout builds
    /// everything afresh.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// These layer numbers need only agree between the objects below and the
        /// IgnoreLayerCollision calls in Register; every other object stays on layer 0.
        /// </summary>
        private const int PlayerLayer = 8, PlayerBulletLayer = 9, EnemyLayer = 10, EnemyBulletLayer = 11;

        /// <summary>Prefabs of the GameMain laid out last, for tests that place objects.</summary>
        public static GameObject ChaserPrefab, TurretPrefab, PlayerBulletPrefab;

        public static void Register()
        {
            foreach (var (name, layout) in new (string, Action)[] { (SceneNames.Title, Title), (SceneNames.GameMain, GameMain), (SceneNames.Result, Result) })
            {
                // Each foreach pass has its own name and layout, so every lambda prints and lays
                // out its own scene; registering again replaces the entries.
                Engine.Scenes[name] = () =>
                {
                    Console.WriteLine($"-- scene {name} loads");
                    layout();
                };
            }

            // Each side's bullets pass through their own side.
            Physics2D.IgnoreLayerCollision(PlayerLayer, PlayerBulletLayer);
            Physics2D.IgnoreLayerCollision(EnemyLayer, EnemyBulletLayer);
            // ScoreRenderer is built once, outside any scene: as an asset it is never live, so
            // scene loads leave it in place for Resources.Load.
            var scoreRenderer = Prefab("ScoreRenderer");
            Set(scoreRenderer.AddComponent<ScoreRenderer>(), "_text", scoreRenderer.AddComponent<Text>());
            Engine.Assets["Prefabs/ScoreRenderer"] = scoreRenderer;
        }

        private static void Title()
        {
            new GameObject("Title").AddComponent<TitleBehaviour>();
        }

        private static void Result()
        {
            new GameObject("Result").AddComponent<ResultBehaviour>();
            var score = new GameObject("Score").AddComponent<Text>();
            // The braces are literal text, since the string has no $ prefix.
            score.text = "Score: {score}";
            // Objects placed straight into a scene run Awake inside AddComponent, before Set fills
            // their fields, so such fields are first ready in Start; prefab copies get their
            // fields before Awake.
            Set(score.gameObject.AddComponent<ResultScorePresenter>(), "_uiText", score);
            var ranking = new GameObject("Ranking");
            ranking.AddComponent<Text>();
            ranking.AddComponent<ScoreRanking>();
        }

        private static void GameMain()
        {
            // Walls have a collider but no Rigidbody2D: Physics2D skips pairs where neither side
            // has a body, so walls never test against one another, and Separate moves only the
            // body that hits one.
            var wall = Shape(Prefab("Wall", TagNames.Wall), 0.5f, false);
            var floor = Art(Prefab("Floor"));
            var fall = Art(Prefab("Fall"));
            var door = Shape(Prefab("Door", TagNames.Exit), 0.5f, true);
            door.AddComponent<Animator>();
            // The AudioSource sits on a child, so Instantiate copies it with the door and points
            // the copy's _audioSource at the copy's own child.
            Set(door.AddComponent<Exit>(), "_audioSource", Sound(door));
            var key = Shape(Prefab("Key", TagNames.Key), 0.3f, true);
            Set(key.AddComponent<Key>(), "_audioSource", Sound(key));
            var recoverItem = Shape(Prefab("RecoverItem", TagNames.RecoverItem), 0.3f, true);
            Set(recoverItem.AddComponent<RecoverItem>(), "_audioSource", Sound(recoverItem));
            var bomb = Prefab("Bomb");
            // Effect is a separate prefab, not a child, so every Bomb copy keeps pointing at this
            // same Effect asset.
            Set(bomb.AddComponent<Bomb>(), "_effect", Art(Prefab("Effect")));

            ChaserPrefab = Body(Prefab("Chaser", TagNames.Enemy, EnemyLayer), 0.4f);
            // Set returns its target, so calls chain; the SpriteRenderer already exists because
            // Body adds it through Shape and Art.
            Set(Set(ChaserPrefab.AddComponent<Enemy>(), "_bomb", bomb), "_spriteRenderer", ChaserPrefab.GetComponent<SpriteRenderer>());
            Set(Set(ChaserPrefab.AddComponent<Enemy1Move>(), "slowSpeed", 1), "normalSpeed", 4);
            var enemyBullet = Body(Prefab("EnemyBullet", layer: EnemyBulletLayer), 0.2f);
            enemyBullet.AddComponent<EnemyBullet>();
            TurretPrefab = Body(Prefab("Turret", TagNames.Enemy, EnemyLayer), 0.4f);
            Set(Set(TurretPrefab.AddComponent<Enemy1>(), "_enemyStatus", new EnemyStatus { Hp = 1f }), "_bomb", bomb);
            Set(TurretPrefab.AddComponent<Enemy2Move>(), "_enemyBullet", enemyBullet);
            PlayerBulletPrefab = Body(Prefab("PlayerBullet", layer: PlayerBulletLayer), 0.2f);
            PlayerBulletPrefab.AddComponent<PlayerBullet>();
            var guard = Art(Prefab("Guard"));
            Set(guard.AddComponent<PlayerGuard>(), "guard", guard.GetComponent<SpriteRenderer>());
            var statusUi = Prefab("StatusUI");
            var statusUiScript = statusUi.AddComponent<PlayerStatusUI>();
            foreach (var slider in new[] { "_attackSlider", "_defenceSlider", "_speedSlider", "_hpSlider" })
            {
                // For example "_attackSlider" gets the Slider on a child named "attackSlider".
                Set(statusUiScript, slider, Child(statusUi, slider.TrimStart('_')).AddComponent<Slider>());
            }

            var indicator = Child(statusUi, "StatusIndicator");
            indicator.AddComponent<Text>();
            indicator.AddComponent<StatusIndicator>();

            var player = Body(new GameObject("Player") { tag = TagNames.Player, layer = PlayerLayer }, 0.4f);
            var control = player.AddComponent<PlayerControl>();
            var camera = Child(player, "Camera").AddComponent<Camera>();
            // A child's position adds its parent's, so a Player at (3, 2, 0) puts the camera at
            // (3, 2, -9); Print measures distance in x and y only.
            camera.transform.localPosition = Vector3.back * 9;
            var presenter = Child(player, "Presenter");
            Set(presenter.AddComponent<PlayerPresenter>(), "animator", presenter.AddComponent<Animator>());
            Set(Set(Set(Set(Set(control, "_playerStatusUiPrefab", statusUi), "_playerBullet", PlayerBulletPrefab), "_playerGuard", guard), "_shotAudioSource", Sound(player)), "_camera", camera);

            var loader = new GameObject("StageLoader").AddComponent<StageLoader>();
            Set(Set(Set(Set(Set(loader, "_wallPrefab", wall), "_floorPrefab", floor), "_doorPrefab", door), "_keyPrefab", key), "_recoverItemPrefab", recoverItem);
            Set(Set(Set(Set(Set(loader, "_enemy1Prefab", ChaserPrefab), "_enemy2Prefab", TurretPrefab), "_fallPrefab", fall), "_stageRoot", new GameObject("Stage").transform), "_player", control);
            Set(Set(new GameObject("EnemySpawner").AddComponent<EnemySpawner>(), "_enemyGameObject", TurretPrefab), "_player", control);
        }

        /// <summary>
        /// The object becomes an asset before any component is added, so AddComponent skips Awake
        /// on prefab scripts and the frame loop never starts or updates them; only their copies
        /// run.
        /// </summary>
        private static GameObject Prefab(string name, string tag = "Untagged", int layer = 0) =>
            Engine.Prefab(new GameObject(name) { tag = tag, layer = layer });

        /// <summary>Blank art: a sprite renderer with no sprite.</summary>
        private static GameObject Art(GameObject gameObject) => gameObject.AddComponent<SpriteRenderer>().gameObject;

        private static GameObject Shape(GameObject gameObject, float radius, bool trigger)
        {
            var collider = gameObject.AddComponent<CircleCollider2D>();
            collider.radius = radius;
            collider.isTrigger = trigger;
            return Art(gameObject);
        }

        private static GameObject Body(GameObject gameObject, float radius)
        {
            gameObject.AddComponent<Rigidbody2D>();
            return Shape(gameObject, radius, false);
        }

        private static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            // SetParent keeps the child's world position, the origin, so its local offset is zero
            // only because every parent here still sits at the origin.
            child.transform.SetParent(parent.transform);
            return child;
        }

        private static AudioSource Sound(GameObject parent) => Child(parent, "Sound").AddComponent<AudioSource>();

        /// <summary>Sets a serialized field as the inspector would.</summary>
        private static T Set<T>(T target, string field, object value)
        {
            // A private field declared on a base class is not found; any name not found makes
            // GetField return null, so the call throws.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
            return target;
        }
    }
}
