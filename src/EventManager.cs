using System;
using System.Collections.Generic;

/// <summary>
/// The game's event hub: listeners are kept by event name, and DispatchEvent calls every listener
/// of that name. A listener may remove itself while it runs.
/// </summary>
public class EventManager {
    private static EventManager instance = new EventManager();
    private Dictionary<string, List<Action<object>>> listeners = new Dictionary<string, List<Action<object>>>();

    public static EventManager GetInstance
    {
        get {
            return instance;
        }
    }

    public void AddEventListener(string eventName, Action<object> listener)
    {
        if (!listeners.ContainsKey(eventName))
        {
            listeners[eventName] = new List<Action<object>>();
        }
        listeners[eventName].Add(listener);
    }

    public void RemoveEventListener(string eventName, Action<object> listener)
    {
        if (listeners.ContainsKey(eventName))
        {
            listeners[eventName].Remove(listener);
        }
    }

    public void DispatchEvent(string eventName, object data)
    {
        if (listeners.ContainsKey(eventName))
        {
            // A copy, so that listeners removed while this runs are still called this time.
            foreach (Action<object> listener in listeners[eventName].ToArray())
            {
                listener(data);
            }
        }
    }
}
