using System.Collections.Generic;

/// <summary>
/// Global events by name. Invoke(name) reaches that name's parameterless listeners, and
/// Invoke(name, obj) its one-argument listeners. A listener may remove itself while it is called.
/// </summary>
public static class EventManager
{
    private static Dictionary<string, List<EventHandler>> listeners = new Dictionary<string, List<EventHandler>>();
    private static Dictionary<string, List<EventHandlerArg>> listenersArg = new Dictionary<string, List<EventHandlerArg>>();

    public static void AddListener(string eventName, EventHandler listener)
    {
        GetList(listeners, eventName).Add(listener);
    }

    public static void AddListener(string eventName, EventHandlerArg listener)
    {
        GetList(listenersArg, eventName).Add(listener);
    }

    /// <summary>
    /// Removing a listener that was never added does nothing.
    /// </summary>
    public static void RemoveListener(string eventName, EventHandler listener)
    {
        GetList(listeners, eventName).Remove(listener);
    }

    public static void RemoveListener(string eventName, EventHandlerArg listener)
    {
        GetList(listenersArg, eventName).Remove(listener);
    }

    public static void Invoke(string eventName)
    {
        // A copy is called, so listeners added or removed during the call do not upset the loop.
        foreach (EventHandler listener in GetList(listeners, eventName).ToArray())
        {
            listener();
        }
    }

    public static void Invoke(string eventName, object obj)
    {
        foreach (EventHandlerArg listener in GetList(listenersArg, eventName).ToArray())
        {
            listener(obj);
        }
    }

    private static List<T> GetList<T>(Dictionary<string, List<T>> table, string eventName)
    {
        List<T> list;
        if (!table.TryGetValue(eventName, out list))
        {
            list = new List<T>();
            table[eventName] = list;
        }
        return list;
    }
}
