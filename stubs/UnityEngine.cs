// Stand-in for the Unity engine: the members the scripts call and the host needs. No rendering or physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Only null converts to false here; in Unity, a destroyed object also converts to false.
        /// </summary>
        public static implicit operator bool(Object value) => value is not null;
    }

    public class GameObject : Object
    {
        // The loaded scene's objects.
        public static readonly List<GameObject> Scene = new();
        private readonly List<Component> _components = new();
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

        /// <summary>
        /// Inactive objects are found too, whereas Unity's Find returns only active ones.
        /// </summary>
        public static GameObject Find(string name) => Scene.Find(gameObject => gameObject.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Scene.Where(gameObject => gameObject.tag == tag).ToArray();

        // Calls each component's method of that name, private ones too.
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no component has is skipped silently; by default, Unity logs an error
            // when nothing receives the message.
            object[] arguments = value == null ? [] : [value];
            foreach (var component in _components)
            {
                component.GetType()
                    .GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.GetTypeArray(arguments))
                    ?.Invoke(component, arguments);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class Collider : Component { }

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
        private readonly Dictionary<string, object> _properties = new();

        public Vector4 GetVector(string name) => (Vector4)_properties[name];

        public float GetFloat(string name) => (float)_properties[name];

        public void SetVector(string name, Vector4 value) => _properties[name] = value;

        public void SetFloat(string name, float value) => _properties[name] = value;
    }

    public record struct Vector4(float x, float y, float z, float w)
    {
        public static Vector4 operator *(Vector4 a, float d) => new(a.x * d, a.y * d, a.z * d, a.w * d);
    }

    public record struct Color(float r, float g, float b)
    {
        public static Color gray => new(0.5f, 0.5f, 0.5f);
        public static Color white => new(1, 1, 1);
    }

    public static class Mathf
    {
        public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length;
    }

    public static class Time
    {
        /// <summary>
        /// These are settable fields, so the host drives the clock; in Unity they are read-only.
        /// </summary>
        public static float time, deltaTime;
    }

    public static class Application
    {
        public static bool hasQuit;

        public static void Quit() => hasQuit = true;
    }

    public class ExecuteInEditMode : Attribute { }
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
        // The host loads it at the end of the frame.
        public static string sceneToLoad;

        public static void LoadScene(string sceneName) => sceneToLoad = sceneName;
    }
}
