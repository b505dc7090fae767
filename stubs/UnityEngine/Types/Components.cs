// Stand-in engine (not Unity): engine components as plain data: Camera, renderers, particles, animation, text mesh, audio, canvas group.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        /// The enabled Camera on an active GameObject tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.isActiveAndEnabled) return c;
                }
                return null;
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    /// No particles are simulated: a system is alive for duration + startLifetime seconds of game time
    /// after Play, which it calls itself each time its GameObject is enabled (playOnAwake).
    /// The defaults make a one-shot burst of one second.
    public class ParticleSystem : Component
    {
        float playTime = float.NegativeInfinity;

        public bool playOnAwake { get; set; } = true;
        public float duration { get; set; } = 0.5f;
        public float startLifetime { get; set; } = 0.5f;

        void OnEnable()
        {
            if (playOnAwake) Play();
        }

        public void Play() { playTime = Time.time; }

        public bool IsAlive() { return Time.time - playTime < duration + startLifetime; }
    }

    /// No clips are played; Play reports that one started.
    public class Animation : Behaviour
    {
        public bool Play() { return true; }
    }

    public class Animator : Behaviour
    {
    }

    public struct AnimatorStateInfo
    {
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public float characterSize { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}
