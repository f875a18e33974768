// Stand-in for the Unity engine, which can't be had here: a plain scene of GameObjects that a host runs
// frame by frame through Engine, with only the members that the game's scripts call. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // The host's calls, which Unity doesn't have
    public static class Engine
    {
        internal class Timer
        {
            public MonoBehaviour mOwner;
            public string mName;
            public double mDue;
            public float mRate;
            public Action mAction;
        }

        internal static List<GameObject> sObjects = new List<GameObject>();
        internal static List<Timer> sTimers = new List<Timer>();
        internal static Dictionary<string, Object> sResources = new Dictionary<string, Object>();
        static double sTime;

        // One frame of that length: Starts, Updates, then the invokes that are due; click is where the mouse goes down in it
        public static void RunFrame(float seconds, Vector3? click = null)
        {
            Input.anyKeyDown = click.HasValue;
            if (click.HasValue)
                Input.mousePosition = click.Value;
            sTime += seconds;
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in Scene())
                foreach (Component c in go.mComponents)
                    if (c is MonoBehaviour b && b.mAwoken)
                        live.Add(b);
            foreach (MonoBehaviour b in live)
                if (!b.mStarted)
                {
                    b.mStarted = true;
                    b.Send("Start");
                }
            foreach (MonoBehaviour b in live)
                if (b.gameObject.activeInHierarchy)
                    b.Send("Update");
            foreach (Timer t in sTimers.ToArray())
                while (sTimers.Contains(t) && t.mDue <= sTime + 1e-6)
                {
                    if (t.mRate > 0)
                        t.mDue += t.mRate;
                    else
                        sTimers.Remove(t);
                    t.mAction();
                }
            Input.anyKeyDown = false;
        }

        // An asset under a Resources path: a prefab GameObject, which leaves the scene, or an AudioClip
        public static void PutResource(string path, Object asset)
        {
            if (asset is GameObject prefab)
                prefab.mPrefab = true;
            sResources[path] = asset;
        }

        internal static List<GameObject> Scene() => sObjects.FindAll(go => go.InScene && go.activeInHierarchy);

        internal static void After(float delay, float rate, MonoBehaviour owner, string name, Action action)
        {
            sTimers.Add(new Timer { mOwner = owner, mName = name, mDue = sTime + delay, mRate = rate, mAction = action });
        }

        internal static void Wake(GameObject go)
        {
            if (!go.InScene || !go.activeInHierarchy)
                return;
            foreach (Component c in go.mComponents.ToArray())
                if (c is MonoBehaviour b && !b.mAwoken)
                {
                    b.mAwoken = true;
                    b.Send("Awake");
                }
            foreach (Transform child in go.transform)
                Wake(child.gameObject);
        }

        internal static void Kill(Component c)
        {
            if (c is MonoBehaviour b)
            {
                sTimers.RemoveAll(t => t.mOwner == b);
                if (b.mAwoken)
                    b.Send("OnDestroy");
            }
            c.mDestroyed = true;
        }

        internal static void Kill(GameObject go)
        {
            foreach (Transform child in go.transform)
                Kill(child.gameObject);
            foreach (Component c in go.mComponents)
                Kill(c);
            go.mDestroyed = true;
            sObjects.Remove(go);
        }

        // A deep copy in the scene: public fields copied, pointing into the copy where they pointed into the original
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    {
                        object value = field.GetValue(pair.Key);
                        Object mapped;
                        if (value is Object o && map.TryGetValue(o, out mapped))
                            value = mapped;
                        field.SetValue(pair.Value, value);
                    }
            Wake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.mActive = original.mActive;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.mComponents)
                if (!(c is Transform))
                    map[c] = copy.Add((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in original.transform)
                CopyTree(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }
    }

    public class Object
    {
        internal bool mDestroyed;
        string mName;

        public virtual string name
        {
            get { return mName; }
            set { mName = value; }
        }

        /// <summary>
        /// Only GameObjects can be copied here, since the cast throws for anything else, while
        /// Unity clones any Object. Only public fields are carried over, whereas Unity's
        /// serialization also copies serialized private fields.
        /// </summary>
        public static Object Instantiate(Object original) => Engine.Copy((GameObject)original);

        public static void Destroy(Object obj)
        {
            // Destruction happens at once in this stub; Unity defers the actual destruction until
            // after the current frame's Update loop.
            if (obj == null)
                return;
            if (obj is Component c)
            {
                c.gameObject.mComponents.Remove(c);
                Engine.Kill(c);
                return;
            }
            GameObject go = (GameObject)obj;
            go.transform.parent = null;
            Engine.Kill(go);
        }

        public static void Destroy(Object obj, float t) => Engine.After(t, 0, null, null, () => Destroy(obj));

        static bool Dead(Object o) => (object)o == null || o.mDestroyed;

        // A destroyed object equals null, as in Unity
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && (object)a == (object)b;

        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public sealed class GameObject : Object
    {
        internal List<Component> mComponents = new List<Component>();
        internal bool mPrefab;
        internal bool mActive = true;
        /// <summary>
        /// A plain field that accepts any string; Unity throws when the tag is set to a name that
        /// is not defined.
        /// </summary>
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = Add(new Transform());
            Engine.sObjects.Add(this);
        }

        internal bool InScene
        {
            get
            {
                Transform root = transform;
                while (root.parent != null)
                    root = root.parent;
                return !mDestroyed && !root.gameObject.mPrefab;
            }
        }

        internal bool activeInHierarchy => mActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool activeSelf => mActive;

        public AudioSource audio => GetComponent<AudioSource>();

        public void SetActive(bool value)
        {
            mActive = value;
            Engine.Wake(this);
        }

        internal T Add<T>(T component) where T : Component
        {
            component.mGameObject = this;
            mComponents.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Add(new T());
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in mComponents)
                if (c is T found)
                    return found;
            return null;
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            // Inactive children are searched too; Unity's GetComponentInChildren skips inactive
            // objects unless it is asked to include them.
            T found = GetComponent<T>();
            foreach (Transform child in transform)
                if (found == null)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        // Calls that method, private ones too, on each script of this object
        public void SendMessage(string methodName)
        {
            // If no script has the method, nothing happens here; Unity's SendMessage by default
            // logs an error when there is no receiver.
            foreach (Component c in mComponents.ToArray())
                if (c is MonoBehaviour b)
                    b.Send(methodName);
        }

        public static GameObject Find(string name) => Engine.Scene().Find(go => go.name == name);
    }

    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject => mGameObject;

        public Transform transform => mGameObject.transform;

        public override string name
        {
            get { return mGameObject.name; }
            set { mGameObject.name = value; }
        }

        public string tag => mGameObject.tag;

        public AudioSource audio => mGameObject.audio;

        public T GetComponent<T>() where T : Component
        {
            return mGameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return mGameObject.GetComponentInChildren<T>();
        }
    }

    public sealed class Transform : Component, IEnumerable
    {
        Transform mParent;
        List<Transform> mChildren = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return mParent; }
            set
            {
                if ((object)mParent != null)
                    mParent.mChildren.Remove(this);
                mParent = value;
                if ((object)value != null)
                    value.mChildren.Add(this);
            }
        }

        public int childCount => mChildren.Count;

        public Transform GetChild(int index) => mChildren[index];

        public Transform FindChild(string name) => mChildren.Find(child => child.name == name);

        public IEnumerator GetEnumerator() => mChildren.ToArray().GetEnumerator();

        // Position and scale in the scene, through the parents' positions and scales
        internal void World(out Vector3 position, out Vector3 scale)
        {
            position = localPosition;
            scale = localScale;
            if ((object)mParent == null)
                return;
            Vector3 p, s;
            mParent.World(out p, out s);
            position = new Vector3(p.x + s.x * position.x, p.y + s.y * position.y, p.z + s.z * position.z);
            scale = new Vector3(s.x * scale.x, s.y * scale.y, s.z * scale.z);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool mAwoken;
        internal bool mStarted;

        // A message by name, private methods too; a destroyed script gets none
        internal void Send(string methodName)
        {
            if (mDestroyed)
                return;
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.After(time, repeatRate, this, methodName, () => Send(methodName));

        public void CancelInvoke() => Engine.sTimers.RemoveAll(t => t.mOwner == this);

        public bool IsInvoking(string methodName) => Engine.sTimers.Exists(t => t.mOwner == this && t.mName == methodName);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 one => new Vector3(1, 1, 1);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            Object asset;
            return Engine.sResources.TryGetValue(path, out asset) ? asset : null;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool mute;
        bool mPlaying;

        public bool isPlaying => mPlaying;

        /// <summary>
        /// Only sets a flag when a clip is assigned and makes no sound; isPlaying stays true
        /// afterwards, while Unity's turns false when a non-looping clip ends.
        /// </summary>
        public void Play() => mPlaying = clip != null;
    }

    // Kept in memory for the run
    public static class PlayerPrefs
    {
        static Dictionary<string, object> sValues = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return sValues.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value) => sValues[key] = value;

        public static string GetString(string key, string defaultValue)
        {
            object value;
            return sValues.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value) => sValues[key] = value;

        public static void DeleteAll() => sValues.Clear();
    }

    // What the host gives for the frame that Engine.RunFrame runs
    public static class Input
    {
        public static bool anyKeyDown { get; internal set; }
        public static Vector3 mousePosition { get; internal set; }
    }

    // A ray from origin straight into the scene, along z
    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public BoxCollider collider;
    }

    public class BoxCollider : Component
    {
        public Vector3 size = Vector3.one;
    }

    // A view straight along z: a screen point is the same x and y in the scene
    public class Camera : Component
    {
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 p, s;
            transform.World(out p, out s);
            return new Ray { origin = new Vector3(position.x, position.y, p.z) };
        }
    }

    public static class Physics
    {
        // The nearest active collider in front of the ray's origin whose box holds the ray
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (GameObject go in Engine.Scene())
            {
                BoxCollider box = go.GetComponent<BoxCollider>();
                if (box == null)
                    continue;
                Vector3 p, s;
                go.transform.World(out p, out s);
                float distance = p.z - ray.origin.z;
                if (Math.Abs(ray.origin.x - p.x) <= box.size.x * s.x / 2 && Math.Abs(ray.origin.y - p.y) <= box.size.y * s.y / 2
                    && distance >= 0 && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            get
            {
                if (AndroidDevice.sPackageName != null)
                    return RuntimePlatform.Android;
                // Off Android this gives the host OS's player value; Unity running in its editor
                // reports the editor platforms instead.
                return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
            }
        }
    }
}
