// Stand-in for the Unity engine, which no registry serves and these machines cannot run: scene
// objects, their components and the copying and removal of both, as the game's scripts call them.
// Nothing is drawn or played: art and sound components only keep what is set on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public HideFlags hideFlags { get; set; }

        public static GameObject Instantiate(GameObject original, Transform parent = null)
        {
            var copies = new Dictionary<object, object>();
            var copy = Copy(original, copies);
            foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                CopyFields(pair.Key, pair.Value, typeof(Component), copies);
            }

            if (parent != null)
            {
                copy.transform.Attach(parent);
            }

            foreach (var behaviour in copies.Values.OfType<MonoBehaviour>())
            {
                Engine.Awake(behaviour);
            }

            return copy;
        }

        private static GameObject Copy(GameObject original, Dictionary<object, object> copies)
        {
            // The copy keeps the original's name, where Unity appends "(Clone)".
            var copy = new GameObject(original.name)
            {
                tag = original.tag,
                layer = original.layer,
                activeSelf = original.activeSelf,
                hideFlags = original.hideFlags
            };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Add(clone);
                copies[component] = clone;
            }

            foreach (var child in original.transform.children)
            {
                Copy(child.gameObject, copies).transform.Attach(copy.transform);
            }

            return copy;
        }

        /// <summary>
        /// Copies what Unity serializes: public and [SerializeField] fields. A reference into the
        /// copied objects points at its copy, and a [Serializable] plain object is copied too.
        /// </summary>
        private static void CopyFields(object source, object target, Type stop, Dictionary<object, object> copies)
        {
            for (var type = source.GetType(); type != stop; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || !(field.IsPublic || field.IsDefined(typeof(SerializeField))))
                    {
                        continue;
                    }

                    var value = field.GetValue(source);
                    if (value is Object unityObject)
                    {
                        value = copies.TryGetValue(unityObject, out var copy) ? copy : unityObject;
                    }
                    else if (value != null && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false) && !(value is string))
                    {
                        var plain = Activator.CreateInstance(value.GetType(), true);
                        CopyFields(value, plain, typeof(object), copies);
                        value = plain;
                    }

                    field.SetValue(target, value);
                }
            }
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (t > 0)
            {
                Engine.After(t, () => Engine.Doomed.Add(obj), null);
            }
            else
            {
                Engine.Doomed.Add(obj);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            Add(new Transform());
            Engine.Objects.Add(this);
        }

        public string name { get; set; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; internal set; } = true;
        public Transform transform => (Transform)components[0];

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool live => !destroyed && (transform.parent == null ? !asset : transform.parent.gameObject.live);

        /// <summary>
        /// Unity sends OnEnable or OnDisable here; this stub only sets the flag.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = Add(new T());
            Engine.Awake(component as MonoBehaviour);
            return component;
        }

        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() =>
            transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).Prepend(GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    /// <summary>Translation only: a child's position follows its parent's, and rotation is its own.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        private Transform _parent;

        public Transform parent
        {
            get => _parent;
            set
            {
                var world = position;
                Attach(value);
                position = world;
            }
        }

        public Vector3 localPosition { get; set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Quaternion rotation { get; set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void SetParent(Transform p) => parent = p;

        internal void Attach(Transform p)
        {
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Unlike Unity, a yield of null made during Start or Update resumes after that
                // frame's Updates rather than in the next frame, and deactivating the object does
                // not stop the coroutine.
                Engine.After((routine.Current as WaitForSeconds)?.seconds ?? 0f, () => StartCoroutine(routine), this);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum RigidbodyConstraints2D
    {
        FreezeAll = 7
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other) => gameObject = other;
        public GameObject gameObject { get; }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Animator : Component
    {
        /// <summary>What the scripts set, kept for the host to read back.</summary>
        public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => Parameters[name] = value;
        public void SetFloat(string name, float value) => Parameters[name] = value;
        public void SetTrigger(string name) => Parameters[name] = true;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true after Play, whereas Unity's turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Camera : Component
    {
    }

    [Flags]
    public enum HideFlags
    {
        HideInHierarchy = 1,
        /// <summary>
        /// DontSave is 4 here; in Unity it is 52, the union of DontSaveInEditor (4),
        /// DontSaveInBuild and DontUnloadUnusedAsset.
        /// </summary>
        DontSave = 4
    }
}
