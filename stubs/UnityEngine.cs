// Stand-in for the Unity engine, which can't run here: only the members the client calls, and a Host
// that does Unity's part (runs frames, presses keys, clicks buttons, types into fields).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unity destroys objects at the end of the frame and also destroys components. This stub
        /// removes only a GameObject, and removes it at once.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject.Live.Remove(obj as GameObject);
        }

        /// <summary>
        /// Unity clones the object with its components and adds (Clone) to the name. This stub
        /// makes a new, empty GameObject with the same name.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            return new GameObject(original.name);
        }
    }

    public class GameObject : Object
    {
        public static List<GameObject> Live = new List<GameObject>();
        public Transform transform = new Transform();
        public List<Component> Components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Live.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            Components.Add(component);
            Host.Call(component, "Awake");
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform
    {
        public Vector3 localPosition;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y) : this(x, y, 0f)
        {
        }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Infinity = float.PositiveInfinity;

        public static float Cos(float f)
        {
            return (float)Math.Cos(f);
        }

        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }

        public static int Abs(int value)
        {
            return Math.Abs(value);
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public static class Time
    {
        public static float fixedTime;
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return File.Exists(Path.Combine(Application.dataPath, path + ".prefab")) ? new GameObject(Path.GetFileName(path)) : null;
        }
    }

    public static class Application
    {
        public static string dataPath = Path.Combine(AppContext.BaseDirectory, "res");

        public static void Quit()
        {
            Environment.Exit(0);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception);
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 600;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    // A camera looking straight down, orthographic: orthographicSize is half the view's height in world units.
    public class Camera : Component
    {
        public static Camera main;
        public float orthographicSize = 10f;

        /// <summary>
        /// Unity's Camera.main is the first enabled camera tagged MainCamera. Here it is the last
        /// camera added.
        /// </summary>
        private void Awake()
        {
            main = this;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            Vector3 origin = transform.localPosition;
            origin.x += (position.x - Screen.width / 2f) * unitsPerPixel;
            origin.z += (position.y - Screen.height / 2f) * unitsPerPixel;
            return new Ray { origin = origin, direction = new Vector3(0f, -1f, 0f) };
        }
    }

    public static class Physics
    {
        // The ground is the plane y = 0.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            // Unity tests the ray against colliders. This stub only hits the ground plane y = 0.
            float distance = -ray.origin.y / ray.direction.y;
            hitInfo = new RaycastHit { point = new Vector3(ray.origin.x + ray.direction.x * distance, 0f, ray.origin.z + ray.direction.z * distance) };
            return distance >= 0f && distance <= maxDistance;
        }
    }

    public enum KeyCode
    {
        None,
        F1,
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Host.Key == key;
        }
    }

    public static class GUI
    {
        public static void SetNextControlName(string name)
        {
            Host.ControlName = name;
        }
    }

    public static class GUILayout
    {
        public static bool Button(string text)
        {
            Host.Drawn.Add("[" + text + "]");
            return Host.Clicks.Remove(text);
        }

        public static string TextField(string text)
        {
            string typed;
            if (Host.Typed.Remove(Host.ControlName, out typed))
            {
                text = typed;
            }
            Host.Drawn.Add(Host.ControlName + ": " + text);
            return text;
        }

        public static bool Toggle(bool value, string text)
        {
            value ^= Host.Clicks.Remove(text);
            Host.Drawn.Add((value ? "[x] " : "[ ] ") + text);
            return value;
        }

        public static void Label(string text)
        {
            Host.Drawn.Add(text);
        }
    }

    // Unity's part: runs one frame at a time, with the key, click and typing given for that frame.
    public static class Host
    {
        public static KeyCode Key;
        public static List<string> Clicks = new List<string>();
        public static Dictionary<string, string> Typed = new Dictionary<string, string>();
        public static string ControlName;
        public static List<string> Drawn = new List<string>();

        public static void RunFrame(float seconds, KeyCode key = KeyCode.None, string click = null, string field = null, string text = null)
        {
            Key = key;
            if (null != click)
            {
                Clicks.Add(click);
            }
            if (null != field)
            {
                Typed[field] = text;
            }
            Time.fixedTime += seconds;
            Drawn.Clear();
            // Unity may call OnGUI several times a frame, once per GUI event. Here each component
            // gets Update and then OnGUI exactly once per frame.
            foreach (string message in new string[] { "Update", "OnGUI" })
            {
                foreach (GameObject gameObject in GameObject.Live.ToArray())
                {
                    foreach (Component component in gameObject.Components.ToArray())
                    {
                        Call(component, message);
                    }
                }
            }
            Key = KeyCode.None;
            Clicks.Clear();
            Typed.Clear();
        }

        public static void Call(object target, string message)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }
}
