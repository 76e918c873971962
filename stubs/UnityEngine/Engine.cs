// Stand-in for the Unity engine's player loop, not the engine itself: the scene that the start
// loads, Awake/Start/FixedUpdate/Update/OnDisable, coroutines, Invoke, delayed Destroy, cloning
// with references remapped, a little physics, the device's console lines, and a way to drop the
// whole scene so that each test starts fresh.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Coroutine> timers = new List<Coroutine>();
        static readonly List<(GameObject obj, float due)> doomed = new List<(GameObject, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;

        public static int frameCount { get; private set; }
        public static bool quitRequested { get; internal set; }

        /// <summary>One line of the device's output: a sound, a toast, an ad, a log line.</summary>
        public static void Print(string line) => Console.WriteLine(line);

        /// <summary>An exception in a script is written out and the frame goes on, as in Unity's console.</summary>
        public static void Report(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            var at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Print("exception: " + e.GetType().Name + ": " + e.Message + (at == null ? "" : " " + at));
        }

        /// <summary>Builds a scene as Unity loads one: every field is wired before any Awake runs.</summary>
        public static void Load(Action build)
        {
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (var b in behaviours.ToArray()) Awaken(b);
        }

        /// <summary>An object outside the scene: its scripts never run, only its clones do.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        public static IEnumerable<GameObject> SceneObjects => objects.Where(o => o.InScene);

        public static void Touch(Vector2 position, TouchPhase phase)
        {
            Input.touches.Clear();
            Input.touches.Add(new Touch { position = position, phase = phase });
        }

        public static void Key(string name) => Input.key = name;

        /// <summary>Destroys every object and forgets input, time and pending work.</summary>
        public static void Reset()
        {
            foreach (var go in objects) Mark(go);
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            timers.Clear();
            doomed.Clear();
            Input.touches.Clear();
            Input.key = null;
            frameCount = 0;
            quitRequested = false;
        }

        /// <summary>One frame of 1/60 s.</summary>
        public static void Frame()
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                var b = behaviours[i];
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            var running = behaviours.Where(b => b.started).ToArray();
            // FixedUpdate runs exactly once per frame here; Unity runs it as many times as the
            // fixed timestep fits into the elapsed time, which can be zero or several.
            foreach (var b in running) if (Live(b)) Call(b, "FixedUpdate");
            // Gravity is the whole physics step here: nothing collides and angularVelocity does
            // not turn the body, unlike Unity's physics.
            foreach (var body in Components<Rigidbody>())
            {
                if (body.isKinematic || !body.useGravity) continue;
                body.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
            }
            foreach (var b in running) if (Live(b)) Call(b, "Update");

            foreach (var t in timers.Where(t => t.wakeTime <= Time.time).ToArray())
            {
                timers.Remove(t);
                if (t.owner) Call(t.owner, t.method);
            }
            foreach (var r in routines.ToArray())
                if (routines.Contains(r) && r.frame < frameCount && r.wakeTime <= Time.time) Step(r);

            foreach (var d in doomed.Where(d => d.due <= Time.time).ToArray())
            {
                doomed.Remove(d);
                DestroyNow(d.obj);
            }
            behaviours.RemoveAll(b => b.destroyed);
            objects.RemoveAll(o => o.destroyed);
            routines.RemoveAll(r => !r.owner || !r.owner.gameObject.activeInHierarchy);
            Input.touches.Clear();
            Input.key = null;
            frameCount++;
            Time.time = frameCount * Time.deltaTime;
        }

        static bool Live(MonoBehaviour b) => b && b.enabled && b.awoken && b.gameObject.activeInHierarchy;

        internal static IEnumerable<T> Components<T>() where T : Component =>
            SceneObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

        internal static void Attach(GameObject go, Component c)
        {
            c.gameObject = go;
            c.name = go.name;
            go.components.Add(c);
            if (c is MonoBehaviour b) behaviours.Add(b);
        }

        internal static void Awaken(MonoBehaviour b)
        {
            if (b.awoken || loading || !b.gameObject.activeInHierarchy || !b.gameObject.InScene) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        /// <summary>Calls a script's method by name, private or inherited, as Unity's messages do.</summary>
        internal static bool Call(MonoBehaviour b, string name, object arg = null)
        {
            var type = b.GetType();
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var k = type; m == null && k != typeof(MonoBehaviour); k = k.BaseType)
                    m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            if (m == null) return false;
            var ps = m.GetParameters();
            try
            {
                if (ps.Length == 1 && arg is IConvertible && !ps[0].ParameterType.IsInstanceOfType(arg))
                    arg = Convert.ChangeType(arg, ps[0].ParameterType, CultureInfo.InvariantCulture);
                m.Invoke(b, ps.Length == 0 ? null : new[] { arg });
            }
            catch (Exception e) { Report(e); }
            return true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Coroutine { owner = owner, routine = routine };
            routines.Add(r);
            Step(r);
            return r;
        }

        static void Step(Coroutine r)
        {
            try
            {
                if (r.routine.MoveNext())
                {
                    r.frame = frameCount;
                    // Only WaitForSeconds delays the routine; any other yielded value, such as a
                    // nested coroutine or WaitUntil, resumes it next frame, whereas Unity waits
                    // for those to finish.
                    r.wakeTime = r.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
                    return;
                }
            }
            catch (Exception e) { Report(e); }
            routines.Remove(r);
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.active == value) return;
            if (!value && go.activeInHierarchy)
                foreach (var b in Tree(go).OfType<MonoBehaviour>())
                    if (b.enabled && b.awoken && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
            go.active = value;
            if (value) foreach (var b in Tree(go).OfType<MonoBehaviour>()) Awaken(b);
            else routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        static IEnumerable<Component> Tree(GameObject go) =>
            go.components.ToArray().Concat(go.transform.children.ToArray().SelectMany(c => Tree(c.gameObject)));

        internal static void Destroy(GameObject go, float delay)
        {
            if (go) doomed.Add((go, Time.time + delay));
        }

        static void DestroyNow(GameObject go)
        {
            // OnDisable, sent through SetActive, is the only message a destroyed script gets here;
            // Unity also sends OnDestroy.
            if (!go) return;
            SetActive(go, false);
            Mark(go);
            go.transform.SetParent(null, false);
        }

        static void Mark(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in Tree(go)) c.destroyed = c.gameObject.destroyed = true;
        }

        /// <summary>
        /// Instantiate: each object and component of the hierarchy is made anew (constructor first),
        /// public fields are copied, and references into the hierarchy point at the clone; then
        /// Awake runs on the clone.
        /// </summary>
        internal static GameObject Clone(GameObject original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = Copy(original, map);
            foreach (var pair in map.ToArray())
            {
                if (!(pair.Key is Component c) || c is Transform) continue;
                // Only public fields are copied, while Unity's Instantiate also copies private
                // fields marked SerializeField.
                foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    if (!f.IsInitOnly) f.SetValue(pair.Value, Value(f.GetValue(c), map));
            }
            if (parent != null) copy.transform.SetParent(parent, false);
            if (placed)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            foreach (var b in Tree(copy).OfType<MonoBehaviour>()) Awaken(b);
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<object, object> map)
        {
            var go = new GameObject(original.name) { active = original.active };
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            go.transform.localScale = original.transform.localScale;
            foreach (var c in original.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(go, n);
                map[c] = n;
            }
            foreach (Transform child in original.transform)
                Copy(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static object Value(object v, Dictionary<object, object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : v;
            if (v is Events.UnityEventBase e) return e.Copy();
            if (v is Array a)
            {
                var r = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) r.SetValue(Value(a.GetValue(i), map), i);
                return r;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var r = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) r.Add(Value(x, map));
                return r;
            }
            return v;
        }
    }
}
