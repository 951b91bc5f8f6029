// Stand-in for the Unity engine: game objects and their components. Not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        // A live copy of the prefab's components, fields copied, placed at position, awake.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { layer = original.layer };
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                copy.Add(component.Copy());
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            Engine.Send(copy, "Awake");
            return copy;
        }

        public static void Destroy(GameObject gameObject) => Engine.destroyed.Add(gameObject);

        public static T FindObjectOfType<T>() where T : Component => FindAnyObjectByType<T>();

        public static T FindAnyObjectByType<T>() where T : Component =>
            Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        public string name;
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        // A prefab takes no part in the scene: it is only copied by Instantiate.
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (!prefab)
            {
                Engine.objects.Add(this);
            }
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);

        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
    }

    // Only position carries down to children.
    public class Transform : Component
    {
        Vector3 _localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => parent == null ? _localPosition : parent.position + _localPosition;
            set => _localPosition = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform newParent)
        {
            var at = position;
            parent = newParent;
            position = at;
        }
    }

    /// <summary>
    /// No gravity is applied to bodies in this stub, unlike Unity, where a Rigidbody falls by
    /// default.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        internal Vector3 gathered;

        public void AddForce(Vector3 force, ForceMode mode) =>
            gathered += mode == ForceMode.Impulse ? force / mass : force * Time.deltaTime;
    }

    // An axis-aligned box centred on its transform.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;
    }

    // Orthographic, 800x600 pixels at 40 pixels a unit, centred on the camera, looking along +z.
    public class Camera : Component
    {
        /// <summary>
        /// Gives the first camera found, unlike Unity, which gives the camera tagged MainCamera.
        /// </summary>
        public static Camera main => FindAnyObjectByType<Camera>();

        public Ray ScreenPointToRay(Vector3 pixel) =>
            new Ray(transform.position + new Vector3((pixel.x - 400) / 40, (pixel.y - 300) / 40, 0), Vector3.forward);
    }
}
