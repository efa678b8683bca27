// Stand-in for Unity: the part of the engine that a host program drives. It keeps the world of
// game objects, runs the frame loop (Start, Update, Rigidbody2D motion and trigger overlaps,
// OnGUI, destroys, scene swaps), takes the input that the host feeds, and draws the frame as a
// text picture. Not part of Unity's API: only the example host and the tests call it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static bool makingPrefab, building;
        internal static int frame;
        internal static string pendingScene, loadedScene = "";
        internal static List<string> guiLabels = new List<string>(), frameLabels = new List<string>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static HashSet<(Collider2D, Collider2D)> overlapping = new HashSet<(Collider2D, Collider2D)>();
        static GameObject clickTarget;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Every line that Debug printed, and every exception a script threw.</summary>
        public static readonly List<string> log = new List<string>();
        public static bool quitRequested;
        /// <summary>A line for each sound played and each stand-in device call.</summary>
        public static readonly List<string> played = new List<string>();

        /// <summary>Empties the world, the scenes and the input; PlayerPrefs move to the given file.</summary>
        public static void Reset(string playerPrefsFile)
        {
            objects.Clear(); pendingDestroy.Clear(); scenes.Clear(); sceneOrder.Clear(); overlapping.Clear();
            log.Clear(); played.Clear(); guiLabels.Clear(); frameLabels.Clear();
            frame = 0; quitRequested = false; pendingScene = null; loadedScene = ""; clickTarget = null;
            Time.timeScale = 1; Time.time = 0; AudioListener.Reset();
            Input.Clear(); Input.joysticks = new string[0];
            PlayerPrefs.Open(playerPrefsFile);
        }

        public static void RegisterScene(string sceneName, Action build) { scenes[sceneName] = build; sceneOrder.Add(sceneName); }

        /// <summary>Runs a builder as the editor would: fields are set before any Awake, which runs after.</summary>
        public static void Build(Action make)
        {
            building = true;
            make();
            building = false;
            foreach (var go in objects.ToArray())
                foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb && go) mb.Awaken();
        }

        /// <summary>Turns an object built in code into an inactive template for Instantiate.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            foreach (var g in go.transform.Tree()) { g.isPrefab = true; objects.Remove(g); }
            return go;
        }

        public static void LoadFirst(string sceneName) { Application.LoadLevel(sceneName); SwapScene(); }

        public static void Frame()
        {
            frame++;
            Input.BeginFrame();
            foreach (var mb in Behaviours())
                if (mb.awoken && !mb.started && mb.createdFrame < frame && Alive(mb)) { mb.started = true; Call(mb, "Start"); }
            if (clickTarget) Send(clickTarget, "OnMouseDown", null);
            clickTarget = null;
            foreach (var mb in Behaviours()) if (mb.started && Alive(mb)) Call(mb, "Update");
            // Physics runs after every Update here, while Unity steps physics and sends trigger
            // messages before Update within a frame. Bodies move by their velocity alone, without
            // the gravity that Unity applies to a Rigidbody2D.
            Physics();
            guiLabels.Clear();
            Event.current = new Event();
            if (Input.pressed.Count > 0) { Event.current.isKey = true; Event.current.keyCode = Input.pressed.First(); }
            // OnGUI is called once per frame with at most one key event, whereas Unity calls it
            // once for each GUI event, layout and repaint included.
            foreach (var mb in Behaviours()) if (mb.started && Alive(mb)) Call(mb, "OnGUI");
            frameLabels = new List<string>(guiLabels);
            Input.typed = "";
            foreach (var o in pendingDestroy.ToArray()) DestroyNow(o);
            pendingDestroy.Clear();
            if (pendingScene != null) SwapScene();
            Time.time += Time.deltaTime;
        }

        public static void Frames(int n) { for (int i = 0; i < n && !quitRequested; i++) Frame(); }

        /// <summary>Holds a key for n frames; it counts as pressed in the first of them.</summary>
        public static void Key(KeyCode key, int n)
        {
            for (int i = 0; i < n && !quitRequested; i++) { Input.hostHeld.Add(key); if (i == 0) Input.hostPressed.Add(key); Frame(); }
            Input.hostHeld.Remove(key);
        }

        public static bool Click(string objectName)
        {
            clickTarget = GameObject.Find(objectName);
            bool found = clickTarget != null;
            Frame();
            return found;
        }

        public static void Type(string text) { Input.typed = text; Frame(); }

        /// <summary>A finger on screen pixel (x, y) for n frames.</summary>
        public static void Touch(float x, float y, int n)
        {
            for (int i = 0; i < n && !quitRequested; i++)
            {
                Input.touches.Clear();
                Input.touches.Add(new Touch { position = new Vector2(x, y), phase = i == 0 ? TouchPhase.Began : i == n - 1 ? TouchPhase.Ended : TouchPhase.Stationary });
                Frame();
            }
            Input.touches.Clear();
        }

        public static void Gamepad(bool connected) { Input.joysticks = connected ? new[] { "Gamepad" } : new string[0]; }

        /// <summary>Sends a message to every script in the world, as the engine does for application events.</summary>
        public static void Broadcast(string methodName, object value)
        {
            foreach (var go in objects.ToArray()) if (go) Send(go, methodName, value);
        }

        public static void Quit()
        {
            if (quitRequested) return;
            Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Save();
            quitRequested = true;
        }

        static bool Alive(MonoBehaviour mb) { return mb && mb.enabled && mb.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in objects.ToArray()) foreach (var c in go.components) if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        internal static void Send(GameObject go, string methodName, object value)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb) { if (value == null) Call(mb, methodName); else Call(mb, methodName, value); }
        }

        internal static void Call(MonoBehaviour mb, string methodName, params object[] args)
        {
            var key = (mb.GetType(), methodName + args.Length);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = mb.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e)
            {
                string line = "Exception in " + mb.GetType().Name + "." + methodName + ": " + e.InnerException;
                log.Add(line);
                Console.WriteLine(line);
            }
        }

        static void Physics()
        {
            float dt = Time.deltaTime;
            foreach (var go in objects.ToArray())
            {
                var rb = go.GetComponent<Rigidbody2D>();
                if (go && rb != null) go.transform.position = go.transform.position + (Vector3)(rb.velocity * dt);
            }
            // Only the first BoxCollider2D of an object counts here. Any overlap sends trigger
            // messages whether or not a collider is a trigger; Unity sends them only when one of
            // the pair is a trigger.
            var colliders = objects.Where(go => go).Select(go => go.GetComponent<BoxCollider2D>()).Where(c => c != null && c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in colliders.Where(c => c.gameObject.GetComponent<Rigidbody2D>() != null))
                foreach (var b in colliders)
                {
                    if (a == b || (b.gameObject.GetComponent<Rigidbody2D>() != null && now.Contains((b, a)))) continue;
                    if (a.bounds.Intersects(b.bounds)) now.Add((a, b));
                }
            foreach (var pair in now)
            {
                var (a, b) = pair;
                if (Gone(a) || Gone(b)) continue;
                string message = overlapping.Contains(pair) || overlapping.Contains((b, a)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Send(a.gameObject, message, b);
                if (!Gone(a) && !Gone(b)) Send(b.gameObject, message, a);
            }
            // Pairs that stop overlapping are just dropped: no OnTriggerExit2D is sent, unlike
            // Unity.
            overlapping = now;
        }

        static bool Gone(Component c) { return !c || !c.gameObject || pendingDestroy.Contains(c.gameObject); }

        /// <summary>
        /// Destroying a Transform silently does nothing here, where Unity logs an error instead.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o is GameObject go)
            {
                go.transform.SetParentLocal(null);
                foreach (var g in go.transform.Tree())
                {
                    g.destroyed = true;
                    foreach (var c in g.components) c.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (o is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        static void SwapScene()
        {
            string next = pendingScene;
            pendingScene = null;
            if (!scenes.ContainsKey(next)) { Debug.LogError("Application:: no scene named '" + next + "'"); return; }
            foreach (var go in objects.ToArray()) if (go.transform.root.gameObject.keep == false && go.transform.parent == null) DestroyNow(go);
            overlapping.Clear();
            loadedScene = next;
            Build(scenes[next]);
            Broadcast("OnLevelWasLoaded", sceneOrder.IndexOf(next));
        }

        /// <summary>The frame as text: the play field, then the visible texts, then the visible sprites.</summary>
        public static string Picture()
        {
            const int cols = 37, rows = 27;
            var grid = Enumerable.Range(0, rows).Select(_ => new StringBuilder(new string(' ', cols))).ToArray();
            var sprites = new List<string>();
            var texts = new List<string>();
            foreach (var go in objects.ToArray())
            {
                if (!go) continue;
                var sr = go.GetComponent<SpriteRenderer>();
                if (sr != null && sr.enabled)
                {
                    string shown = sr.sprite != null ? sr.sprite.name : go.name;
                    int col = (int)Math.Round((go.transform.position.x + 9f) * 2f);
                    int row = (int)Math.Round((8f - go.transform.position.y) / 0.6f);
                    if (col >= 0 && col < cols && row >= 0 && row < rows && shown.Length > 0) grid[row][col] = shown[0];
                    sprites.Add(Path(go) + ": " + (sr.sprite != null ? sr.sprite.name : "(none)"));
                }
                var tm = go.GetComponent<TextMesh>();
                if (tm != null && (go.renderer == null || go.renderer.enabled) && !string.IsNullOrEmpty(tm.text)) texts.Add(tm.text);
            }
            texts.AddRange(frameLabels);
            var sb = new StringBuilder();
            sb.AppendLine("+" + new string('-', cols) + "+  " + loadedScene);
            foreach (var line in grid) sb.AppendLine("|" + line + "|");
            sb.AppendLine("+" + new string('-', cols) + "+");
            foreach (var t in texts) sb.AppendLine("  " + t.Replace("\n", "\n  "));
            for (int i = 0; i < sprites.Count;)
            {
                int n = 1;
                while (i + n < sprites.Count && sprites[i + n] == sprites[i]) n++;
                sb.AppendLine("  [" + sprites[i] + "]" + (n > 1 ? " x" + n : ""));
                i += n;
            }
            return sb.ToString();
        }

        static string Path(GameObject go)
        {
            return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
        }
    }
}
