// Stand-in for Unity's player loop and scene loading; not Unity API. The host's part (the start
// program) and the tests load a scene and run frames through it. It calls the scripts' messages by
// name in Unity's order (Awake and OnEnable as an object wakes, Start before the first Update),
// runs coroutines and InvokeRepeating, and carries out Destroy at the end of the frame. An exception
// in a message is logged with Debug.LogError and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class StandInPlayerLoop
    {
        class Call
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string method;
            public float at, rate;
            public int frame;
        }

        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Call> routines = new List<Call>();
        static readonly List<Call> invokes = new List<Call>();
        static bool loading;
        static int frame;

        /// <summary>How many exceptions the scripts have thrown in their messages and coroutines.</summary>
        public static int Exceptions { get; private set; }

        /// <summary>
        /// Unloads the scene (all but DontDestroyOnLoad objects), lets build create the new one's
        /// objects and set their fields as the inspector would, then wakes them.
        /// </summary>
        public static void LoadScene(string name, Action build)
        {
            foreach (var go in objects.ToList()) if (!Root(go).keptOnLoad) DestroyNow(go);
            Application.loadedLevelName = name;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (var component in Running().ToList()) if (!component.awake) Enable(component);
        }

        /// <summary>An object kept out of the scene, neither found nor updated, for Instantiate to copy.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        /// <summary>Sets a serialized field, private ones too, as the scene's inspector does.</summary>
        public static void SetField(object target, string field, object value) => target.GetType().GetField(field, Members).SetValue(target, value);

        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            for (float t = 0; t < seconds; t += deltaTime) Frame(deltaTime);
        }

        public static void Frame(float deltaTime = 1f / 30f)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (var c in Running().ToList()) if (c.awake && !c.started && Runs(c)) { c.started = true; Send(c, "Start"); }
            foreach (var c in Running().ToList()) if (c.started && Runs(c)) Send(c, "Update");
            foreach (var call in invokes.ToList())
            {
                if (call.owner.destroyed) invokes.Remove(call);
                else if (Time.time >= call.at && Runs(call.owner)) { call.at += call.rate; Send(call.owner, call.method); }
            }
            foreach (var call in routines.ToList())
            {
                if (!Runs(call.owner)) routines.Remove(call);
                else if (frame > call.frame && Time.time >= call.at) Resume(call);
            }
            while (toDestroy.Count > 0)
            {
                DestroyNow(toDestroy[0]);
                toDestroy.RemoveAt(0);
            }
        }

        static GameObject Root(GameObject go) => go.transform.parent == null ? go : Root(go.transform.parent.gameObject);
        static bool InScene(GameObject go) => !go.destroyed && !Root(go).prefab;
        static bool Runs(Component c) => !c.destroyed && InScene(c.gameObject) && c.gameObject.activeInHierarchy;
        internal static IEnumerable<GameObject> Active() => objects.Where(g => InScene(g) && g.activeInHierarchy);
        internal static IEnumerable<Component> Running() => Active().SelectMany(g => g.components).Where(c => !c.destroyed);
        static List<Component> Components(GameObject go) =>
            go.transform.Hierarchy().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components).ToList();

        internal static void Enable(Component c)
        {
            if (loading || !Runs(c)) return;
            if (!c.awake)
            {
                c.awake = true;
                Send(c, "Awake");
            }
            Send(c, "OnEnable");
        }

        internal static void EnableAll(GameObject go)
        {
            foreach (var c in Components(go)) Enable(c);
        }

        internal static void Disable(GameObject go)
        {
            foreach (var c in Components(go)) if (c.awake && Runs(c)) Send(c, "OnDisable");
        }

        /// <summary>Calls a message by name, private and inherited ones too, if the script has it.</summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            for (var type = c.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(message, Members | BindingFlags.DeclaredOnly);
                if (method == null) continue;
                try
                {
                    if (method.GetParameters().Length == args.Length) method.Invoke(c, args);
                }
                catch (TargetInvocationException e)
                {
                    Exceptions++;
                    Debug.LogError(e.InnerException);
                }
                return;
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) => Resume(new Call { owner = owner, routine = routine });

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add(new Call { owner = owner, method = method, at = Time.time + time, rate = rate });

        // Runs a coroutine to its next yield: null waits for the next frame, WaitForSeconds for its time.
        static void Resume(Call call)
        {
            routines.Remove(call);
            try
            {
                if (!call.routine.MoveNext()) return;
            }
            catch (Exception e)
            {
                Exceptions++;
                Debug.LogError(e);
                return;
            }
            call.frame = frame;
            call.at = call.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            routines.Add(call);
        }

        internal static void Destroy(Object obj)
        {
            if (obj) toDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var go = obj as GameObject;
            var components = go != null ? go.transform.Hierarchy().SelectMany(t => t.gameObject.components).ToList() : new List<Component>();
            if (obj is Component component) components.Add(component);
            foreach (var c in components)
            {
                if (c.awake && Runs(c)) Send(c, "OnDisable");
                if (c.awake) Send(c, "OnDestroy");
                c.destroyed = true;
                if (go == null) c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
            if (go == null) return;
            go.transform.parent = null;
            foreach (var t in go.transform.Hierarchy().ToList())
            {
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
            }
        }

        /// <summary>
        /// Copies the object with its components and children into the scene; fields of the copied
        /// components that point into the original's hierarchy point at the copy, and arrays are copied.
        /// </summary>
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, null, map);
            foreach (var pair in map)
            {
                if (!(pair.Key is Component from) || from is Transform) continue;
                for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(Members | BindingFlags.DeclaredOnly))
                        field.SetValue(pair.Value, Remap(field.GetValue(from), map));
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            EnableAll(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name)
            {
                tag = original.tag, layer = original.layer, activeSelf = original.activeSelf
            };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components) if (!(c is Transform)) map[c] = copy.Attach(c.GetType());
            foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var copy)) return copy;
            if (!(value is Array array)) return value;
            array = (Array)array.Clone();
            for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
            return array;
        }
    }
}
