// Stand-in for the Unity engine's Resources: objects the host registers, text files under the program's
// Resources/ folder, otherwise blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        // Registered and already loaded objects by path; a path may hold objects of several types.
        static List<KeyValuePair<string, Object>> loaded = new List<KeyValuePair<string, Object>>();

        // Host: Load(path) answers with this object.
        public static void Register(string path, Object obj)
        {
            loaded.Insert(0, new KeyValuePair<string, Object>(path, obj));
        }

        internal static void Reset()
        {
            loaded.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // A registered object; else a file Resources/<path>.<any extension> as a TextAsset; else for a GameObject a
        // blank prefab named after the last part of the path; else a blank instance when the type can be made.
        public static Object Load(string path, Type systemTypeInstance)
        {
            foreach (KeyValuePair<string, Object> pair in loaded)
            {
                if (pair.Key == path && pair.Value != null && systemTypeInstance.IsInstanceOfType(pair.Value))
                    return Loaded(pair.Value);
            }
            string name = path.Substring(path.LastIndexOf('/') + 1);
            Object obj = null;
            string file = FindFile(path);
            if (file != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                obj = new TextAsset(File.ReadAllBytes(file), File.ReadAllText(file));
            else if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
                obj = EngineLoop.CreatePrefab(name);
            else if (!systemTypeInstance.IsAbstract && systemTypeInstance.GetConstructor(Type.EmptyTypes) != null)
                obj = (Object)Activator.CreateInstance(systemTypeInstance);
            if (obj == null)
                return null;
            obj.name = name;
            loaded.Add(new KeyValuePair<string, Object>(path, obj));
            return Loaded(obj);
        }

        static string FindFile(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
                return null;
            foreach (string file in Directory.GetFiles(dir))
            {
                if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(full))
                    return file;
            }
            return null;
        }

        // A ScriptableObject gets Awake and OnEnable when it is first loaded.
        static Object Loaded(Object obj)
        {
            ScriptableObject so = obj as ScriptableObject;
            if ((object)so != null)
                so.Enable();
            return obj;
        }

        // Every live object of the type, assets and inactive objects included.
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Object o in EngineLoop.objects)
            {
                if (!o.destroyed && o is T)
                    found.Add((T)o);
            }
            return found.ToArray();
        }
    }

    public class TextAsset : Object
    {
        byte[] m_Bytes = new byte[0];
        string m_Text = "";

        public TextAsset()
        {
        }

        internal TextAsset(byte[] bytes, string text)
        {
            m_Bytes = bytes;
            m_Text = text;
        }

        public string text { get { return m_Text; } }
        public byte[] bytes { get { return m_Bytes; } }

        public override string ToString()
        {
            return m_Text;
        }
    }

    public class ScriptableObject : Object
    {
        bool enabledSent;

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T so = (T)Activator.CreateInstance(typeof(T), true);
            so.Enable();
            return so;
        }

        internal void Enable()
        {
            if (enabledSent)
                return;
            enabledSent = true;
            EngineLoop.Send(this, "Awake", null, false);
            EngineLoop.Send(this, "OnEnable", null, false);
        }
    }

    // No bundles are downloaded: see WWW.
    public class AssetBundle : Object
    {
        public Object mainAsset { get; internal set; }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects && mainAsset != null)
                Object.DestroyImmediate(mainAsset);
            EngineLoop.DestroyNow(this);
        }
    }

    // Nothing is downloaded: a request brings the bundle whose main asset the host handed over for that file name
    // (Serve), else none. A load is done on the next frame, from the cache too, as the engine loads a cached bundle
    // asynchronously; until then, as in the engine, the request has no bundle yet.
    public class WWW
    {
        static Dictionary<string, Object> served = new Dictionary<string, Object>();
        AssetBundle bundle;
        int doneFrame;

        public bool isDone { get { return Time.frameCount >= doneFrame; } }
        public AssetBundle assetBundle { get { return isDone ? bundle : null; } }

        // Host: a bundle named name (its file name without extension) has this main asset.
        public static void Serve(string name, Object mainAsset)
        {
            served[name] = mainAsset;
        }

        internal static void Reset()
        {
            served.Clear();
            Caching.cached.Clear();
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            Debug.Log("WWW.LoadFromCacheOrDownload " + url + " (no downloads here)");
            WWW www = new WWW();
            www.doneFrame = Time.frameCount + 1;
            Object main;
            if (served.TryGetValue(Path.GetFileNameWithoutExtension(url), out main))
            {
                www.bundle = new AssetBundle { mainAsset = main };
                Caching.cached.Add(url + "#" + version);
            }
            return www;
        }
    }

    // A bundle counts as cached at a version once it has been loaded at that version.
    public static class Caching
    {
        internal static HashSet<string> cached = new HashSet<string>();

        public static bool IsVersionCached(string url, int version)
        {
            return cached.Contains(url + "#" + version);
        }
    }
}
