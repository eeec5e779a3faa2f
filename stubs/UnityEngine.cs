// Stand-in for the Unity engine's scripting API (UnityEngine): the members that the scripts and the
// example call, over a plain tree of GameObjects with no rendering, layout or frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Copies the original's whole GameObject under parent and returns the copy's matching component.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Component
        {
            GameObject copy = Copy(original.gameObject, parent, "(Clone)");
            return (T)copy.components[original.gameObject.components.IndexOf(original)];
        }

        static GameObject Copy(GameObject original, Transform parent, string suffix)
        {
            GameObject copy = new GameObject(original.name + suffix);
            copy.SetActive(original.activeSelf);
            foreach (Component component in original.components.Skip(1))
                copy.Add((Component)component.MemberwiseClone());
            foreach (Transform child in original.transform)
                Copy(child.gameObject, copy.transform, "");
            copy.transform.SetParent(parent);
            return copy;
        }

        /// <summary>
        /// This only detaches a GameObject from its parent, and passing a component fails the cast.
        /// Unity destroys the object, or removes just the component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            ((GameObject)obj).transform.SetParent(null);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new() { return (T)Add(new T()); }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        /// <summary>The object's components and its children's, depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponents<T>().Concat(transform.Cast<Transform>().SelectMany(child => child.GetComponentsInChildren<T>())).ToArray();
        }
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>There are no frames here: the coroutine runs to its end at once.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Yielded values are ignored, so a yielded IEnumerator is not run as a nested
            // coroutine, as it is in Unity.
            while (routine.MoveNext()) { }
        }
    }

    public class Animator : Behaviour
    {
        public string trigger { get; private set; }

        public void SetTrigger(string name) { trigger = name; }
    }

    public class Sprite : Object { }

    public class WaitForEndOfFrame { }

    public class HideInInspector : Attribute { }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r; this.g = g; this.b = b; this.a = a;
        }

        public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color red { get { return new Color(1, 0, 0); } }

        public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public const float Rad2Deg = (float)(180 / Math.PI);
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Tan(float f) { return (float)Math.Tan(f); }
        public static float Asin(float f) { return (float)Math.Asin(f); }
        public static float Acos(float f) { return (float)Math.Acos(f); }
        public static float Atan(float f) { return (float)Math.Atan(f); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        static string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SchoolApp_Data");

        public static string productName { get { return "SchoolApp"; } }

        /// <summary>SchoolApp_Data beside the program unless a host sets another; created when missing.</summary>
        public static string dataPath
        {
            get { Directory.CreateDirectory(data); return data; }
            // Unity's dataPath is read-only; this setter is the stub's own.
            set { data = value; }
        }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Newtonsoft also serializes public properties, whereas Unity's JsonUtility handles only
        /// serializable fields.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint)
        {
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None);
        }

        public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}

namespace UnityEngine.Events
{
    public class UnityEvent { }
}
