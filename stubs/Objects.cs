// A plain stand-in for the Unity engine's objects and components, not the real thing: only the
// members that the game's scripts and the example call. Sound and animation print what was asked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a null reference counts as missing here, while in Unity a destroyed object also
        /// tests false through its bool conversion.
        /// </summary>
        public static bool operator !(Object o) => o is null;

        /// <summary>A copy of a GameObject named "name(Clone)", placed there and added to the scene.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // This casts to GameObject, so any other Object throws, and it copies only the name
            // and tag, unlike Unity, which clones any Object, including a GameObject's components
            // and children.
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>Active only when it and all its parents are.</summary>
        public bool active => activeSelf && (transform.parent == null || transform.parent.gameObject.active);
        /// <summary>
        /// This only sets the flag, while Unity also runs OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public Camera camera => GetComponent<Camera>();
        public Renderer renderer => GetComponent<Renderer>();
        public Animation animation => GetComponent<Animation>();

        /// <summary>
        /// This matches the whole name only, while Unity treats a name with slashes as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.active && o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.active && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public AudioSource audio => gameObject.GetComponent<AudioSource>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the body at once up to its first yield; the frames resume it.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
        Quaternion rotationValue = Quaternion.identity;

        /// <summary>A rotation written back is normalised, so (0,0,0,w) becomes identity.</summary>
        public Quaternion rotation
        {
            get => rotationValue;
            set
            {
                var n = (float)Math.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z + value.w * value.w);
                rotationValue = n == 0 ? Quaternion.identity : new Quaternion(value.x / n, value.y / n, value.z / n, value.w / n);
            }
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public void Rotate(Vector3 eulerDegrees) => rotation = rotation * Quaternion.Euler(eulerDegrees);
        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 point)
        {
            if (Vector3.Distance(point, position) > 0)
                rotation = Quaternion.LookRotation(point - position);
        }
    }

    /// <summary>An axis-aligned box of the given size around its object's position.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal Vector3 min => transform.position - size * 0.5F;
        internal Vector3 max => transform.position + size * 0.5F;

        internal bool Touches(Collider other)
        {
            for (var i = 0; i < 3; i++)
                if (!(min[i] < other.max[i] && other.min[i] < max[i]))
                    return false;
            return true;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest active collider that the ray meets.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            var nearest = float.MaxValue;
            foreach (var box in Engine.Active<Collider>())
            {
                // Because near starts at 0, a box that contains the ray's origin counts as a hit
                // at distance 0, unlike Unity, where a raycast does not detect a collider it
                // starts inside.
                float near = 0, far = nearest;
                for (var i = 0; i < 3; i++)
                {
                    var t1 = (box.min[i] - ray.origin[i]) / ray.direction[i];
                    var t2 = (box.max[i] - ray.origin[i]) / ray.direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < nearest)
                {
                    nearest = near;
                    hit.collider = box;
                }
            }
            return hit.collider != null;
        }
    }

    /// <summary>A plain perspective view from its transform, looking along its forward axis.</summary>
    public class Camera : Component
    {
        public float fieldOfView = 60;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.camera;

        /// <summary>The point at depth 1 under a screen pixel, in the camera's own axes.</summary>
        Vector3 View(Vector3 screen)
        {
            var tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
            return new Vector3((screen.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height,
                (screen.y / Screen.height * 2 - 1) * tan, 1);
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen) => transform.position + transform.rotation * (View(screen) * screen.z);
        public Ray ScreenPointToRay(Vector3 screen) => new Ray(transform.position, transform.rotation * View(screen));
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Animation : Component
    {
        public void CrossFade(string animation) => Console.WriteLine("animation: " + animation);
    }

    /// <summary>Counted in scaled time, so a timeScale of 0 stalls it.</summary>
    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
