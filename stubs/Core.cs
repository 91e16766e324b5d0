// Stand-in for the Unity engine's objects and frame: only the members the game's scripts call, and
// what the example needs to play the engine's part. No rendering, sound or physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        // A copy with copies of the original's components; it joins the scene at its root.
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = original.transform.position;
            foreach (var component in original.components.Skip(1)) {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy;
        }

        public static void Destroy(GameObject obj)
        {
            Engine.objects.Remove(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        // A new object joins the scene, as in the engine.
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public bool activeInHierarchy =>
            activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Calls the method, public or private, on each behaviour that has it with the given arguments.
        public void SendMessage(string methodName, object value = null)
        {
            var arguments = value == null ? new object[0] : new[] { value };
            bool received = false;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) {
                var method = Engine.Find(behaviour, methodName);
                if (method == null || method.GetParameters().Length != arguments.Length) continue;
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
                received = true;
            }
            if (!received) throw new MissingMethodException("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        private Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;

        public Vector3 position {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value + parent.position * -1f;
        }

        public void Translate(Vector3 translation) { localPosition += translation; }
    }

    // The engine's frame loop over the scene's objects.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        public static void Reset()
        {
            objects.Clear();
            started.Clear();
            Input.Reset();
        }

        // Start once before the first Update, then Update, on every enabled behaviour whose object
        // is active in the hierarchy; one activated during the frame runs from the next.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var running = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(Runs).ToList();
            foreach (var behaviour in running.Where(started.Add)) Call(behaviour, "Start");
            foreach (var behaviour in running.Where(Runs)) Call(behaviour, "Update");
            Input.EndFrame();
        }

        internal static MethodInfo Find(MonoBehaviour behaviour, string name) =>
            behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        private static bool Runs(MonoBehaviour behaviour) =>
            behaviour.enabled && behaviour.gameObject.activeInHierarchy && objects.Contains(behaviour.gameObject);

        private static void Call(MonoBehaviour behaviour, string name) =>
            Find(behaviour, name)?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}
