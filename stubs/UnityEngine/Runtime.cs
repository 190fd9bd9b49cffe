// Stand-in for the Unity engine's application services: Application, Input, Screen, Resources, PlayerPrefs,
// LayerMask, the camera, and physics queries and plain rigid bodies (no physics engine is simulated).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, Escape }
    public enum SystemLanguage { English, Russian }
    public enum CameraClearFlags { Skybox, SolidColor, Depth, Nothing }

    public static class Application
    {
        public static string loadedLevelName = "";
        /// <summary>
        /// The language comes from the LANG environment variable here: Russian when it begins with
        /// "ru", English otherwise. Unity instead asks the operating system.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ru") ? SystemLanguage.Russian : SystemLanguage.English; }
        }
        public static void LoadLevel(string name) { EngineHost.QueueLoad(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return EngineHost.QueueLoad(name); }
        /// <summary>
        /// This stub only prints the address. Unity hands the address to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("opened URL " + url); }
        public static void Quit() { EngineHost.Quit(); Console.WriteLine("quit"); }
    }

    public static class Screen
    {
        /// <summary>
        /// Screen size is fixed at 1080 by 1920 here. Unity reports the current window or display
        /// size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        static bool down, up;
        internal static KeyCode keyDown;
        /// <summary>
        /// Only button 0 ever reads as down or up here. Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
        internal static void Press(Vector3 at) { mousePosition = at; down = true; }
        internal static void Move(Vector3 to) { mousePosition = to; }
        internal static void Release() { up = true; }
        internal static void EndFrame() { down = up = false; keyDown = KeyCode.None; }
    }

    public static class LayerMask
    {
        /// <summary>
        /// Layer names are a fixed table in this stub. Unity reads them from the project's
        /// settings.
        /// </summary>
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "IceCube", "GO", "Platform" };
        public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();
        public static Object Load(string path) { return registry.TryGetValue(path, out Object o) ? o : null; }
        public static T Load<T>(string path) where T : Object { return As<T>(Load(path)); }
        public static T[] LoadAll<T>(string folder) where T : Object
        {
            return registry.Where(kv => kv.Key.StartsWith(folder + "/")).OrderBy(kv => kv.Key, StringComparer.Ordinal)
                .Select(kv => As<T>(kv.Value)).Where(o => o != null).ToArray();
        }
        static T As<T>(Object o) where T : Object
        {
            if (o is T t) return t;
            if (o is GameObject go && typeof(Component).IsAssignableFrom(typeof(T))) return go.GetComponent<T>();
            return null;
        }
    }

    // Kept in a file: PLAYERPREFS_FILE names it (default playerprefs.txt in the working directory).
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }

        static PlayerPrefs() { Load(); }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Uri.UnescapeDataString(p[1]), text = Uri.UnescapeDataString(p[2]);
                values[key] = p[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
                    : p[0] == "f" ? (object)float.Parse(text, CultureInfo.InvariantCulture) : text;
            }
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, values.Select(kv =>
                (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t"
                + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }

        public static IEnumerable<KeyValuePair<string, object>> All { get { return values.OrderBy(kv => kv.Key, StringComparer.Ordinal); } }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f, fieldOfView = 60f;
        public CameraClearFlags clearFlags;

        public static Camera main
        {
            get
            {
                foreach (Component c in EngineHost.ScanComponents())
                    if (c is Camera cam && cam.enabled && cam.gameObject.tag == "MainCamera" && cam.gameObject.activeInHierarchy) return cam;
                return null;
            }
        }

        /// <summary>
        /// Every conversion here treats the camera as orthographic and unrotated, and fieldOfView
        /// is never read. In Unity, perspective projection and camera rotation change the mapping.
        /// </summary>
        float HalfHeight { get { return orthographicSize; } }
        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * 2 * HalfWidth, c.y + (v.y - 0.5f) * 2 * HalfHeight, c.z + v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / (2 * HalfWidth) + 0.5f, (p.y - c.y) / (2 * HalfHeight) + 0.5f, p.z - c.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        /// <summary>
        /// Bounds here are a box of localScale centred on the position, ignoring rotation and
        /// parent scale. In Unity, bounds follow the collider's world-space shape.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
    }
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public override Bounds bounds
        {
            get { Vector3 s = transform.localScale; return new Bounds(transform.position, new Vector3(s.x * size.x, s.y * size.y, s.z * size.z)); }
        }
    }
    /// <summary>
    /// Mesh and sphere colliders keep the base box here, with no mesh or radius. Unity uses the
    /// mesh or the radius.
    /// </summary>
    public class MeshCollider : Collider { }
    public class SphereCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float drag, mass = 1f;
        public bool isKinematic, useGravity = true;
        public void AddForce(Vector3 force) { velocity += force * (Time.fixedDeltaTime / mass); }
        /// <summary>
        /// Torque is divided by mass here. Unity divides it by the body's inertia tensor.
        /// </summary>
        public void AddTorque(Vector3 torque) { angularVelocity += torque * (Time.fixedDeltaTime / mass); }
    }

    public class ConstantForce : Behaviour
    {
        public Vector3 force;
    }

    public class SpringJoint : Component
    {
        public Rigidbody connectedBody;
        public float breakForce, minDistance, spring;
        public bool enableCollision;
    }

    public struct ContactPoint { public Vector3 point; }

    public class Collision
    {
        public Collision(GameObject other, Vector3 relativeVelocity, Vector3 point)
        {
            gameObject = other;
            this.relativeVelocity = relativeVelocity;
            contacts = new[] { new ContactPoint { point = point } };
        }
        public GameObject gameObject { get; }
        public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
        public Vector3 relativeVelocity { get; }
        public ContactPoint[] contacts { get; }
    }

    public struct RaycastHit { public Collider collider; public Vector3 point; public float distance; }

    public static class Physics
    {
        const int AllLayers = -1;

        static IEnumerable<Collider> Live(int mask)
        {
            return EngineHost.ScanComponents().OfType<Collider>()
                .Where(c => c.enabled && c.gameObject.activeInHierarchy && (mask & (1 << c.gameObject.layer)) != 0);
        }

        // Each fixed step a body moves by its velocity, its velocity falls by drag, and constant forces push it.
        internal static void Step(float dt)
        {
            // useGravity is never read and no collisions are resolved, so bodies neither fall nor
            // bounce. In Unity they do both.
            foreach (Rigidbody rb in EngineHost.ScanComponents().OfType<Rigidbody>())
            {
                if (rb.isKinematic || !rb.gameObject.activeInHierarchy) continue;
                ConstantForce cf = rb.GetComponent<ConstantForce>();
                if (cf != null && cf.enabled) rb.AddForce(cf.force);
                rb.transform.position += rb.velocity * dt;
                rb.transform.Rotate(rb.angularVelocity * (dt * 57.29578f));
                float keep = Math.Max(0f, 1f - rb.drag * dt);
                rb.velocity = rb.velocity * keep;
                rb.angularVelocity = rb.angularVelocity * keep;
            }
        }

        public static Collider[] OverlapSphere(Vector3 center, float radius) { return OverlapSphere(center, radius, AllLayers); }
        public static Collider[] OverlapSphere(Vector3 center, float radius, int layerMask)
        {
            return Live(layerMask).Select(c => (c, d: Distance(c.bounds, center))).Where(x => x.d <= radius)
                .OrderBy(x => x.d).Select(x => x.c).ToArray();
        }

        static float Distance(Bounds b, Vector3 p)
        {
            Vector3 min = b.min, max = b.max;
            float dx = Math.Max(0, Math.Max(min.x - p.x, p.x - max.x));
            float dy = Math.Max(0, Math.Max(min.y - p.y, p.y - max.y));
            float dz = Math.Max(0, Math.Max(min.z - p.z, p.z - max.z));
            return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            return Cast(origin, direction.normalized, maxDistance, layerMask, out hit);
        }
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask)
        {
            Vector3 d = end - start;
            return Cast(start, d.normalized, d.magnitude, layerMask, out hit);
        }

        static bool Cast(Vector3 o, Vector3 dir, float maxDistance, int mask, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float best = float.PositiveInfinity;
            foreach (Collider c in Live(mask))
            {
                float t = Entry(c.bounds, o, dir);
                if (t < 0 || t > maxDistance || t >= best) continue;
                best = t;
                hit = new RaycastHit { collider = c, distance = t, point = o + dir * t };
            }
            return hit.collider != null;
        }

        // Slab test: distance along the ray to where it enters the box, or -1 (also when it starts inside the box).
        static float Entry(Bounds b, Vector3 o, Vector3 d)
        {
            if (b.Contains(o)) return -1;
            float near = 0f, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { b.min.x, b.min.y, b.min.z }, maxs = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f) { if (os[i] < mins[i] || os[i] > maxs[i]) return -1; continue; }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// SceneManager is empty in this stub. Unity's version loads and unloads scenes.
    /// </summary>
    public static class SceneManager { }
}
