// Stand-in for UnityEngine.GameObject and the scene (Unity engine). Plain objects, no renderer.
// Missing art: a name that the scene lacks gets a blank placeholder object, active, which gives a blank
// component of any type asked of it (added on its first GetComponent).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool IsPlaceholder;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Components.Add(transform);
            SceneManagement.SceneManager.Roots.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy =>
            activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>The component of type T, or null; a placeholder adds a blank one.</summary>
        public T GetComponent<T>()
        {
            T found = FindComponent<T>();
            if (found != null || !IsPlaceholder || !typeof(Component).IsAssignableFrom(typeof(T)) || typeof(T).IsAbstract)
            {
                return found;
            }

            Component added = AddComponent(typeof(T));
            added.SetUpPlaceholder();
            return (T)(object)added;
        }

        /// <summary>The component of type T, or null; adds nothing.</summary>
        internal T FindComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public bool TryGetComponent<T>(out T component)
        {
            component = FindComponent<T>();
            return component != null;
        }

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!Components.Any(c => require.Required.IsInstanceOfType(c)))
                {
                    AddComponent(require.Required);
                }
            }

            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            Components.Add(component);
            component.SendMessage("Awake");
            if (component is Behaviour behaviour && behaviour.enabled)
            {
                component.SendMessage("OnEnable");
            }

            return component;
        }

        /// <summary>The object of that name (or path) in the scene; a name the scene lacks gets a placeholder.</summary>
        public static GameObject Find(string name)
        {
            return SceneManagement.SceneManager.Find(name) ?? new GameObject(name) { IsPlaceholder = true };
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The loaded scene: its root objects, in order.</summary>
    public static class SceneManager
    {
        internal static readonly List<GameObject> Roots = new List<GameObject>();

        /// <summary>Starts an empty scene: no objects, the player loop cleared.</summary>
        public static void NewScene()
        {
            Roots.Clear();
            PlayerLoop.Reset();
        }

        /// <summary>Every object of the scene, depth first, in scene order.</summary>
        internal static IEnumerable<GameObject> AllGameObjects() =>
            Roots.ToList().SelectMany(root => root.transform.SelfAndDescendants()).Select(t => t.gameObject);

        /// <summary>A path with '/' starts at a root object; a bare name is found anywhere. Adds nothing.</summary>
        public static GameObject Find(string path)
        {
            int slash = path.IndexOf('/');
            if (slash < 0)
            {
                return AllGameObjects().FirstOrDefault(go => go.name == path);
            }

            GameObject root = Roots.FirstOrDefault(go => go.name == path.Substring(0, slash));
            return root?.transform.Find(path.Substring(slash + 1))?.gameObject;
        }
    }
}
