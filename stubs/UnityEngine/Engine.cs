// Stand-in for the Unity engine, not the real one: time, input, animator, log, scenes and the player loop that runs the frames.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { E = 101 }

    public static class Input
    {
        internal static readonly HashSet<object> down = new HashSet<object>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => down.Contains(button);

        // Stand-in only: the key or mouse button goes down in the next frame.
        public static void PressKey(KeyCode key) {
            down.Add(key);
        }
        public static void PressMouseButton(int button) {
            down.Add(button);
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetFloat(string name, float value) {
            parameters[name] = value;
        }
        public void SetTrigger(string name) {
            parameters[name] = true;
        }
        public float GetFloat(string name) => parameters.TryGetValue(name, out object value) ? (float)value : 0f;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;
    }

    public static class Debug
    {
        public static void Log(object message) {
            System.Console.WriteLine(message);
        }
        // There is no renderer: nothing is drawn.
        public static void DrawRay(Vector3 start, Vector3 dir) {
        }
    }

    public static class Application
    {
        public static bool isPlaying { get; internal set; } = true;

        public static void Quit() {
            isPlaying = false;
        }
    }

    // Stand-in only: Unity's player loop. The scene builder makes the objects and calls Frame once a frame.
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        public static void Reset() {
            objects.Clear();
            destroys.Clear();
            touching.Clear();
            Input.down.Clear();
            Time.time = 0f;
            Application.isPlaying = true;
            SceneManager.active = "";
            SceneManager.requested = null;
        }
        public static void Frame(float deltaTime = 0.02f) {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            for (List<MonoBehaviour> fresh; (fresh = live<MonoBehaviour>().Where(behaviour => !behaviour.started).ToList()).Count > 0; ) {
                foreach (MonoBehaviour behaviour in fresh) {
                    behaviour.started = true;
                    call(behaviour, "Start");
                }
            }
            // Bodies move here once a frame by velocity times deltaTime, where Unity moves them on
            // its fixed physics step.
            foreach (Rigidbody body in live<Rigidbody>()) {
                body.transform.position += body.velocity * deltaTime;
            }
            collide();
            foreach (MonoBehaviour behaviour in live<MonoBehaviour>().Where(behaviour => behaviour.started)) {
                call(behaviour, "Update");
            }
            foreach (var due in destroys.Where(due => due.time <= Time.time).ToList()) {
                destroys.Remove(due);
                destroy(due.obj);
            }
            if (SceneManager.requested != null) {
                // Every object is destroyed on a scene load, where Unity keeps those passed to
                // DontDestroyOnLoad.
                objects.ToList().ForEach(destroy);
                SceneManager.active = SceneManager.requested;
                SceneManager.requested = null;
            }
            Input.down.Clear();
        }
        // OnCollisionEnter goes to both objects when two colliders begin to touch, one of them with a Rigidbody.
        static void collide() {
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            // Only SphereColliders are tested, by centre distance against the summed radii; Unity
            // also reports contacts between other collider shapes.
            List<SphereCollider> spheres = live<SphereCollider>();
            for (int i = 0; i < spheres.Count; i++) {
                for (int j = i + 1; j < spheres.Count; j++) {
                    SphereCollider a = spheres[i], b = spheres[j];
                    bool moving = a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null;
                    if (moving && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius && now.Add((a, b)) && !touching.Contains((a, b))) {
                        a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
            }
            touching = now;
        }
        static void destroy(Object obj) {
            if (obj is GameObject gameObject) {
                gameObject.transform.children.ToList().ForEach(child => destroy(child.gameObject));
                gameObject.transform.attachTo(null);
                gameObject.components.ForEach(component => component.destroyed = true);
                objects.Remove(gameObject);
            }
            else if (obj is Component component) {
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }
        internal static List<T> live<T>() {
            return objects.Where(found => found.activeInHierarchy).SelectMany(found => found.components.OfType<T>()).ToList();
        }
        // Unity finds these methods by name on the most derived class, private or not.
        internal static void call(MonoBehaviour behaviour, string method, object value = null) {
            MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            found?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, found.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    // Scenes are built in code by the scene builder; a load takes effect at the end of the frame.
    public static class SceneManager
    {
        internal static string active = "", requested;

        /// <summary>
        /// Any name is accepted here; Unity logs an error and loads nothing for a scene not in the
        /// build settings.
        /// </summary>
        public static void LoadScene(string sceneName) {
            requested = sceneName;
        }
        public static Scene GetActiveScene() => new Scene { name = active };
    }
}
