using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Calls the method named after a notification on every observer of that name, with the
/// Notification as its argument.
/// </summary>
public class NotificationCenter {
    public static NotificationCenter DefaultCenter = new NotificationCenter();
    Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();
    public class Notification
    {
        public Component sender;
        public string name;
        public Notification(Component sender, string name)
        {
            this.sender = sender;
            this.name = name;
        }
    }
    public void AddObserver(Component observer, string name)
    {
        if (!observers.ContainsKey(name))
        {
            observers[name] = new List<Component>();
        }
        observers[name].Add(observer);
    }
    public void PostNotification(Component sender, string name)
    {
        if (!observers.ContainsKey(name))
        {
            return;
        }
        Notification note = new Notification(sender, name);
        foreach (Component observer in observers[name].ToArray())
        {
            // Observers destroyed with their scene are passed over.
            if (observer != null)
            {
                observer.SendMessage(name, note);
            }
        }
    }
}
