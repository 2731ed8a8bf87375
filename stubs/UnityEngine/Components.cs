// Stand-in for Unity's built-in components and services: they hold their values so the game's effects can be read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity;
        public float mass = 1;

        /// <summary>
        /// Unlike Unity, explosionRadius is ignored and the push does not weaken with distance;
        /// Force and Impulse both change velocity at once by force over mass.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 dir = (transform.position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
            velocity += dir * (mode == ForceMode.VelocityChange ? explosionForce : explosionForce / mass);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public class MeshCollider : Collider
    {
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts = new ContactPoint[0];
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class LayerMask
    {
        public static string[] names = new string[32];
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }

    public static class Physics
    {
        // Rays against axis-aligned BoxColliders on the layers of the mask.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (BoxCollider box in Engine.Components<BoxCollider>())
            {
                if (!box.enabled || !box.gameObject.activeInHierarchy || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
                Vector3 min = box.transform.position + box.center - box.size / 2, max = min + box.size;
                // near starts at 0, so a ray whose origin is inside a box hits it at distance 0,
                // where Unity skips colliders containing the origin; distances count in lengths of
                // direction, which Unity normalizes.
                float near = 0, far = distance;
                float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
                float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(d[i]) < 1e-6f) { if (o[i] < lo[i] || o[i] > hi[i]) far = -1; continue; }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < hitInfo.distance)
                    hitInfo = new RaycastHit { point = origin + direction * near, distance = near, collider = box };
            }
            return hitInfo.collider != null;
        }
    }

    public class Material : Object
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();
        public Vector2 mainTextureScale = new Vector2(1, 1);

        public Material(Material source)
        {
            name = source.name;
            properties = new Dictionary<string, object>(source.properties);
            mainTextureScale = source.mainTextureScale;
        }

        public Material(string name) { this.name = name; }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public bool HasProperty(string propertyName) { return properties.ContainsKey(propertyName); }
        public Color GetColor(string propertyName) { object v; return properties.TryGetValue(propertyName, out v) ? (Color)v : Color.white; }
        public void SetColor(string propertyName, Color value) { properties[propertyName] = value; }
        public float GetFloat(string propertyName) { object v; return properties.TryGetValue(propertyName, out v) ? (float)v : 0; }
        public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material("Default") };
        /// <summary>
        /// Gives the first material itself, where Unity's getter hands this renderer its own copy
        /// on first use.
        /// </summary>
        public Material material { get { return materials[0]; } set { materials[0] = value; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Projector : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000;
        public float[] layerCullDistances = new float[32];
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public AudioClip clip = new AudioClip();
        bool playing;
        float started;
        public bool isPlaying { get { return playing && (loop || Time.time - started < clip.length); } }
        public void Play() { playing = true; started = Time.time; }
        public void Pause() { playing = false; }
        public void Stop() { playing = false; }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // Prefabs come from what the host registered; text assets from the Resources folder shipped beside the game.
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
                string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
                return file == null ? null : (T)(object)new TextAsset { name = path, text = File.ReadAllText(file) };
            }
            // A path with no registered prefab still yields an empty prefab whose clones are blank
            // objects, where Unity returns null.
            Func<GameObject> build;
            Engine.prefabs.TryGetValue(path, out build);
            GameObject prefab = new GameObject(Path.GetFileName(path)) { build = build };
            GameObject.all.Remove(prefab);
            return (T)(object)prefab;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return System.Text.Json.JsonSerializer.Deserialize<T>(json, new System.Text.Json.JsonSerializerOptions { IncludeFields = true });
        }
    }

    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { string v; return Values.TryGetValue(key, out v) ? int.Parse(v) : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
        public static float GetFloat(string key, float defaultValue = 0) { string v; return Values.TryGetValue(key, out v) ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue; }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() { File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value)); }
    }
}
