// Stands in for the Unity engine: the frame loop that the host calls, and the scenes that it loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene, next;
        public static bool quit;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> doomed = new List<Object>();
        static List<MonoBehaviour> _made;
        static List<(MonoBehaviour owner, IEnumerator routine, float until)> _routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static HashSet<(Collider2D, Collider2D)> _contacts = new HashSet<(Collider2D, Collider2D)>();

        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name) { prefab = true };
            objects.Remove(prefab);
            return prefab;
        }

        public static void Frame()
        {
            Time.frameCount++;
            var colliders = Object.FindObjectsOfType<Collider2D>();
            var contacts = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>())
                        && Mathf.Abs(a.transform.position.x - b.transform.position.x) < 1
                        && Mathf.Abs(a.transform.position.y - b.transform.position.y) < 1
                        && contacts.Add((a, b)) && !_contacts.Contains((a, b)))
                    {
                        SendAll(a, "OnTriggerEnter2D", b);
                        SendAll(b, "OnTriggerEnter2D", a);
                    }
                }
            }
            _contacts = contacts;

            foreach (var script in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (script.enabled && script.gameObject.activeSelf)
                {
                    if (!script.started)
                    {
                        script.started = true;
                        Send(script, "Start");
                    }
                    Send(script, "Update");
                }
            }

            var routines = _routines;
            _routines = new List<(MonoBehaviour, IEnumerator, float)>();
            foreach (var r in routines)
            {
                if (r.until > Time.realtimeSinceStartup)
                {
                    _routines.Add(r);
                }
                else if (r.owner)
                {
                    Run(r.owner, r.routine);
                }
            }

            Sweep();
            Input.pressed.Clear();
            if (next != null)
            {
                Load();
            }
        }

        static void Load()
        {
            doomed.AddRange(objects.Where(g => !g.kept));
            Sweep();
            scene = next;
            next = null;
            _made = new List<MonoBehaviour>();
            scenes[scene]();
            var made = _made;
            _made = null;
            made.ForEach(script => Send(script, "Awake"));
        }

        static void Sweep()
        {
            foreach (var g in doomed.OfType<GameObject>())
            {
                objects.Remove(g);
                g.components.ForEach(c => c.destroyed = true);
            }
            doomed.ForEach(o => o.destroyed = true);
            doomed.Clear();
        }

        internal static void Made(MonoBehaviour script)
        {
            if (_made != null)
            {
                _made.Add(script);
            }
            else
            {
                Send(script, "Awake");
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator routine) => Guard(() =>
        {
            if (routine.MoveNext())
            {
                _routines.Add((owner, routine, Time.realtimeSinceStartup + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        });

        internal static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Guard(() => method?.Invoke(script, method.GetParameters().Length == 0 ? null : args));
        }

        static void SendAll(Component component, string message, object arg)
        {
            foreach (var script in component.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                Send(script, message, arg);
            }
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
