// Stand-in for DltFramework's scene components, entities and tasks (the framework is not served by any
// registry), a working replacement written from its callers. Tasks run on the player loop's virtual clock.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace DltFramework
{
    /// <summary>The component that marks an entity.</summary>
    public class EntityItem : MonoBehaviour
    {
    }

    public abstract class SceneComponent : MonoBehaviour
    {
        private readonly Dictionary<string, Dictionary<string, bool>> _processStates =
            new Dictionary<string, Dictionary<string, bool>>();

        private readonly Dictionary<string, object> _tasks = new Dictionary<string, object>();

        /// <summary>Scene start.</summary>
        public abstract void StartComponent();

        /// <summary>Scene end.</summary>
        public abstract void EndComponent();

        protected T GetEntity<T>(string entityName) => EntityFrameComponent.GetEntity<T>(entityName);

        protected void DisplayEntity(bool isDisplay, params string[] entityNames) =>
            EntityFrameComponent.DisplayEntity(isDisplay, entityNames);

        /// <summary>As DisplayEntity, remembering each entity's state before the process first changed it.</summary>
        protected void DisplayEntity(string process, bool isDisplay, params string[] entityNames)
        {
            if (!_processStates.TryGetValue(process, out var states))
            {
                _processStates[process] = states = new Dictionary<string, bool>();
            }

            foreach (string entityName in entityNames.Where(n => !states.ContainsKey(n)))
            {
                states[entityName] = GetEntity<Transform>(entityName).gameObject.activeSelf;
            }

            DisplayEntity(isDisplay, entityNames);
        }

        /// <summary>Puts the entities that the process changed back as they were, and forgets the process.</summary>
        protected void EntityReleaseProcess(string process)
        {
            if (!_processStates.Remove(process, out var states)) return;
            foreach (var state in states)
            {
                DisplayEntity(state.Value, state.Key);
            }
        }

        /// <summary>Init now; then count times: wait delay seconds, run update; then end.</summary>
        protected void AddTask(string taskName, float delay, int count, UnityAction init, UnityAction end, UnityAction update)
        {
            object task = new object();
            _tasks[taskName] = task;
            init();
            NextTaskStep(taskName, task, TimeSpan.FromSeconds(delay), count, end, update);
        }

        private void NextTaskStep(string taskName, object task, TimeSpan delay, int remaining, UnityAction end, UnityAction update)
        {
            if (remaining <= 0)
            {
                //完成的任务先移除，结束回调可再添加同名任务
                _tasks.Remove(taskName);
                end();
                return;
            }

            PlayerLoop.Schedule(delay, () =>
            {
                if (!_tasks.TryGetValue(taskName, out object current) || current != task) return;
                update();
                NextTaskStep(taskName, task, delay, remaining - 1, end, update);
            });
        }

        /// <summary>Stops the task: no more update, no end. An unknown name does nothing.</summary>
        protected void DeleteTask(string taskName)
        {
            _tasks.Remove(taskName);
        }

        protected void HideView(Type type) => ViewFrameComponent.HideView(type);
    }

    /// <summary>The framework's entities: scene objects found by name; a name the scene lacks gets a placeholder.</summary>
    internal static class EntityFrameComponent
    {
        public static T GetEntity<T>(string entityName)
        {
            GameObject entity = GameObject.Find(entityName);
            if (entity.IsPlaceholder) entity.GetComponent<EntityItem>();
            return entity.GetComponent<T>();
        }

        public static void DisplayEntity(bool isDisplay, params string[] entityNames)
        {
            foreach (string entityName in entityNames)
            {
                GetEntity<Transform>(entityName).gameObject.SetActive(isDisplay);
            }
        }
    }
}
