// Stand-in for the Unity engine's GameObject: active state, tag and layer, components, Find and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool keep;   // DontDestroyOnLoad
        internal bool asset;  // a prefab or loaded resource, never in the scene
        Transform m_Transform;

        /// <summary>
        /// Any string is accepted as a tag and any int as a layer here, while Unity reports an
        /// error for a tag not defined in its tag list or a layer outside 0 to 31.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            EngineLoop.gameObjects.Add(this);
            m_Transform = (Transform)Attach(typeof(Transform));
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        internal bool IsAsset
        {
            get { return m_Transform.root.gameObject.asset; }
        }

        public bool activeSelf
        {
            get { return activeSelfField; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelfField && ((object)m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value)
                return;
            activeSelfField = value;
            RefreshTree();
        }

        // Sends Awake/OnEnable/OnDisable to the scripts of this object and its children as their state requires;
        // coroutines stop on objects that are no longer active.
        internal void RefreshTree()
        {
            List<GameObject> tree = new List<GameObject>();
            CollectTree(tree);
            foreach (GameObject g in tree)
            {
                foreach (MonoBehaviour mb in g.Behaviours())
                {
                    mb.Refresh();
                    if (!g.activeInHierarchy)
                        mb.StopAllCoroutines();
                }
            }
        }

        internal void CollectTree(List<GameObject> tree)
        {
            tree.Add(this);
            foreach (Transform child in m_Transform.children.ToArray())
                child.gameObject.CollectTree(tree);
        }

        internal List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in components)
            {
                if (c is MonoBehaviour)
                    list.Add((MonoBehaviour)c);
            }
            return list;
        }

        public bool CompareTag(string tag)
        {
            // A tag that is not defined just compares unequal here; Unity logs an error for it.
            return this.tag == tag;
        }

        // Adds the component without messages.
        internal Component Attach(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour)
            {
                ((MonoBehaviour)c).pending = true;
                EngineLoop.behaviours.Add((MonoBehaviour)c);
            }
            return c;
        }

        // Adds the components named by [RequireComponent] first; Awake and OnEnable follow at once on an active object.
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (r.m_Type0 != null && GetComponent(r.m_Type0) == null)
                    AddComponent(r.m_Type0);
            }
            // Any type is attached here, a second Transform included, whereas Unity will not add
            // another Transform to an object.
            Component c = Attach(componentType);
            if (c is MonoBehaviour)
                EngineLoop.Introduce((MonoBehaviour)c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                    return (T)(object)c;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
            {
                if (c.GetType().Name == type)
                    return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T)
                    found.Add((T)(object)c);
            }
            return found.ToArray();
        }

        // Depth first from this object; inactive objects are skipped unless includeInactive.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<GameObject> tree = new List<GameObject>();
            CollectTree(tree);
            List<T> found = new List<T>();
            foreach (GameObject g in tree)
            {
                if (includeInactive || g.activeInHierarchy)
                    found.AddRange(g.GetComponents<T>());
            }
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; (object)t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy)
                    continue;
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        // Calls the named method on every script of this object (scripts only, any access, disabled ones too).
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!SendMessageInternal(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            List<GameObject> tree = new List<GameObject>();
            CollectTree(tree);
            bool found = false;
            foreach (GameObject g in tree)
                found |= g.SendMessageInternal(methodName, parameter);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        // For the engine's own messages (triggers, collisions): no complaint when nobody receives it.
        internal bool SendMessageInternal(string methodName, object value)
        {
            bool found = false;
            // Scripts get the message even when their object is inactive, unlike Unity, which
            // sends no messages to inactive objects.
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.destroyed)
                    found |= EngineLoop.Send(mb, methodName, value, true);
            }
            return found;
        }

        // By name among active scene objects, or by path "a/b" (a leading "/" means a root object).
        public static GameObject Find(string name)
        {
            int slash = name.IndexOf('/');
            bool rootOnly = name.StartsWith("/");
            if (rootOnly)
            {
                name = name.Substring(1);
                slash = name.IndexOf('/');
            }
            string first = slash < 0 ? name : name.Substring(0, slash);
            foreach (GameObject go in EngineLoop.gameObjects)
            {
                if (go.destroyed || go.IsAsset || !go.activeInHierarchy || go.name != first)
                    continue;
                if (rootOnly && (object)go.transform.parent != null)
                    continue;
                if (slash < 0)
                    return go;
                Transform t = go.transform.Find(name.Substring(slash + 1));
                if (t != null && t.gameObject.activeInHierarchy)
                    return t.gameObject;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null here, while Unity throws for it.
            foreach (GameObject go in EngineLoop.gameObjects)
            {
                if (!go.destroyed && !go.IsAsset && go.activeInHierarchy && go.tag == tag)
                    return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }
    }
}
