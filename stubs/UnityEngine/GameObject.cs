// Stand-in for the game engine (UnityEngine): GameObject with its components, active state, messages and
// placeholders (blank objects standing for art, prefabs and scene objects that are not in the repository).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keepOnLoad;
        // Placeholder: a blank object standing for a missing prefab/scene object. On it (and on what is
        // cloned from it or made under it) Transform.Find makes missing children and GetComponent adds components.
        internal bool placeholder;
        // An asset (a loaded prefab): never in the scene's loop until instantiated.
        internal bool asset;
        int objLayer;
        string objTag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) { this.name = name; Init(); }
        void Init()
        {
            var t = new Transform(); t.go = this; components.Add(t); transform = t; t.awoken = true;
            Engine.Register(this);
        }
        internal static GameObject MakePlaceholder(string name, bool asAsset)
        {
            var go = new GameObject(name); go.placeholder = true; go.asset = asAsset; return go;
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public int layer { get { return objLayer; } set { objLayer = value; } }
        public string tag { get { return objTag; } set { objTag = value ?? "Untagged"; } }
        public bool CompareTag(string t) { return objTag == t; }
        public bool isStatic { get; set; }
        internal bool IsPlaceholder { get { for (var t = transform; t != null; t = t.parent) if (t.gameObject.placeholder) return true; return false; } }
        internal bool IsAsset { get { return transform.root.gameObject.asset; } }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (var t = transform; t != null; t = t.parent) { var g = t.gameObject; if (!g.active || g.asset) return false; }
                return true;
            }
        }
        public void SetActive(bool value) { if (active == value) return; active = value; Engine.Refresh(this); }

        // components
        public Component AddComponent(Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) { Debug.LogError("AddComponent: bad type " + type); return null; }
            if (type == typeof(Transform)) return transform;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rt in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (rt != null && !rt.IsAbstract && FindComponent(rt) == null) AddComponent(rt);
            var c = AddComponentQuiet(type);
            Engine.Refresh(c);
            return c;
        }
        internal Component AddComponentQuiet(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this; components.Add(c);
            Engine.Register(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component FindComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        // On a placeholder a missing concrete component is added (a collider there is a box, as NGUI's are),
        // and what is found there has the links that the art sets (Links.cs), even before it wakes.
        internal Component FindOrAdd(Type type)
        {
            var c = FindComponent(type);
            if (c == null && IsPlaceholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
                c = AddComponent(type == typeof(Collider) ? typeof(BoxCollider) : type);
            if (IsPlaceholder) Links.Link(c);
            return c;
        }
        public T GetComponent<T>() { return (T)(object)FindOrAdd(typeof(T)); }
        public Component GetComponent(Type type) { return FindOrAdd(type); }
        public Component GetComponent(string type) { var t = Engine.FindType(type); return t == null ? null : FindOrAdd(t); }
        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (var t in transform.Self())
            {
                if (!includeInactive && t != transform && !t.gameObject.activeInHierarchy) continue;
                var c = t.gameObject.FindComponent(type);
                if (c != null) return c;
            }
            return FindOrAdd(type);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren(typeof(T), false).Cast<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            foreach (var t in transform.Self())
                if (includeInactive || t.gameObject.activeInHierarchy || t == transform) list.AddRange(t.gameObject.GetComponents(type));
            return list.ToArray();
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public Component GetComponentInParent(Type type)
        {
            for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.FindComponent(type); if (c != null) return c; }
            return null;
        }

        // messages, by reflection on every component (public and non-public methods with 0 or 1 argument)
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = Engine.Message(this, methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        // finding scene objects; a name that no object has gives a placeholder root object
        static readonly Dictionary<string, GameObject> madeByFind = new Dictionary<string, GameObject>();
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            string[] parts = path.Split('/');
            foreach (var go in Engine.SceneObjects())
            {
                if (go.transform.parent != null || go.name != parts[0] || !go.activeInHierarchy) continue;
                if (parts.Length == 1) return go;
                var t = go.transform.FindExisting(string.Join("/", parts, 1, parts.Length - 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            if (!name.StartsWith("/") && parts.Length == 1)
                foreach (var go in Engine.SceneObjects())
                    if (go.name == name && go.activeInHierarchy) return go;
            GameObject made;
            // Unlike Unity, where Find returns null for a name no object has, the placeholder made
            // here is kept under the exact string asked for. A second Find with the same string
            // gives the same object while it is alive and active in the hierarchy. Once it is
            // destroyed or deactivated, a fresh one is made and replaces it in the cache.
            if (madeByFind.TryGetValue(name, out made) && made != null && made.activeInHierarchy) return made;
            made = MakePlaceholder(parts[parts.Length - 1], false);
            madeByFind[name] = made;
            return made;
        }
        internal static void ClearFinds() { madeByFind.Clear(); }
        public static GameObject FindGameObjectWithTag(string tag) { var a = FindGameObjectsWithTag(tag); return a.Length > 0 ? a[0] : null; }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.SceneObjects().Where(g => g.objTag == tag && g.activeInHierarchy).ToArray();
        }
        public Collider collider { get { return GetComponent<Collider>(); } }
    }

    // Object.Instantiate: clones a hierarchy with its components; public and [SerializeField] fields (and
    // public auto-properties) are copied, references to objects inside the clone are remapped to the clones.
    static class Cloner
    {
        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot, Transform parent)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (srcGo == null) return original.CloneObject();
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(srcGo, map);
            clone.name = srcGo.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            if (parent != null) clone.transform.SetParentQuiet(parent, false);
            if (pos.HasValue) clone.transform.position = pos.Value;
            if (rot.HasValue) clone.transform.rotation = rot.Value;
            Engine.Refresh(clone);
            return map[original];
        }
        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            go.active = src.active; go.layer = src.layer; go.tag = src.tag; go.placeholder = src.IsPlaceholder; go.isStatic = src.isStatic;
            map[src] = go; map[src.transform] = go.transform;
            go.transform.CopyLocal(src.transform);
            foreach (var c in src.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    var cc = go.AddComponentQuiet(c.GetType());
                    map[c] = cc;
                    if (c is Behaviour) ((Behaviour)cc).enabled = ((Behaviour)c).enabled;
                }
            foreach (Transform child in src.transform.children.ToList())
                if (!child.gameObject.destroyed) CloneTree(child.gameObject, map).transform.SetParentQuiet(go.transform, false);
            return go;
        }
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
        static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> list;
            if (fieldCache.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    // Compiler backing fields of public writable auto-properties are copied too,
                    // unlike Unity, which does not serialize properties.
                    bool autoProp = f.Name.StartsWith("<") && IsPublicAutoProperty(t, f.Name);
                    if (f.IsPublic || autoProp || f.IsDefined(typeof(SerializeField), true)) list.Add(f);
                }
            fieldCache[type] = list;
            return list;
        }
        static bool IsPublicAutoProperty(Type t, string fieldName)
        {
            int end = fieldName.IndexOf('>');
            if (end < 0) return false;
            var p = t.GetProperty(fieldName.Substring(1, end - 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            return p != null && p.CanWrite;
        }
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (var f in Fields(src.GetType()))
                if (Serializable(f.FieldType)) f.SetValue(dst, Remap(f.GetValue(src), map, depth));
        }
        // What the engine keeps of a field: plain values, engine objects, arrays and lists of them, and
        // [Serializable] classes of the game (copied deeply). Other references stay as the clone made them.
        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            // A non-abstract class from the UnityEngine namespace counts as kept here, but Remap
            // hands back the same instance. So the clone shares it with the original, whereas
            // Unity gives the clone its own copy of a serialized value.
            return DeepCopied(t) || (t.Namespace == "UnityEngine" && t.IsClass);
        }
        static bool DeepCopied(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
                && (t.Namespace == null || !(t.Namespace.StartsWith("System") || t.Namespace == "UnityEngine")) && t.GetConstructor(Type.EmptyTypes) != null;
        }
        static object Remap(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            var o = v as Object;
            if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            var arr = v as Array;
            if (arr != null)
            {
                var na = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) na.SetValue(Remap(arr.GetValue(i), map, depth), i);
                return na;
            }
            var type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (System.Collections.IList)Activator.CreateInstance(type);
                foreach (var e in (System.Collections.IList)v) nl.Add(Remap(e, map, depth));
                return nl;
            }
            // Nested plain classes are copied eight levels deep below the component (Remap depths
            // 0 to 7). One met at depth 8 keeps the original instance, so source and clone share
            // it, while Unity never shares such instances between an object and its clone.
            if (DeepCopied(type) && depth < 8)
            {
                var copy = Activator.CreateInstance(type);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return v;
        }
    }
}
