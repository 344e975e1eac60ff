// Stands in for Unity's rendering, audio, animation and physics components (UnityEngine): plain state holders,
// plus Camera.main / ScreenToWorldPoint and Physics2D.OverlapPoint over box colliders.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Sprite : Object { }

    public sealed class AudioClip : Object { }

    public class RuntimeAnimatorController : Object { }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();
        public static int PropertyToID(string name)
        {
            // IDs count up from 1 in the order names are first asked for, while Unity hands out
            // its own numbers.
            if (!s_ids.TryGetValue(name, out int id)) s_ids[name] = id = s_ids.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        internal readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
        public Color GetColor(string name) => m_colors.TryGetValue(name, out Color c) ? c : Color.white;
    }

    public sealed class MaterialPropertyBlock
    {
        internal readonly Dictionary<int, Color> m_colors = new Dictionary<int, Color>();
        public MaterialPropertyBlock() { }
        public void SetColor(int nameID, Color value) => m_colors[nameID] = value;
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material = new Material { m_name = "Default-Material" };
        [SerializeField] Bounds m_Bounds = new Bounds(Vector3.zero, Vector3.one);
        internal MaterialPropertyBlock m_block;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public Material sharedMaterial { get => m_Material; set => m_Material = value; }
        public Bounds bounds { get => m_Bounds; set => m_Bounds = value; }
        public void SetPropertyBlock(MaterialPropertyBlock properties) => m_block = properties;
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] Color m_Color = Color.white;
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public sealed class TextMesh : Component
    {
        [SerializeField] string m_Text = "";
        public string text { get => m_Text; set => m_Text = value; }
    }

    public sealed class Camera : Behaviour
    {
        [SerializeField] float m_OrthographicSize = 5f;
        public float orthographicSize { get => m_OrthographicSize; set => m_OrthographicSize = value; }

        /// <summary>
        /// Takes the first enabled camera on an active object, while Unity returns only a camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (Component c in Runtime.s_components)
                    if (c is Camera cam && cam.m_enabled && !cam.m_destroyed && cam.m_gameObject.activeInHierarchy) return cam;
                return null;
            }
        }

        // Orthographic: world = camera position + (screen - screen centre) * (2 * orthographicSize / Screen.height).
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            float k = 2f * orthographicSize / Screen.height;
            // The input z is ignored, and the camera's own z is kept with no rotation applied;
            // Unity puts the point position.z units in front of the camera.
            return new Vector3(p.x + (position.x - Screen.width / 2f) * k, p.y + (position.y - Screen.height / 2f) * k, p.z);
        }
    }

    public sealed class ParticleSystem : Component
    {
        bool m_playing;
        /// <summary>
        /// Stays playing until Stop is called, while a Unity system that does not loop stops by
        /// itself.
        /// </summary>
        public bool isStopped => !m_playing;
        public void Play() => m_playing = true;
        public void Stop() => m_playing = false;
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
    }

    public class Collider2D : Behaviour
    {
        public virtual bool OverlapPoint(Vector2 point) => false;
    }

    public sealed class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Size = Vector2.one;
        [SerializeField] Vector2 m_Offset;
        public Vector2 size { get => m_Size; set => m_Size = value; }

        // The point in the collider's local space (rotation and scale undone) lies inside the box.
        public override bool OverlapPoint(Vector2 point)
        {
            Vector3 local = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
            return System.Math.Abs(local.x - m_Offset.x) <= m_Size.x / 2 && System.Math.Abs(local.y - m_Offset.y) <= m_Size.y / 2;
        }
    }

    public class Physics2D
    {
        // The last-created enabled collider on an active object whose area holds the point.
        public static Collider2D OverlapPoint(Vector2 point)
        {
            for (int i = Runtime.s_components.Count - 1; i >= 0; i--)
                if (Runtime.s_components[i] is Collider2D c && c.m_enabled && !c.m_destroyed && c.m_gameObject.activeInHierarchy && c.OverlapPoint(point))
                    return c;
            return null;
        }
    }

    public sealed class Rigidbody : Component
    {
        /// <summary>
        /// Moves the transform at once, while Unity applies MovePosition during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public sealed class Rigidbody2D : Component
    {
        internal float m_angularVelocity;
        public Vector2 velocity { get; set; }
        /// <summary>
        /// The force goes straight into the velocity with no mass or time step, while Unity's
        /// default force mode scales it by both.
        /// </summary>
        public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
        public void AddTorque(float torque) => m_angularVelocity += torque;
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        bool m_playing, m_paused;
        internal AudioClip m_lastOneShot;

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public bool isPlaying => m_playing && !m_paused;
        public void Play() { m_playing = m_Clip != null; m_paused = false; }
        public void Pause() => m_paused = true;
        public void UnPause() => m_paused = false;
        /// <summary>
        /// Only remembers the clip: volumeScale is ignored and nothing plays.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => m_lastOneShot = clip;
    }

    public struct AnimatorStateInfo
    {
        internal string m_name;
        internal float m_start;
        public bool IsName(string name) => m_name != null && (name == m_name || name == "Base Layer." + m_name);
        public float normalizedTime => m_name == null ? 0 : (Time.time - m_start) / length;
        public float length => 1f;
    }

    public struct AnimatorClipInfo { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
        readonly Dictionary<string, int> m_ints = new Dictionary<string, int>();
        AnimatorStateInfo m_state;

        public void SetFloat(string name, float value) => m_floats[name] = value;
        public float GetFloat(string name) => m_floats.TryGetValue(name, out float v) ? v : 0f;
        public void SetInteger(string name, int value) => m_ints[name] = value;
        public void Play(string stateName) => m_state = new AnimatorStateInfo { m_name = stateName, m_start = Time.time };
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => m_state;
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) => new AnimatorClipInfo[m_state.m_name == null ? 0 : 1];
    }

    public class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
