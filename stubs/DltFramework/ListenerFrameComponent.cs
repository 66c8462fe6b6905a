// Stand-in for DltFramework's listener (the framework is not served by any registry): a working replacement
// written from its callers. At scene start it registers every [AddListenerEvent] method of every scene
// component and window, keyed by type name and method name; ExecuteEvent and ExecuteReturnEvent call them,
// choosing among overloads by the arguments. The generated part of this partial class is the project's
// ListenerComponentData.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace DltFramework
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class AddListenerEventAttribute : Attribute
    {
    }

    public partial class ListenerFrameComponent : MonoBehaviour
    {
        public static ListenerFrameComponent Instance { get; private set; }

        private readonly Dictionary<(string type, string method), List<(object target, MethodInfo method)>> _events =
            new Dictionary<(string type, string method), List<(object target, MethodInfo method)>>();

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>Registers the [AddListenerEvent] methods of the scene's components and windows.</summary>
        internal void RegisterEvents(IEnumerable<MonoBehaviour> owners)
        {
            _events.Clear();
            foreach (MonoBehaviour owner in owners)
            {
                foreach (MethodInfo method in owner.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                             .Where(m => m.IsDefined(typeof(AddListenerEventAttribute))))
                {
                    var key = (owner.GetType().Name, method.Name);
                    if (!_events.TryGetValue(key, out var overloads))
                    {
                        _events[key] = overloads = new List<(object target, MethodInfo method)>();
                    }

                    overloads.Add((owner, method));
                }
            }
        }

        public void ExecuteEvent(string type, string method, params object[] args)
        {
            Execute(type, method, args);
        }

        public R ExecuteReturnEvent<R>(string type, string method, params object[] args)
        {
            object result = Execute(type, method, args);
            return result is R r ? r : default;
        }

        private object Execute(string type, string method, object[] args)
        {
            _events.TryGetValue((type, method), out var overloads);
            var found = overloads?.FirstOrDefault(o => Accepts(o.method.GetParameters(), args));
            if (found?.method == null)
            {
                Debug.LogWarning("no event " + type + "." + method + " for " + args.Length + " argument(s)");
                return null;
            }

            try
            {
                return found.Value.method.Invoke(found.Value.target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static bool Accepts(ParameterInfo[] parameters, object[] args)
        {
            return parameters.Length == args.Length && parameters.Zip(args, (p, a) =>
                a == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(a)).All(ok => ok);
        }
    }
}
