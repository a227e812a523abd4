// A plain stand-in for the Unity engine, written for this project: built-in components; nothing is drawn or heard.
namespace UnityEngine
{
    /// <summary>Orthographic: orthographicSize is half the screen's height in world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        float unitsPerPixel => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            transform.position + new Vector3((p.x - Screen.width / 2f) * unitsPerPixel, (p.y - Screen.height / 2f) * unitsPerPixel, p.z);

        // The host's side.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(d.x / unitsPerPixel + Screen.width / 2f, d.y / unitsPerPixel + Screen.height / 2f, d.z);
        }
    }

    public abstract class Collider2D : Component
    {
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        public override Bounds bounds => new Bounds(transform.position + Vector3.Scale(offset, transform.lossyScale), Vector3.Scale(size, transform.lossyScale));
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider;
    }

    public static class Physics2D
    {
        /// <summary>With a zero direction: the topmost active collider in layerMask that contains origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) =>
            new RaycastHit2D { collider = Host.Hit(origin, layerMask) };
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    /// <summary>A blank placeholder.</summary>
    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>A blank placeholder with a name and a length in seconds.</summary>
    public class AudioClip : Object
    {
        public readonly float length;
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool mute;
        // The host's side: the clip playing now.
        public AudioClip playing { get; private set; }
        float timeLeft;

        public bool isPlaying => timeLeft > 0;

        // Play on awake.
        void Awake()
        {
            if (clip) PlayOneShot(clip);
        }

        public void Stop() => Run(timeLeft);

        public void PlayOneShot(AudioClip clip)
        {
            playing = clip;
            timeLeft = clip.length;
        }

        internal void Run(float deltaTime)
        {
            timeLeft -= deltaTime;
            if (timeLeft <= 0) playing = null;
        }
    }
}
