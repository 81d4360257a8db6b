// Plain stand-in for the Unity engine: time, input, cursor, log, camera, light, sound, resources,
// scenes and UI text. No screen and no sound device: a played clip writes its name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 1/60 s here, whereas in Unity deltaTime is the measured time
        /// of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { Space, C, LeftShift, R, LeftControl, Mouse0, Mouse1 }

    /// <summary>The host holds and lets go keys and sets the axes; a press or release shows for one frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void Press(KeyCode key)
        {
            if (held.Add(key)) pressed.Add(key);
        }

        public static void Release(KeyCode key)
        {
            if (held.Remove(key)) released.Add(key);
        }

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        /// <summary>
        /// An axis that was never set reads 0 here, whereas Unity throws for an axis name it does
        /// not define.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetKeyUp(KeyCode key) => released.Contains(key);
        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);

        /// <summary>The cursor is locked at the centre of the screen.</summary>
        public static Vector3 mousePosition => Vector3.zero;

        internal static void EndFrame()
        {
            pressed.Clear();
            released.Clear();
        }
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(Convert.ToString(message, CultureInfo.InvariantCulture));
        public static void LogError(object message) => Console.Error.WriteLine(Convert.ToString(message, CultureInfo.InvariantCulture));

        /// <summary>No renderer: lines are not drawn.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        /// <summary>
        /// The point is ignored: the ray always runs from the camera along its forward axis, which
        /// in Unity is the ray through the screen centre, not through the given point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position, transform.forward);
    }

    public class Light : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine(clip.name);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The host's assets; a GameObject registered here leaves the scene and becomes a prefab.</summary>
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
            (asset as GameObject)?.Unlist();
        }

        public static T Load<T>(string path) where T : Object => assets.GetValueOrDefault(path) as T;
    }

    public static class Application
    {
        public static bool quitRequested { get; private set; }
        public static void Quit() => quitRequested = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    /// <summary>Scenes are not files: the host registers a builder for each name.</summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string pending;
        static Scene active;
        static bool initialized;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void Register(string sceneName, Action build) => builders[sceneName] = build;
        public static Scene GetActiveScene() => active;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            if (builders.ContainsKey(sceneName)) pending = sceneName;
            else Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not in the build.");
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            Engine.Clear();
            active = new Scene { name = pending };
            pending = null;
            builders[active.name]();
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            if (initialized) return;
            initialized = true;
            foreach (MethodInfo method in AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine"))
                .SelectMany(a => a.GetTypes())
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(m => m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))))
                method.Invoke(null, null);
        }
    }
}
