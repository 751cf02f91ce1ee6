// Stands in for the Unity engine: the frame loop and the scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Dictionary<string, Action> scenes = new();
        public static string scene, next;
        public static bool quit;
        internal static List<GameObject> objects = new();
        internal static List<Object> doomed = new();
        internal static List<MonoBehaviour> made = new();
        static List<(MonoBehaviour owner, IEnumerator routine, float until)> _routines = new();
        static HashSet<(Collider2D, Collider2D)> _contacts = new();

        public static void Frame()
        {
            Time.frameCount++;
            Wake();
            var colliders = Object.FindObjectsOfType<Collider2D>();
            var contacts = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 pa = a.transform.position, pb = b.transform.position;
                    // Contact is a fixed test: two colliders touch when one has a Rigidbody2D and
                    // their positions differ by under 1 on both axes. OnTriggerEnter2D reaches
                    // both sides only on the first frame of contact, and unlike Unity, collider
                    // size and the trigger setting are ignored.
                    if ((a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>()) && Mathf.Abs(pa.x - pb.x) < 1 && Mathf.Abs(pa.y - pb.y) < 1
                        && contacts.Add((a, b)) && !_contacts.Contains((a, b)))
                        foreach (var (self, other) in new[] { (a, b), (b, a) })
                            foreach (var script in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                                Send(script, "OnTriggerEnter2D", other);
                }
            _contacts = contacts;

            foreach (var script in Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.enabled && s.gameObject.activeSelf))
            {
                if (!script.started)
                {
                    script.started = true;
                    Send(script, "Start");
                }
                Send(script, "Update");
            }

            var routines = _routines;
            _routines = new();
            foreach (var r in routines.Where(r => r.owner))
            {
                if (r.until > Time.realtimeSinceStartup)
                    _routines.Add(r);
                else
                    Run(r.owner, r.routine);
            }

            Sweep();
            Input.pressed.Clear();
            if (next == null)
                return;
            doomed.AddRange(objects.Where(g => !g.kept));
            Sweep();
            scene = next;
            next = null;
            scenes[scene]();
            Wake();
        }

        static void Sweep()
        {
            objects.RemoveAll(doomed.Contains);
            doomed.ForEach(o => o.destroyed = true);
            doomed.Clear();
        }

        // Awake, in the order made: once the scene is built, else at the next frame.
        static void Wake()
        {
            var scripts = made;
            made = new();
            scripts.ForEach(script => Send(script, "Awake"));
        }

        internal static void Run(MonoBehaviour owner, IEnumerator routine) => Guard(() =>
        {
            if (routine.MoveNext())
                _routines.Add((owner, routine, Time.realtimeSinceStartup + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        });

        internal static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Guard(() => method?.Invoke(script, method.GetParameters().Length == 0 ? null : args));
        }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine((e as TargetInvocationException)?.InnerException ?? e);
            }
        }
    }
}
