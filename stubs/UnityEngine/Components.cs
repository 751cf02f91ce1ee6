// Stands in for the Unity engine: the components that the scripts use.
namespace UnityEngine
{
    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color { r = 1, g = 1, b = 1, a = 1 };
    }

    public class Rigidbody2D : Component
    {
        public Vector2 position { get => transform.position; set => transform.position = value; }
    }

    public class Collider2D : Component { }

    public class BoxCollider2D : Collider2D { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Only records the name for the end of the next Engine.Frame and returns nothing, unlike
        /// Unity's AsyncOperation.
        /// </summary>
        public static void LoadSceneAsync(string sceneName) => Engine.next = sceneName;
    }
}
