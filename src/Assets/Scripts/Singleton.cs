/*
 * A generic lazy singleton for MonoBehaviours. The instance property returns the cached object,
 * else finds one in the scene, else creates a new GameObject with T that survives scene loads.
 * Awake registers the first instance, and any other copy is destroyed with an exception thrown.
 * After application quit the getter stops creating objects and returns whatever is cached, which
 * may be null.
 */
using System;
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;
    private static readonly object _instanceLock = new object();
    /// <summary>
    /// Set on quit so an access during shutdown does not create a new object.
    /// </summary>
    private static bool _quitting = false;

    public static T instance
    {
        get
        {
            lock (_instanceLock)
            {
                if (_instance == null && !_quitting)
                {
                    _instance = FindObjectOfType<T>();

                    if (_instance == null)
                    {
                        var singletonObject = new GameObject(typeof(T).ToString());
                        _instance = singletonObject.AddComponent<T>();
                        DontDestroyOnLoad(_instance.gameObject);
                    }
                }

                return _instance;
            }
        }
    }

    protected virtual void Awake()
    {
        if (_instance == null)
        {
            _instance = gameObject.GetComponent<T>();
        }
        else if (_instance.GetInstanceID() != GetInstanceID())
        {
            Destroy(gameObject);
            throw new Exception(string.Format("Instance of {0} already exists, removing {1}", GetType().FullName, this.ToString()));
        }
    }

    protected virtual void OnApplicationQuit()
    {
        _quitting = true;
    }
}
