// Stand-in for the Unity packages the scripts use: UI, AI navigation, the Input System and the
// event system's namespace. Plain state the host sets and the scripts read; nothing draws.
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";

        public Color color { get; set; }
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Slider : Behaviour
    {
        public float value { get; set; }
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Walks its object straight toward the destination at its speed, turning to face the way.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed { get; set; }

        public Vector3 destination { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void OnEnable()
        {
            destination = transform.position;
        }

        void Update()
        {
            Vector3 way = destination - transform.position;
            transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
            if (new Vector3(way.x, 0, way.z).magnitude > 1e-3f)
                transform.rotation = Quaternion.LookRotation(new Vector3(way.x, 0, way.z));
        }
    }
}

namespace Unity.AI.Navigation
{
    /// <summary>
    /// Marks the walkable floor.
    /// </summary>
    public class NavMeshSurface : UnityEngine.MonoBehaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    internal class EventSystem
    {
    }
}

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// The pointer as the host sets it each frame.
    /// </summary>
    public class Mouse
    {
        public static Mouse current { get; set; } = new Mouse();

        public Vector2Control position { get; } = new Vector2Control();
        public Vector2Control delta { get; } = new Vector2Control();
        public Vector2Control scroll { get; } = new Vector2Control();
        public ButtonControl leftButton { get; } = new ButtonControl();
        public ButtonControl rightButton { get; } = new ButtonControl();
    }
}

namespace UnityEngine.InputSystem.Controls
{
    public class Vector2Control
    {
        public Vector2 value { get; set; }

        public Vector2 ReadValue() => value;
    }

    public class ButtonControl
    {
        public bool isPressed { get; set; }

        public bool wasPressedThisFrame { get; set; }
    }
}
