// Stand-in for the NotificationCenter script (global namespace): observers by name; a post sends
// observer.SendMessage(name, notification, DontRequireReceiver) to each live observer.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Notification
{
	public Component sender;
	public string name;
	public object data;

	public Notification(Component sender, string name, object data)
	{
		this.sender = sender;
		this.name = name;
		this.data = data;
	}
}

public class NotificationCenter
{
	static NotificationCenter defaultCenter;
	readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter() => defaultCenter ??= new NotificationCenter();

	internal static void Reset() => defaultCenter = null;

	public void AddObserver(Component observer, string name)
	{
		if (!observers.TryGetValue(name, out var list)) observers[name] = list = new List<Component>();
		if (!list.Contains(observer)) list.Add(observer);
	}

	public void PostNotification(Component sender, string name) => PostNotification(sender, name, null);

	/// <summary>Destroyed observers are dropped; observers added while posting wait for the next post.</summary>
	public void PostNotification(Component sender, string name, object data)
	{
		if (!observers.TryGetValue(name, out var list)) return;
		list.RemoveAll(o => !o);
		var notification = new Notification(sender, name, data);
		foreach (var observer in list.ToList())
			if (observer) observer.SendMessage(name, notification, SendMessageOptions.DontRequireReceiver);
	}
}
