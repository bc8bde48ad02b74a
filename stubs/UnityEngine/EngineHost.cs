// Stand-in for Unity's player loop (engine, host-only hooks): scene loading, frames, messages and
// 2D triggers. Only the host, its scene builder and the tests call the public members.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>
        /// Each Step is exactly 1/60 s of unscaled time, unlike Unity, whose frame length follows
        /// real time.
        /// </summary>
        private const double FrameLength = 1.0 / 60;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static List<(Object target, double due)> destroys = new List<(Object, double)>();
        internal static HashSet<string> keysDown = new HashSet<string>();
        internal static int frame;
        internal static int pendingScene = -1;
        private static bool building;
        private static Action sceneBuilder;
        private static HashSet<(int, int)> touching = new HashSet<(int, int)>();
        private static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static bool mouseButton0;
        public static bool quitRequested;

        public static void SetSceneBuilder(Action builder)
        {
            sceneBuilder = builder;
        }

        // Destroys the roots not kept by DontDestroyOnLoad, builds the scene, then wakes its active
        // objects in creation order.
        public static void LoadScene(int index)
        {
            foreach (GameObject root in Roots())
            {
                if (!root.dontDestroy)
                {
                    DestroyNow(root);
                }
            }
            int first = objects.Count;
            building = true;
            try
            {
                sceneBuilder();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.GetRange(first, objects.Count - first))
            {
                foreach (Component component in go.components.ToArray())
                {
                    if (component is MonoBehaviour behaviour && go.activeInHierarchy)
                    {
                        Wake(behaviour);
                    }
                }
            }
            DestroyDue();
        }

        // One frame of 1/60 s.
        public static void Step()
        {
            frame++;
            Time.unscaledDeltaTime = (float)FrameLength;
            Time.deltaTime = (float)(FrameLength * Time.timeScale);
            Time.now += FrameLength * Time.timeScale;
            Time.realNow += FrameLength;
            // Only Start and Update are sent each frame; FixedUpdate and LateUpdate are never
            // called, unlike in Unity. Triggers are checked after Update and the coroutines,
            // whereas Unity's physics messages come before Update.
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                foreach (Component component in go.components)
                {
                    if (component is MonoBehaviour behaviour)
                    {
                        behaviours.Add(behaviour);
                    }
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && behaviour.awoken && Live(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started && Live(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.done && coroutine.Ready)
                {
                    try
                    {
                        coroutine.Advance();
                    }
                    catch (Exception e)
                    {
                        coroutine.done = true;
                        Report(e, coroutine.owner, "coroutine");
                    }
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach ((MonoBehaviour owner, string method, double due) invoke in invokes.ToArray())
            {
                if (invoke.due <= Time.now + 1e-6 && invokes.Remove(invoke) && !Send(invoke.owner, invoke.method))
                {
                    Debug.Log("Trying to Invoke method: " + invoke.owner.GetType().Name + "." + invoke.method + " couldn't be called.");
                }
            }
            Triggers();
            DestroyDue();
            if (pendingScene >= 0)
            {
                int scene = pendingScene;
                pendingScene = -1;
                LoadScene(scene);
            }
            keysDown.Clear();
        }

        public static void Wait(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60);
            for (int i = 0; i < frames && !quitRequested; i++)
            {
                Step();
            }
        }

        public static void PressKey(string key)
        {
            keysDown.Add(key);
        }

        public static void SendMessageToAll(string method, object arg)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    SendToObject(go, method, arg);
                }
            }
        }

        public static List<GameObject> Roots()
        {
            return objects.FindAll(go => go.transform.parent == null);
        }

        public static IEnumerable<T> FindAll<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject root in Roots())
            {
                Component.Collect(root.transform, found, true);
            }
            return found;
        }

        public static string PathOf(Transform t)
        {
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        // Forgets every object (without messages), coroutine, invoke, input and the PlayerPrefs cache.
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component component in go.components)
                {
                    component.destroyed = true;
                }
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            keysDown.Clear();
            touching.Clear();
            frame = 0;
            pendingScene = -1;
            building = false;
            Time.now = 0;
            Time.realNow = 0;
            Time.deltaTime = 0;
            Time.unscaledDeltaTime = 0;
            Time.timeScale = 1;
            mouseButton0 = false;
            quitRequested = false;
            PlayerPrefs.data = null;
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (building || behaviour.awoken)
            {
                return;
            }
            behaviour.awoken = true;
            Send(behaviour, "Awake");
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
            {
                Send(behaviour, "OnEnable");
            }
        }

        // go's activity in the hierarchy changed to on: wake, enable or disable its behaviours and
        // those of its active children; deactivation stops their coroutines.
        internal static void Activation(GameObject go, bool on)
        {
            if (building)
            {
                return;
            }
            foreach (Component component in go.components.ToArray())
            {
                if (!(component is MonoBehaviour behaviour) || go.activeInHierarchy != on)
                {
                    continue;
                }
                if (!on)
                {
                    behaviour.StopAllCoroutines();
                }
                if (on && !behaviour.awoken)
                {
                    Wake(behaviour);
                }
                else if (behaviour.awoken && behaviour.enabled)
                {
                    Send(behaviour, on ? "OnEnable" : "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Activation(child.gameObject, on);
                }
            }
        }

        private static void DestroyDue()
        {
            foreach ((Object target, double due) entry in destroys.ToArray())
            {
                if (entry.due <= Time.now + 1e-6 && destroys.Remove(entry))
                {
                    DestroyNow(entry.target);
                }
            }
        }

        private static void DestroyNow(Object target)
        {
            if (target.destroyed)
            {
                return;
            }
            // No OnDestroy is sent to the removed behaviours, only OnDisable to active ones,
            // unlike Unity, which also calls OnDestroy.
            if (target is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    go.activeSelf = false;
                    Activation(go, false);
                }
                go.transform.Attach(null);
                Forget(go);
            }
            else if (target is Component component)
            {
                // Destroying a Transform is silently skipped here; Unity refuses it with an error
                // message.
                if (component is Transform)
                {
                    return;
                }
                if (component is MonoBehaviour behaviour && behaviour.awoken && behaviour.enabled && component.gameObject.activeInHierarchy)
                {
                    Send(behaviour, "OnDisable");
                }
                component.gameObject.components.Remove(component);
                Forget(component);
            }
            target.destroyed = true;
        }

        private static void Forget(Object target)
        {
            target.destroyed = true;
            if (target is GameObject go)
            {
                objects.Remove(go);
                foreach (Component component in go.components)
                {
                    Forget(component);
                }
                foreach (Transform child in go.transform.children)
                {
                    Forget(child.gameObject);
                }
            }
            else if (target is MonoBehaviour behaviour)
            {
                behaviour.StopAllCoroutines();
                behaviour.CancelInvoke();
            }
        }

        // Each pair of live colliders on different objects whose boxes begin to overlap this frame gets
        // OnTriggerEnter2D(other) sent to every component of both objects.
        private static void Triggers()
        {
            // Every enabled collider is treated as an unrotated box around its object's position,
            // sized by BoxSize and the absolute lossy scale. There is no Rigidbody2D, isTrigger or
            // layer check, and OnTriggerStay2D and OnTriggerExit2D are never sent, unlike in
            // Unity's 2D physics.
            List<(Collider2D collider, Vector3 center, Vector3 half)> boxes = new List<(Collider2D, Vector3, Vector3)>();
            foreach (GameObject go in objects)
            {
                foreach (Component component in go.components)
                {
                    if (component is Collider2D collider && collider.enabled && go.activeInHierarchy)
                    {
                        Vector3 scale = go.transform.lossyScale;
                        Vector2 size = collider.BoxSize;
                        Vector3 half = new Vector3(Math.Abs(size.x * scale.x) / 2, Math.Abs(size.y * scale.y) / 2, 0);
                        boxes.Add((collider, go.transform.position, half));
                    }
                }
            }
            HashSet<(int, int)> now = new HashSet<(int, int)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var a = boxes[i];
                    var b = boxes[j];
                    if (a.collider.gameObject == b.collider.gameObject
                        || Math.Abs(a.center.x - b.center.x) >= a.half.x + b.half.x
                        || Math.Abs(a.center.y - b.center.y) >= a.half.y + b.half.y)
                    {
                        continue;
                    }
                    (int, int) key = a.collider.id < b.collider.id ? (a.collider.id, b.collider.id) : (b.collider.id, a.collider.id);
                    now.Add(key);
                    if (!touching.Contains(key))
                    {
                        entered.Add((a.collider, b.collider));
                    }
                }
            }
            touching = now;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                if (Live(a) && Live(b))
                {
                    SendToObject(a.gameObject, "OnTriggerEnter2D", b);
                }
                if (Live(a) && Live(b))
                {
                    SendToObject(b.gameObject, "OnTriggerEnter2D", a);
                }
            }
            // A collider turned off by a message ends its contacts: turned on again, it enters again.
            foreach ((Collider2D collider, Vector3 center, Vector3 half) box in boxes)
            {
                if (!Live(box.collider))
                {
                    touching.RemoveWhere(key => key.Item1 == box.collider.id || key.Item2 == box.collider.id);
                }
            }
        }

        private static bool Live(Behaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        private static void SendToObject(GameObject go, string method, object arg)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (!component.destroyed)
                {
                    Send(component, method, arg);
                }
            }
        }

        // Calls the most derived method of that name (any visibility) taking args; false when there is none.
        // An exception from the script is printed, as Unity logs it, and the frame goes on.
        internal static bool Send(Component target, string method, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(Component); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == method && m.GetParameters().Length == args.Length)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                methods[(type, method)] = found;
            }
            if (found == null)
            {
                return false;
            }
            try
            {
                found.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, target, method);
            }
            return true;
        }

        private static void Report(Exception e, Component target, string method)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " (in " + target.GetType().Name + "." + method + ")");
        }
    }
}
