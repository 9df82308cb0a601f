// A plain stand-in for the Unity engine, which cannot run here: only the members that the game's
// scripts and the console host in play/ call. It draws nothing and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public class GameObject
    {
        // Every object of the loaded scene.
        public static List<GameObject> scene = new();
        public string name, tag = "Untagged";
        public bool activeSelf = true;
        public readonly List<Component> components = new();
        public readonly Transform transform;

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            // Every object gets a RectTransform here, where Unity gives a plain object a
            // Transform.
            transform = AddComponent<RectTransform>();
            transform.parent = parent?.transform;
            parent?.transform.children.Add(transform);
            scene.Add(this);
        }

        public GameObject gameObject => this;
        public void SetActive(bool value) => activeSelf = value;
        /// <summary>
        /// Also finds inactive objects, where Unity's GameObject.Find returns only active ones.
        /// </summary>
        public static GameObject Find(string name) => scene.Find(o => o.name == name);
        public T AddComponent<T>() where T : Component, new() { T c = new T { gameObject = this }; components.Add(c); return c; }
        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        // Calls the method of that name, public or private, on every component that has one.
        public void SendMessage(string method, object value = null)
        {
            // A method no component has is silently skipped; Unity's default SendMessage logs an
            // error.
            foreach (Component c in components.ToList())
                c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    ?.Invoke(c, value == null ? null : new[] { value });
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        /// <summary>
        /// A child's position does not follow its parent's, unlike in Unity.
        /// </summary>
        public Vector3 position;
        public Transform parent;
        public readonly List<Transform> children = new();
        public void SetAsFirstSibling() { parent.children.Remove(this); parent.children.Insert(0, this); }
        public void SetAsLastSibling() { parent.children.Remove(this); parent.children.Add(this); }
    }

    public class RectTransform : Transform { }

    public class MonoBehaviour : Component
    {
        List<(IEnumerator routine, float due)> routines = new();
        public void StartCoroutine(IEnumerator routine) => Step(routine);
        public void StopAllCoroutines() => routines.Clear();

        // Resumes each coroutine whose WaitForSeconds has run out on Time.time.
        public void RunCoroutines()
        {
            foreach (var r in routines.ToList())
                if (r.due <= Time.time && routines.Remove(r)) Step(r.routine);
        }

        void Step(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    public record WaitForSeconds(float seconds);
    public record AudioClip(string name, float length = 0);
    public record Sprite(string name);

    public static class Time { public static float time; }

    public class Camera
    {
        public static Camera main = new Camera();
        // A fixed scale: 100 screen pixels to one world unit.
        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(p.x / 100, p.y / 100, p.z);
        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x * 100, p.y * 100, p.z);
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool multiTouchEnabled, buttonDown;
        public static KeyCode key;
        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
        public static bool GetKey(KeyCode code) => code == key;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static string loadedLevelName;
        // The host's builder of the named scene.
        public static Action<string> build;

        /// <summary>
        /// Loads at once and runs Awake and Start before returning, where Unity completes a
        /// LoadLevel on the next frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            GameObject.scene.Clear();
            AudioSource.played.Clear();
            build(name);
            List<GameObject> loaded = GameObject.scene.ToList();
            loaded.ForEach(o => o.SendMessage("Awake"));
            loaded.ForEach(o => o.SendMessage("Start"));
        }
    }

    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    public class AudioSource : Component
    {
        // The clips heard since the host last cleared it, since a console has no sound; a scene load
        // cuts them off, and an unloaded source is silent.
        public static List<string> played = new();
        public bool isPlaying;
        public void PlayOneShot(AudioClip clip, float volume) { if (GameObject.scene.Contains(gameObject)) played.Add(clip.name); }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class SpriteRenderer : Component { public int sortingOrder; }
    public class Canvas : Component { public int sortingOrder; }

    public class Animator : Component
    {
        Dictionary<string, int> values = new();
        public void SetInteger(string name, int value) => values[name] = value;
        public int GetInteger(string name) => values.GetValueOrDefault(name);
    }

    public class Collision2D { public GameObject gameObject; }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
    public class Image : Component { public Sprite sprite; }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public class PointerEventData { }
}
