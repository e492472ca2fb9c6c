// Plain stand-in for the Unity engine: the components the scripts use. Nothing is rendered: an Animator records
// what it is told, an AudioSource prints what it plays, the camera maps screen points one to one onto the world.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts 1 second unless this is set, whereas Unity takes the length from the
        /// clip's data.
        /// </summary>
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Host.Log(string.Format(CultureInfo.InvariantCulture, "play {0} {1} volume {2}", name, clip == null ? "(none)" : clip.name, volume));
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Host.Log("sound " + (clip == null ? "(none)" : clip.name));
        }
    }

    public class Animator : Behaviour
    {
        bool _enabled = true;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public new bool enabled
        {
            get { return _enabled; }
            set
            {
                if (value && !_enabled)
                {
                    Host.Log("anim " + name + " enabled");
                }
                _enabled = value;
            }
        }

        public void Play(string state)
        {
            Host.Log("anim " + name + " play " + state);
        }

        public void SetBool(string parameter, bool value)
        {
            if (value)
            {
                Host.Log("anim " + name + " set " + parameter);
            }
            bools[parameter] = value;
        }
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class ParticleSystem : Component
    {
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            // This returns any enabled camera on an active object and ignores tags. Unity's
            // Camera.main only returns a camera tagged MainCamera.
            get { return Host.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = new Vector3(position.x, position.y, transform.position.z), direction = Vector3.forward };
        }
    }
}
