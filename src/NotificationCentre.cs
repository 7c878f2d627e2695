/*
 * Keeps a static table from notification name to the components observing it. A post looks up the
 * list by the notification's FunctionName, drops destroyed components, then uses reflection to
 * find an instance method of that name on each observer's type or its base types and invoke it. A
 * component leaves a list only when a post finds it destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using IxlaVel.Gaming.Engine;
using UnityEngine;

/// <summary>
/// Observers by notification name. A post calls the method of that name on each observer that is
/// still alive: with the notification's data where the method takes an argument, as a coroutine
/// where it returns IEnumerator.
/// </summary>
public static class NotificationCentre
{
    private static Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public static void AddObserver(Component observer, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            list = new List<Component>();
            observers[name] = list;
        }
        // Adding the same component twice under one name is ignored, so each post calls it once.
        if (!list.Contains(observer))
        {
            list.Add(observer);
        }
    }

    public static void PostNotification(Component sender, string name)
    {
        PostNotification(new Notification(sender, name));
    }

    public static void PostNotification(Notification notification)
    {
        List<Component> list;
        if (!observers.TryGetValue(notification.FunctionName, out list))
        {
            return;
        }
        // Unity's overloaded == makes destroyed components equal null, so this prunes them. The
        // loop walks a copy, so an observer can add observers during its call.
        list.RemoveAll(observer => observer == null);
        foreach (Component observer in list.ToArray())
        {
            // An earlier observer may have destroyed this one.
            if (observer != null)
            {
                Call(observer, notification.FunctionName, notification.Data);
            }
        }
    }

    private static void Call(Component observer, string methodName, object data)
    {
        // The overload that fits the data is tried first: with data, a one-parameter method;
        // without, a parameterless one. The other count is the fallback, so with null data and
        // only Foo(object) present, Foo gets null.
        MethodInfo method = FindMethod(observer.GetType(), methodName, data != null ? 1 : 0) ?? FindMethod(observer.GetType(), methodName, data != null ? 0 : 1);
        if (method == null)
        {
            MyDebug.LogWarning("NotificationCentre => " + observer.GetType().Name + " has no method " + methodName);
            return;
        }
        object[] args = method.GetParameters().Length == 1 ? new object[] { data } : null;
        // DoNotWrapExceptions lets an observer's exception surface as itself rather than as
        // TargetInvocationException; it also ends the post, so later observers are not called.
        object result = method.Invoke(observer, BindingFlags.DoNotWrapExceptions, null, args, null);
        if (result is IEnumerator)
        {
            ((MonoBehaviour)observer).StartCoroutine((IEnumerator)result);
        }
    }

    private static MethodInfo FindMethod(System.Type type, string methodName, int parameterCount)
    {
        for (; type != null; type = type.BaseType)
        {
            // DeclaredOnly, applied while walking up BaseType, also reaches private methods of
            // base classes, most-derived type first.
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (method.Name == methodName && method.GetParameters().Length == parameterCount)
                {
                    return method;
                }
            }
        }
        return null;
    }
}
