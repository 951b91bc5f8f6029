// Stand-in for the Unity engine: boxes, rays, time, input and gizmos. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) =>
            Raycast(new Ray(origin, direction), out _, maxDistance, layerMask);

        // The nearest box on a layer in the mask that the ray enters; a box it starts in is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float nearest = float.PositiveInfinity;
            foreach (var box in Colliders(Engine.objects, layerMask))
            {
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = ray.origin[axis], d = ray.direction[axis];
                    float low = box.transform.position[axis] - box.size[axis] / 2, high = low + box.size[axis];
                    if (d == 0)
                    {
                        far = o < low || o > high ? float.NegativeInfinity : far;
                        continue;
                    }
                    near = Math.Max(near, Math.Min((low - o) / d, (high - o) / d));
                    far = Math.Min(far, Math.Max((low - o) / d, (high - o) / d));
                }
                if (near >= 0 && near <= far && near <= maxDistance && near < nearest)
                {
                    nearest = near;
                    hitInfo.point = ray.origin + ray.direction * near;
                }
            }
            return nearest <= maxDistance;
        }

        /// <summary>
        /// The orientation is ignored here, unlike Unity, which turns the box by it.
        /// </summary>
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask) =>
            Colliders(Engine.objects, layerMask).Where(c => Overlap(center, halfExtents * 2, c)).ToArray();

        static IEnumerable<Collider> Colliders(IEnumerable<GameObject> objects, int layerMask = ~0) =>
            objects.Where(o => (layerMask & (1 << o.layer)) != 0).Select(o => o.GetComponent<Collider>()).Where(c => c != null);

        static bool Overlap(Vector3 center, Vector3 size, Collider other)
        {
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(center[axis] - other.transform.position[axis]) >= (size[axis] + other.size[axis]) / 2)
                {
                    return false;
                }
            }
            return true;
        }

        // Forces, moves, pushes bodies out of fixed solid boxes, then tells of triggers newly met.
        internal static void Step(List<GameObject> objects)
        {
            var bodies = objects.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null).ToList();
            var colliders = Colliders(objects).ToList();
            var walls = colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody>() == null).ToList();
            foreach (var body in bodies)
            {
                body.velocity += body.gathered;
                body.gathered = Vector3.zero;
                body.transform.position += body.velocity * Time.deltaTime;
                if (body.TryGetComponent(out Collider box) && !box.isTrigger)
                {
                    walls.ForEach(wall => PushOut(body, box, wall));
                }
            }
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    bool moving = a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null;
                    if ((a.isTrigger || b.isTrigger) && moving && Overlap(a.transform.position, a.size, b))
                    {
                        touching.Add((a, b));
                        if (!_touching.Contains((a, b)))
                        {
                            Engine.Send(a.gameObject, "OnTriggerEnter", b);
                            Engine.Send(b.gameObject, "OnTriggerEnter", a);
                        }
                    }
                }
            }
            _touching = touching;
        }

        // Along the axis of least overlap, stopping the body on that axis.
        static void PushOut(Rigidbody body, Collider box, Collider wall)
        {
            var gap = box.transform.position - wall.transform.position;
            int least = 0;
            var overlap = Vector3.zero;
            for (int axis = 0; axis < 3; axis++)
            {
                overlap[axis] = (box.size[axis] + wall.size[axis]) / 2 - Math.Abs(gap[axis]);
                if (overlap[axis] <= 0)
                {
                    return;
                }
                least = overlap[axis] < overlap[least] ? axis : least;
            }
            var position = body.transform.position;
            position[least] += gap[least] < 0 ? -overlap[least] : overlap[least];
            body.transform.position = position;
            var velocity = body.velocity;
            velocity[least] = 0;
            body.velocity = velocity;
        }
    }

    public static class Time
    {
        internal static int frames;

        /// <summary>
        /// Fixed here. In Unity it is the length of the last frame, or the fixed step inside
        /// FixedUpdate.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => frames * deltaTime;
    }

    // Set by the start before each frame.
    public static class Input
    {
        public static float horizontal;
        public static KeyCode? keyDown;
        public static readonly bool[] mouseHeld = new bool[3];
        public static Vector3 mousePosition;

        public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;
        /// <summary>
        /// True for as long as keyDown is set. Unity gives true only on the frame of the press.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => keyDown == key;
        public static bool GetMouseButton(int button) => mouseHeld[button];
    }

    public static class Gizmos
    {
        public static Color color;

        /// <summary>
        /// Prints to the console, where Unity draws in the scene view.
        /// </summary>
        public static void DrawWireCube(Vector3 center, Vector3 size) =>
            Console.WriteLine($"gizmo: wire cube at {center}, size {size}, {color}");
    }
}
