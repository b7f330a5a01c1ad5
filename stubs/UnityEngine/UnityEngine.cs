// A stand-in of the Unity engine, not the engine itself: the members that the scripts in src/ call,
// kept plain, with no rendering and no animation playback.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Takes effect at the end of the frame, as in the engine.
        public static void Destroy(Object obj)
        {
            Engine.destroyed.Add(obj);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        /// <summary>
        /// Any string is taken as a tag, whereas Unity throws when a tag is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            live.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake is sent as a component is added, unlike Unity.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.Find(c => c is T) as T;
        }

        public static GameObject Find(string name)
        {
            return live.Find(o => o.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public static class Debug
    {
        // The engine's log, kept apart from what the game shows.
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public enum KeyCode
    {
        Escape,
        R
    }

    public static class Input
    {
        // Set by the host: the direction and Jump held, and the keys that go down in the next frame.
        public static float horizontal;
        public static bool jump;
        public static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static float GetAxisRaw(string axisName)
        {
            // An axis other than Horizontal gives 0 in this stub, and an unknown button gives
            // false below, whereas Unity throws when either is not set up.
            return axisName == "Horizontal" ? horizontal : 0;
        }

        public static bool GetButton(string buttonName)
        {
            return buttonName == "Jump" && jump;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value ? 1 : 0;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            // A trigger stays set until ResetTrigger, since nothing here consumes it; in Unity, a
            // transition that fires on it resets it.
            parameters[name] = 1;
        }

        public void ResetTrigger(string name)
        {
            parameters[name] = 0;
        }

        public bool GetBool(string name)
        {
            return GetFloat(name) != 0;
        }

        public float GetFloat(string name)
        {
            return parameters.TryGetValue(name, out float value) ? value : 0;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    // Axis-aligned, centred on its transform's position.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        private readonly ContactPoint2D[] contacts;
        public readonly Transform transform;

        internal Collision2D(Transform transform, params ContactPoint2D[] contacts)
        {
            this.transform = transform;
            this.contacts = contacts;
        }

        public int contactCount => contacts.Length;

        public ContactPoint2D GetContact(int index)
        {
            return contacts[index];
        }
    }

    public static class Application
    {
        // Read by the host, which ends the game.
        public static bool isQuitRequested;

        public static void Quit()
        {
            // Only raises the flag, whereas the Unity player would shut down.
            isQuitRequested = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        // Set by the host: the scenes in build order, each a name and the code that builds it.
        public static readonly List<(string name, Action build)> buildSettings = new List<(string name, Action build)>();
        private static int activeIndex;
        internal static int pendingIndex = -1;

        public static int sceneCountInBuildSettings => buildSettings.Count;

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = activeIndex, name = buildSettings[activeIndex].name };
        }

        // Takes effect at the end of the frame, as in the engine.
        public static void LoadScene(int sceneBuildIndex)
        {
            pendingIndex = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(buildSettings.FindIndex(s => s.name == sceneName));
        }

        internal static void LoadPending()
        {
            if (pendingIndex < 0)
            {
                return;
            }
            activeIndex = pendingIndex;
            pendingIndex = -1;
            // Objects are dropped with no OnDestroy sent, unlike Unity.
            GameObject.live.Clear();
            Engine.touching.Clear();
            buildSettings[activeIndex].build();
        }
    }
}
