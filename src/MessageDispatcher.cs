using System;
using System.Collections.Generic;

/// <summary>
/// Static message hub: observers register per RSMessageType, without or with a parameter, and
/// every observer of a type runs when it is posted. An observer is added once; removing compares
/// delegates, so a new Action over the same method removes it.
/// </summary>
public static class MessageDispatcher
{
    private static Dictionary<RSMessageType, List<Action>> mObservers = new Dictionary<RSMessageType, List<Action>>();
    private static Dictionary<RSMessageType, List<Action<object>>> mParamObservers = new Dictionary<RSMessageType, List<Action<object>>>();

    public static void AddObserver(Action observer, RSMessageType type)
    {
        Add(mObservers, observer, type);
    }

    public static void RemoveObserver(Action observer, RSMessageType type)
    {
        Remove(mObservers, observer, type);
    }

    public static void AddObserverWithParam(Action<object> observer, RSMessageType type)
    {
        Add(mParamObservers, observer, type);
    }

    public static void RemoveObserverWithParam(Action<object> observer, RSMessageType type)
    {
        Remove(mParamObservers, observer, type);
    }

    public static void PostMessage(RSMessageType type)
    {
        List<Action> list;
        if (!mObservers.TryGetValue(type, out list))
        {
            return;
        }
        // A copy, since observers may add or remove themselves while the message runs.
        foreach (Action observer in list.ToArray())
        {
            observer();
        }
    }

    public static void PostMessageWithParam(RSMessageType type, object param)
    {
        List<Action<object>> list;
        if (!mParamObservers.TryGetValue(type, out list))
        {
            return;
        }
        foreach (Action<object> observer in list.ToArray())
        {
            observer(param);
        }
    }

    private static void Add<T>(Dictionary<RSMessageType, List<T>> table, T observer, RSMessageType type) where T : class
    {
        if (observer == null)
        {
            return;
        }
        List<T> list;
        if (!table.TryGetValue(type, out list))
        {
            list = new List<T>();
            table.Add(type, list);
        }
        if (!list.Contains(observer))
        {
            list.Add(observer);
        }
    }

    private static void Remove<T>(Dictionary<RSMessageType, List<T>> table, T observer, RSMessageType type) where T : class
    {
        List<T> list;
        if (observer != null && table.TryGetValue(type, out list))
        {
            list.Remove(observer);
        }
    }
}
