// Stand-in for the Unity engine: only the members the game's scripts call, plus what example/Host.cs
// needs to play the engine's part. No rendering, physics or input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // A missing object tests false, as in Unity.
        public static implicit operator bool(Object value) => value is not null;
    }

    public class GameObject : Object
    {
        // The objects of the loaded scene, in the order they were made.
        public static readonly List<GameObject> Scene = new List<GameObject>();
        private readonly List<Component> _components = new List<Component>();
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            Scene.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            _components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Scene.Find(gameObject => gameObject.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Scene.Where(gameObject => gameObject.tag == tag).ToArray();

        // Calls each component's method of that name, private ones too, with the value if one is given.
        public void SendMessage(string methodName, object value = null)
        {
            var arguments = value == null ? new object[0] : new[] { value };
            foreach (var component in _components)
            {
                component.GetType()
                    .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(method => method.Name == methodName && method.GetParameters().Length == arguments.Length)
                    ?.Invoke(component, arguments);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    public class Collider : Component
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Vector4> _vectors = new Dictionary<string, Vector4>();
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

        public Vector4 GetVector(string name) => _vectors.GetValueOrDefault(name);

        public float GetFloat(string name) => _floats.GetValueOrDefault(name);

        public void SetVector(string name, Vector4 value) => _vectors[name] = value;

        public void SetFloat(string name, float value) => _floats[name] = value;
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Vector4 operator *(Vector4 a, float d) => new Vector4(a.x * d, a.y * d, a.z * d, a.w * d);
    }

    public struct Color
    {
        public float r, g, b;

        public static Color gray => new Color { r = 0.5f, g = 0.5f, b = 0.5f };
    }

    public static class Mathf
    {
        public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length;
    }

    // Set by the host each frame.
    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    public static class Application
    {
        public static bool hasQuit;

        public static void Quit() => hasQuit = true;
    }

    public class ExecuteInEditMode : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Button : MonoBehaviour
    {
        public ColorBlock colors;
    }

    public struct ColorBlock
    {
        public Color normalColor;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene asked for; the host loads it at the end of the frame.
        public static string sceneToLoad;

        public static void LoadScene(string sceneName) => sceneToLoad = sceneName;
    }
}
