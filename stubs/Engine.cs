// Stand-in for the Unity engine's objects and player loop (Object, GameObject, Component,
// Transform, Behaviour, MonoBehaviour): not Unity, only what the game's scripts and its host call.
// The host runs it one frame at a time with Engine.Frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static GameObject Instantiate(GameObject original) => Engine.Copy(original, original.transform.localPosition, original.transform.localRotation);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Copy(original, position, rotation);
        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Engine.Destroyed.Add(obj);
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Roots.Add(this);
        }
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public string path => transform.parent == null ? name : transform.parent.gameObject.path + "/" + name;
        /// <summary>
        /// Unity also runs Awake and OnEnable when an object first becomes active in the hierarchy.
        /// This stub only sets the flag, so a newly active object's scripts wake only at the next
        /// AddComponent, Instantiate or scene load, though they still start on the next frame.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            // Unity's serializer never leaves a public GUIStyle field empty.
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (field.FieldType == typeof(GUIStyle) && field.GetValue(component) == null)
                    field.SetValue(component, new GUIStyle());
            if (component is MonoBehaviour script)
                Engine.Scripts.Add(script);
            if (!Engine.Loading)
                Engine.WakeAll();
            return component;
        }

        // Calls the method by name on each component, as an animation event or a collision does.
        public void SendMessage(string methodName, object value = null)
        {
            // Unity sends no message to an inactive object and, by default, logs an error when no
            // component has the method. This stub calls it on every component regardless and says
            // nothing when none has it.
            foreach (Component component in components.ToArray())
                Engine.Call(component, methodName, value);
        }

        // Finds an active object by its name or by the end of its path ("a/b/c").
        public static GameObject Find(string name) =>
            Engine.All().FirstOrDefault(g => g.activeInHierarchy && ("/" + g.path).EndsWith("/" + name));
    }

    public class Component : Object
    {
        internal bool awoken;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual void Wake() { }
        internal virtual Component Clone()
        {
            Component copy = (Component)MemberwiseClone();
            copy.awoken = false;
            return copy;
        }
    }

    // Positions only: parents' rotations are not composed, as the game never rotates a parent.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Unity's Translate(x, y, z) moves along the object's own rotated axes. This stub adds to
        /// localPosition and ignores rotation.
        /// </summary>
        public void Translate(float x, float y, float z) => localPosition = localPosition + new Vector3(x, y, z);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parent == null) Engine.Roots.Remove(gameObject); else parent.children.Remove(this);
            parent = newParent;
            if (parent == null) Engine.Roots.Add(gameObject); else parent.children.Add(this);
            if (worldPositionStays) position = world;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        /// <summary>
        /// Unity calls OnEnable after Awake for an enabled script; this stub never calls OnEnable
        /// or OnDisable.
        /// </summary>
        internal override void Wake() => Engine.Call(this, "Awake");
        internal override Component Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.started = false;
            return copy;
        }
    }

    // The player loop: Start once in creation order, the animation clips due, Update, OnGUI, then
    // the end of the frame (destroyed objects go, a requested scene is loaded, input is cleared).
    public static class Engine
    {
        public static int FrameCount;
        internal static bool Loading;
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Scripts = new List<MonoBehaviour>();
        internal static readonly List<Object> Destroyed = new List<Object>();
        private static readonly List<(int frame, GameObject target, Action<GameObject> clip)> Clips = new List<(int, GameObject, Action<GameObject>)>();

        public static IEnumerable<GameObject> All() => Roots.ToList().SelectMany(Tree);
        private static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.transform.children.SelectMany(c => Tree(c.gameObject)));
        private static bool Live(MonoBehaviour s) => s.enabled && s.gameObject.activeInHierarchy;

        public static void Frame()
        {
            FrameCount++;
            for (int i = 0; i < Scripts.Count; i++)
            {
                MonoBehaviour script = Scripts[i];
                if (!script.started && Live(script))
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            foreach (var due in Clips.Where(c => c.frame < FrameCount).ToList())
            {
                Clips.Remove(due);
                if (!due.target.destroyed)
                    Run(due.target.name + " clip", () => due.clip(due.target));
            }
            List<MonoBehaviour> running = Scripts.Where(s => s.started).ToList();
            foreach (MonoBehaviour script in running)
                if (Live(script)) Call(script, "Update");
            GUI.Shown.Clear();
            foreach (MonoBehaviour script in running)
                if (Live(script)) Call(script, "OnGUI");

            foreach (Object obj in Destroyed.ToList())
                Remove(obj);
            Destroyed.Clear();
            if (Application.level >= 0)
            {
                int level = Application.level;
                Application.level = -1;
                foreach (GameObject root in Roots.Where(r => !r.kept).ToList())
                    Remove(root);
                Load(level);
            }
            Input.Keys.Clear();
            Input.touches = new Touch[0];
            GUI.Click = null;
        }

        // Builds scene n through the host, then wakes what it made, as a scene load does.
        public static void Load(int level)
        {
            Loading = true;
            Application.SceneBuilder(level);
            Loading = false;
            WakeAll();
        }

        // What an animation clip does a frame later, as the host's clip table tells the Animator.
        internal static void Later(GameObject target, Action<GameObject> clip) => Clips.Add((FrameCount, target, clip));

        internal static void WakeAll()
        {
            foreach (GameObject g in All().Where(g => g.activeInHierarchy))
                foreach (Component c in g.components.ToList().Where(c => !c.awoken))
                {
                    c.awoken = true;
                    c.Wake();
                }
        }

        internal static void Call(Component target, string method, object value = null)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
                Run(target.GetType().Name + "." + method, () => m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }));
        }

        // An exception in a script is printed and the frame goes on, as in Unity.
        private static void Run(string where, Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException t ? t.InnerException : e;
                Console.WriteLine("exception in " + where + ": " + inner.GetType().Name + ": " + inner.Message);
            }
        }

        private static void Remove(Object obj)
        {
            if (obj is GameObject g)
            {
                foreach (GameObject part in Tree(g))
                {
                    part.destroyed = true;
                    foreach (Component c in part.components.ToList()) Remove(c);
                }
                if (g.transform.parent == null) Roots.Remove(g); else g.transform.parent.children.Remove(g.transform);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour script) Scripts.Remove(script);
            }
        }

        // Copies the object, its children and components; a reference inside the copied hierarchy
        // points at the copy, as Unity's Instantiate does.
        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = Clone(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(c, InCopy(f.GetValue(c), map));
            WakeAll();
            return copy;
        }

        private static object InCopy(object value, Dictionary<object, object> map)
        {
            if (value != null && map.TryGetValue(value, out object inCopy))
                return inCopy;
            if (!(value is System.Collections.IList list) || !list.Cast<object>().Any(e => e != null && map.ContainsKey(e)))
                return value;
            var copy = value is Array array ? (System.Collections.IList)array.Clone() : (System.Collections.IList)Activator.CreateInstance(value.GetType(), value);
            for (int i = 0; i < copy.Count; i++)
                copy[i] = InCopy(copy[i], map);
            return copy;
        }

        private static GameObject Clone(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            if (parent != null) copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component k = c.Clone();
                k.gameObject = copy;
                copy.components.Add(k);
                if (k is MonoBehaviour script) Scripts.Add(script);
                map[c] = k;
            }
            foreach (Transform child in original.transform.children.ToList())
                Clone(child.gameObject, copy.transform, map);
            return copy;
        }
    }
}
