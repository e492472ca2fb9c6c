// Plain stand-in for the Unity engine: the message loop (Awake, Start, Update, coroutines, Invoke, mouse
// messages, scene loads) and the small host API through which the Player and the tests play Unity's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Each Step advances time by exactly this amount, whereas Unity's frame times vary.
        /// </summary>
        public const float FrameTime = 0.02f;

        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static string pendingScene;
        static bool building;
        internal static float time;
        internal static int frame;

        internal static Vector3 pointer;
        internal static Vector3 pointerDelta;
        static Vector3 lastPointer;
        internal static GameObject pressed;
        internal static bool pressedUI;
        internal static bool mouseDown;
        static bool mouseHeld;
        static bool mouseUp;
        static bool pendingPress;
        static bool pendingRelease;
        static GameObject pendingTarget;
        internal static KeyCode heldKey;
        static KeyCode pendingKey;

        /// <summary>Every line the game printed since the last Reset.</summary>
        public static readonly List<string> Lines = new List<string>();
        public static TextWriter Out = Console.Out;
        public static bool QuitRequested { get; internal set; }
        public static string SceneName { get; private set; }

        public static void Log(string line)
        {
            Lines.Add(line);
            if (Out != null)
            {
                Out.WriteLine(line);
            }
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static string SceneAt(int index)
        {
            return scenes[index].Key;
        }

        /// <summary>Loads a scene now, as Unity does for the first scene.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (GameObject go in objects.Where(o => !o.transform.root.gameObject.kept).ToList())
            {
                Destroy(go);
            }
            Action build = scenes.First(s => s.Key == name).Value;
            SceneName = name;
            Log("scene " + name + " loaded");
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
            foreach (GameObject go in objects.Skip(first).ToList())
            {
                Awake(go);
            }
        }

        internal static void RequestScene(string name)
        {
            if (!scenes.Any(s => s.Key == name))
            {
                Log("error: scene '" + name + "' is not in the build");
                return;
            }
            pendingScene = name;
        }

        /// <summary>Destroys everything, clears input, time and the printed lines, and points PlayerPrefs at a file.</summary>
        public static void Reset(string prefsPath)
        {
            foreach (GameObject go in objects.ToList())
            {
                Destroy(go);
            }
            coroutines.Clear();
            invokes.Clear();
            Lines.Clear();
            pendingScene = null;
            time = 0;
            frame = 0;
            pressed = null;
            mouseHeld = mouseDown = mouseUp = pendingPress = pendingRelease = pressedUI = false;
            heldKey = pendingKey = KeyCode.None;
            QuitRequested = false;
            PlayerPrefs.Open(prefsPath);
        }

        public static GameObject Find(string name)
        {
            return objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy) ?? objects.FirstOrDefault(o => o.name == name);
        }

        public static T Find<T>(string name)
        {
            GameObject go = Find(name);
            return go == null ? default(T) : go.GetComponent<T>();
        }

        /// <summary>The active objects that take clicks: those with an enabled collider.</summary>
        public static IEnumerable<GameObject> Clickable()
        {
            return objects.Where(o => o.activeInHierarchy && o.GetComponent<Collider>() != null && o.GetComponent<Collider>().enabled);
        }

        static bool IsUI(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (t.GetComponent<Canvas>() != null)
                {
                    return true;
                }
            }
            return false;
        }

        // ---------------- input ----------------

        /// <summary>Presses the pointer on the named object (null: on nothing) at the next frame.</summary>
        public static void Press(string name)
        {
            pendingTarget = name == null ? null : Find(name);
            if (name != null && pendingTarget == null)
            {
                throw new ArgumentException("no object named " + name);
            }
            if (pendingTarget != null)
            {
                pointer = pendingTarget.transform.position;
                lastPointer = pointer;
            }
            pendingPress = true;
        }

        public static void MovePointer(float x, float y)
        {
            pointer = new Vector3(x, y, 0);
        }

        public static void Release()
        {
            pendingRelease = true;
        }

        public static void Key(KeyCode key)
        {
            pendingKey = key;
        }

        public static void Click(string name)
        {
            Press(name);
            Step();
            Release();
            Step();
        }

        /// <summary>Presses on the object, moves the pointer to (x, y) over ten frames, and releases.</summary>
        public static void Drag(string name, float x, float y)
        {
            Press(name);
            Step();
            Vector3 from = pointer;
            for (int i = 1; i <= 10; i++)
            {
                Vector3 p = Vector3.Lerp(from, new Vector3(x, y, 0), i / 10f);
                MovePointer(p.x, p.y);
                Step();
            }
            Release();
            Step();
        }

        /// <summary>Calls the method on every script of the named object, as SendMessage does (UI clicks, animation events).</summary>
        public static void Send(string name, string method, string arg = null)
        {
            GameObject go = Find(name);
            if (go == null)
            {
                throw new ArgumentException("no object named " + name);
            }
            bool any = false;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (Method(mb, method) != null)
                {
                    any = true;
                    Call(mb, method, arg);
                }
            }
            if (!any)
            {
                throw new ArgumentException(name + " has no method " + method);
            }
        }

        // ---------------- frames ----------------

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Step();
            }
        }

        public static void Step()
        {
            frame++;
            time += FrameTime;
            if (pendingScene != null)
            {
                LoadScene(pendingScene);
            }

            pointerDelta = pointer - lastPointer;
            lastPointer = pointer;
            heldKey = pendingKey;
            pendingKey = KeyCode.None;
            mouseDown = pendingPress;
            mouseUp = pendingRelease && mouseHeld;
            GameObject target = pendingTarget;
            pendingPress = pendingRelease = false;

            for (int pass = 0; pass < 10; pass++)
            {
                List<MonoBehaviour> toStart = Live().Where(m => !m.started).ToList();
                if (toStart.Count == 0)
                {
                    break;
                }
                foreach (MonoBehaviour mb in toStart)
                {
                    if (!mb.started && Alive(mb))
                    {
                        mb.started = true;
                        Call(mb, "Start", null);
                    }
                }
            }

            if (mouseDown)
            {
                mouseHeld = true;
                pressedUI = target != null && IsUI(target);
                Collider collider = target == null ? null : target.GetComponent<Collider>();
                // The pressed object is the named target itself, with no raycast. An object lying
                // in front of it never blocks the click, unlike in Unity.
                pressed = collider != null && collider.enabled && target.activeInHierarchy ? target : null;
                Message(pressed, "OnMouseDown");
            }
            else if (mouseHeld && !mouseUp)
            {
                Message(pressed, "OnMouseDrag");
            }
            if (mouseUp)
            {
                mouseHeld = false;
                Message(pressed, "OnMouseUp");
            }

            foreach (MonoBehaviour mb in Live().Where(m => m.started).ToList())
            {
                if (Alive(mb))
                {
                    Call(mb, "Update", null);
                }
            }

            foreach (Pending p in invokes.Where(i => i.at <= time).ToList())
            {
                invokes.Remove(p);
                Call(p.owner, p.method, null);
            }

            foreach (Coroutine c in coroutines.ToList())
            {
                if (coroutines.Contains(c) && frame >= c.resumeFrame && time >= c.resumeAt)
                {
                    Advance(c);
                }
            }
            if (mouseUp)
            {
                pressed = null;
                pressedUI = false;
            }
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(m => m.enabled && m.awoken);
        }

        static bool Alive(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static void Message(GameObject go, string method)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (Alive(mb))
                {
                    Call(mb, method, null);
                }
            }
        }

        // ---------------- objects ----------------

        static readonly BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static Component Attach(GameObject go, Component c)
        {
            c.gameObject = go;
            go.components.Add(c);
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(All | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(c) == null)
                    {
                        if (f.FieldType.IsArray)
                        {
                            f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                        }
                        else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)
                            || f.FieldType.IsClass && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(string) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        {
                            f.SetValue(c, Activator.CreateInstance(f.FieldType));
                        }
                    }
                }
            }
            if (!building && go.activeInHierarchy && c is MonoBehaviour)
            {
                Awake((MonoBehaviour)c);
            }
            return c;
        }

        static void Awake(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                Awake(mb);
            }
        }

        static void Awake(MonoBehaviour mb)
        {
            if (!mb.awoken && !mb.destroyed)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
        }

        /// <summary>
        /// OnEnable and OnDisable are never sent here, whereas Unity sends them whenever an
        /// object's active state changes.
        /// </summary>
        internal static void ActiveChanged(GameObject go)
        {
            List<GameObject> tree = new List<GameObject>();
            Collect(go.transform, tree);
            if (go.activeInHierarchy)
            {
                if (!building)
                {
                    tree.ForEach(Awake);
                }
            }
            else
            {
                coroutines.RemoveAll(c => tree.Contains(c.owner.gameObject));
            }
        }

        static void Collect(Transform t, List<GameObject> into)
        {
            into.Add(t.gameObject);
            foreach (Transform child in t.children)
            {
                Collect(child, into);
            }
        }

        /// <summary>
        /// OnDestroy is never called here, whereas Unity calls it on each script of a destroyed
        /// object.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj == null || obj.destroyed)
            {
                return;
            }
            obj.destroyed = true;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                c.gameObject.components.Remove(c);
                coroutines.RemoveAll(k => k.owner == c);
                invokes.RemoveAll(k => k.owner == c);
                return;
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                Destroy(child.gameObject);
            }
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            coroutines.RemoveAll(k => k.owner.gameObject == go);
            invokes.RemoveAll(k => k.owner.gameObject == go);
            objects.Remove(go);
            if (pressed == go)
            {
                pressed = null;
            }
        }

        // ---------------- coroutines and calls ----------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Log("error: coroutine couldn't be started because the game object '" + owner.name + "' is inactive");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Fault(e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            // Any yielded value other than WaitForSeconds, a Coroutine included, only waits one
            // frame here. Unity waits for a yielded coroutine to finish.
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.resumeFrame = frame + 1;
            c.resumeAt = wait == null ? 0 : time + wait.seconds - 0.0001f;
        }

        static MethodInfo Method(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(All | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                if (m != null)
                {
                    return m;
                }
            }
            return null;
        }

        /// <summary>Calls a method by name, with an argument given as text: a string, a number or an object's name.</summary>
        internal static object Call(MonoBehaviour target, string name, string arg)
        {
            MethodInfo m = Method(target, name);
            if (m == null)
            {
                return null;
            }
            object[] args = new object[0];
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1)
            {
                Type t = ps[0].ParameterType;
                object value = arg;
                if (arg == null)
                {
                    value = ps[0].HasDefaultValue ? ps[0].DefaultValue : null;
                }
                else if (typeof(Component).IsAssignableFrom(t))
                {
                    GameObject go = Find(arg);
                    if (go == null)
                    {
                        throw new ArgumentException("no object named " + arg);
                    }
                    value = go.components.FirstOrDefault(t.IsInstanceOfType);
                }
                else if (t == typeof(GameObject))
                {
                    value = Find(arg);
                }
                else if (t != typeof(string))
                {
                    value = Convert.ChangeType(arg, t, System.Globalization.CultureInfo.InvariantCulture);
                }
                args = new[] { value };
            }
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Fault(e.InnerException);
                return null;
            }
        }

        /// <summary>Logs an exception and goes on, as Unity does.</summary>
        static void Fault(Exception e)
        {
            string at = (e.StackTrace ?? "").Split('\n').FirstOrDefault() ?? "";
            Log("exception: " + e.GetType().Name + ": " + e.Message + " " + at.Trim());
        }
    }
}
