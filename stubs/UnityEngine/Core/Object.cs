// Stand-in for the Unity engine's Object: names, instance ids, destroyed objects that compare equal to null,
// Destroy, DontDestroyOnLoad, Instantiate and FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;

        internal int id;
        internal bool destroyed;
        string m_Name = "";

        public Object()
        {
            id = ++lastId;
            EngineLoop.objects.Add(this);
        }

        // A component's name is its GameObject's name.
        public string name
        {
            get
            {
                Component c = this as Component;
                return c != null && (object)c.gameObject != null ? c.gameObject.name : m_Name;
            }
            set
            {
                Component c = this as Component;
                if (c != null && (object)c.gameObject != null)
                    c.gameObject.name = value;
                else
                    m_Name = value;
            }
        }

        public int GetInstanceID()
        {
            return id;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || x.destroyed;
            bool yNull = (object)y == null || y.destroyed;
            if (xNull || yNull)
                return xNull && yNull;
            return (object)x == (object)y;
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return exists != null;
        }

        public override bool Equals(object other)
        {
            return (other == null || other is Object) && this == (other as Object);
        }

        public override int GetHashCode()
        {
            return id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // Carried out at the end of the frame (after t seconds of scaled time).
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj != null)
                EngineLoop.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            // This stub has no check for assets. Unity refuses to destroy an asset with
            // DestroyImmediate unless allowDestroyingAssets is passed as true.
            if (obj != null)
                EngineLoop.DestroyNow(obj);
        }

        // Kept through scene loads; as in Unity, it counts for a root object (or a component on one).
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component)
                go = ((Component)target).gameObject;
            if ((object)go != null)
                go.keep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        // Objects in the scene (not assets) that are active in the hierarchy.
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in EngineLoop.gameObjects)
            {
                if (go.destroyed || go.IsAsset || !go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    found.Add(go);
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c))
                        found.Add(c);
                }
            }
            return found.ToArray();
        }

        public static Object Instantiate(Object original)
        {
            return Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, true, position, rotation);
        }

        // A GameObject (or a component's GameObject) is copied with its children and components; references to
        // objects inside the copied hierarchy are pointed at the copies. The copy gets Awake/OnEnable as a new object.
        static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            if (original is Component)
                source = ((Component)original).gameObject;
            if ((object)source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>(), 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(source, map);
            root.name = source.name + "(Clone)";
            Transform rt = root.transform;
            rt.localPosition = place ? position : source.transform.position;
            rt.localRotation = place ? rotation : source.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map, 0);
            }
            List<GameObject> tree = new List<GameObject>();
            root.CollectTree(tree);
            foreach (GameObject g in tree)
                foreach (MonoBehaviour mb in g.Behaviours())
                    EngineLoop.Introduce(mb);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelfField = source.activeSelf;
            Transform st = source.transform, t = go.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            map[source] = go;
            map[st] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                Component copy = go.Attach(c.GetType());
                Behaviour b = c as Behaviour;
                if ((object)b != null)
                    ((Behaviour)copy).enabledField = b.enabled;
                map[c] = copy;
            }
            foreach (Transform child in st.children)
                CopyTree(child.gameObject, map).transform.AttachTo(t);
            return go;
        }

        // Scripts: the fields Unity serializes (public or [SerializeField], of a serializable type).
        // The engine's own components: every field not marked [NonSerialized].
        static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = source.GetType(); t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
                        continue;
                    if (!engine && !((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType)))
                        continue;
                    f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            // This stub treats nested collections, such as an array or List of arrays or Lists, as
            // serializable. Unity does not serialize nested collections.
            if (t.IsArray)
                return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.Assembly == typeof(object).Assembly)
                return false;
            return t.Assembly == typeof(Object).Assembly || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // In this stub a null field stays null in the copy. Unity's serializer has no null for
            // [Serializable] classes, so a clone made by Unity gets a new instance with default
            // values.
            if (value == null)
                return null;
            Object o = value as Object;
            if ((object)o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = value.GetType();
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                    copy.Add(CopyValue(item, map, depth));
                return copy;
            }
            // [Serializable] classes and structs of the scripts, and the engine's classes, are copied by value as Unity does.
            bool byValue = t.IsDefined(typeof(SerializableAttribute), false) && !t.IsEnum && !(value is Delegate) && t.Assembly != typeof(object).Assembly
                && !(t.IsValueType && t.Assembly == typeof(Object).Assembly);
            if (byValue && depth < 7)
            {
                object copy = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null
                    ? System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t)
                    : Activator.CreateInstance(t, true);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return value;
        }
    }
}
