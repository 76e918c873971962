// Stand-in for the Unity engine's built-in components and services (UnityEngine), not the engine
// itself: plain state that `show` can print, the device's outputs as console lines, input fed by
// the start's commands, and the machine's language, network and data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 1/60 s in this stub, while Unity measures deltaTime from the
        /// real time between frames.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static float time { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static string key;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(string name) => key == name;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 here, whatever the display; Unity reports the real screen or
        /// window size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum SystemLanguage { Arabic, Chinese, Dutch, English, French, German, Indonesian, Italian, Japanese, Portuguese, Russian, Spanish, Turkish, Unknown }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>From the machine's culture: LANG=it_IT.UTF-8 gives Italian, C.UTF-8 Unknown.</summary>
        public static SystemLanguage systemLanguage =>
            Enum.TryParse(new CultureInfo(CultureInfo.CurrentCulture.TwoLetterISOLanguageName).EnglishName, out SystemLanguage l) ? l : SystemLanguage.Unknown;

        /// <summary>GAME_NETWORK=offline takes the phone off the network.</summary>
        public static NetworkReachability internetReachability =>
            Environment.GetEnvironmentVariable("GAME_NETWORK") == "offline" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>GAME_DATA_PATH, else a saves folder beside the program.</summary>
        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(AppContext.BaseDirectory, "saves");

        public static void OpenURL(string url) => Engine.Print("url: " + url);

        public static void Quit()
        {
            Engine.Print("quit");
            Engine.quitRequested = true;
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("log: " + message);
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The first active camera of the scene.</summary>
        public static Camera main
        {
            get
            {
                // Any enabled camera qualifies here, while Unity's Camera.main looks for an
                // enabled camera tagged MainCamera.
                foreach (var c in Engine.Components<Camera>()) if (c.enabled) return c;
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float x = (2 * position.x / Screen.width - 1) * tan * Screen.width / Screen.height;
            float y = (2 * position.y / Screen.height - 1) * tan;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        /// <summary>
        /// Torque here changes angularVelocity directly, with no mass or inertia, whereas Unity's
        /// default force mode scales the change by the body's inertia.
        /// </summary>
        public void AddTorque(Vector3 torque) => angularVelocity += torque * Time.deltaTime;
    }

    public class BoxCollider : Behaviour
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        /// <summary>The nearest BoxCollider that the ray enters within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            direction = direction.normalized;
            // Only BoxColliders are tested, with no layer mask, and a ray that starts inside a box
            // hits it at distance 0; Unity tests every collider type and skips colliders that
            // contain the ray's origin.
            foreach (var box in Engine.Components<BoxCollider>())
            {
                if (!box.enabled) continue;
                var inverse = Quaternion.Inverse(box.transform.rotation);
                var scale = box.transform.lossyScale;
                var o = Vector3.Divide(inverse * (origin - box.transform.position), scale) - box.center;
                var d = Vector3.Divide(inverse * direction, scale);
                float near = 0, far = maxDistance;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z, da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                    float half = (axis == 0 ? box.size.x : axis == 1 ? box.size.y : box.size.z) / 2;
                    if (Math.Abs(da) < 1e-9f)
                    {
                        if (Math.Abs(oa) > half) near = float.MaxValue;
                        continue;
                    }
                    float t1 = (-half - oa) / da, t2 = (half - oa) / da;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > far || (hitInfo.transform != null && near >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { transform = box.transform, distance = near, point = origin + direction * near };
            }
            return hitInfo.transform != null;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        public string state;
        public string trigger;

        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out var v) ? v : 0;
        public void SetTrigger(string name) => trigger = name;
        public void Play(string stateName) => state = stateName;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Dictionary<string, Vector2> textureScales = new Dictionary<string, Vector2>();
        public Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            colors = new Dictionary<string, Color>(source.colors);
            textureScales = new Dictionary<string, Vector2>(source.textureScales);
            textureOffsets = new Dictionary<string, Vector2>(source.textureOffsets);
        }

        public void SetColor(string name, Color value) => colors[name] = value;
        public void SetTextureScale(string name, Vector2 value) => textureScales[name] = value;
        public void SetTextureOffset(string name, Vector2 value) => textureOffsets[name] = value;
    }

    public class Renderer : Component
    {
        bool instanced;
        public Material sharedMaterial = new Material();

        /// <summary>As in Unity, the first read gives this renderer its own copy of the material.</summary>
        public Material material
        {
            get
            {
                if (!instanced) sharedMaterial = new Material(sharedMaterial);
                instanced = true;
                return sharedMaterial;
            }
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Rendering.AmbientMode ambientMode;
        public static Color ambientSkyColor;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public Vector3 shapeScale = Vector3.one;
        public ShapeModule shape => new ShapeModule(this);
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        /// <summary>A view on its system, so that setting a copy's scale changes the system.</summary>
        public struct ShapeModule
        {
            readonly ParticleSystem system;
            internal ShapeModule(ParticleSystem system) { this.system = system; }
            public Vector3 scale { get => system.shapeScale; set => system.shapeScale = value; }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;

        public void PlayOneShot(AudioClip clip) =>
            Engine.Print("sound: " + clip?.name + (pitch == 1 ? "" : " pitch " + pitch.ToString(CultureInfo.InvariantCulture)));
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class Sprite : Object { }
}

namespace UnityEngine.Rendering
{
    public enum AmbientMode { Skybox, Trilight, Flat, Custom }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Only the namespace is used; the start loads the one scene.</summary>
    public static class SceneManager { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public Dictionary<string, float> floats = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            floats[name] = value;
            // Always reports success here; Unity's SetFloat returns false when the mixer has no
            // exposed parameter of that name.
            return true;
        }
    }
}
