// Stand-in for DltFramework's windows (the framework is not served by any registry), a working replacement
// written from its callers: UI binding, showing and hiding views, entities.
using System;
using UnityEngine;

namespace DltFramework
{
    /// <summary>Marker component of the framework's UI binding generator.</summary>
    public class BaseWindowGenerateScripts : MonoBehaviour
    {
    }

    public abstract class BaseWindow : MonoBehaviour
    {
        public Type viewType => GetType();

        /// <summary>Runs every time the view is shown.</summary>
        public abstract void Init();

        protected virtual void InitView()
        {
        }

        protected abstract void InitListener();

        /// <summary>Runs when a shown view is hidden, before it is hidden.</summary>
        public virtual void OnViewHide()
        {
        }

        /// <summary>Scene start: bind the UI and the listeners; show the start view, hide the others.</summary>
        internal void StartView(bool isStartView)
        {
            InitView();
            InitListener();
            gameObject.SetActive(isStartView);
            if (isStartView) Init();
        }

        /// <summary>Component T of the child at that path; a path the scene lacks gets placeholders.</summary>
        protected void BindUi<T>(ref T component, string path)
        {
            Transform current = transform;
            foreach (string part in path.Split('/'))
            {
                Transform child = current.Find(part);
                if (child == null)
                {
                    child = new GameObject(part) { IsPlaceholder = true }.transform;
                    child.SetParent(current, false);
                }

                current = child;
            }

            component = current.GetComponent<T>();
        }

        protected void DisPlayObj(bool isDisplay, params GameObject[] objs)
        {
            foreach (GameObject obj in objs) obj.SetActive(isDisplay);
        }

        protected void DisPlayObj(bool isDisplay, params Component[] components)
        {
            foreach (Component component in components) component.gameObject.SetActive(isDisplay);
        }

        protected void HideThisView() => ViewFrameComponent.HideView(viewType);

        protected void ShowView(Type type) => ViewFrameComponent.ShowView(type);

        protected T GetEntity<T>(string entityName) => EntityFrameComponent.GetEntity<T>(entityName);

        protected void DisplayEntity(bool isDisplay, params string[] entityNames) =>
            EntityFrameComponent.DisplayEntity(isDisplay, entityNames);
    }

    /// <summary>The framework's views: the scene's windows, shown and hidden by type.</summary>
    internal static class ViewFrameComponent
    {
        public static void ShowView(Type type)
        {
            BaseWindow window = Find(type);
            window.gameObject.SetActive(true);
            window.Init();
        }

        public static void HideView(Type type)
        {
            BaseWindow window = Find(type);
            if (!window.gameObject.activeSelf) return;
            window.OnViewHide();
            window.gameObject.SetActive(false);
        }

        private static BaseWindow Find(Type type)
        {
            foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.Roots)
            {
                if (root.FindComponent<BaseWindow>() is BaseWindow window && window.GetType() == type) return window;
            }

            throw new ArgumentException("no view " + type.Name + " in the scene");
        }
    }
}
