// Stand-in for the Unity engine: materials, lights, particles, placeholder art, a fixed top-down
// camera, box-collider raycasts, logging and quitting. Nothing here draws.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color { get; set; }
    }

    public class Renderer : Component
    {
        internal Material[] ownMaterials;

        /// <summary>
        /// The materials the renderer was given; shared with every copy of the object.
        /// </summary>
        public Material[] sharedMaterials { get; set; } = new Material[0];

        /// <summary>
        /// The renderer's own copies, made on first use, so changing them changes no other renderer.
        /// </summary>
        public Material[] materials => ownMaterials ??= sharedMaterials.Select(m => new Material { name = m.name, color = m.color }).ToArray();

        public Material material => materials[0];
    }

    public class Light : Behaviour
    {
        public Color color { get; set; }

        public float intensity { get; set; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    /// <summary>
    /// Blank placeholder art with a name.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The fixed view: the screen point LabCentre looks at the world origin, PixelsPerUnit
        /// pixels to a world unit, screen x along world x and screen y along world z.
        /// </summary>
        public const float PixelsPerUnit = 20;
        public const float Height = 50;
        public static Vector2 LabCentre => new Vector2(500, 450);

        public static Camera main => Engine.Scene.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Ray ScreenPointToRay(Vector2 pos) => new Ray(new Vector3((pos.x - LabCentre.x) / PixelsPerUnit, Height, (pos.y - LabCentre.y) / PixelsPerUnit), new Vector3(0, -1, 0));

        public Vector2 WorldToScreenPoint(Vector3 position) => new Vector2(LabCentre.x + position.x * PixelsPerUnit, LabCentre.y + position.z * PixelsPerUnit);
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; }

        public Vector3 direction { get; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }

        public Vector3 point { get; internal set; }
    }

    public class Collider : Component
    {
    }

    /// <summary>
    /// An axis-aligned box around the object's position (rotation is not taken into account).
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = new Vector3(1, 1, 1);

        internal bool Hit(Ray ray, out float distance)
        {
            float near = 0, far = float.PositiveInfinity;
            Vector3 middle = transform.position + center;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] min = { middle.x - size.x / 2, middle.y - size.y / 2, middle.z - size.z / 2 };
            float[] max = { middle.x + size.x / 2, middle.y + size.y / 2, middle.z + size.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (o[i] < min[i] || o[i] > max[i])
                        near = float.PositiveInfinity;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest box collider of an active object that the ray hits within maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (BoxCollider box in Engine.Scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()))
            {
                if (box.Hit(ray, out float distance) && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo = new RaycastHit { collider = box, point = ray.origin + ray.direction * distance };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }
}
