// Stand-in for the Unity 4 engine (UnityEngine): objects, components and the messages the engine sends them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return (a ? a : null) == (object)(b ? b : null); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj)
        {
            if (!obj) return;
            // Destruction happens at once here, with children and components removed and OnDestroy
            // sent inside this call, where Unity delays it until after the current Update loop.
            obj.destroyed = true;
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
                foreach (Component c in go.components.ToArray()) Destroy(c);
                if (go.transform.parent) go.transform.parent.children.Remove(go.transform);
                GameObject.all.Remove(go);
            }
            Component comp = obj as Component;
            if ((object)comp != null)
            {
                comp.gameObject.components.Remove(comp);
                if (comp is MonoBehaviour) ((MonoBehaviour)comp).Send("OnDestroy");
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go is T && go.activeInHierarchy) return (T)(object)go;
                foreach (Component c in go.components) if (c is T && go.activeInHierarchy) return (T)(object)c;
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject prefab = original as GameObject ?? (original as Component).gameObject;
            // The clone is built fresh by the registered builder, so changes made to the original
            // are not copied, and an original with no builder gives an empty object; Unity copies
            // the original's current state.
            GameObject go = prefab.build != null ? prefab.build() : new GameObject();
            go.name = prefab.name + "(Clone)";
            return original is GameObject ? (T)(object)go : (T)(object)go.GetComponent(original.GetType());
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            go.kept = true;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal Func<GameObject> build;
        internal bool kept;
        bool active = true;
        public int layer;
        public Transform transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value)
        {
            // Only Awake is sent on activation; Unity would also send OnEnable, and OnDisable on
            // deactivation, neither of which happens here.
            active = value;
            if (activeInHierarchy) foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>()) mb.Awaken();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (c is MonoBehaviour) Inspector.Fill(c);
            if (c is MonoBehaviour && activeInHierarchy) ((MonoBehaviour)c).Awaken();
            return c;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found) where T : Component
        {
            if (!go.activeInHierarchy) return;
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, found);
        }

        /// <summary>
        /// A message no component handles is silently dropped, where Unity's default options log an
        /// error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
                mb.Send(methodName, value == null ? new object[0] : new[] { value });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public override string name { get { return gameObject == null ? null : gameObject.name; } set { if (gameObject != null) gameObject.name = value; } }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started, awoken;

        // Awake runs once, when the component's object is first active (a component added to an inactive object waits).
        internal void Awaken()
        {
            if (!awoken) { awoken = true; Send("Awake"); }
        }

        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal void Send(string method, params object[] args)
        {
            Type[] types = args.Select(a => a.GetType()).ToArray();
            string key = GetType().FullName + "." + method + "(" + string.Join<Type>(",", types);
            MethodInfo m;
            if (!methods.TryGetValue(key, out m)) methods[key] = m = Find(GetType(), method, types);
            if (m == null) return;
            try { m.Invoke(this, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        static MethodInfo Find(Type type, string method, Type[] types)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, flags, null, types, null);
                if (m == null && types.Length > 0) m = t.GetMethods(flags).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == types.Length);
                if (m != null) return m;
            }
            return null;
        }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.timers.Add(new Engine.Timer { target = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke() { Engine.timers.RemoveAll(t => t.target == this); }
        public void CancelInvoke(string methodName) { Engine.timers.RemoveAll(t => t.target == this && t.method == methodName); }
    }

    // What a scene or prefab would set in the inspector: blank placeholders for null Component/GameObject fields.
    static class Inspector
    {
        internal static void Fill(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(GameObject))
                    f.SetValue(c, Child(c, f.Name).gameObject);
                else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
                {
                    Component found = null;
                    if (f.FieldType != typeof(Transform))
                        for (Transform t = c.transform; t != null && !found; t = t.parent) found = t.gameObject.GetComponent(f.FieldType);
                    if (!found)
                    {
                        Transform child = Child(c, f.Name);
                        found = f.FieldType == typeof(Transform) ? child : child.gameObject.AddComponent(f.FieldType);
                    }
                    f.SetValue(c, found);
                }
            }
        }

        static Transform Child(Component c, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = c.transform;
            go.transform.localPosition = Vector3.zero;
            return go.transform;
        }
    }
}
