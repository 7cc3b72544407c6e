// Stand-in for Unity's ExecuteEvents: finds the handlers of an event on an object and its parents.
using System;

namespace UnityEngine.EventSystems
{
    internal static class ExecuteEvents
    {
        // Calls the handler on every component of go that implements T and is active and enabled.
        public static bool Execute<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
        {
            if (go == null)
            {
                return false;
            }
            bool handled = false;
            foreach (Component component in go.GetComponents<Component>())
            {
                T handler = component as T;
                if (handler == null || !ShouldSendTo(component))
                {
                    continue;
                }
                call(handler);
                handled = true;
            }
            return handled;
        }

        // Sends the event to the first object, from go up its parents, that handles it; returns that object.
        public static GameObject ExecuteHierarchy<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
        {
            GameObject handler = GetEventHandler<T>(go);
            Execute(handler, call);
            return handler;
        }

        public static GameObject GetEventHandler<T>(GameObject go) where T : class, IEventSystemHandler
        {
            if (go == null)
            {
                return null;
            }
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                foreach (Component component in t.GetComponents<Component>())
                {
                    if (component is T && ShouldSendTo(component))
                    {
                        return t.gameObject;
                    }
                }
            }
            return null;
        }

        private static bool ShouldSendTo(Component component)
        {
            Behaviour behaviour = component as Behaviour;
            return behaviour == null || behaviour.isActiveAndEnabled;
        }
    }
}
