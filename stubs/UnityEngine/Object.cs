// Stand-in for the Unity engine (not the engine itself): objects, components, transforms and
// behaviours, with Instantiate and Destroy, as far as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Object
    {
        internal bool destroyed;
        private string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Cloner.Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Cloner.Clone(original, position, rotation);

        /// <summary>Carried out at the end of the frame (or t seconds later), children too.</summary>
        public static void Destroy(Object obj, float t = 0f) { if (obj is not null) EngineHost.ScheduleDestroy(obj, t); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefabRoot;
        private bool active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            prefabRoot = prefab;
            EngineHost.objects.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal bool InScene => !destroyed && Root.gameObject.prefabRoot == false;
        internal Transform Root { get { Transform t = transform; while (t.parent is not null) t = t.parent; return t; } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (!value) EngineHost.StopCoroutinesOfInactive();
            else EngineHost.AwakeReady();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            if (c is RectTransform rect && components.Count > 0)
            {
                // A RectTransform takes the place of the plain Transform.
                var old = transform;
                rect.CopyFrom(old);
                rect.gameObject = this;
                components[0] = rect;
                return rect;
            }
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour) EngineHost.AwakeReady();
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        /// <summary>
        /// Unlike Unity, whose GetComponentInParent by default returns only components on active
        /// objects, this stub walks the parents without checking whether they are active.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t is not null; t = t.parent)
            {
                var c = t.gameObject.GetComponent(typeof(T));
                if (c is not null) return (T)(object)c;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();
        public Component[] GetComponentsInChildren(Type type) =>
            transform.Hierarchy().Where(t => t.gameObject.activeInHierarchy || t == transform)
                .SelectMany(t => t.gameObject.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();

        public static GameObject Find(string name) => EngineHost.Live().FirstOrDefault(g => g.name == name);
        /// <summary>
        /// A tag that is not defined gives null here with no error, unlike Unity, which throws for
        /// an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => EngineHost.Live().FirstOrDefault(g => g.tag == tag);
        /// <summary>
        /// Likewise, an undefined tag gives an empty array here, where Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.Live().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public Component[] GetComponentsInChildren(Type type) => gameObject.GetComponentsInChildren(type);
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void CopyFrom(Transform t)
        {
            localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale;
            parentTransform = t.parentTransform; children = t.children;
            foreach (var c in children) c.parentTransform = this;
            if (parentTransform is not null) parentTransform.children[parentTransform.children.IndexOf(t)] = this;
        }

        public Vector3 lossyScale => parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent is null) { localPosition = value; return; }
                Vector3 local = Quaternion.Inverse(parent.rotation) * (value - parent.position), s = parent.lossyScale;
                localPosition = new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
            }
        }

        private static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public Quaternion rotation
        {
            get => parent is null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 pos = position, scale = lossyScale;
                Quaternion rot = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = pos;
                rotation = rot;
                Vector3 ps = value is null ? Vector3.one : value.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                EngineHost.AwakeReady();
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

        internal IEnumerable<Transform> Hierarchy() => new[] { this }.Concat(children.ToList().SelectMany(c => c.Hierarchy()));
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Reads and writes localPosition's x and y here, whereas Unity measures anchoredPosition
        /// from the anchors, so in Unity the two need not agree.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled { get => isEnabled; set { isEnabled = value; if (value) EngineHost.AwakeReady(); } }
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal string methodName;
        internal object waitingFor;
        internal double resumeAt;
        internal int resumeFrame;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// If no parameterless method has that name, this stub throws ArgumentException; Unity
        /// instead logs that message as an error and returns null. Neither overload here checks
        /// that the object is active, whereas Unity refuses with an error on an inactive one.
        /// </summary>
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = EngineHost.FindMethod(GetType(), methodName, 0)
                ?? throw new ArgumentException($"Coroutine '{methodName}' couldn't be started!");
            return EngineHost.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine, null);

        /// <summary>Stops the coroutines of this behaviour that were started with that method name.</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (var c in EngineHost.coroutines.Where(c => c.owner == this && c.methodName == methodName)) c.done = true;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in EngineHost.coroutines.Where(c => c.owner == this && c.stack.Contains(routine))) c.done = true;
        }
    }

    /// <summary>Copies a hierarchy the way Instantiate does.</summary>
    internal static class Cloner
    {
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject
                ?? throw new ArgumentException("Only objects and components can be instantiated here.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var sources = source.transform.Hierarchy().ToList();
            foreach (Transform t in sources)
            {
                var go = new GameObject(t == source.transform ? source.name + "(Clone)" : t.name)
                { tag = t.gameObject.tag, layer = t.gameObject.layer };
                if (!t.gameObject.activeSelf) go.SetActive(false);
                map[t.gameObject] = go;
                foreach (Component c in t.gameObject.components)
                {
                    if (c is Transform) { if (c is RectTransform) go.AddComponent<RectTransform>(); map[c] = go.transform; continue; }
                    var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.gameObject = go;
                    go.components.Add(copy);
                    if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
                    map[c] = copy;
                }
            }
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Transform st)
                {
                    var ct = (Transform)pair.Value;
                    ct.localPosition = st.localPosition; ct.localRotation = st.localRotation; ct.localScale = st.localScale;
                    foreach (Transform child in st.children) { var cc = (Transform)map[child]; cc.parentTransform = ct; ct.children.Add(cc); }
                }
                else if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map);
            }
            var root = (GameObject)map[source];
            if (position.HasValue) root.transform.localPosition = position.Value;
            if (rotation.HasValue) root.transform.localRotation = rotation.Value;
            EngineHost.AwakeReady(force: true);
            return (T)map[original];
        }

        // The engine copies what it serializes: the stand-in's own state, and a script's public or
        // [SerializeField] fields. References into the copied hierarchy point at the copy.
        private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unlike Unity, this copies readonly fields and fields of any type, as long as
                    // they are public or marked [SerializeField]. Unity skips readonly fields and
                    // types it cannot serialize, such as Dictionary.
                    if (!engineType && !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, Map(f.GetValue(from), map));
                }
            }
        }

        private static object Map(object value, Dictionary<object, object> map)
        {
            if (value is null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Material m) return new Material(m);
            if (value is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Map(item, map));
                return copy;
            }
            // Any other reference, such as an instance of a plain [Serializable] class, is shared
            // with the original here, whereas Unity serializes such an object by value and gives
            // the clone its own copy.
            return value;
        }
    }
}
