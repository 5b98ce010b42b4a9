// Stand-in for the Unity engine's player loop (UnityEngine), which no registry serves and which is not
// rebuilt. The host registers scene builders and prefabs here, runs frames and prints what the screen
// would show; the engine sends the scripts their messages in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Drives a simulated player loop in which each frame lasts a fixed 1/60 second. A frame sends,
    /// in order: Start to new behaviours, FixedUpdate and contact messages, Start again, Update,
    /// due Invoke calls, coroutines, LateUpdate, OnRenderObject once per camera, and end-of-frame
    /// coroutines. It then clears key input, destroys queued objects, and loads any pending scene.
    /// Objects built through Prefab stay outside this loop.
    /// </summary>
    public static class Engine
    {
        internal enum Place { Scene, Persistent, Prefab }

        internal sealed class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float repeat;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static bool building, buildingPrefab;
        static long fixedSteps;
        internal static string activeScene = "";
        internal static string pendingScene;

        internal static double Now { get { return Time.frameCount / 60.0; } }

        /// <summary>Registers the builder that creates a scene's objects when the scene loads.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Builds an object outside every scene: never found, updated or destroyed by a load.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            building = buildingPrefab = true;
            try
            {
                return build();
            }
            finally
            {
                building = buildingPrefab = false;
            }
        }

        public static void Wait(float seconds)
        {
            Run((int)Math.Round(seconds * 60));
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        /// <summary>Drops every object but the prefabs, as when the app is closed, and starts the clock again.</summary>
        public static void Reset()
        {
            LiveObjects().ForEach(Forget);
            Lean.Touch.LeanTouch.OnFingerDown = null;
            Lean.Touch.LeanTouch.OnFingerTap = null;
            invokes.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            contacts.Clear();
            Lean.Touch.LeanTouch.Fingers.Clear();
            pendingScene = null;
            activeScene = "";
            Time.frameCount = 0;
            fixedSteps = 0;
        }

        /// <summary>The renderer's stand-in: the active scene and the active objects with their positions, turns, labels and playing sounds.</summary>
        public static string Show(string path = null)
        {
            StringBuilder text = new StringBuilder("scene " + activeScene + "\n");
            GameObject top = path == null ? null : GameObject.Find(path);
            if (path != null && !top)
            {
                return "no active object " + path + "\n";
            }
            foreach (GameObject go in top ? new List<GameObject> { top } : LiveObjects().Where(o => !o.transform.parent && o.activeSelf).ToList())
            {
                ShowTree(go.transform, top ? path.Trim('/') : go.name, text);
            }
            return text.ToString();
        }

        static void ShowTree(Transform t, string path, StringBuilder text)
        {
            text.Append(path).Append(' ').Append(t.position);
            if (t.lossyScale.x != 1 || t.lossyScale.y != 1)
            {
                text.Append(" scale ").Append(t.lossyScale);
            }
            Vector3 turn = t.localEulerAngles;
            if (turn.x != 0 || turn.y != 0 || turn.z != 0)
            {
                text.Append(" turned ").Append(turn);
            }
            foreach (AudioSource source in t.gameObject.GetComponents<AudioSource>().Where(s => s.isPlaying))
            {
                text.Append(source.clip ? " [playing " + source.clip.name + "]" : " [playing]");
            }
            if (t.GetComponent<UI.Toggle>() && t.GetComponent<UI.Toggle>().isOn)
            {
                text.Append(" [on]");
            }
            if (t.GetComponent<UI.Image>() && t.GetComponent<UI.Image>().sprite)
            {
                text.Append(" [").Append(t.GetComponent<UI.Image>().sprite.name).Append(']');
            }
            string label = t.GetComponent<UI.Text>() ? t.GetComponent<UI.Text>().text
                : (t.GetComponent<TMPro.TextMeshProUGUI>() ? t.GetComponent<TMPro.TextMeshProUGUI>().text : null);
            if (label != null)
            {
                text.Append(" \"").Append(label).Append('"');
            }
            text.Append('\n');
            foreach (Transform child in t.children.Where(c => c.gameObject.activeSelf))
            {
                ShowTree(child, path + "/" + child.name, text);
            }
        }

        internal static void Register(GameObject go)
        {
            go.place = buildingPrefab ? Place.Prefab : Place.Scene;
            objects.Add(go);
        }

        internal static bool Live(GameObject go)
        {
            return !building && go.place != Place.Prefab && go;
        }

        internal static List<GameObject> LiveObjects()
        {
            return objects.Where(o => o.place != Place.Prefab && o).ToList();
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToList())
            {
                if (go.place != Place.Prefab && go && go.activeInHierarchy)
                {
                    list.AddRange(go.components.OfType<MonoBehaviour>().Where(b => b.enabled && b.awoken));
                }
            }
            return list;
        }

        static void Frame()
        {
            Time.frameCount++;
            // Every frame advances exactly 1/60 second, so Time.deltaTime and Now follow the frame
            // count alone; in Unity, deltaTime is measured from real elapsed time.
            Time.deltaTime = 1 / 60f;
            Starts();
            // Runs 5 fixed steps for every 6 frames, which is 50 per 60 frames. Frame 1 runs none
            // because 6 <= 5 fails, and frame 6 brings fixedSteps from 4 to 5 because 30 <= 30.
            // Unity instead runs as many fixed steps as real elapsed time calls for.
            while (6 * (fixedSteps + 1) <= 5L * Time.frameCount)
            {
                fixedSteps++;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Contacts();
                Time.deltaTime = 1 / 60f;
            }
            Starts();
            Broadcast("Update");
            foreach (Invocation invocation in invokes.ToList())
            {
                if (!invocation.target)
                {
                    invokes.Remove(invocation);
                }
                else if (invocation.due <= Now + 1e-6 && invokes.Contains(invocation))
                {
                    if (invocation.repeat > 0)
                    {
                        invocation.due += invocation.repeat;
                    }
                    else
                    {
                        invokes.Remove(invocation);
                    }
                    Call(invocation.target, invocation.method, null);
                }
            }
            Resume(false);
            Broadcast("LateUpdate");
            foreach (Camera camera in Cameras())
            {
                Camera.current = camera;
                Broadcast("OnRenderObject");
                Camera.current = null;
            }
            Resume(true);
            Input.keys.Clear();
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
            if (pendingScene != null)
            {
                LoadNow();
            }
        }

        internal static List<Camera> Cameras()
        {
            List<Camera> list = new List<Camera>();
            foreach (GameObject go in LiveObjects())
            {
                Camera camera = go.GetComponent<Camera>();
                if (camera && camera.enabled && go.activeInHierarchy)
                {
                    list.Add(camera);
                }
            }
            return list;
        }

        static void Starts()
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    if (Call(behaviour, "Start", null) is IEnumerator routine)
                    {
                        behaviour.StartCoroutine(routine);
                    }
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, message, null);
                }
            }
        }

        /// <summary>
        /// Contact here means overlapping bounds, with no Rigidbody needed, and only enter messages
        /// are sent. Unity needs a Rigidbody on one side of a pair for these messages, and it also
        /// sends Stay and Exit messages.
        /// </summary>
        static void Contacts()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in LiveObjects())
            {
                if (go.activeInHierarchy)
                {
                    colliders.AddRange(go.components.OfType<Collider>().Where(c => c.enabled));
                }
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (Related(a.transform, b.transform) || Related(b.transform, a.transform) || !a.bounds.Intersects(b.bounds))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!contacts.Contains((a, b)))
                    {
                        entered.Add((a, b));
                    }
                }
            }
            contacts = now;
            foreach ((Collider a, Collider b) in entered)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a.gameObject, "OnTriggerEnter", b);
                    Send(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    Send(a.gameObject, "OnCollisionEnter", new Collision(b));
                    Send(b.gameObject, "OnCollisionEnter", new Collision(a));
                }
            }
        }

        static bool Related(Transform ancestor, Transform t)
        {
            for (; t; t = t.parent)
            {
                if (t == ancestor)
                {
                    return true;
                }
            }
            return false;
        }

        internal static void Step(Coroutine coroutine)
        {
            coroutines.Remove(coroutine);
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                return;
            }
            if (!more)
            {
                return;
            }
            object current = coroutine.routine.Current;
            coroutine.endOfFrame = current is WaitForEndOfFrame;
            coroutine.wakeFrame = Time.frameCount + 1;
            // A yielded value other than WaitForEndOfFrame or WaitForSeconds, including
            // WaitForFixedUpdate or a nested coroutine, resumes the routine on the next frame
            // after Update. Unity resumes WaitForFixedUpdate after the physics step and waits for
            // a nested coroutine to finish.
            coroutine.wakeTime = current is WaitForSeconds wait ? Now + wait.seconds : 0;
            coroutines.Add(coroutine);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(coroutine);
                }
                else if (coroutine.endOfFrame == endOfFrame && (endOfFrame || (Time.frameCount >= coroutine.wakeFrame && Now + 1e-6 >= coroutine.wakeTime)))
                {
                    Step(coroutine);
                }
            }
        }

        internal static bool Send(GameObject go, string message, object value)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (Method(behaviour.GetType(), message) != null)
                {
                    received = true;
                    Call(behaviour, message, value);
                }
            }
            return received;
        }

        static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                methods[(type, name)] = method;
            }
            return method;
        }

        static object Call(MonoBehaviour behaviour, string name, object value)
        {
            MethodInfo method = Method(behaviour.GetType(), name);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
                return null;
            }
        }

        internal static void Awaken(MonoBehaviour behaviour)
        {
            if (behaviour.awoken)
            {
                return;
            }
            behaviour.awoken = true;
            Call(behaviour, "Awake", null);
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
            {
                Call(behaviour, "OnEnable", null);
            }
        }

        static IEnumerable<GameObject> Tree(GameObject go, bool activeOnly = false)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
            {
                if (!activeOnly || child.gameObject.activeSelf)
                {
                    foreach (GameObject descendant in Tree(child.gameObject, activeOnly))
                    {
                        yield return descendant;
                    }
                }
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (!Live(go))
            {
                return;
            }
            foreach (GameObject o in Tree(go, true).ToList())
            {
                foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().ToList())
                {
                    if (nowActive && !behaviour.awoken)
                    {
                        Awaken(behaviour);
                    }
                    else if (behaviour.awoken && behaviour.enabled)
                    {
                        Call(behaviour, nowActive ? "OnEnable" : "OnDisable", null);
                    }
                }
            }
        }

        /// <summary>Sends Awake and OnEnable to the active objects of a new hierarchy, as a load or Instantiate does.</summary>
        internal static GameObject Wake(GameObject root)
        {
            Awaken(Tree(root));
            return root;
        }

        static void Awaken(IEnumerable<GameObject> gameObjects)
        {
            foreach (GameObject o in gameObjects.ToList())
            {
                if (Live(o) && o.activeInHierarchy)
                {
                    foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().ToList())
                    {
                        Awaken(behaviour);
                    }
                }
            }
        }

        static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (!obj || !go || go.place == Place.Prefab)
            {
                return;
            }
            if (obj is Component component)
            {
                // Here OnDisable goes to any awoken behaviour being destroyed, even one that is
                // disabled or on an inactive object; Unity sends OnDisable only to an enabled
                // behaviour on an active object.
                if (component is MonoBehaviour b && b.awoken)
                {
                    Call(b, "OnDisable", null);
                    Call(b, "OnDestroy", null);
                }
                go.components.Remove(component);
                component.destroyed = true;
                return;
            }
            List<GameObject> tree = Tree(go).ToList();
            if (go.activeInHierarchy)
            {
                foreach (GameObject o in tree.Where(o => o.activeInHierarchy))
                {
                    foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().Where(b => b.awoken && b.enabled))
                    {
                        Call(b, "OnDisable", null);
                    }
                }
            }
            foreach (GameObject o in tree)
            {
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().Where(b => b.awoken))
                {
                    Call(b, "OnDestroy", null);
                }
            }
            go.transform.Detach();
            tree.ForEach(Forget);
        }

        static void Forget(GameObject go)
        {
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            objects.Remove(go);
        }

        static void LoadNow()
        {
            string name = pendingScene;
            pendingScene = null;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene " + name + " is not registered");
                return;
            }
            foreach (GameObject go in LiveObjects().Where(o => o.place == Place.Scene && !o.transform.parent).ToList())
            {
                DestroyNow(go);
            }
            contacts.Clear();
            activeScene = name;
            int first = objects.Count;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            Awaken(objects.Skip(first));
        }

        /// <summary>A deep copy of a hierarchy: public and [SerializeField] fields, references inside pointed at the copies.</summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject root = CopyTree(original, map);
            root.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Key is Component source && !(source is Transform))
                {
                    CopyFields(source, pair.Value, typeof(Component), map);
                }
            }
            building = wasBuilding;
            root.SetPlace(buildingPrefab ? Place.Prefab : Place.Scene);
            if (parent)
            {
                root.transform.SetParent(parent, false);
            }
            return root;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActiveRaw(source.activeSelf);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                map[c] = copy.AddRaw(c.GetType());
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static bool Serialized(FieldInfo f)
        {
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false);
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object copy) ? copy : obj;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Map(array.GetValue(i), map), i);
                }
                return copy;
            }
            Type type = value?.GetType();
            if (type == null || !type.IsClass || !type.IsDefined(typeof(SerializableAttribute), false) || type.Namespace == "System" || type.Namespace == "System.Collections.Generic")
            {
                return value;
            }
            object clone = Activator.CreateInstance(type, true);
            CopyFields(value, clone, typeof(object), map);
            return clone;
        }

        /// <summary>Copies the serialized fields of source's type and its bases below top.</summary>
        static void CopyFields(object source, object target, Type top, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != top; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (Serialized(f))
                    {
                        f.SetValue(target, Map(f.GetValue(source), map));
                    }
                }
            }
        }
    }
}
