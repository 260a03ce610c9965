// Stand-in for the Unity engine's player loop and 2D physics, which these machines cannot run.
// The host (the example) registers scenes and resources here, feeds input and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>For each scene name, the code that lays that scene out.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        /// <summary>What Resources.Load returns for each path.</summary>
        public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();

        /// <summary>What Input.GetAxis reads, by axis name.</summary>
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();

        internal static readonly HashSet<string> ButtonsDown = new HashSet<string>();
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Object> Doomed = new List<Object>();
        internal static string PendingScene;
        private static readonly List<(float due, Action action, MonoBehaviour owner)> Timers = new List<(float, Action, MonoBehaviour)>();
        private static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();
        private static int _frame;

        public static string Scene { get; private set; }

        /// <summary>The button reads as down during the next frame only.</summary>
        public static void Press(string button) => ButtonsDown.Add(button);

        /// <summary>Takes the object out of the scene: it is only copied, as a prefab asset is.</summary>
        public static GameObject Prefab(GameObject gameObject)
        {
            gameObject.asset = true;
            Objects.Remove(gameObject);
            return gameObject;
        }

        /// <summary>The active objects of the scene.</summary>
        public static List<GameObject> Live => Objects.Where(o => o.live && o.activeInHierarchy).ToList();

        public static List<T> All<T>() => Live.SelectMany(o => o.components.OfType<T>()).ToList();

        /// <summary>One frame of 1/60 s.</summary>
        public static void Frame()
        {
            LoadPending();
            Time.time = ++_frame / 60f;
            foreach (var behaviour in All<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }

            // Unlike Unity, physics steps once per frame rather than on a fixed timestep, and
            // applies no gravity.
            Physics2D.Step();
            foreach (var behaviour in All<MonoBehaviour>().Where(b => b.started))
            {
                // Only Start and Update reach scripts; Unity would also call FixedUpdate and
                // LateUpdate.
                Call(behaviour, "Update");
            }

            var now = Time.time + 1e-4f;
            var due = Timers.Where(t => t.due <= now).ToList();
            Timers.RemoveAll(t => t.due <= now);
            foreach (var timer in due.Where(t => t.owner == null || !t.owner.destroyed))
            {
                timer.action();
            }

            Doomed.ForEach(Remove);
            Doomed.Clear();
            Objects.RemoveAll(o => o.destroyed);
            ButtonsDown.Clear();
            LoadPending();
        }

        internal static void After(float seconds, Action action, MonoBehaviour owner) => Timers.Add((Time.time + seconds, action, owner));

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (behaviour != null && behaviour.gameObject.live && behaviour.gameObject.activeInHierarchy)
            {
                // Unity follows Awake with OnEnable; this stub sends no OnEnable.
                Call(behaviour, "Awake");
            }
        }

        /// <summary>Calls the message on every live script of the object, as Unity does, private or not.</summary>
        internal static void Send(GameObject gameObject, string message, object argument)
        {
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Call(behaviour, message, argument);
            }
        }

        private static void Call(MonoBehaviour behaviour, string message, object argument = null)
        {
            var type = behaviour.GetType();
            if (!Methods.TryGetValue((type, message), out var method))
            {
                Methods[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }

            if (method != null && !behaviour.destroyed)
            {
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
            }
        }

        private static void Remove(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.transform.Attach(null);
                Mark(gameObject);
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        /// <summary>
        /// Removed scripts get no OnDisable or OnDestroy, as they would in Unity.
        /// </summary>
        private static void Mark(GameObject gameObject)
        {
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
            gameObject.transform.children.ForEach(c => Mark(c.gameObject));
        }

        private static void LoadPending()
        {
            if (PendingScene == null)
            {
                return;
            }

            Scene = PendingScene;
            PendingScene = null;
            Objects.Where(o => o.live).ToList().ForEach(Mark);
            Objects.Clear();
            Doomed.Clear();
            Physics2D.Contacts.Clear();
            Scenes[Scene]();
        }
    }

    public static class Physics2D
    {
        private const float ContactOffset = 0.01f;
        private static readonly HashSet<(int, int)> Ignored = new HashSet<(int, int)>();
        internal static HashSet<(Collider2D, Collider2D)> Contacts = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            Ignored.Add((layer1, layer2));
            Ignored.Add((layer2, layer1));
        }

        internal static void Step()
        {
            foreach (var body in Engine.All<Rigidbody2D>().Where(Free))
            {
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }

            var colliders = Engine.All<CircleCollider2D>();
            var bodies = colliders.Select(c => c.GetComponent<Rigidbody2D>()).ToList();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (var i = 0; i < colliders.Count; i++)
            {
                for (var j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || (bodies[i] == null && bodies[j] == null) || Ignored.Contains((a.gameObject.layer, b.gameObject.layer)))
                    {
                        continue;
                    }

                    Vector2 offset = b.transform.position - a.transform.position;
                    var overlap = a.radius + b.radius - offset.magnitude;
                    if (overlap <= -ContactOffset)
                    {
                        continue;
                    }

                    touching.Add((a, b));
                    var again = Contacts.Contains((a, b));
                    // Triggers get only OnTriggerEnter2D here; Unity also sends OnTriggerStay2D
                    // while they overlap and OnTriggerExit2D when they part.
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (!again)
                        {
                            Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                            Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
                        }

                        continue;
                    }

                    Separate(a, b, Free(bodies[i]), Free(bodies[j]), offset, overlap);
                    // Parting solid colliders get no OnCollisionExit2D, unlike Unity.
                    var message = again ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                    Engine.Send(a.gameObject, message, new Collision2D(b.gameObject));
                    Engine.Send(b.gameObject, message, new Collision2D(a.gameObject));
                }
            }

            Contacts = touching;
        }

        /// <summary>Pushes two solid colliders apart; one without a free body, like a wall, stays.</summary>
        private static void Separate(Collider2D a, Collider2D b, bool moveA, bool moveB, Vector2 offset, float overlap)
        {
            if (overlap <= 0 || !(moveA || moveB))
            {
                return;
            }

            var push = (offset.magnitude > 1e-5f ? offset.normalized : new Vector2(1, 0)) * (moveA && moveB ? overlap / 2 : overlap);
            if (moveA)
            {
                a.transform.position -= (Vector3)push;
            }

            if (moveB)
            {
                b.transform.position += (Vector3)push;
            }
        }

        private static bool Free(Rigidbody2D body) => body != null && body.constraints != RigidbodyConstraints2D.FreezeAll;
    }
}
