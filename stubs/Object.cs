// Stand-in for the Unity engine: objects, components and the player loop (lifecycle, deferred
// destroy, instantiation). Written from the calls the game's scripts make; it draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Like Unity, the object is only flagged at the end of the frame. Unlike Unity, no
        /// OnDestroy is ever called here. A destroyed component also stays in its object's
        /// component list, so GetComponent can still return it, though it compares equal to null.
        /// </summary>
        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);

        /// <summary>
        /// Does nothing in this stub, whereas Unity keeps the object alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static GameObject Instantiate(GameObject original) => Instantiate(original, null);

        /// <summary>
        /// Copies the object with its children and components; references inside the copied
        /// hierarchy point at the copies. The copy wakes at once when it is active.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Engine.CloneTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (Object clone in map.Values)
            {
                for (Type t = clone.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Only a field that holds an Object directly is remapped to the copy. A
                        // reference inside an array or list still points at the original, unlike
                        // Unity, which remaps those too.
                        if (f.GetValue(clone) is Object o && map.TryGetValue(o, out Object mapped))
                            f.SetValue(clone, mapped);
                    }
                }
            }
            if (parent != null)
                copy.transform.SetParent(parent, false);
            if (copy.activeInHierarchy && !Engine.loading)
                Engine.Activate(copy);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool isAsset;

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; internal set; }

        public bool activeInHierarchy => !destroyed && !isAsset && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (Engine.loading || was == activeInHierarchy)
                return;
            if (value)
                Engine.Activate(this);
            else
                Engine.Deactivate(this);
        }

        /// <summary>
        /// A Transform type replaces the object's transform (a UI object's RectTransform).
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            if (component is Transform t)
            {
                components[0] = t;
                transform = t;
                return component;
            }
            components.Add(component);
            if (component is Behaviour b && activeInHierarchy && !Engine.loading)
                Engine.Wake(b);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>
        /// Every child is searched whether it is active or not, unlike Unity's default, which skips
        /// inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = components.OfType<T>().ToList();
            foreach (Transform child in transform.children)
                found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// A plain property in this stub: setting it calls neither OnEnable nor OnDisable, as Unity
        /// would.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class ScriptableObject : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeFieldAttribute : Attribute
    {
    }

    /// <summary>
    /// The host's side of the engine: loading a scene, running frames, the reload on entering play
    /// mode. Lifecycle methods are found by name, private ones and those of base classes included.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static bool loading;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> Scene => objects.Where(o => !o.isAsset);

        /// <summary>
        /// Builds a scene: fields are set before any Awake, then every active object wakes.
        /// </summary>
        public static void Load(Action build)
        {
            loading = true;
            build();
            loading = false;
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && o.activeInHierarchy).ToList())
                Activate(go);
        }

        /// <summary>
        /// Keeps an object out of the running scene, as a prefab asset is: never awake, updated or hit.
        /// </summary>
        public static void MakeAsset(GameObject go)
        {
            go.isAsset = true;
        }

        /// <summary>
        /// Domain reload: every static field of the given assemblies back to its initial value.
        /// </summary>
        public static void Reload(params Assembly[] assemblies)
        {
            foreach (Type t in assemblies.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters && !t.Name.StartsWith("<")))
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsLiteral && !f.IsInitOnly))
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                if (t.TypeInitializer != null)
                {
                    // Runs the static initializer again, which reflection's Invoke does not do.
                    var initializer = new DynamicMethod("Reload", null, Type.EmptyTypes, t.Module, true);
                    ILGenerator il = initializer.GetILGenerator();
                    il.Emit(OpCodes.Call, t.TypeInitializer);
                    il.Emit(OpCodes.Ret);
                    initializer.Invoke(null, null);
                }
            }
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            // Unity runs FixedUpdate on its own fixed step, zero or several times a frame; here it
            // runs exactly once per frame, before Update, with the frame's deltaTime.
            Run("FixedUpdate");
            Run("Update");
            Run("LateUpdate");
            foreach (Object o in destroyQueue.ToList())
            {
                if (o is GameObject go && !go.destroyed)
                {
                    if (go.activeInHierarchy)
                        Deactivate(go);
                    go.transform.SetParent(null);
                    Kill(go);
                }
                o.destroyed = true;
            }
            destroyQueue.Clear();
        }

        static void Kill(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList())
                Kill(child.gameObject);
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            objects.Remove(go);
        }

        static void Run(string method)
        {
            var behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Behaviour>()).ToList();
            foreach (Behaviour b in behaviours)
            {
                if (!b.enabled || !b.gameObject.activeInHierarchy)
                    continue;
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
                Call(b, method);
            }
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled)
                Call(b, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
                Wake(b);
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                    Activate(child.gameObject);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().Where(b => b.awoken && b.enabled).ToList())
                Call(b, "OnDisable");
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                    Deactivate(child.gameObject);
            }
        }

        internal static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name);
            copy.activeSelf = original.activeSelf;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Skip(1))
            {
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // where Unity's Instantiate copies serialized fields only.
                Component clone = c.Clone();
                clone.gameObject = copy;
                if (clone is Behaviour b)
                    b.awoken = b.started = false;
                if (clone is Renderer r)
                    r.ownMaterials = null;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in original.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void Call(Behaviour b, string name)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(Behaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = m;
            }
            try
            {
                m?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, an exception in a script is logged and the game goes on.
                Debug.Log(e.InnerException);
            }
        }
    }
}
