// Stand-in for the Unity engine's player loop, scene loading and input: not Unity API. The example and the tests
// register the build's scenes, run frames and feed the mouse, the keys and the GUI as a player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly this long, unlike Unity, whose frame times vary.
        /// </summary>
        public const float frameTime = 1f / 64f;
        public static readonly List<Action> scenes = new List<Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static GameObject mouseOver;
        public static string typedText, pressedButton;
        public static bool quit;
        internal static bool mouseHeld, mouseDown;
        internal static KeyCode? keyDown;
        internal static int activeScene = -1, pendingScene = -1, frame;
        internal static float time;
        internal static readonly List<Routine> routines = new List<Routine>(), invokes = new List<Routine>();
        static GameObject lastOver;
        static bool loadedOnce;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string method;
            public int frame;
            public float at;
            public bool endOfFrame;
        }

        public static void MouseDown() { mouseDown = mouseHeld = true; }
        public static void MouseUp() { mouseHeld = false; }
        public static void PressKey(KeyCode key) { keyDown = key; }

        public static void Frame()
        {
            foreach (Behaviour b in Live())
                if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
            // Only entering a new object is sent; this stub never sends OnMouseExit, which Unity
            // sends to the object the mouse leaves.
            if (mouseOver != lastOver)
            {
                lastOver = mouseOver;
                if (mouseOver) Message(mouseOver, "OnMouseEnter");
            }
            if (mouseOver) Message(mouseOver, "OnMouseOver");
            Broadcast("Update");
            Resume(false);
            foreach (Routine r in invokes.Where(r => r.at <= time).ToList())
                if (invokes.Remove(r) && Live(r.owner)) Send(r.owner, r.method);
            Broadcast("OnGUI");
            Resume(true);
            // Scenes load only after the frame's OnGUI and end-of-frame routines, and the root
            // objects left over are destroyed at once.
            if (pendingScene >= 0) Load();
            mouseDown = false;
            keyDown = null;
            frame++;
            time += frameTime;
        }

        static void Load()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keep).ToList())
                Object.Destroy(go);
            activeScene = pendingScene;
            pendingScene = -1;
            lastOver = mouseOver = null;
            scenes[activeScene]();
            if (loadedOnce) return;
            loadedOnce = true;
            foreach (MethodInfo m in AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetReferencedAssemblies().Any(n => n.Name == typeof(Engine).Assembly.GetName().Name))
                .SelectMany(a => a.GetTypes()).SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(m => m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))))
                m.Invoke(null, null);
        }

        static bool Live(Behaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }
        static List<Behaviour> Live() { return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Behaviour>()).ToList(); }
        static void Broadcast(string name) { foreach (Behaviour b in Live()) if (Live(b)) Send(b, name); }
        static void Message(GameObject go, string name) { foreach (Behaviour b in go.components.OfType<Behaviour>().ToList()) if (Live(b)) Send(b, name); }

        internal static void Wake(GameObject go)
        {
            foreach (Component c in go.components.ToList()) Wake(c);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Wake(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
            if (c is Behaviour b && b.enabled) Send(c, "OnEnable");
        }

        // Unity finds messages by name on the class and its bases, private ones included, and logs what they throw.
        internal static void Send(Component c, string name)
        {
            Type type = c.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = m;
            }
            try { m?.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        internal static void Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) { routines.Remove(r); return; }
            }
            catch (Exception e) { Debug.Log(e); routines.Remove(r); return; }
            if (!routines.Contains(r)) routines.Add(r);
            r.frame = frame;
            // Only WaitForSeconds and WaitForEndOfFrame are told apart; any other yielded value, a
            // nested IEnumerator included, waits one frame here, whereas Unity runs a yielded
            // IEnumerator to its end first.
            r.at = time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
            r.endOfFrame = r.body.Current is WaitForEndOfFrame;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Routine r in routines.ToList())
            {
                if (!routines.Contains(r) || r.endOfFrame != endOfFrame) continue;
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (endOfFrame || (r.frame < frame && r.at <= time)) Step(r);
            }
        }
    }
}
