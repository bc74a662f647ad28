// Stand-in for Unity's built-in components that the game touches: rendering, animation, audio, particles,
// the camera and physics are plain here (they keep what is set on them; nothing is drawn, played or
// simulated). Physics.OverlapSphere finds the active colliders near a point.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }
    public class SphereCollider : Collider { public float radius = 0.5f; }
    public class BoxCollider : Collider { public Vector3 size = Vector3.one; }
    public class Collision { public Collider collider; public GameObject gameObject { get { return collider?.gameObject; } } }
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider?.transform; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        /// <summary>Layers of the project's settings, numbered in the order the game first names them.</summary>
        public static int NameToLayer(string layerName)
        {
            int i = names.IndexOf(layerName);
            // An unknown name gets the next free number here; Unity returns -1 for a layer not
            // defined in the project's settings.
            if (i < 0) { names.Add(layerName); i = names.Count - 1; }
            return i;
        }
    }

    public static class Physics
    {
        /// <summary>Active, enabled colliders whose object lies within the radius (plus its own radius).</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
        {
            var list = new List<Collider>();
            foreach (var go in EngineLoop.LiveObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (var c in go.GetComponents<Collider>())
                {
                    // Only a sphere's radius widens the reach, measured from the object's
                    // position; Unity tests each collider's actual shape and offset.
                    float r = c is SphereCollider s ? s.radius : 0;
                    if (c.enabled && Vector3.Distance(go.transform.position, position) <= radius + r) list.Add(c);
                }
            }
            return list.ToArray();
        }
        /// <summary>
        /// BoxCast and BoxCastAll never hit anything here; Unity sweeps the box through the scene's
        /// colliders.
        /// </summary>
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo, Quaternion orientation, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
        public static RaycastHit[] BoxCastAll(Vector3 center, Vector3 halfExtents, Vector3 direction, Quaternion orientation, float maxDistance, int layerMask)
        {
            return new RaycastHit[0];
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureScale = Vector2.one;
        /// <summary>
        /// All property names share the one color field here; Unity keeps a separate value per
        /// shader property.
        /// </summary>
        public void SetColor(string propertyName, Color value) { color = value; }
        public Color GetColor(string propertyName) { return color; }
    }
    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>
        /// Unrelated to sharedMaterial here; Unity's material is this renderer's own copy of the
        /// shared one.
        /// </summary>
        public Material material = new Material();
        public Material[] materials = new Material[0];
        public Material sharedMaterial;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class LineRenderer : Renderer
    {
        public int positionCount;
        public void SetPosition(int index, Vector3 position) { if (index >= positionCount) positionCount = index + 1; }
    }
    public class Mesh : Object { }

    public class RuntimeAnimatorController : Object { }
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1;
        /// <summary>The last state or trigger asked for (nothing is animated).</summary>
        public string current;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void Play(string stateName) { current = stateName; }
        public void SetTrigger(string name) { current = name; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(current); }
    }
    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) { return state == name; }
    }
    public class Animation : Behaviour
    {
        public string current;
        public bool isPlaying { get { return false; } }
        public bool Play() { return true; }
        public bool Play(string animation) { current = animation; return true; }
    }
    public class AnimationCurve
    {
        /// <summary>
        /// Returns the time unchanged, whatever the curve; Unity interpolates the curve's keys.
        /// </summary>
        public float Evaluate(float time) { return time; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object { public float length = 1f; }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 10;
        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    var c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
        /// <summary>A plain orthographic view of orthographicSize world units above and below its centre.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float scale = Screen.height / (2f * orthographicSize);
            Vector3 c = transform.position;
            return new Vector3(Screen.width / 2f + (p.x - c.x) * scale, Screen.height / 2f + (p.y - c.y) * scale, p.z - c.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float scale = Screen.height / (2f * orthographicSize);
            Vector3 c = transform.position;
            return new Vector3(c.x + (s.x - Screen.width / 2f) / scale, c.y + (s.y - Screen.height / 2f) / scale, c.z + s.z);
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }
    public class CanvasGroup : Component { public float alpha = 1; }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Ignores the rectangle and camera and measures from the screen's centre; Unity maps
            // the point into the rectangle's own local space.
            localPoint = screenPoint - new Vector2(Screen.width / 2f, Screen.height / 2f);
            return true;
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
